/*
 * Reply to a mark-read call: id, success flag and error code.
 */
namespace GarnoVel.Models
{
	public class MarkReadModel
	{
		public int Id { get; set; }
		public bool Success { get; set; }
		public string ErrorCode { get; set; }
	}
}
