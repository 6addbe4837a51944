/*
 * Error reply whose string list SecurityAPI.CheckResponse copies into response.Errors.
 */
using System.Collections.Generic;

using Core;

namespace GarnoVel.Models
{
	public class ErrorResponse : BaseApiResponse
	{
		public List<string> Data { get; set; }
	}
}
