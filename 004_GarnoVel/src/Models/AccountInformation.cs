/*
 * Holds a phone number, password and email as plain settable strings.
 */
using GarnoVel.ViewModels;

using Core;
using GarnoVel.i18n;

namespace GarnoVel.Models
{
	public class AccountInformation
	{
		public string PhoneNumber { get; set; }
		public string Password { get; set; }
		public string Email { get; set; }
	}
}
