/*
 * A stored card's token, brand and last four digits, all held as strings.
 */
namespace GarnoVel.LoanTracker.Models
{
    public class UserCardInfoModel
    {
        public string CardToken { get; set; }
        public string CardBrand { get; set; }
        public string CardLast4 { get; set; }
    }
}
