/*
 * Carries the integer id of a notification to mark read.
 */
namespace GarnoVel.Models
{
	public class MarkNotificationReadRequest
	{
		public int Id { get; set; }
	}
}
