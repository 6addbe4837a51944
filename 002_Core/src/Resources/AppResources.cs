/*
 * Fixed English texts for the biometric prompt, returned as literals rather than looked up per
 * culture.
 */
namespace Core.Resources
{
    /// <summary>Texts of the biometric prompt.</summary>
    public static class AppResources
    {
        public static string Log_yourselfInUsing => "Log yourself in using";
        public static string BiometricPrompt_PlaceYourFingerorFaceOnTheSecurityPadToUnlock => "Place your finger or face on the security pad to unlock";
    }
}
