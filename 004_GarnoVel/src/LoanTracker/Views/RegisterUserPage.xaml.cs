/*
 * Code-behind for a registration page that gives live feedback on password strength. On each text
 * change it trims the new password and checks five rules: an uppercase letter, a lowercase letter,
 * a digit, a special character, and a length of at least eight. Each rule drives a label and icon
 * pair, switched between the valid and invalid styles from the shared Styles class. No state is
 * kept between calls, so every change restyles all five pairs from scratch.
 */
using System;
using System.Text.RegularExpressions;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using FontAwesome = Core.Views.FontAwesome;
using LabelResources = GarnoVel.LoanTracker.i18n.LabelResources;

namespace GarnoVel.LoanTracker.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class RegisterUserPage : Core.Views.ExtendedContentPage
	{
		public RegisterUserPage()
		{
			// Creates the XAML-named label and icon elements, so this must run before the handler
			// can touch them.
			InitializeComponent();
		}
		private void OnPasswordTextChanged(object sender, TextChangedEventArgs args)
		{
			// A null old or new value counts as empty, and equal values return early, leaving the
			// current styles untouched.
			if (String.Compare(args.OldTextValue ?? String.Empty, args.NewTextValue ?? String.Empty, StringComparison.InvariantCulture) == 0)
			{
				// Text did not change
				return;
			}

			// Only ASCII A to Z counts as uppercase, so "Ábc" fails this rule.
			var regexUpper = new Regex(@"[A-Z]");

			if (regexUpper.IsMatch((args.NewTextValue ?? String.Empty).Trim()))
			{
				this.PwdRequirementsUpperLabel.Style = Styles.PasswordRequirementLabelValidStyle;
				this.PwdRequirementsUpperIcon.Style = Styles.PasswordRequirementCheckIconValidStyle;
			}
			else
			{
				this.PwdRequirementsUpperLabel.Style = Styles.PasswordRequirementLabelInvalidStyle;
				this.PwdRequirementsUpperIcon.Style = Styles.PasswordRequirementCheckIconInvalidStyle;
			}

			var regexLower = new Regex(@"[a-z]");

			if (regexLower.IsMatch((args.NewTextValue ?? String.Empty).Trim()))
			{
				this.PwdRequirementsLowerLabel.Style = Styles.PasswordRequirementLabelValidStyle;
				this.PwdRequirementsLowerIcon.Style = Styles.PasswordRequirementCheckIconValidStyle;
			}
			else
			{
				this.PwdRequirementsLowerLabel.Style = Styles.PasswordRequirementLabelInvalidStyle;
				this.PwdRequirementsLowerIcon.Style = Styles.PasswordRequirementCheckIconInvalidStyle;
			}

			var regexNumber = new Regex(@"[0-9]");

			if (regexNumber.IsMatch((args.NewTextValue ?? String.Empty).Trim()))
			{
				this.PwdRequirementsNumberLabel.Style = Styles.PasswordRequirementLabelValidStyle;
				this.PwdRequirementsNumberIcon.Style = Styles.PasswordRequirementCheckIconValidStyle;
			}
			else
			{
				this.PwdRequirementsNumberLabel.Style = Styles.PasswordRequirementLabelInvalidStyle;
				this.PwdRequirementsNumberIcon.Style = Styles.PasswordRequirementCheckIconInvalidStyle;
			}

			// Only the listed characters count as special, so a password like "abc-123?" fails
			// this rule.
			var regexSpecial = new Regex(@"[!*@#$%^&+=]");

			if (regexSpecial.IsMatch((args.NewTextValue ?? String.Empty).Trim()))
			{
				this.PwdRequirementsSpecialLabel.Style = Styles.PasswordRequirementLabelValidStyle;
				this.PwdRequirementsSpecialIcon.Style = Styles.PasswordRequirementCheckIconValidStyle;
			}
			else
			{
				this.PwdRequirementsSpecialLabel.Style = Styles.PasswordRequirementLabelInvalidStyle;
				this.PwdRequirementsSpecialIcon.Style = Styles.PasswordRequirementCheckIconInvalidStyle;
			}

			// Length is measured after trimming, so "  abc1234 " counts as 7 and fails.
			if ((args.NewTextValue ?? String.Empty).Trim().Length >= 8)
			{
				this.PwdRequirementsLengthLabel.Style = Styles.PasswordRequirementLabelValidStyle;
				this.PwdRequirementsLengthIcon.Style = Styles.PasswordRequirementCheckIconValidStyle;
			}
			else
			{
				this.PwdRequirementsLengthLabel.Style = Styles.PasswordRequirementLabelInvalidStyle;
				this.PwdRequirementsLengthIcon.Style = Styles.PasswordRequirementCheckIconInvalidStyle;
			}
		}
	}
}
