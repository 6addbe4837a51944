/*
 * Gathers fixed text values in one static class, grouped by name prefix: Category_ entries sit
 * beside outcome strings for authentication, registration, biometrics, email change and messages,
 * with notification and payment-status text at the end. The class computes nothing, and callers
 * read the fields by name.
 */
namespace GarnoVel
{
	/// <summary>
	/// The members are static fields rather than const or readonly. They take their values at type
	/// initialization, and an assignment anywhere else would change the value for every reader.
	/// </summary>
	public static class Constants
	{
		public static string Category_Authentication = "Authentication";
		public static string AuthenticationSuccess = "Authentication Success";
		public static string AuthenticationFailed = "Authentication Failed";
		public static string AuthenticationSkipped = "Authentication Skipped";

		public static string ResetPassword = "Reset Password Requested";
		public static string ContinueAsGuest = "Continue as Guest Selected";

		public static string LoginSuccess = "Login Succeeded";
		public static string LoginFailed = "Login Failed";

		public static string GetAccountInfoFailed = "Getting Account Information Failed";

		public static string Category_Registration = "Registration";
		public static string RegistrationAccountSuccess = "Account Registration Succeeded";
		public static string RegistrationAccountFailed = "Account Registration Failed";


		public static string CHANNEL_ID = "location_notification";
		public static string Notification_Name = "GarnoVel Notification";

		public static string Biometric_Authentication = "Biometric Authentication";
		public static string BiometricAuthenticationSuccess = "Biometric Authentication Success";
		public static string BiometricAuthenticationFailed = "Biometric Authentication Failed";
		public static string BiometricReg = "BiometricReg";

		public static string BiometricEnabled = "BiometricEnabled";
		public static string Category_Biometric = "Biometric";
		/// <summary>
		/// This holds the same text as Category_Registration, so the two cannot be told apart by
		/// value.
		/// </summary>
		public static string Registration = "Registration";
		public static string Disabled = "Disabled";
		public static string Enabled = "Enabled";



		public static string RegistrationCodeConfirmSuccess = "Registration Code Confirmed";



		public static string Category_EmailChange = "Change Email";
		public static string EmailChangeFailed = "Email Change Failed";
		public static string EmailChangeSuccess = "Email Change Succeeded";

		public static string Category_Message = "Message";
		public static string Message_Banner = "Banner";
		public static string Message_Popup = "Popup";
		public static string Message_MenuItem = "MenuItem";
		public static string Message_AfterPayment = "After Payment";
		public static string Viewed = "Viewed";

		public static string Category_CallToBranch = "Call To Branch";
		public static string PaymentPending = "Pending";
	}


}
