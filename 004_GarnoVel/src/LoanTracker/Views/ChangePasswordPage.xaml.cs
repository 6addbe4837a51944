/*
 * Gives live feedback on a new password as the user types: five independent checks (uppercase,
 * lowercase, digit, special character, minimum length) each switch a label and its icon between
 * valid and invalid styles. Every check runs on the trimmed new text, with null treated as empty,
 * and the handler does nothing when the text has not actually changed.
 */
using System;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GarnoVel.LoanTracker.i18n;

namespace GarnoVel.LoanTracker.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangePasswordPage : Core.Views.ExtendedContentPage
    {
        /// <summary>
        /// InitializeComponent creates the XAML-declared requirement labels and icons, so it must
        /// run before the handler can restyle them.
        /// </summary>
        public ChangePasswordPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Every real change restyles all ten elements, so the indicators always reflect the
        /// current text. For example, "Abc12345" lights up uppercase, lowercase, number and length,
        /// but leaves special invalid.
        /// </summary>
        private void OnPasswordTextChanged(object sender, TextChangedEventArgs args)
        {
            // Null and empty are normalized first, so a change from null to "" counts as no change
            // and the handler returns early.
            if (string.Compare(args.OldTextValue ?? string.Empty, args.NewTextValue ?? string.Empty, StringComparison.InvariantCulture) == 0)
            {
                return;
            }

            //Upper character check
            Regex upperRegex = new Regex(@"[A-Z]");
            // Trimming means leading and trailing spaces never count, and only ASCII A–Z matches,
            // so an accented capital such as "É" leaves this requirement invalid.
            if (upperRegex.IsMatch((args.NewTextValue ?? string.Empty).Trim()))
            {
                PwdRequirementsUpperLabel.Style = Styles.PasswordRequirementLabelValidStyle;
                PwdRequirementsUpperIcon.Style = Styles.PasswordRequirementCheckIconValidStyle;
            }
            else
            {
                PwdRequirementsUpperLabel.Style = Styles.PasswordRequirementLabelInvalidStyle;
                PwdRequirementsUpperIcon.Style = Styles.PasswordRequirementCheckIconInvalidStyle;
            }

            //lower character check
            Regex lowerRegex = new Regex(@"[a-z]");
            if (lowerRegex.IsMatch((args.NewTextValue ?? string.Empty).Trim()))
            {
                PwdRequirementsLowerLabel.Style = Styles.PasswordRequirementLabelValidStyle;
                PwdRequirementsLowerIcon.Style = Styles.PasswordRequirementCheckIconValidStyle;
            }
            else
            {
                PwdRequirementsLowerLabel.Style = Styles.PasswordRequirementLabelInvalidStyle;
                PwdRequirementsLowerIcon.Style = Styles.PasswordRequirementCheckIconInvalidStyle;
            }

            //Number check
            Regex numberRegex = new Regex(@"[0-9]");
            if (numberRegex.IsMatch((args.NewTextValue ?? string.Empty).Trim()))
            {
                PwdRequirementsNumberLabel.Style = Styles.PasswordRequirementLabelValidStyle;
                PwdRequirementsNumberIcon.Style = Styles.PasswordRequirementCheckIconValidStyle;
            }
            else
            {
                PwdRequirementsNumberLabel.Style = Styles.PasswordRequirementLabelInvalidStyle;
                PwdRequirementsNumberIcon.Style = Styles.PasswordRequirementCheckIconInvalidStyle;

            }

            //Special character check
            Regex specialRegex = new Regex(@"[!*@#$%^&+=]");
            // Only these nine characters satisfy the rule. A password containing only "-" or "?"
            // as symbols stays invalid here.
            if (specialRegex.IsMatch((args.NewTextValue ?? string.Empty).Trim()))
            {
                PwdRequirementsSpecialLabel.Style = Styles.PasswordRequirementLabelValidStyle;
                PwdRequirementsSpecialIcon.Style = Styles.PasswordRequirementCheckIconValidStyle;

            }
            else
            {
                PwdRequirementsSpecialLabel.Style = Styles.PasswordRequirementLabelInvalidStyle;
                PwdRequirementsSpecialIcon.Style = Styles.PasswordRequirementCheckIconInvalidStyle;
            }

            //Length check
            if ((args.NewTextValue ?? string.Empty).Trim().Length >= 8)
            {
                PwdRequirementsLengthLabel.Style = Styles.PasswordRequirementLabelValidStyle;
                PwdRequirementsLengthIcon.Style = Styles.PasswordRequirementCheckIconValidStyle;

            }
            else
            {
                PwdRequirementsLengthLabel.Style = Styles.PasswordRequirementLabelInvalidStyle;
                PwdRequirementsLengthIcon.Style = Styles.PasswordRequirementCheckIconInvalidStyle;
            }

        }

    }
}
