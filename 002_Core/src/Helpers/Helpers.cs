/*
 * Input checks and formatting for forms: regex tests for email, digits, passwords and ten-digit
 * phone numbers, plus a behavior that reshapes an Entry's text into a digit mask as the user
 * types. MaskedBehavior uses GetNumbers to strip everything but digits before filling the mask.
 * Permission requests go through an IPermissionService found with DependencyService.
 */
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace Core.Helpers
{
    public static class RegexHelper
    {
        public static bool IsValidEmail(string email) => email != null && Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");

        public static bool IsAllNumbers(string text) => text != null && Regex.IsMatch(text, @"^\d+$");

        /// <summary>The rules of BaseConfig.PasswordCheck: upper, lower, digit and special character, and the minimum length.</summary>
        public static bool IsValidPassword(string password)
            => password != null && password.Length >= BaseConfig.PasswordCheck.MinLength
               && new[] { BaseConfig.PasswordCheck.UpperCaseRgx, BaseConfig.PasswordCheck.LowerCaseRgx, BaseConfig.PasswordCheck.NumberRgx, BaseConfig.PasswordCheck.SpecialCharsRgx }.All(r => Regex.IsMatch(password, r));

        /// <summary>
        /// Expects bare digits, so pass GetNumbers output rather than masked text like "(555)
        /// 123-4567".
        /// </summary>
        public static bool IsValidPhoneFormat(string digits) => digits != null && Regex.IsMatch(digits, @"^\d{10}$");
    }

    /// <summary>Formats an entry's digits into Mask, where each X is a digit slot: "(XXX) XXX-XXXX".</summary>
    public class MaskedBehavior : Behavior<Entry>
    {
        public string Mask { get; set; }

        protected override void OnAttachedTo(Entry entry)
        {
            base.OnAttachedTo(entry);
            entry.TextChanged += OnTextChanged;
        }

        protected override void OnDetachingFrom(Entry entry)
        {
            entry.TextChanged -= OnTextChanged;
            base.OnDetachingFrom(entry);
        }

        void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            var masked = Apply(Mask, e.NewTextValue);
            // Setting Text raises TextChanged again; the comparison ends that loop once the text
            // is already masked.
            if (((Entry)sender).Text != masked)
                ((Entry)sender).Text = masked;
        }

        internal static string Apply(string mask, string text)
        {
            // A null text gives an empty result.
            var digits = text.GetNumbers() ?? "";
            var result = new StringBuilder();
            var next = 0;
            foreach (var c in mask)
            {
                // Stops at the first slot with no digit left, so literals after the last typed
                // digit are dropped and extra digits are ignored. Mask "(XXX) XXX-XXXX" with
                // "5551" gives "(555) 1".
                if (next >= digits.Length)
                    break;
                result.Append(c == 'X' ? digits[next++] : c);
            }
            return result.ToString();
        }
    }

    public enum StatusBarStyle { Default, Light, Dark }

    public interface IStatusBarPage
    {
        StatusBarStyle StatusBarStyle { get; }
    }

    public enum ePermission { Location, Contacts, Storage, Microphone }

    public interface IPermissionService
    {
        bool RequestPermissions(params ePermission[] permissions);
        bool HasRequestedBefore(ePermission permission);
        bool HasPermission(ePermission permission);
    }

    public static class PermissionsHelper
    {
        /// <summary>
        /// False when no platform service is registered.
        /// </summary>
        public static bool RequestPermissions(params ePermission[] permissions)
            => DependencyService.Get<IPermissionService>()?.RequestPermissions(permissions) ?? false;
    }
}
