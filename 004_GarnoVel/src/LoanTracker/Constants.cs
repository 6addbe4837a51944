/*
 * Two preference keys alias GarnoVel.Constants values, so both classes read and write the same
 * stored entries. The other fields are literal texts and links, initialised once when the class is
 * first used.
 */
using System.Net;

namespace GarnoVel.LoanTracker
{
	/// <summary>
	/// Keys and addresses the LoanTracker code reads; the URLs are those of the older PrivacyViewModel.
	/// </summary>
	public static class Constants
	{
		public static class PropertyStore
		{
			public static string BiometricReg = GarnoVel.Constants.BiometricReg;
			public static string BiometricEnabled = GarnoVel.Constants.BiometricEnabled;
			public static string ELoanDisbursementStatus = "ELoanDisbursementStatus";
		}

		/// <summary>
		/// The PDF address is URL-encoded so that it travels as a single url= query value to the
		/// viewer page.
		/// </summary>
		public static string PrivacyNoticeUrl = "https://docs.google.com/gview?embedded=true&url=" + WebUtility.UrlEncode("http://www.contoso-lending.example/Portals/0/Docs/PrivacyNotice%20includes%20TX.pdf");
		public static string PrivacyPolicyUrl = "http://www.contoso-lending.example/Privacy-Policy";
		public static string TermsOfUseUrl = "http://www.contoso-lending.example/Admin/App-Terms-of-Use";
		public static string SaveCardsPostDescription = "&Description=Payment Methods";
		/// <summary>
		/// There is no $ prefix, so {userId} and {offerCode} are literal text in the string.
		/// </summary>
		public static string EloanDisbursementParameters = "?userId={userId}&offerCode={offerCode}";
	}
}
