/*
 * One day's opening and closing times as strings, plus a closed flag.
 */
namespace GarnoVel.Models
{
	public class Hour
    {
        public bool IsClosed { get; set; }
		public string DayofWeek { get; set; }
		public string Open { get; set; }
		public string Close { get; set; }
	}
}
