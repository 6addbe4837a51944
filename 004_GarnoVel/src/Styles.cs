/*
 * Builds the app's shared Xamarin.Forms Style objects once and exposes them as public static
 * fields on Styles. Field initializers first fix the font names and the per-platform sizes and
 * flags, then the static constructor runs five Init methods in turn, each filling one group of
 * fields. Every style comes out of CreateStyle, which turns a dictionary of property/value pairs
 * into setters and can chain the new style onto an earlier one through BasedOn. Within each Init
 * method a base style has to exist before any style built on it, so the order of the blocks
 * matters.
 */
using System.Collections.Generic;

using GarnoVel.LoanTracker.i18n;
using Xamarin.Forms;
using Xamarin.Forms.Maps;

using Core.Views;

namespace GarnoVel {
	public static class Styles {
		/// <summary>
		/// Font family names are copied into setters while the styles are built. Assigning new
		/// values to these public fields later only affects code that reads them afterwards, not
		/// the styles already created.
		/// </summary>
		public static string RegualarFont = "OpenSans";
		public static string BoldFont = "OpenSans-Bold";

		/// <summary>
		/// Device.OnPlatform takes the iOS, Android and Windows Phone values in that order, so
		/// FontNormalSize is 14 on iOS, 12 on Android and 14 on Windows Phone. Static field
		/// initializers run in textual order before the static constructor body, so all sizes are
		/// ready when the Init methods read them.
		/// </summary>
		public static double FontLargeSize = Device.OnPlatform<double> (16, 16, 14);
		public static double FontNormalSize = Device.OnPlatform<double> (14, 12, 14);
		public static double FontSmallSize = Device.OnPlatform<double> (12, 12, 12);
		/// <summary>
		/// Ten on all three platforms; the disclaimer and version labels use this smallest size.
		/// </summary>
		public static double FontSmallTiny = Device.OnPlatform<double> (10, 10, 10);

        /// <summary>
        /// At most one of the two flags is true, and both are false on the third platform.
        /// </summary>
        public static bool IsIOS = Device.OnPlatform<bool>(true, false, false);
        public static bool IsAndroid = Device.OnPlatform<bool>(false, true, false);

        /// <summary>
        /// This reads IsIOS, so it must stay below that field: a static initializer that ran
        /// earlier would see the default false and give 0 on every platform.
        /// </summary>
        public static double IOSBarHeight  = IsIOS ? 20 : 0;
		/// <summary>
		/// GridLength built from a double is an absolute height, so a row given this height is 20
		/// units tall on iOS and collapses to 0 elsewhere.
		/// </summary>
		public static GridLength IOSGridHeight = new GridLength(IOSBarHeight);

		/// <summary>
		/// Every Style field stays null until the static constructor assigns it. A derived style
		/// holds the base Style object itself, so later reassigning a base field does not change
		/// styles already built on it.
		/// </summary>
		public static Style GreenButtonStyle;
		public static Style GoldButtonStyle;
		public static Style GrayButtonStyle;
		public static Style LinkButtonStyle;
		public static Style MenuButtonStyle;
		public static Style InvisibleButtonStyle;
		public static Style AwesomeButtonStyle;
		public static Style LinkCancelButtonStyle;
		public static Style ButtonCloseStyle;
		public static Style SimpleGridStyle;
		public static Style BaseGridStyle;
		public static Style ProfileGridStyle;
		public static Style LoginGridStyle;
		public static Style StackLayoutFingerPrintStyle;
		public static Style MenuGridStyle;
		public static Style MyAccountSummaryGridStyle;
		public static Style MyAccountButtonGridStyle;
		public static Style MyAccountDataGridStyle;
		public static Style AccountDetailGridStyle;
		public static Style AccountDetailListViewStyle;
		public static Style BaseStackLayoutStyle;
		public static Style StackLayoutMenuStyle;
		public static Style ContactUsStackLayoutStyle;
		public static Style MapStyle;
		public static Style BoxViewTopStyle;
		public static Style BoxViewHeaderStyle;
		public static Style ContactUsAddressGridStyle;
		public static Style NotificationSummaryGridStyle;
		public static Style NotificatonDetailHeaderGridStyle;
		public static Style GetCreditReportAddressGridStyle;
		public static Style MenuNotificationHighlightStyle;
		public static Style RenewalStackPanelStyle;
		public static Style MessageDetailHeaderGridStyle;
		public static Style MessageSummaryGridStyle;
		public static Style MessageLayoutStackPanelStyle;
		public static Style MessageListItemFrameStyle;
		public static Style MessageHeaderStackPanelStyle;
		public static Style NewEmailEntryStyle;
		public static Style ConfirmEmailEntryStyle;
		public static Style InputStyle;
		public static Style PhoneNumberEntryStyle;
		public static Style PasswordEntryStyle;
		public static Style CurrentPasswordEntryStyle;
		public static Style NewPasswordEntryStyle;
		public static Style ConfirmPasswordEntryStyle;
		public static Style EmailEntryStyle;
		public static Style NumberEntryStyle;
		public static Style MapSearchBarStyle;
		public static Style RegistrationCodeEntryStyle;
		public static Style ConfirmationCodeEntryStyle;
		public static Style LoginMainImage;
		public static Style WaitingIndicatorTextStyle;
		public static Style PrivacyImage;
		public static Style LoginLogoImage;
		public static Style ProfileImage;
		public static Style ProfileHeaderImage;
		public static Style UserImage;
		public static Style LoginBackgroundImage;
		public static Style MyAccountDividerImage;
		public static Style CommunityImage;
		public static Style EducationImage;
		public static Style NotificationsNewImage;
		public static Style MenuImageStyle;
		public static Style BiometricTouchImage;
		public static Style MessagesNewImage;
		public static Style BasicLabelStyle;
		public static Style UnderlineBasicLabelStyle;
		public static Style ResetPasswordLabelStyle;
		public static Style InformationStyle;
		public static Style HeaderInstructionLabelStyle;
		public static Style HeaderProfileLabelStyle;
		public static Style HeaderLabelStyle;
		public static Style MenuLabelStyle;
		public static Style MenuContentViewStyle;
		public static Style MenuNotificationLabelStyle;
		public static Style TextBlockStyle;
		public static Style LinkLabelStyle;
		public static Style AwesomeStyle;
		public static Style MyAccountIconStyle;
		public static Style MyAccountNameStyle;
		public static Style MyAccountLoanStyle;
		public static Style MyAccountSummaryLabelStyle;
		public static Style MyAccountSummaryDataStyle;
		public static Style MyAccountDataKeyStyle;
		public static Style MyAccountDataValueStyle;
		public static Style AccountDetailGroupHeaderStyle;
		public static Style AccountDetailDataKeyStyle;
		public static Style AccountDetailDataValueStyle;
		public static Style ContactUsLabelStyle;
		public static Style ContactUsRedLabelStyle;
		public static Style ContactUsAddressHeaderLabelStyle;
		public static Style ContactUsAddressLabelStyle;
		public static Style NotificationsSummarySubjectLabelStyle;
		public static Style NotificationsSummaryDateLabelStyle;
		public static Style NotificationDetailSubjectLabelStyle;
		public static Style NotificationDetailDateLabelStyle;
		public static Style NotificationDetailMessageLabelStyle;
		public static Style EducationSummarySubjectLabelStyle;
		public static Style GetCreditReportHeaderLabel;
		public static Style GetCreditReportRegularLabel;
		public static Style GetCreditReportRegularUnderlineLabel;
		public static Style GetCreditReportBulletLabel;
		public static Style GetCreditReportAddressLabelStyle;
		public static Style ProfileKeyLabelStyle;
		public static Style ProfileValueLabelStyle;
		public static Style ChangePasswordLabelStyle;
		public static Style YellowBannerStyle;
		public static Style DisclaimerStyle;
		public static Style BannerLabelStyle;
		public static Style MessageDetailTitleLabelStyle;
		public static Style MessageDetailDateLabelStyle;
		public static Style MessageDetailDescriptionLabelStyle;
		public static Style MessagesSummaryNoMessagesLabelStyle;
		public static Style MessagesSummarySubjectLabelStyle;
		public static Style RightArrowLabelStyle;
		public static Style MessageHeaderLabelStyle;
		public static Style MessagePopUpLabelStyle;
		public static Style Superscript;
		/// <summary>
		/// These grouped declarations follow the same rules as the single ones above and are filled
		/// in by the same Init methods.
		/// </summary>
		public static Style AlertConfirmButtonStyle, AwesomeBackArrowButtonStyle, AwesomeButtonRegularStyle, UploadDocAwesomeButtonStyle;
		public static Style GoldButtonNormalTextStyle, GrayButtonNormalTextStyle, PreviousButtonStyle, AwesomeRegularStyle;
		public static Style AwesomeSolidStyle, MyAccountIconRegularStyle, MyAccountIconSolidStyle, SettingsIconStyle;
		public static Style MyDocumentsExpanderArrowLabelStyle, UploadDocAwesomeLabelStyle, MenuArrowStyle, PasswordRequirementCheckIconValidStyle;
		public static Style PasswordRequirementCheckIconInvalidStyle, PasswordRequirementTitleStyle, PasswordRequirementLabelValidStyle, PasswordRequirementLabelInvalidStyle;
		public static Style BoldBasicLabelStyle, SmallHeaderLabelStyle, AcceptanceCheckboxLabel, BannerLabelBlackStyle;
		public static Style CenteredBannerLabelStyle, CustomNavigationHeaderLabelStyle, ELoanTextLabelStyle, ELoanShowDisbursementDefaultLabelStyle;
		public static Style ELoanHeaderParagraphLabelStyle, ELoanBranchInfoLabelStyle, ELoanDisclaimerLabelStyle, ELoanLoanAndPaymentTermsHeaderLabelStyle;
		public static Style ELoanMilitaryLendingHeaderLabelStyle, ELoanLoanAndPaymentTermsBodyLabelStyle, ELoanMilitaryLendingBodyLabelStyle, ELoanOfferHeaderLabelStyle;
		public static Style ELoanCenteredLabelStyle, ELoanBranchNameLabelStyle, ELoanThisIsAnOfferLabelStyle, ELoanGridLabelStyle;
		public static Style ELoanStatusKeyLabelStyle, ELoanValueLabelStyle, ELoanStatusValueLabelStyle, LoginBiometricLabelStyle;
		public static Style LoginBiometricLabelSignUpStyle, WebErrorAppVersionLabelStyle, ShowAppVersionLabelStyle, LoginMessagesHeaderLabelStyle;
		public static Style LoginMessagesLabelStyle, SubMenuLabelStyle, MyDocumentsEmptyLabelStyle, MyDocumentsViewDocLabelStyle;
		public static Style MyDocumentsExpanderLabelStyle, StCardLogoLabelStyle, UploadDocDisclaimerLabelStyle, UserLoanOptionsButtonHeaderLabel;
		public static Style UserLoanOptionsButtonLabel, WebErrorLabelStyle, WebErrorApologyLabelStyle, WebErrorContactUsLabelStyle;
		public static Style NoActiveLoansGridStyle, UserLoanOptionsOneButtonGridStyle, UserLoanOptionsTwoButtonGridStyle, UserLoanOptionsImageGridStyle;
		public static Style UploadDocStagingAreaGridStyle, LoginMessagesStackPanelStyle, LoginMessagesButtonsStackPanelStyle, StCardStackPanelStyle;
		public static Style BoxViewLineStyle, IconBackgroundStyle, ExpanderBodyFrameStyle, ExpanderContainerStyle;
		public static Style AlreBexLogoImage, WebErrorImage, AcceptanceCheckboxStyle, EnableBiometricCheckbox;
		public static Style DefaultRadioButtonStyle, DateEntryStyle;

        /// <summary>
        /// C# runs this constructor once, on first access to any static member of Styles. No Init
        /// method uses a style made by another, so these five calls could run in any order. An
        /// exception in any of them, such as a property added twice to one dictionary, becomes a
        /// TypeInitializationException and leaves the class unusable.
        /// </summary>
        static Styles () {
			InitButtons ();
			InitLabels ();
            InitContainers();
            InitImages();
            InitEntries();
        }

		/// <summary>
		/// Makes a Style aimed at T, optionally chains it to basedOn, and adds one setter per
		/// dictionary entry. Where derived and base styles set the same property, the derived value
		/// wins, and every other value comes from the base chain. An empty dictionary yields a
		/// style that only forwards to its base. Xamarin.Forms expects the base's target type to be
		/// T or a type T derives from.
		/// </summary>
		public static Style CreateStyle<T>(Dictionary<BindableProperty, object> properties, Style basedOn = null) {
			var style = new Style (typeof(T));

			// A null base just leaves BasedOn unset, so passing a base that has not been built yet
			// silently drops all inheritance instead of failing.
			if (basedOn != null) {
				style.BasedOn = basedOn;
			}

			// Keys are unique because Dictionary.Add and collection initializers throw on a
			// repeated key, so each property gets at most one setter per style.
			foreach (var property in properties) {
				style.Setters.Add(property.Key, property.Value);
			}

			return style;
		}

		/// <summary>
		/// Button styles: four plain roots (green, gold, gray, link) plus menu, invisible, cancel,
		/// close and icon buttons, then short variants built on those roots.
		/// </summary>
		private static void InitButtons() {
			// BorderRadius 0 gives square corners; font size is not set, so the control's default
			// size applies.
			Dictionary<BindableProperty, object> greenButtonStyle = new Dictionary<BindableProperty, object> ();
			greenButtonStyle.Add (Button.BorderRadiusProperty, 0);
			greenButtonStyle.Add (VisualElement.BackgroundColorProperty, Colors.DarkGreenBackgroundColor);
			greenButtonStyle.Add (Button.TextColorProperty, Colors.ButtonTextColor);
			greenButtonStyle.Add (Button.FontFamilyProperty, RegualarFont);
			greenButtonStyle.Add (View.VerticalOptionsProperty, LayoutOptions.Center);
			greenButtonStyle.Add (View.HorizontalOptionsProperty, LayoutOptions.Fill);
			GreenButtonStyle = CreateStyle<Button> (greenButtonStyle);

			Dictionary<BindableProperty, object> awesomeButtonStyle = new Dictionary<BindableProperty, object> ();
			awesomeButtonStyle.Add (Button.BorderRadiusProperty, 0);
            // Thickness(horizontal, vertical): left and right margin of 5 on iOS, 0 on Android and
            // 2 on Windows Phone, with no top or bottom margin.
            awesomeButtonStyle.Add (View.MarginProperty, new Thickness(Device.OnPlatform<double>(5,0,2),0));
			awesomeButtonStyle.Add (VisualElement.BackgroundColorProperty, Color.Transparent);
            // Width and font size use the same 30/30/20 values, so the button is as wide as one
            // character is tall.
            awesomeButtonStyle.Add (VisualElement.WidthRequestProperty, Device.OnPlatform<double>(30,30,20));
            awesomeButtonStyle.Add (Button.TextColorProperty, Colors.ButtonTextColor);
			// Text is drawn in the icon font named by FontAwesome.FontName, the same family that
			// AwesomeStyle labels use.
			awesomeButtonStyle.Add (Button.FontFamilyProperty, FontAwesome.FontName);
			awesomeButtonStyle.Add (Button.FontSizeProperty, Device.OnPlatform<double>(30,30,20));
			awesomeButtonStyle.Add (View.VerticalOptionsProperty, LayoutOptions.Center);
			awesomeButtonStyle.Add (View.HorizontalOptionsProperty, LayoutOptions.Fill);
			AwesomeButtonStyle = CreateStyle<Button> (awesomeButtonStyle);

			// Gold and gray differ only in background color: both use the small bold font and dark
			// green text.
			Dictionary<BindableProperty, object> goldButtonStyle = new Dictionary<BindableProperty, object> ();
			goldButtonStyle.Add (Button.BorderRadiusProperty, 0);
			goldButtonStyle.Add (VisualElement.BackgroundColorProperty, Colors.GoldBackgroundColor);
			goldButtonStyle.Add (Button.TextColorProperty, Colors.DarkGreenTextColor);
			goldButtonStyle.Add (Button.FontSizeProperty, FontSmallSize);
			goldButtonStyle.Add (Button.FontFamilyProperty, BoldFont);
			goldButtonStyle.Add (View.VerticalOptionsProperty, LayoutOptions.Center);
			goldButtonStyle.Add (View.HorizontalOptionsProperty, LayoutOptions.Fill);
			GoldButtonStyle = CreateStyle<Button> (goldButtonStyle);

			Dictionary<BindableProperty, object> grayButtonStyle = new Dictionary<BindableProperty, object> ();
			grayButtonStyle.Add (Button.BorderRadiusProperty, 0);
			grayButtonStyle.Add (VisualElement.BackgroundColorProperty, Colors.GrayBackgroundColor);
			grayButtonStyle.Add (Button.TextColorProperty, Colors.DarkGreenTextColor);
			grayButtonStyle.Add (Button.FontSizeProperty, FontSmallSize);
			grayButtonStyle.Add (Button.FontFamilyProperty, BoldFont);
			grayButtonStyle.Add (View.VerticalOptionsProperty, LayoutOptions.Center);
			grayButtonStyle.Add (View.HorizontalOptionsProperty, LayoutOptions.Fill);
			GrayButtonStyle = CreateStyle<Button> (grayButtonStyle);

			// Transparent background and no FontSize setter, so this looks like plain text at the
			// default button size.
			Dictionary<BindableProperty, object> linkButtonStyle = new Dictionary<BindableProperty, object> ();
			linkButtonStyle.Add (Button.BorderRadiusProperty, 0);
			linkButtonStyle.Add (VisualElement.BackgroundColorProperty, Color.Transparent);
			linkButtonStyle.Add (Button.TextColorProperty, Colors.ButtonTextColor);
			linkButtonStyle.Add (Button.FontFamilyProperty, RegualarFont);
			linkButtonStyle.Add (View.VerticalOptionsProperty, LayoutOptions.Center);
			linkButtonStyle.Add (View.HorizontalOptionsProperty, LayoutOptions.Fill);
			LinkButtonStyle = CreateStyle<Button> (linkButtonStyle);

            // Unlike the other buttons this one sets BorderWidth rather than BorderRadius, adds 20
            // units of horizontal margin, and uses FillAndExpand to take spare width in a
            // StackLayout.
            Dictionary<BindableProperty, object> menuButtonStyle = new Dictionary<BindableProperty, object>();
            menuButtonStyle.Add(Button.BorderWidthProperty, 0);
            menuButtonStyle.Add(VisualElement.BackgroundColorProperty, Color.Transparent);
            menuButtonStyle.Add(View.MarginProperty, new Thickness(20,0));
            menuButtonStyle.Add(Button.TextColorProperty, Colors.ButtonTextColor);
            menuButtonStyle.Add(Button.FontFamilyProperty, RegualarFont);
            menuButtonStyle.Add(Button.FontSizeProperty, FontLargeSize);
            menuButtonStyle.Add(View.VerticalOptionsProperty, LayoutOptions.Center);
			menuButtonStyle.Add(View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand);
            // The value given to ContentLayoutProperty here is the property's default ButtonContentLayout.
            menuButtonStyle.Add(Button.ContentLayoutProperty, Button.ContentLayoutProperty.DefaultValue);
            // The only button style aimed at ExtendedButton, so it fits controls of that type.
            MenuButtonStyle = CreateStyle<ExtendedButton>(menuButtonStyle);

			// Background and border are transparent, the border has zero width, and no text color
			// or font is set, while both layout options are Fill. The button covers whatever area
			// it is placed in without drawing anything of its own.
			Dictionary<BindableProperty, object> invisibleButtonStyle = new Dictionary<BindableProperty, object> ();
			invisibleButtonStyle.Add (Button.BorderRadiusProperty, 0);
			invisibleButtonStyle.Add (Button.BorderColorProperty, Color.Transparent);
			invisibleButtonStyle.Add (Button.BorderWidthProperty, 0);
			invisibleButtonStyle.Add (VisualElement.BackgroundColorProperty, Color.Transparent);
			invisibleButtonStyle.Add (View.VerticalOptionsProperty, LayoutOptions.Fill);
			invisibleButtonStyle.Add (View.HorizontalOptionsProperty, LayoutOptions.Fill);
			InvisibleButtonStyle = CreateStyle<Button> (invisibleButtonStyle);

			// Bold dark green text on a transparent background, aligned to the end of the row
			// instead of filling it.
			Dictionary<BindableProperty, object> linkButtonCancelStyle = new Dictionary<BindableProperty, object> ();
			linkButtonCancelStyle.Add (Button.BorderRadiusProperty, 0);
			linkButtonCancelStyle.Add (VisualElement.BackgroundColorProperty, Color.Transparent);
			linkButtonCancelStyle.Add (Button.TextColorProperty, Colors.DarkGreenTextColor);
			linkButtonCancelStyle.Add (Button.FontFamilyProperty, BoldFont);
			linkButtonCancelStyle.Add (View.VerticalOptionsProperty, LayoutOptions.Center);
			linkButtonCancelStyle.Add (View.HorizontalOptionsProperty, LayoutOptions.End);
			LinkCancelButtonStyle = CreateStyle<Button> (linkButtonCancelStyle);

			// White text and a thin white border around a 30 by 10 request, with a corner radius
			// of 4 and a uniform margin of 3.
			Dictionary<BindableProperty, object> closeButtonStyle = new Dictionary<BindableProperty, object> ();
			closeButtonStyle.Add (Button.BorderRadiusProperty, 4);
			closeButtonStyle.Add (VisualElement.BackgroundColorProperty, Color.Transparent);
			closeButtonStyle.Add (Button.TextColorProperty, Color.White);
			closeButtonStyle.Add (Button.FontFamilyProperty, BoldFont);
			closeButtonStyle.Add (VisualElement.HeightRequestProperty, 10);
			closeButtonStyle.Add (VisualElement.WidthRequestProperty, 30);
			closeButtonStyle.Add (Button.BorderWidthProperty, 0.5);
			closeButtonStyle.Add (Button.BorderColorProperty, Color.White);
			closeButtonStyle.Add (View.MarginProperty, 3);
			ButtonCloseStyle = CreateStyle<Button> (closeButtonStyle);

			// Inherits font, layout options and square corners from LinkButtonStyle. The
			// background setter repeats the base value, and only the text color changes to
			// Colors.LinkBlue.
			AlertConfirmButtonStyle = CreateStyle<Button>(new Dictionary<BindableProperty, object> {
				{ VisualElement.BackgroundColorProperty, Color.Transparent }, { Button.TextColorProperty, Colors.LinkBlue } }, LinkButtonStyle);
			// Only moves the icon button to the start of its row; size, margin and icon font come
			// from AwesomeButtonStyle.
			AwesomeBackArrowButtonStyle = CreateStyle<Button>(new Dictionary<BindableProperty, object> {
				{ View.HorizontalOptionsProperty, LayoutOptions.Start } }, AwesomeButtonStyle);
			// Font size 20 replaces the 30/30/20 platform value, but the inherited width request
			// stays 30 on iOS and Android.
			AwesomeButtonRegularStyle = CreateStyle<Button>(new Dictionary<BindableProperty, object> {
				{ Button.TextColorProperty, Colors.DarkGreenTextColor }, { Button.FontSizeProperty, 20.0 } }, AwesomeButtonStyle);
			// A larger icon: font size 40 and width 60 replace the base values, and the remaining
			// setters are inherited.
			UploadDocAwesomeButtonStyle = CreateStyle<Button>(new Dictionary<BindableProperty, object> {
				{ Button.TextColorProperty, Colors.DarkGreenTextColor }, { Button.FontSizeProperty, 40.0 }, { VisualElement.WidthRequestProperty, 60.0 } }, AwesomeButtonStyle);
			// These two swap the bold font back to the regular one and keep all other gold or gray
			// settings.
			GoldButtonNormalTextStyle = CreateStyle<Button>(new Dictionary<BindableProperty, object> {
				{ Button.FontFamilyProperty, RegualarFont } }, GoldButtonStyle);
			GrayButtonNormalTextStyle = CreateStyle<Button>(new Dictionary<BindableProperty, object> {
				{ Button.FontFamilyProperty, RegualarFont } }, GrayButtonStyle);
			// With an empty dictionary this matches GrayButtonStyle, but it is a separate Style
			// object, so setters can be added here without touching the gray button.
			PreviousButtonStyle = CreateStyle<Button>(new Dictionary<BindableProperty, object>(), GrayButtonStyle);
		}

        /// <summary>
        /// Layout styles for grids, stack layouts, box views, frames, the map and a list view. Most
        /// grid styles chain through BaseGridStyle to SimpleGridStyle.
        /// </summary>
        private static void InitContainers() {
            Dictionary<BindableProperty, object> simpleGridStyle = new Dictionary<BindableProperty, object>();
            // Grid.HorizontalOptionsProperty and similar names reach static fields inherited from
            // View and Layout, so they are the same BindableProperty objects used on other
            // controls.
            simpleGridStyle.Add(Grid.HorizontalOptionsProperty, LayoutOptions.Fill);
            simpleGridStyle.Add(Grid.VerticalOptionsProperty, LayoutOptions.Fill);
            simpleGridStyle.Add(Grid.ColumnSpacingProperty, 0.0);
            simpleGridStyle.Add(Grid.RowSpacingProperty, 0.0);
            simpleGridStyle.Add(Grid.PaddingProperty, 0.0);
			// The root grid style: no spacing or padding, fills in both directions, and clips
			// children to its bounds.
			simpleGridStyle.Add(Grid.IsClippedToBoundsProperty, true);
            SimpleGridStyle = CreateStyle<Grid>(simpleGridStyle);

			Dictionary<BindableProperty, object> baseGridStyle = new Dictionary<BindableProperty, object>();
			baseGridStyle.Add(Grid.RowSpacingProperty, 15.0);
			baseGridStyle.Add(Grid.PaddingProperty, 15.0);
            // Inherits fill options, zero column spacing and clipping from SimpleGridStyle, then
            // replaces row spacing and padding with 15.
            BaseGridStyle = CreateStyle<Grid>(baseGridStyle, SimpleGridStyle);


			Dictionary<BindableProperty, object> loginGridStyle = new Dictionary<BindableProperty, object>();
			loginGridStyle.Add(Grid.PaddingProperty, 0);
			loginGridStyle.Add(Grid.VerticalOptionsProperty, LayoutOptions.FillAndExpand);
			loginGridStyle.Add(Grid.RowSpacingProperty, 15);
			// Resulting values: padding 0, row spacing 15 (same as the base), column spacing 0,
			// fill horizontally and FillAndExpand vertically, clipped.
			LoginGridStyle = CreateStyle<Grid>(loginGridStyle, BaseGridStyle);

			Dictionary<BindableProperty, object> profileGridStyle = new Dictionary<BindableProperty, object>();
			// Thickness(10, 0, 10, 0) is left 10, top 0, right 10, bottom 0, so the grid is inset
			// 10 from each side only.
			profileGridStyle.Add(Grid.MarginProperty, new Thickness(10, 0,10,0));
			profileGridStyle.Add(Grid.ColumnSpacingProperty, 10.0);
			profileGridStyle.Add(Grid.RowSpacingProperty, 0.0);
			profileGridStyle.Add(Grid.PaddingProperty, 0.0);
			ProfileGridStyle = CreateStyle<Grid>(profileGridStyle, BaseGridStyle);

			Dictionary<BindableProperty, object> menuGridStyle = new Dictionary<BindableProperty, object>();
			menuGridStyle.Add(Grid.ColumnSpacingProperty, 5.0);
			menuGridStyle.Add(Grid.RowSpacingProperty, 0.0);
			menuGridStyle.Add(Grid.PaddingProperty, 0.0);
			menuGridStyle.Add(Grid.MarginProperty, new Thickness(0));
			// Sets spacing and padding to zero and keeps 5 units between columns, so in practice
			// it is SimpleGridStyle with column gaps.
			MenuGridStyle = CreateStyle<Grid>(menuGridStyle, BaseGridStyle);

			Dictionary<BindableProperty, object> notificationSummaryGridStyle = new Dictionary<BindableProperty, object>();
			notificationSummaryGridStyle.Add(Grid.ColumnSpacingProperty, 5.0);
			notificationSummaryGridStyle.Add(Grid.RowSpacingProperty, 0.0);
			notificationSummaryGridStyle.Add(Grid.PaddingProperty, 0.0);
			notificationSummaryGridStyle.Add(VisualElement.BackgroundColorProperty, Color.White);
			// Same spacing as the menu grid but with a white background; MessageSummaryGridStyle
			// builds on this one.
			NotificationSummaryGridStyle = CreateStyle<Grid>(notificationSummaryGridStyle, BaseGridStyle);

			Dictionary<BindableProperty, object> myAccountSummaryGridStyle = new Dictionary<BindableProperty, object>();
			myAccountSummaryGridStyle.Add(VisualElement.BackgroundColorProperty, Colors.DarkGreenBackgroundColor);
			myAccountSummaryGridStyle.Add(View.VerticalOptionsProperty, LayoutOptions.Fill);
			// Thickness(15, 10) means 15 on the left and right and 10 on the top and bottom.
			myAccountSummaryGridStyle.Add(Grid.PaddingProperty, new Thickness (15, 10));
			MyAccountSummaryGridStyle = CreateStyle<Grid>(myAccountSummaryGridStyle, BaseGridStyle);

			Dictionary<BindableProperty, object> myAccountButtonGridStyle = new Dictionary<BindableProperty, object>();
			myAccountButtonGridStyle.Add(View.VerticalOptionsProperty, LayoutOptions.Fill);
			myAccountButtonGridStyle.Add(Grid.PaddingProperty, new Thickness (15, 10));
			myAccountButtonGridStyle.Add(Grid.ColumnSpacingProperty, 15);
			MyAccountButtonGridStyle = CreateStyle<Grid>(myAccountButtonGridStyle, BaseGridStyle);

			Dictionary<BindableProperty, object> myAccountDataGridStyle = new Dictionary<BindableProperty, object>();
			myAccountDataGridStyle.Add(View.VerticalOptionsProperty, LayoutOptions.Fill);
			myAccountDataGridStyle.Add(View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand);
			myAccountDataGridStyle.Add(Grid.PaddingProperty, new Thickness (15, 10));
			MyAccountDataGridStyle = CreateStyle<Grid>(myAccountDataGridStyle, BaseGridStyle);

			Dictionary<BindableProperty, object> accountDetailGridStyle = new Dictionary<BindableProperty, object>();
			// Resetting row spacing and padding to 0 undoes both BaseGridStyle overrides, so the
			// result matches SimpleGridStyle's values. ContactUsAddressGridStyle and
			// GetCreditReportAddressGridStyle below do the same.
			accountDetailGridStyle.Add(Grid.RowSpacingProperty, 0.0);
			accountDetailGridStyle.Add(Grid.PaddingProperty, 0.0);
			AccountDetailGridStyle = CreateStyle<Grid>(accountDetailGridStyle, BaseGridStyle);

			// Root stack layout style: no padding or spacing between children, and FillAndExpand
			// vertically.
			Dictionary<BindableProperty, object> baseStackLayoutStyle = new Dictionary<BindableProperty, object>();
			baseStackLayoutStyle.Add(StackLayout.VerticalOptionsProperty, LayoutOptions.FillAndExpand);
			baseStackLayoutStyle.Add(StackLayout.PaddingProperty, 0);
			baseStackLayoutStyle.Add(StackLayout.SpacingProperty, 0);
			BaseStackLayoutStyle = CreateStyle<StackLayout>(baseStackLayoutStyle);

			Dictionary<BindableProperty, object> contactUsStackLayoutStyle = new Dictionary<BindableProperty, object>();
			contactUsStackLayoutStyle.Add(StackLayout.VerticalOptionsProperty, LayoutOptions.FillAndExpand);
			contactUsStackLayoutStyle.Add(StackLayout.MarginProperty, 15);
			contactUsStackLayoutStyle.Add(StackLayout.SpacingProperty, 15);
			// The vertical option repeats the base value; the real changes are a margin of 15 and
			// spacing of 15 between children.
			ContactUsStackLayoutStyle = CreateStyle<StackLayout>(contactUsStackLayoutStyle, BaseStackLayoutStyle);

			Dictionary<BindableProperty, object> stackLayoutMenuStyle = new Dictionary<BindableProperty, object>();
			stackLayoutMenuStyle.Add(VisualElement.BackgroundColorProperty , Colors.MenuBackgroundColor);
			// Adds only a background color; zero padding and spacing come from
			// BaseStackLayoutStyle.
			StackLayoutMenuStyle = CreateStyle<StackLayout>(stackLayoutMenuStyle, BaseStackLayoutStyle);

			// This dictionary, despite its name, feeds BoxViewTopStyle: a 20-unit-high strip in
			// the light green color. The map style is built from mapViewStyle below.
			Dictionary<BindableProperty, object> mapStyle = new Dictionary<BindableProperty, object> ();
			mapStyle.Add(VisualElement.HeightRequestProperty, 20);
			mapStyle.Add(BoxView.ColorProperty, Colors.LightGreenBackgroundColor);
			BoxViewTopStyle = CreateStyle<BoxView>(mapStyle);

			Dictionary<BindableProperty, object> boxViewHeaderStyle = new Dictionary<BindableProperty, object>();
			boxViewHeaderStyle.Add(VisualElement.HeightRequestProperty, 40);
			boxViewHeaderStyle.Add(BoxView.ColorProperty, Colors.DarkGreenBackgroundColor);
			BoxViewHeaderStyle = CreateStyle<BoxView>(boxViewHeaderStyle);

			// Shows the map as hybrid imagery with the user's location, and turns on two
			// ExtendedMapView properties; the style only fits controls of type ExtendedMapView.
			Dictionary<BindableProperty, object> mapViewStyle = new Dictionary<BindableProperty, object>();
			mapViewStyle.Add(View.VerticalOptionsProperty, LayoutOptions.Fill);
			mapViewStyle.Add(View.HorizontalOptionsProperty, LayoutOptions.Fill);
			mapViewStyle.Add(Map.MapTypeProperty, MapType.Hybrid);
			mapViewStyle.Add(Map.IsShowingUserProperty, true);
			mapViewStyle.Add(ExtendedMapView.ZoomToLocationProperty, true);
			mapViewStyle.Add(ExtendedMapView.ShowInfoLinkProperty, true);
			MapStyle = CreateStyle<ExtendedMapView>(mapViewStyle);

			Dictionary<BindableProperty, object> contactUsAddressGridStyle = new Dictionary<BindableProperty, object>();
			contactUsAddressGridStyle.Add(Grid.RowSpacingProperty, 0.0);
			contactUsAddressGridStyle.Add(Grid.PaddingProperty, 0.0);
			ContactUsAddressGridStyle = CreateStyle<Grid>(contactUsAddressGridStyle, BaseGridStyle);

			Dictionary<BindableProperty, object> accountDetailListViewStyle = new Dictionary<BindableProperty, object>();
			// Grid.MarginProperty is the Margin property inherited from View, so it applies to a
			// ListView as well; rows are fixed at 30 units.
			accountDetailListViewStyle.Add(Grid.MarginProperty, 0);
			accountDetailListViewStyle.Add(ListView.RowHeightProperty, 30);
			AccountDetailListViewStyle = CreateStyle<ListView>(accountDetailListViewStyle);

            Dictionary<BindableProperty, object> menuNotificationHighlightStyle = new Dictionary<BindableProperty, object>();
            menuNotificationHighlightStyle.Add(ExtendedView.FillColorProperty, Colors.GoldBackgroundColor);
            menuNotificationHighlightStyle.Add(ExtendedView.VerticalOptionsProperty, LayoutOptions.Fill);
            menuNotificationHighlightStyle.Add(ExtendedView.HorizontalOptionsProperty, LayoutOptions.Fill);
            // Corner radius is 7 on iOS, 15 on Android and 10 on Windows Phone, with a gold fill
            // that stretches to its container.
            menuNotificationHighlightStyle.Add(ExtendedView.CornerRadiusProperty, Device.OnPlatform<int>(7, 15, 10));
            MenuNotificationHighlightStyle = CreateStyle<ExtendedView>(menuNotificationHighlightStyle);

			// Centered white panel with a 30-unit margin and 5-unit padding.
			// MessageLayoutStackPanelStyle below has the same six setters and the same base, but
			// is a separate object.
			Dictionary<BindableProperty, object> stackLayoutFingerPrintLayoutStyle = new Dictionary<BindableProperty, object>();
			stackLayoutFingerPrintLayoutStyle.Add(VisualElement.BackgroundColorProperty, Colors.WhiteBackgroundColor);
			stackLayoutFingerPrintLayoutStyle.Add(StackLayout.OrientationProperty, StackOrientation.Vertical);
			stackLayoutFingerPrintLayoutStyle.Add(View.HorizontalOptionsProperty, LayoutOptions.Center);
			stackLayoutFingerPrintLayoutStyle.Add(View.VerticalOptionsProperty, LayoutOptions.Center);
			stackLayoutFingerPrintLayoutStyle.Add(View.MarginProperty, new Thickness(30, 30));
			stackLayoutFingerPrintLayoutStyle.Add(StackLayout.PaddingProperty, new Thickness (5, 5));
			StackLayoutFingerPrintStyle = CreateStyle<StackLayout>(stackLayoutFingerPrintLayoutStyle, BaseStackLayoutStyle);

			Dictionary<BindableProperty, object> renewalStackPanelStyle = new Dictionary<BindableProperty, object>();
			renewalStackPanelStyle.Add(VisualElement.BackgroundColorProperty, Colors.DarkGreenBackgroundColor);
			renewalStackPanelStyle.Add(View.VerticalOptionsProperty, LayoutOptions.Fill);
			// Padding 5 replaces the base's 0, and horizontal orientation lays children out in one
			// row.
			renewalStackPanelStyle.Add(StackLayout.PaddingProperty, 5);
			renewalStackPanelStyle.Add(StackLayout.OrientationProperty, StackOrientation.Horizontal);
			RenewalStackPanelStyle = CreateStyle<StackLayout>(renewalStackPanelStyle, BaseStackLayoutStyle);

			// Built without a base, so it gets no fill options, column spacing or clipping from
			// SimpleGridStyle; only the four properties listed here are set.
			Dictionary<BindableProperty, object> notificationDetailHeaderGridStyle = new Dictionary<BindableProperty, object>();
			notificationDetailHeaderGridStyle.Add(Grid.BackgroundColorProperty, Colors.LightGrayBackgroundColor);
			notificationDetailHeaderGridStyle.Add(Grid.RowSpacingProperty, 15.0);
			notificationDetailHeaderGridStyle.Add(Grid.PaddingProperty, 15.0);
			notificationDetailHeaderGridStyle.Add(Grid.MarginProperty, 0.0);
			NotificatonDetailHeaderGridStyle = CreateStyle<Grid>(notificationDetailHeaderGridStyle);

			Dictionary<BindableProperty, object> gridAddressStyle = new Dictionary<BindableProperty, object>();
			gridAddressStyle.Add(Grid.RowSpacingProperty, 0.0);
			gridAddressStyle.Add(Grid.PaddingProperty, 0.0);
			GetCreditReportAddressGridStyle = CreateStyle<Grid>(gridAddressStyle, BaseGridStyle);

			Dictionary<BindableProperty, object> messageDetailHeaderGridStyle = new Dictionary<BindableProperty, object>();
			messageDetailHeaderGridStyle.Add(Grid.RowSpacingProperty, 3.0);
			messageDetailHeaderGridStyle.Add(Grid.PaddingProperty, 10.0);
			// Resulting values: light gray background and margin 0 from the base, then row spacing
			// 3 and padding 10 replace its 15 and 15.
			MessageDetailHeaderGridStyle = CreateStyle<Grid> (messageDetailHeaderGridStyle,NotificatonDetailHeaderGridStyle);

			Dictionary<BindableProperty, object> messageSummaryGridStyle = new Dictionary<BindableProperty, object>();
			// An empty dictionary chains through NotificationSummaryGridStyle and BaseGridStyle to
			// SimpleGridStyle, three levels of base.
			MessageSummaryGridStyle = CreateStyle<Grid>(messageSummaryGridStyle, NotificationSummaryGridStyle);

			Dictionary<BindableProperty, object> messageLayoutStackPanelStyle = new Dictionary<BindableProperty, object>();
			messageLayoutStackPanelStyle.Add (VisualElement.BackgroundColorProperty, Colors.WhiteBackgroundColor);
			messageLayoutStackPanelStyle.Add (StackLayout.OrientationProperty, StackOrientation.Vertical);
			messageLayoutStackPanelStyle.Add (View.HorizontalOptionsProperty, LayoutOptions.Center);
			messageLayoutStackPanelStyle.Add (View.VerticalOptionsProperty, LayoutOptions.Center);
			messageLayoutStackPanelStyle.Add (View.MarginProperty, new Thickness(30, 30));
			messageLayoutStackPanelStyle.Add (StackLayout.PaddingProperty, new Thickness (5, 5));
			MessageLayoutStackPanelStyle = CreateStyle<StackLayout>(messageLayoutStackPanelStyle, BaseStackLayoutStyle);

			// A single dark green row; zero padding and spacing come from BaseStackLayoutStyle.
			Dictionary<BindableProperty, object> messageHeaderStackPanelStyle = new Dictionary<BindableProperty, object>();
			messageHeaderStackPanelStyle.Add (VisualElement.BackgroundColorProperty, Colors.DarkGreenBackgroundColor);
			messageHeaderStackPanelStyle.Add (StackLayout.OrientationProperty, StackOrientation.Horizontal);
			MessageHeaderStackPanelStyle = CreateStyle<StackLayout>(messageHeaderStackPanelStyle, BaseStackLayoutStyle);
  
			// Rounded gold card with a shadow and a fixed height of 48. The outline uses the same
			// gold as the background, and inner padding is 0, so content runs to the edges.
			Dictionary<BindableProperty, object> messageListItemFrameStyle = new Dictionary<BindableProperty, object>();
			messageListItemFrameStyle.Add (Frame.CornerRadiusProperty, 6);
			messageListItemFrameStyle.Add (Frame.HasShadowProperty, true);
			messageListItemFrameStyle.Add (Frame.HorizontalOptionsProperty, LayoutOptions.FillAndExpand);
			messageListItemFrameStyle.Add (Frame.MarginProperty, new Thickness(6));
			messageListItemFrameStyle.Add (Frame.PaddingProperty, new Thickness(0));
			messageListItemFrameStyle.Add (Frame.BackgroundColorProperty, Colors.GoldBackgroundColor);
			messageListItemFrameStyle.Add (Frame.OutlineColorProperty, Colors.GoldBackgroundColor);
			messageListItemFrameStyle.Add (Frame.HeightRequestProperty, 48);
			MessageListItemFrameStyle = CreateStyle<Frame>(messageListItemFrameStyle);

			// BaseGridStyle's spacing and padding on a dark green background.
			NoActiveLoansGridStyle = CreateStyle<Grid>(new Dictionary<BindableProperty, object> {
				{ VisualElement.BackgroundColorProperty, Colors.DarkGreenBackgroundColor } }, BaseGridStyle);
			// Padding (15, 10) replaces BaseGridStyle's 15 on all sides.
			UserLoanOptionsOneButtonGridStyle = CreateStyle<Grid>(new Dictionary<BindableProperty, object> {
				{ Grid.PaddingProperty, new Thickness(15, 10) } }, BaseGridStyle);
			// Three levels of base: padding (15, 10) from the one-button style, and column spacing
			// 15 replaces 0 to separate two buttons.
			UserLoanOptionsTwoButtonGridStyle = CreateStyle<Grid>(new Dictionary<BindableProperty, object> {
				{ Grid.ColumnSpacingProperty, 15.0 } }, UserLoanOptionsOneButtonGridStyle);
			// Starts from SimpleGridStyle, not BaseGridStyle, so it keeps zero spacing and padding
			// and only expands vertically.
			UserLoanOptionsImageGridStyle = CreateStyle<Grid>(new Dictionary<BindableProperty, object> {
				{ Grid.VerticalOptionsProperty, LayoutOptions.FillAndExpand } }, SimpleGridStyle);
			// Light gray background and a uniform margin of 10 around BaseGridStyle's padding.
			UploadDocStagingAreaGridStyle = CreateStyle<Grid>(new Dictionary<BindableProperty, object> {
				{ VisualElement.BackgroundColorProperty, Colors.LightGrayBackgroundColor }, { Grid.MarginProperty, new Thickness(10) } }, BaseGridStyle);
			// One of these stack styles sets margin (outside) and the other sets padding (inside),
			// both 15, with different spacing between children: 10 and 15.
			LoginMessagesStackPanelStyle = CreateStyle<StackLayout>(new Dictionary<BindableProperty, object> {
				{ StackLayout.MarginProperty, new Thickness(15) }, { StackLayout.SpacingProperty, 10.0 } }, BaseStackLayoutStyle);
			LoginMessagesButtonsStackPanelStyle = CreateStyle<StackLayout>(new Dictionary<BindableProperty, object> {
				{ StackLayout.PaddingProperty, new Thickness(15) }, { StackLayout.SpacingProperty, 15.0 } }, BaseStackLayoutStyle);
			StCardStackPanelStyle = CreateStyle<StackLayout>(new Dictionary<BindableProperty, object> {
				{ VisualElement.BackgroundColorProperty, Colors.WhiteBackgroundColor }, { StackLayout.SpacingProperty, 10.0 } }, BaseStackLayoutStyle);
			// A 1-unit-high box in the light gray border color, used as a horizontal rule.
			BoxViewLineStyle = CreateStyle<BoxView>(new Dictionary<BindableProperty, object> {
				{ VisualElement.HeightRequestProperty, 1.0 }, { BoxView.ColorProperty, Colors.LightGrayBorderColor } });
			// Dark green box with corners rounded by 5.
			IconBackgroundStyle = CreateStyle<BoxView>(new Dictionary<BindableProperty, object> {
				{ BoxView.ColorProperty, Colors.DarkGreenBackgroundColor }, { BoxView.CornerRadiusProperty, new CornerRadius(5) } });
			// Light gray border, no shadow, margin 15 at the sides and 5 at the top and bottom.
			ExpanderBodyFrameStyle = CreateStyle<Frame>(new Dictionary<BindableProperty, object> {
				{ Frame.BorderColorProperty, Colors.LightGrayBorderColor }, { Frame.HasShadowProperty, false }, { Frame.MarginProperty, new Thickness(15, 5) } });
			// Fully qualified type from Xamarin.CommunityToolkit; only the outer margin is set.
			ExpanderContainerStyle = CreateStyle<Xamarin.CommunityToolkit.UI.Views.Expander>(new Dictionary<BindableProperty, object> {
				{ View.MarginProperty, new Thickness(15, 10) } });
		}

		/// <summary>
		/// Input control styles: entries, the map search bar, check boxes, a radio button and a
		/// date picker. Email, password and phone entries each start their own chain, and the code
		/// entries build on InputStyle.
		/// </summary>
		private static void InitEntries() {
			Dictionary<BindableProperty, object> inputBaseStyle = new Dictionary<BindableProperty, object>();
			inputBaseStyle.Add(Entry.FontFamilyProperty, RegualarFont);
			inputBaseStyle.Add(Entry.FontSizeProperty, FontNormalSize);
			inputBaseStyle.Add(Entry.TextColorProperty, Colors.TextColor);
			// HasBorderProperty belongs to ExtendedEntry, so styles in this chain are aimed at
			// ExtendedEntry rather than Entry.
			inputBaseStyle.Add(ExtendedEntry.HasBorderProperty, true);

			// Kept in a local and never exposed; other styles reach it only through InputStyle.
			var entryStyle = CreateStyle<ExtendedEntry>(inputBaseStyle);

			Dictionary<BindableProperty, object> regularInputStyle = new Dictionary<BindableProperty, object>();
			regularInputStyle.Add(Entry.HorizontalTextAlignmentProperty, TextAlignment.Start);
			regularInputStyle.Add(ExtendedEntry.DisableSpellcheckProperty, true);
			regularInputStyle.Add(VisualElement.BackgroundColorProperty, Color.White);

			// Resulting setters: regular font at FontNormalSize, Colors.TextColor text, border on,
			// start-aligned text, spellcheck off, and a white background.
			InputStyle = CreateStyle<ExtendedEntry>(regularInputStyle, entryStyle);

			Dictionary<BindableProperty, object> numericInputStyle = new Dictionary<BindableProperty, object>();
			numericInputStyle.Add(VisualElement.HeightRequestProperty, 40.0);
			numericInputStyle.Add(Entry.FontFamilyProperty, RegualarFont);
			numericInputStyle.Add(Entry.FontSizeProperty, FontNormalSize);
			numericInputStyle.Add(Entry.TextColorProperty, Colors.TextColor);
			numericInputStyle.Add(VisualElement.BackgroundColorProperty, Color.White);

			var numericEntryBaseStyle = CreateStyle<Entry>(numericInputStyle);

			// A standalone style that repeats the font, size and color setters instead of basing
			// on InputStyle, so it has no border or spellcheck setters. Placeholder text here is a
			// fixed English literal.
			Dictionary<BindableProperty, object> emailEntryStyle = new Dictionary<BindableProperty, object>();
			emailEntryStyle.Add(VisualElement.HeightRequestProperty, 40.0);
			emailEntryStyle.Add(View.VerticalOptionsProperty, LayoutOptions.Fill);
			emailEntryStyle.Add(VisualElement.BackgroundColorProperty, Color.White);
			emailEntryStyle.Add(View.HorizontalOptionsProperty, LayoutOptions.Fill);
			emailEntryStyle.Add(Entry.PlaceholderProperty, "Email Address");
			// Keyboard.Email asks the platform for its email keyboard layout.
			emailEntryStyle.Add(Entry.KeyboardProperty, Keyboard.Email);
			emailEntryStyle.Add(Entry.FontFamilyProperty, RegualarFont);
			emailEntryStyle.Add(Entry.FontSizeProperty, FontNormalSize);
			emailEntryStyle.Add(Entry.TextColorProperty, Colors.TextColor);
			EmailEntryStyle = CreateStyle<ExtendedEntry>(emailEntryStyle);

			Dictionary<BindableProperty, object> newEmailEntryStyle = new Dictionary<BindableProperty, object>();
			newEmailEntryStyle.Add(Entry.PlaceholderProperty, "New Email Address");
			// Inherits every setting from EmailEntryStyle and only changes the placeholder;
			// ConfirmEmailEntryStyle below works the same way.
			NewEmailEntryStyle = CreateStyle<ExtendedEntry>(newEmailEntryStyle, EmailEntryStyle);

			Dictionary<BindableProperty, object> confirmEmailEntryStyle = new Dictionary<BindableProperty, object>();
			confirmEmailEntryStyle.Add(Entry.PlaceholderProperty, "Confirm Email Address");
			ConfirmEmailEntryStyle = CreateStyle<ExtendedEntry>(confirmEmailEntryStyle, EmailEntryStyle);

			// Unlike the email style, this one sets no HeightRequest or TextColor, so those come
			// from the control's defaults. IsPassword masks the typed characters.
			Dictionary<BindableProperty, object> passwordEntryStyle = new Dictionary<BindableProperty, object>();
			passwordEntryStyle.Add(View.VerticalOptionsProperty, LayoutOptions.Fill);
			passwordEntryStyle.Add(View.HorizontalOptionsProperty, LayoutOptions.Fill);
			passwordEntryStyle.Add(Entry.PlaceholderProperty, "Password");
			passwordEntryStyle.Add(Entry.FontFamilyProperty, RegualarFont);
			passwordEntryStyle.Add(VisualElement.BackgroundColorProperty, Color.White);
			passwordEntryStyle.Add(Entry.FontSizeProperty, FontNormalSize);
			passwordEntryStyle.Add(Entry.IsPasswordProperty, true);
			PasswordEntryStyle = CreateStyle<ExtendedEntry>(passwordEntryStyle);

			Dictionary<BindableProperty, object> currentPasswordEntryStyle = new Dictionary<BindableProperty, object>();
			currentPasswordEntryStyle.Add(Entry.PlaceholderProperty, "Current Password");
			// The current, new and confirm password styles differ from PasswordEntryStyle and from
			// each other only in placeholder text.
			CurrentPasswordEntryStyle = CreateStyle<ExtendedEntry>(currentPasswordEntryStyle, PasswordEntryStyle);

			Dictionary<BindableProperty, object> newPasswordEntryStyle = new Dictionary<BindableProperty, object>();
			newPasswordEntryStyle.Add(Entry.PlaceholderProperty, "New Password");
			NewPasswordEntryStyle = CreateStyle<ExtendedEntry>(newPasswordEntryStyle, PasswordEntryStyle);

			Dictionary<BindableProperty, object> confirmPasswordEntryStyle = new Dictionary<BindableProperty, object>();
			confirmPasswordEntryStyle.Add(Entry.PlaceholderProperty, "Confirm Password");
			ConfirmPasswordEntryStyle = CreateStyle<ExtendedEntry>(confirmPasswordEntryStyle, PasswordEntryStyle);

			// Aimed at plain Entry rather than ExtendedEntry, with the telephone keyboard and no
			// TextColor setter.
			Dictionary<BindableProperty, object> phoneNumberEntryStyle = new Dictionary<BindableProperty, object>();
			phoneNumberEntryStyle.Add(View.VerticalOptionsProperty, LayoutOptions.Fill);
			phoneNumberEntryStyle.Add(VisualElement.BackgroundColorProperty, Color.White);
			phoneNumberEntryStyle.Add(View.HorizontalOptionsProperty, LayoutOptions.Fill);
			phoneNumberEntryStyle.Add(Entry.PlaceholderProperty, "Phone #");
			phoneNumberEntryStyle.Add(Entry.KeyboardProperty, Keyboard.Telephone);
			phoneNumberEntryStyle.Add(Entry.FontFamilyProperty, RegualarFont);
			phoneNumberEntryStyle.Add(Entry.FontSizeProperty, FontNormalSize);
			PhoneNumberEntryStyle = CreateStyle<Entry>(phoneNumberEntryStyle);

			// Based on InputStyle, so it also gets border, spellcheck off and text color. It adds
			// a height of 40 and the numeric keyboard; the white background repeats the base
			// value.
			Dictionary<BindableProperty, object> numberEntryStyle = new Dictionary<BindableProperty, object>();
			numberEntryStyle.Add(VisualElement.HeightRequestProperty, 40.0);
			numberEntryStyle.Add(View.VerticalOptionsProperty, LayoutOptions.Fill);
			numberEntryStyle.Add(View.HorizontalOptionsProperty, LayoutOptions.Fill);
			numberEntryStyle.Add(VisualElement.BackgroundColorProperty, Color.White);
			numberEntryStyle.Add(Entry.PlaceholderProperty, "Loan/Account #");
			numberEntryStyle.Add(Entry.KeyboardProperty, Keyboard.Numeric);
			NumberEntryStyle = CreateStyle<ExtendedEntry>(numberEntryStyle, InputStyle);

			// Same setters as NumberEntryStyle except for the placeholder;
			// ConfirmationCodeEntryStyle below follows the same pattern.
			Dictionary<BindableProperty, object> registrationCodeEntryStyle = new Dictionary<BindableProperty, object>();
			registrationCodeEntryStyle.Add(VisualElement.HeightRequestProperty, 40.0);
			registrationCodeEntryStyle.Add(View.VerticalOptionsProperty, LayoutOptions.Fill);
			registrationCodeEntryStyle.Add(View.HorizontalOptionsProperty, LayoutOptions.Fill);
			registrationCodeEntryStyle.Add(VisualElement.BackgroundColorProperty, Color.White);
			registrationCodeEntryStyle.Add(Entry.PlaceholderProperty, "Registration Code");
			registrationCodeEntryStyle.Add(Entry.KeyboardProperty, Keyboard.Numeric);
			RegistrationCodeEntryStyle = CreateStyle<ExtendedEntry>(registrationCodeEntryStyle, InputStyle);

			Dictionary<BindableProperty, object> confirmationCodeEntryStyle = new Dictionary<BindableProperty, object>();
			confirmationCodeEntryStyle.Add(VisualElement.HeightRequestProperty, 40.0);
			confirmationCodeEntryStyle.Add(View.VerticalOptionsProperty, LayoutOptions.Fill);
			confirmationCodeEntryStyle.Add(View.HorizontalOptionsProperty, LayoutOptions.Fill);
			confirmationCodeEntryStyle.Add(VisualElement.BackgroundColorProperty, Color.White);
			confirmationCodeEntryStyle.Add(Entry.PlaceholderProperty, "Confirmation Code");
			confirmationCodeEntryStyle.Add(Entry.KeyboardProperty, Keyboard.Numeric);
			ConfirmationCodeEntryStyle = CreateStyle<ExtendedEntry>(confirmationCodeEntryStyle, InputStyle);

			Dictionary<BindableProperty, object> mapSearchBarStyle = new Dictionary<BindableProperty, object>();
			mapSearchBarStyle.Add(SearchBar.FontFamilyProperty, RegualarFont);
			mapSearchBarStyle.Add(SearchBar.FontSizeProperty, FontNormalSize);
			// LabelResources.SearchLocation is read once, during static initialization, so the
			// placeholder keeps whatever text that property returned at that moment.
			mapSearchBarStyle.Add(SearchBar.PlaceholderProperty, LabelResources.SearchLocation);
			mapSearchBarStyle.Add(VisualElement.BackgroundColorProperty, Color.White);
			MapSearchBarStyle = CreateStyle<SearchBar>(mapSearchBarStyle);

			// Check box color and vertical centering; EnableBiometricCheckbox inherits both
			// through an empty dictionary.
			AcceptanceCheckboxStyle = CreateStyle<CheckBox>(new Dictionary<BindableProperty, object> {
				{ CheckBox.ColorProperty, Colors.DarkGreenBackgroundColor }, { View.VerticalOptionsProperty, LayoutOptions.Center } });
			EnableBiometricCheckbox = CreateStyle<CheckBox>(new Dictionary<BindableProperty, object>(), AcceptanceCheckboxStyle);
			// Radio button text uses the same font, size and color as BasicLabelStyle labels.
			DefaultRadioButtonStyle = CreateStyle<RadioButton>(new Dictionary<BindableProperty, object> {
				{ RadioButton.TextColorProperty, Colors.TextColor }, { RadioButton.FontFamilyProperty, RegualarFont }, { RadioButton.FontSizeProperty, FontNormalSize } });
			// The date picker matches the entry styles: regular font, FontNormalSize,
			// Colors.TextColor text and a white background.
			DateEntryStyle = CreateStyle<DatePicker>(new Dictionary<BindableProperty, object> {
				{ DatePicker.FontFamilyProperty, RegualarFont }, { DatePicker.FontSizeProperty, FontNormalSize }, { DatePicker.TextColorProperty, Colors.TextColor }, { VisualElement.BackgroundColorProperty, Color.White } });
		}

		/// <summary>
		/// Image styles, most of which also set the image source file, plus the waiting indicator's
		/// label style.
		/// </summary>
		private static void InitImages() {
			// No source is set, so this style only sizes the image: width 100, scaled to fit
			// without distortion.
			Dictionary<BindableProperty, object> loginMainImageStyle = new Dictionary<BindableProperty, object>();
			loginMainImageStyle.Add(Image.AspectProperty, Aspect.AspectFit);
			loginMainImageStyle.Add(Image.WidthRequestProperty, 100);
			LoginMainImage = CreateStyle<Image>(loginMainImageStyle);

			Dictionary<BindableProperty, object> loginLogoImageStyle = new Dictionary<BindableProperty, object>();
			loginLogoImageStyle.Add(Image.SourceProperty, "login_logo.png");
			// An integer margin of 30 on all sides around the logo file.
			loginLogoImageStyle.Add(View.MarginProperty, 30);
			LoginLogoImage = CreateStyle<Image>(loginLogoImageStyle);

			Dictionary<BindableProperty, object> loginBackgroundStyle = new Dictionary<BindableProperty, object>();
			// Aspect.Fill stretches the picture to the view's bounds, and VerticalOptions End
			// keeps it at the bottom.
			loginBackgroundStyle.Add(Image.AspectProperty, Aspect.Fill);
			loginBackgroundStyle.Add(Image.SourceProperty, "login_background.png");
			loginBackgroundStyle.Add(View.HorizontalOptionsProperty, LayoutOptions.Fill);
			loginBackgroundStyle.Add(View.VerticalOptionsProperty, LayoutOptions.End);

			LoginBackgroundImage = CreateStyle<Image>(loginBackgroundStyle);

			Dictionary<BindableProperty, object> profileImageStyle = new Dictionary<BindableProperty, object>();
			profileImageStyle.Add(Image.SourceProperty, "img_user_avatar.png");
			profileImageStyle.Add(VisualElement.HeightRequestProperty, 60);
			profileImageStyle.Add(VisualElement.WidthRequestProperty, 60);
			profileImageStyle.Add(View.VerticalOptionsProperty, LayoutOptions.Center);
			profileImageStyle.Add(View.HorizontalOptionsProperty, LayoutOptions.Center);
			profileImageStyle.Add(View.MarginProperty, new Thickness(10));
			// A 60 by 60 centered avatar with a uniform margin of 10.
			ProfileImage = CreateStyle<Image>(profileImageStyle);

			Dictionary<BindableProperty, object> profileHeaderImageStyle = new Dictionary<BindableProperty, object>();
			profileHeaderImageStyle.Add(Image.SourceProperty, "img_profile_header.png");
			profileHeaderImageStyle.Add(View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand);
			profileHeaderImageStyle.Add(View.VerticalOptionsProperty, LayoutOptions.FillAndExpand);
			ProfileHeaderImage = CreateStyle<Image>(profileHeaderImageStyle);

			Dictionary<BindableProperty, object> userImageStyle = new Dictionary<BindableProperty, object>();
			userImageStyle.Add(VisualElement.HeightRequestProperty, 90);
			userImageStyle.Add(VisualElement.WidthRequestProperty, 90);
			userImageStyle.Add(Image.SourceProperty, "img_user_avatar.png");
			// Same source file as ProfileImage, and 90 by 90 replaces 60 by 60; centering and
			// margin 10 are inherited.
			UserImage = CreateStyle<Image>(userImageStyle, ProfileImage);

            Dictionary<BindableProperty, object> privacyImageStyle = new Dictionary<BindableProperty, object>();
            privacyImageStyle.Add(Image.SourceProperty, "img_lock_avatar.png");
            // Three levels: margin and centering from ProfileImage, 90 by 90 from UserImage, and
            // only the source file changes here.
            PrivacyImage = CreateStyle<Image>(privacyImageStyle, UserImage);

			Dictionary<BindableProperty, object> myAccountDividerStyle = new Dictionary<BindableProperty, object>();
			myAccountDividerStyle.Add(Image.SourceProperty, "img_dashboard_divider.png");
			myAccountDividerStyle.Add(View.HorizontalOptionsProperty, LayoutOptions.Fill);
			// A dark green background behind the divider picture, stretched to fill the row.
			myAccountDividerStyle.Add(VisualElement.BackgroundColorProperty, Colors.DarkGreenBackgroundColor);
			MyAccountDividerImage = CreateStyle<Image>(myAccountDividerStyle);

			Dictionary<BindableProperty, object> communityImageStyle = new Dictionary<BindableProperty, object>();
			communityImageStyle.Add(Image.SourceProperty, "img_community_avatar.png");
			communityImageStyle.Add(View.HorizontalOptionsProperty, LayoutOptions.CenterAndExpand);
			communityImageStyle.Add(View.VerticalOptionsProperty, LayoutOptions.CenterAndExpand);
			// VisualElement.Scale of 0.85 draws the image at 85% of its laid-out size; the space
			// it takes in the layout does not shrink.
			communityImageStyle.Add (VisualElement.ScaleProperty, .85);
			CommunityImage = CreateStyle<Image>(communityImageStyle);

			Dictionary<BindableProperty, object> educationImageStyle = new Dictionary<BindableProperty, object>();
			educationImageStyle.Add(Image.SourceProperty, "img_education_avatar.png");
			educationImageStyle.Add(View.HorizontalOptionsProperty, LayoutOptions.CenterAndExpand);
			educationImageStyle.Add(View.VerticalOptionsProperty, LayoutOptions.CenterAndExpand);
			educationImageStyle.Add (VisualElement.ScaleProperty, .85);
			EducationImage = CreateStyle<Image>(educationImageStyle);

			Dictionary<BindableProperty, object> notificationsNewImage = new Dictionary<BindableProperty, object>();
			notificationsNewImage.Add(Image.SourceProperty, "img_notifications_new.png");
			notificationsNewImage.Add(View.HorizontalOptionsProperty, LayoutOptions.Center);
			notificationsNewImage.Add(View.VerticalOptionsProperty, LayoutOptions.Center);
			NotificationsNewImage = CreateStyle<Image>(notificationsNewImage);

			Dictionary<BindableProperty, object> menuImageStyle = new Dictionary<BindableProperty, object>();
			menuImageStyle.Add(Image.AspectProperty, Aspect.Fill);
			menuImageStyle.Add(Image.SourceProperty, "sidebar_background.png");
			menuImageStyle.Add(View.HorizontalOptionsProperty, LayoutOptions.Fill);
			menuImageStyle.Add(View.VerticalOptionsProperty, LayoutOptions.End);
			// Same stretch-to-fill and bottom alignment as the login background, with a different
			// image.
			MenuImageStyle = CreateStyle<Image>(menuImageStyle);

			// A Label style, though it sits among the images: white centered text at 20 on iOS, 24
			// on Android and 14 on Windows Phone.
			Dictionary<BindableProperty, object> waitingIndicatorTextStyle = new Dictionary<BindableProperty, object>();
			waitingIndicatorTextStyle.Add(Label.FontSizeProperty, Device.OnPlatform<double>(20,24,14));
			waitingIndicatorTextStyle.Add(View.VerticalOptionsProperty, LayoutOptions.Center);
			waitingIndicatorTextStyle.Add(View.HorizontalOptionsProperty, LayoutOptions.Center);
			waitingIndicatorTextStyle.Add(Label.HorizontalTextAlignmentProperty, TextAlignment.Center);
			waitingIndicatorTextStyle.Add(Label.VerticalTextAlignmentProperty, TextAlignment.Center);
			waitingIndicatorTextStyle.Add(Label.TextColorProperty, Color.White);
			WaitingIndicatorTextStyle = CreateStyle<Label>(waitingIndicatorTextStyle);

			Dictionary<BindableProperty, object> biometricTouchImageStyle = new Dictionary<BindableProperty, object>();
			biometricTouchImageStyle.Add(Image.SourceProperty, "FingerprintImage.png");
			biometricTouchImageStyle.Add(View.HorizontalOptionsProperty, LayoutOptions.Center);
			biometricTouchImageStyle.Add(View.VerticalOptionsProperty, LayoutOptions.Center);
			BiometricTouchImage = CreateStyle<Image>(biometricTouchImageStyle);

			// An empty dictionary, so new messages show the same image and centering as new
			// notifications through a separate Style object.
			MessagesNewImage = CreateStyle<Image>(new Dictionary<BindableProperty, object>(), NotificationsNewImage);

			// Fixed height of 60 with AspectFit, so the width follows the picture's proportions.
			AlreBexLogoImage = CreateStyle<Image>(new Dictionary<BindableProperty, object> {
				{ Image.SourceProperty, "alrebex_logo.png" }, { Image.AspectProperty, Aspect.AspectFit }, { VisualElement.HeightRequestProperty, 60.0 } });
			// Centered horizontally with 30 units of margin on every side.
			WebErrorImage = CreateStyle<Image>(new Dictionary<BindableProperty, object> {
				{ Image.SourceProperty, "img_web_error.png" }, { View.HorizontalOptionsProperty, LayoutOptions.Center }, { View.MarginProperty, new Thickness(30) } });
		}


		/// <summary>
		/// Label styles, grouped by screen. Most chain to BasicLabelStyle, TextBlockStyle,
		/// HeaderLabelStyle, BannerLabelStyle, ContactUsLabelStyle or the two icon styles, and
		/// several later ones only add one or two setters.
		/// </summary>
		private static void InitLabels() {
			Dictionary<BindableProperty, object> baseLabelStyle = new Dictionary<BindableProperty, object>();
			baseLabelStyle.Add(Label.FontFamilyProperty, RegualarFont);
			baseLabelStyle.Add(Label.FontSizeProperty, FontNormalSize);
			baseLabelStyle.Add(View.VerticalOptionsProperty, LayoutOptions.Center);
			baseLabelStyle.Add(Label.VerticalTextAlignmentProperty, TextAlignment.Center);
			baseLabelStyle.Add(Label.TextColorProperty, Colors.TextColor);
			// Root label style: regular font at FontNormalSize, Colors.TextColor text, centered
			// vertically both as a view and as text.
			BasicLabelStyle = CreateStyle<Label>(baseLabelStyle);

			Dictionary<BindableProperty, object> underlineBaseLabelStyle = new Dictionary<BindableProperty, object>();
			underlineBaseLabelStyle.Add(Label.FontAttributesProperty, FontAttributes.Italic);
			// Despite its name, the only setter adds FontAttributes.Italic; everything else comes
			// from BasicLabelStyle.
			UnderlineBasicLabelStyle = CreateStyle<Label>(underlineBaseLabelStyle, BasicLabelStyle);

			Dictionary<BindableProperty, object> resetPasswordLabelStyle = new Dictionary<BindableProperty, object>();
			resetPasswordLabelStyle.Add(View.MarginProperty, 15);
			// A uniform margin of 15 around a basic label.
			ResetPasswordLabelStyle = CreateStyle<Label>(resetPasswordLabelStyle, BasicLabelStyle);

			Dictionary<BindableProperty, object> headerInstructionLabelStyle = new Dictionary<BindableProperty, object>();
			headerInstructionLabelStyle.Add(Label.FontFamilyProperty, RegualarFont);
			headerInstructionLabelStyle.Add(Label.FontSizeProperty, FontSmallSize);
			headerInstructionLabelStyle.Add(View.VerticalOptionsProperty, LayoutOptions.Center);
			headerInstructionLabelStyle.Add(Label.VerticalTextAlignmentProperty, TextAlignment.Center);
			headerInstructionLabelStyle.Add(Label.TextColorProperty, Colors.TextColor);
			// Same setters as BasicLabelStyle except the smaller font, but built standalone, so
			// later changes to BasicLabelStyle do not reach it.
			HeaderInstructionLabelStyle = CreateStyle<Label>(headerInstructionLabelStyle);

			Dictionary<BindableProperty, object> headerProfileLabelStyle = new Dictionary<BindableProperty, object>();
			headerProfileLabelStyle.Add(Label.FontFamilyProperty, RegualarFont);
			headerProfileLabelStyle.Add(Label.FontSizeProperty, FontSmallSize);
			headerProfileLabelStyle.Add(View.MarginProperty, 0);
			headerProfileLabelStyle.Add(View.VerticalOptionsProperty, LayoutOptions.Start);
			headerProfileLabelStyle.Add(Label.VerticalTextAlignmentProperty, TextAlignment.Start);
			headerProfileLabelStyle.Add(Label.TextColorProperty, Colors.TextColor);
			// Start alignment instead of center, with zero margin.
			HeaderProfileLabelStyle = CreateStyle<Label>(headerProfileLabelStyle);

			Dictionary<BindableProperty, object> textBlockStyle = new Dictionary<BindableProperty, object>();
			textBlockStyle.Add(VisualElement.BackgroundColorProperty, Color.Transparent);
			textBlockStyle.Add(Label.VerticalTextAlignmentProperty, TextAlignment.Start);
			textBlockStyle.Add(Label.HorizontalTextAlignmentProperty, TextAlignment.Start);
			textBlockStyle.Add(Label.LineBreakModeProperty, LineBreakMode.WordWrap);
			textBlockStyle.Add(Label.FontFamilyProperty, RegualarFont);
			// The base for many paragraph labels: word wrap, text at the top left, on a
			// transparent background. Size and color come from BasicLabelStyle.
			TextBlockStyle = CreateStyle<Label>(textBlockStyle, BasicLabelStyle);

			Dictionary<BindableProperty, object> menuLabelStyle = new Dictionary<BindableProperty, object>();
			menuLabelStyle.Add(Label.TextColorProperty, Colors.ButtonTextColor);
			menuLabelStyle.Add(Label.FontFamilyProperty, RegualarFont);
			menuLabelStyle.Add(Label.FontSizeProperty, FontLargeSize);
			menuLabelStyle.Add(Label.VerticalTextAlignmentProperty, TextAlignment.Center);
			menuLabelStyle.Add(Label.HorizontalTextAlignmentProperty, TextAlignment.Start);
			// Built without a base, so there is no VerticalOptions setter; text uses
			// ButtonTextColor at FontLargeSize.
			MenuLabelStyle = CreateStyle<Label>(menuLabelStyle);

			Dictionary<BindableProperty, object> menuContentViewStyle = new Dictionary<BindableProperty, object>();
			menuContentViewStyle.Add(VisualElement.BackgroundColorProperty, Color.Transparent);
			// Layout.PaddingProperty applies because ContentView is a Layout; padding is 15 left
			// and right, 10 top and bottom.
			menuContentViewStyle.Add(Layout.PaddingProperty, new Thickness(15, 10));
			menuContentViewStyle.Add(View.VerticalOptionsProperty, LayoutOptions.FillAndExpand);
			menuContentViewStyle.Add(View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand);
			MenuContentViewStyle = CreateStyle<ContentView>(menuContentViewStyle);

			Dictionary<BindableProperty, object> menuNotificationLabelStyle = new Dictionary<BindableProperty, object>();
			menuNotificationLabelStyle.Add(Label.TextColorProperty, Colors.ButtonTextColor);
			menuNotificationLabelStyle.Add(Label.FontFamilyProperty, RegualarFont);
			menuNotificationLabelStyle.Add(Label.FontSizeProperty, FontSmallSize);
			menuNotificationLabelStyle.Add(Label.VerticalTextAlignmentProperty, TextAlignment.Center);
			menuNotificationLabelStyle.Add(Label.HorizontalTextAlignmentProperty, TextAlignment.Center);
			// Small text centered both ways, in the same color as menu labels.
			MenuNotificationLabelStyle = CreateStyle<Label>(menuNotificationLabelStyle);

			Dictionary<BindableProperty, object> linkLabelStyle = new Dictionary<BindableProperty, object>();
			linkLabelStyle.Add(VisualElement.BackgroundColorProperty, Color.Transparent);
			linkLabelStyle.Add(Label.VerticalTextAlignmentProperty, TextAlignment.Center);
			linkLabelStyle.Add(Label.HorizontalTextAlignmentProperty, TextAlignment.Start);
			linkLabelStyle.Add(View.VerticalOptionsProperty, LayoutOptions.Center);
			linkLabelStyle.Add(View.HorizontalOptionsProperty, LayoutOptions.Start);
			// NoWrap keeps link text on one line; size and color replace the BasicLabelStyle
			// values.
			linkLabelStyle.Add(Label.LineBreakModeProperty, LineBreakMode.NoWrap);
			linkLabelStyle.Add(Label.FontSizeProperty, FontSmallSize);
			linkLabelStyle.Add(Label.TextColorProperty, Colors.LinkBlue);
			LinkLabelStyle = CreateStyle<Label>(linkLabelStyle, BasicLabelStyle);

			Dictionary<BindableProperty, object> myAccountLabelStyle = new Dictionary<BindableProperty, object>();
			myAccountLabelStyle.Add(View.VerticalOptionsProperty, LayoutOptions.Center);
			myAccountLabelStyle.Add(View.MarginProperty, new Thickness(15));
			myAccountLabelStyle.Add(Label.FontFamilyProperty, RegualarFont);
			myAccountLabelStyle.Add(Label.FontSizeProperty, FontSmallSize);
			myAccountLabelStyle.Add(Label.LineBreakModeProperty, LineBreakMode.NoWrap);
			// A local, not a field, so this style is reachable only as the base of
			// MyAccountNameStyle and MyAccountLoanStyle.
			Style MyAccountLabelStyle = CreateStyle<Label>(myAccountLabelStyle);

			Dictionary<BindableProperty, object> myAccountNameStyle = new Dictionary<BindableProperty, object>();
			myAccountNameStyle.Add(Label.HorizontalTextAlignmentProperty, TextAlignment.Start);
			myAccountNameStyle.Add(View.HorizontalOptionsProperty, LayoutOptions.Start);
			// The name label sits at the start of its row and the loan label at the end; both keep
			// margin 15 and NoWrap from the local base.
			MyAccountNameStyle = CreateStyle<Label>(myAccountNameStyle, MyAccountLabelStyle);

			Dictionary<BindableProperty, object> myAccountLoanStyle = new Dictionary<BindableProperty, object>();
			myAccountLoanStyle.Add(Label.HorizontalTextAlignmentProperty, TextAlignment.End);
			myAccountLoanStyle.Add(View.HorizontalOptionsProperty, LayoutOptions.End);
			MyAccountLoanStyle = CreateStyle<Label>(myAccountLoanStyle, MyAccountLabelStyle);

			Dictionary<BindableProperty, object> myAccountSummaryLabelStyle = new Dictionary<BindableProperty, object>();
			myAccountSummaryLabelStyle.Add(Label.TextColorProperty, Colors.ButtonTextColor);
			myAccountSummaryLabelStyle.Add(Label.FontFamilyProperty, RegualarFont);
			myAccountSummaryLabelStyle.Add(Label.FontSizeProperty, FontSmallSize);
			myAccountSummaryLabelStyle.Add(Label.VerticalTextAlignmentProperty, TextAlignment.Center);
			// Small text in ButtonTextColor, built without a base.
			MyAccountSummaryLabelStyle = CreateStyle<Label>(myAccountSummaryLabelStyle);

			Dictionary<BindableProperty, object> myAccountSummaryDataStyle = new Dictionary<BindableProperty, object>();
			myAccountSummaryDataStyle.Add(Label.TextColorProperty, Colors.ButtonTextColor);
			myAccountSummaryDataStyle.Add(Label.FontFamilyProperty, BoldFont);
			myAccountSummaryDataStyle.Add(Label.FontSizeProperty, FontLargeSize);
			myAccountSummaryDataStyle.Add(View.VerticalOptionsProperty, LayoutOptions.Center);
			myAccountSummaryDataStyle.Add(Label.VerticalTextAlignmentProperty, TextAlignment.Center);
			myAccountSummaryDataStyle.Add(View.HorizontalOptionsProperty, LayoutOptions.Start);
			// Bold, larger text for the summary figures beside the summary labels.
			MyAccountSummaryDataStyle = CreateStyle<Label>(myAccountSummaryDataStyle);

			Dictionary<BindableProperty, object> myAccountDataKeyStyle = new Dictionary<BindableProperty, object>();
			myAccountDataKeyStyle.Add(Label.TextColorProperty, Colors.GrayTextColor);
			myAccountDataKeyStyle.Add(Label.FontFamilyProperty, BoldFont);
			myAccountDataKeyStyle.Add(Label.FontSizeProperty, FontNormalSize);
			myAccountDataKeyStyle.Add(View.MarginProperty, new Thickness(5));
			myAccountDataKeyStyle.Add(View.VerticalOptionsProperty, LayoutOptions.Center);
			myAccountDataKeyStyle.Add(Label.VerticalTextAlignmentProperty, TextAlignment.Center);
			myAccountDataKeyStyle.Add(View.HorizontalOptionsProperty, LayoutOptions.Start);
			// Key and value share color, bold font, size and margin 5. The key is at the start and
			// centered, while the value expands vertically and is aligned to the end.
			MyAccountDataKeyStyle = CreateStyle<Label>(myAccountDataKeyStyle);

			Dictionary<BindableProperty, object> myAccountDataValueStyle = new Dictionary<BindableProperty, object>();
			myAccountDataValueStyle.Add(Label.TextColorProperty, Colors.GrayTextColor);
			myAccountDataValueStyle.Add(Label.FontFamilyProperty, BoldFont);
			myAccountDataValueStyle.Add(Label.FontSizeProperty, FontNormalSize);
			myAccountDataValueStyle.Add(View.MarginProperty, new Thickness(5));
			myAccountDataValueStyle.Add(View.VerticalOptionsProperty, LayoutOptions.FillAndExpand);
			myAccountDataValueStyle.Add(Label.VerticalTextAlignmentProperty, TextAlignment.Center);
			myAccountDataValueStyle.Add(Label.HorizontalTextAlignmentProperty, TextAlignment.End);
			myAccountDataValueStyle.Add(View.HorizontalOptionsProperty, LayoutOptions.End);
			MyAccountDataValueStyle = CreateStyle<Label>(myAccountDataValueStyle);

			Dictionary<BindableProperty, object> accountDetailGroupHeaderStyle = new Dictionary<BindableProperty, object>();
			accountDetailGroupHeaderStyle.Add(Label.FontFamilyProperty, BoldFont);
			// Sets both the bold font family and FontAttributes.Bold.
			accountDetailGroupHeaderStyle.Add(Label.FontAttributesProperty, FontAttributes.Bold);
			accountDetailGroupHeaderStyle.Add(Label.FontSizeProperty, FontSmallSize);
			accountDetailGroupHeaderStyle.Add(View.MarginProperty, new Thickness(10, 5));
			accountDetailGroupHeaderStyle.Add(View.VerticalOptionsProperty, LayoutOptions.Center);
			accountDetailGroupHeaderStyle.Add(Label.VerticalTextAlignmentProperty, TextAlignment.Start);
			accountDetailGroupHeaderStyle.Add(View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand);
			AccountDetailGroupHeaderStyle = CreateStyle<Label>(accountDetailGroupHeaderStyle);

			Dictionary<BindableProperty, object> accountDetailDataKeyStyle = new Dictionary<BindableProperty, object>();
			accountDetailDataKeyStyle.Add(Label.FontFamilyProperty, RegualarFont);
			accountDetailDataKeyStyle.Add(Label.FontSizeProperty, FontSmallSize);
			accountDetailDataKeyStyle.Add(View.MarginProperty, new Thickness(10, 5));
			accountDetailDataKeyStyle.Add(View.VerticalOptionsProperty, LayoutOptions.Center);
			accountDetailDataKeyStyle.Add(Label.VerticalTextAlignmentProperty, TextAlignment.Center);
			accountDetailDataKeyStyle.Add(View.HorizontalOptionsProperty, LayoutOptions.Start);
			// Detail key at the start and value at the end, with margin 10 at the sides and 5 at
			// the top and bottom.
			AccountDetailDataKeyStyle = CreateStyle<Label>(accountDetailDataKeyStyle);

			Dictionary<BindableProperty, object> accountDetailDataValueStyle = new Dictionary<BindableProperty, object>();
			accountDetailDataValueStyle.Add(Label.FontFamilyProperty, RegualarFont);
			accountDetailDataValueStyle.Add(Label.FontSizeProperty, FontSmallSize);
			accountDetailDataValueStyle.Add(View.MarginProperty, new Thickness(10, 5));
			accountDetailDataValueStyle.Add(View.VerticalOptionsProperty, LayoutOptions.FillAndExpand);
			accountDetailDataValueStyle.Add(Label.VerticalTextAlignmentProperty, TextAlignment.Center);
			accountDetailDataValueStyle.Add(Label.HorizontalTextAlignmentProperty, TextAlignment.End);
			accountDetailDataValueStyle.Add(View.HorizontalOptionsProperty, LayoutOptions.End);
			AccountDetailDataValueStyle = CreateStyle<Label>(accountDetailDataValueStyle);

			Dictionary<BindableProperty, object> contactUsLabelStyle = new Dictionary<BindableProperty, object>();
			contactUsLabelStyle.Add(Label.FontFamilyProperty, RegualarFont);
			contactUsLabelStyle.Add(Label.FontSizeProperty, FontSmallSize);
			contactUsLabelStyle.Add(View.VerticalOptionsProperty, LayoutOptions.Center);
			contactUsLabelStyle.Add(Label.VerticalTextAlignmentProperty, TextAlignment.Center);
			contactUsLabelStyle.Add(Label.TextColorProperty, Colors.TextColor);
			// Root of the contact styles: the red, address header and address labels all build on
			// it, and so does GetCreditReportAddressLabelStyle.
			ContactUsLabelStyle = CreateStyle<Label>(contactUsLabelStyle);

			Dictionary<BindableProperty, object> contactUsRedLabelStyle = new Dictionary<BindableProperty, object>();
			contactUsRedLabelStyle.Add(Label.TextColorProperty, Colors.RedTextColor);
			ContactUsRedLabelStyle = CreateStyle<Label>(contactUsRedLabelStyle, ContactUsLabelStyle);

			Dictionary<BindableProperty, object> contactUsAddressHeaderLabelStyle = new Dictionary<BindableProperty, object>();
			contactUsAddressHeaderLabelStyle.Add(Label.FontFamilyProperty, BoldFont);
			contactUsAddressHeaderLabelStyle.Add(View.MarginProperty, 0);
			contactUsAddressHeaderLabelStyle.Add(Label.FontAttributesProperty, FontAttributes.Bold);
			// Bold family, bold attribute and zero margin on top of ContactUsLabelStyle.
			ContactUsAddressHeaderLabelStyle = CreateStyle<Label>(contactUsAddressHeaderLabelStyle, ContactUsLabelStyle);

			Dictionary<BindableProperty, object> contactUsAddressLabelStyle = new Dictionary<BindableProperty, object>();
			contactUsAddressLabelStyle.Add(Label.MarginProperty, 0);
			ContactUsAddressLabelStyle = CreateStyle<Label>(contactUsAddressLabelStyle, ContactUsLabelStyle);

			Dictionary<BindableProperty, object> notificationsSummarySubjectLabelStyle = new Dictionary<BindableProperty, object>();
			notificationsSummarySubjectLabelStyle.Add(Label.FontFamilyProperty, RegualarFont);
			notificationsSummarySubjectLabelStyle.Add(Label.FontSizeProperty, FontSmallSize);
			notificationsSummarySubjectLabelStyle.Add(View.VerticalOptionsProperty, LayoutOptions.Center);
			notificationsSummarySubjectLabelStyle.Add(Label.VerticalTextAlignmentProperty, TextAlignment.Center);
			notificationsSummarySubjectLabelStyle.Add(View.HorizontalOptionsProperty, LayoutOptions.Start);
			notificationsSummarySubjectLabelStyle.Add(Label.HorizontalTextAlignmentProperty, TextAlignment.Start);
			// Subject at the start and date at the end of a summary row; the date is also gray.
			NotificationsSummarySubjectLabelStyle = CreateStyle<Label>(notificationsSummarySubjectLabelStyle);

			Dictionary<BindableProperty, object> notificationsSummaryDateLabelStyle = new Dictionary<BindableProperty, object>();
			notificationsSummaryDateLabelStyle.Add(Label.FontFamilyProperty, RegualarFont);
			notificationsSummaryDateLabelStyle.Add(Label.FontSizeProperty, FontSmallSize);
			notificationsSummaryDateLabelStyle.Add(Label.TextColorProperty, Colors.GrayTextColor);
			notificationsSummaryDateLabelStyle.Add(View.VerticalOptionsProperty, LayoutOptions.Center);
			notificationsSummaryDateLabelStyle.Add(Label.VerticalTextAlignmentProperty, TextAlignment.Center);
			notificationsSummaryDateLabelStyle.Add(View.HorizontalOptionsProperty, LayoutOptions.End);
			notificationsSummaryDateLabelStyle.Add(Label.HorizontalTextAlignmentProperty, TextAlignment.End);
			NotificationsSummaryDateLabelStyle = CreateStyle<Label>(notificationsSummaryDateLabelStyle);


			Dictionary<BindableProperty, object> notificationDetailSubjectLabelStyle = new Dictionary<BindableProperty, object>();
			notificationDetailSubjectLabelStyle.Add(Label.FontFamilyProperty, RegualarFont);
			notificationDetailSubjectLabelStyle.Add(Label.FontSizeProperty, FontNormalSize);
			notificationDetailSubjectLabelStyle.Add(View.VerticalOptionsProperty, LayoutOptions.Start);
			notificationDetailSubjectLabelStyle.Add(Label.VerticalTextAlignmentProperty, TextAlignment.Start);
			notificationDetailSubjectLabelStyle.Add(View.HorizontalOptionsProperty, LayoutOptions.Start);
			notificationDetailSubjectLabelStyle.Add(Label.HorizontalTextAlignmentProperty, TextAlignment.Start);
			// Detail labels use the normal size; the subject aligns to the top and the date is
			// centered vertically.
			NotificationDetailSubjectLabelStyle = CreateStyle<Label>(notificationDetailSubjectLabelStyle);

			Dictionary<BindableProperty, object> notificationDetailDateLabelStyle = new Dictionary<BindableProperty, object>();
			notificationDetailDateLabelStyle.Add(Label.FontFamilyProperty, RegualarFont);
			notificationDetailDateLabelStyle.Add(Label.FontSizeProperty, FontNormalSize);
			notificationDetailDateLabelStyle.Add(Label.TextColorProperty, Colors.GrayTextColor);
			notificationDetailDateLabelStyle.Add(View.VerticalOptionsProperty, LayoutOptions.Center);
			notificationDetailDateLabelStyle.Add(Label.VerticalTextAlignmentProperty, TextAlignment.Center);
			notificationDetailDateLabelStyle.Add(View.HorizontalOptionsProperty, LayoutOptions.Start);
			notificationDetailDateLabelStyle.Add(Label.HorizontalTextAlignmentProperty, TextAlignment.Start);
			NotificationDetailDateLabelStyle = CreateStyle<Label>(notificationDetailDateLabelStyle);

			Dictionary<BindableProperty, object> notificationDetailMessageLabelStyle = new Dictionary<BindableProperty, object>();
			notificationDetailMessageLabelStyle.Add(Label.FontFamilyProperty, RegualarFont);
			notificationDetailMessageLabelStyle.Add(Label.FontSizeProperty, FontSmallSize);
			notificationDetailMessageLabelStyle.Add(Label.VerticalTextAlignmentProperty, TextAlignment.Start);
			notificationDetailMessageLabelStyle.Add(View.VerticalOptionsProperty, LayoutOptions.Start);
			notificationDetailMessageLabelStyle.Add(View.HorizontalOptionsProperty, LayoutOptions.Start);
			notificationDetailMessageLabelStyle.Add(Label.HorizontalTextAlignmentProperty, TextAlignment.Start);
			// Small text anchored to the top left; MessageDetailDescriptionLabelStyle builds on
			// it.
			NotificationDetailMessageLabelStyle = CreateStyle<Label>(notificationDetailMessageLabelStyle);

			Dictionary<BindableProperty, object> educationSummarySubjectLabelStyle = new Dictionary<BindableProperty, object>();
			educationSummarySubjectLabelStyle.Add(Label.MarginProperty, 15.0);
			educationSummarySubjectLabelStyle.Add(Label.FontFamilyProperty, RegualarFont);
			educationSummarySubjectLabelStyle.Add(Label.FontSizeProperty, FontLargeSize);
			educationSummarySubjectLabelStyle.Add(View.VerticalOptionsProperty, LayoutOptions.Center);
			educationSummarySubjectLabelStyle.Add(Label.VerticalTextAlignmentProperty, TextAlignment.Center);
			educationSummarySubjectLabelStyle.Add(View.HorizontalOptionsProperty, LayoutOptions.Start);
			educationSummarySubjectLabelStyle.Add(Label.HorizontalTextAlignmentProperty, TextAlignment.Start);
			// Larger text with a margin of 15 on every side.
			EducationSummarySubjectLabelStyle = CreateStyle<Label>(educationSummarySubjectLabelStyle);

			Dictionary<BindableProperty, object> getCreditReportHeader = new Dictionary<BindableProperty, object>();
			// Thickness(15, 10, 15, 5) is left 15, top 10, right 15, bottom 5.
			getCreditReportHeader.Add(View.MarginProperty, new Thickness(15,10,15,5));
			getCreditReportHeader.Add(Label.FontFamilyProperty, RegualarFont);
			getCreditReportHeader.Add(Label.FontSizeProperty, FontLargeSize);
			getCreditReportHeader.Add(Label.TextColorProperty, Colors.DarkGreenTextColor);
			getCreditReportHeader.Add(View.VerticalOptionsProperty, LayoutOptions.Center);
			getCreditReportHeader.Add(Label.VerticalTextAlignmentProperty, TextAlignment.Center);
			getCreditReportHeader.Add(View.HorizontalOptionsProperty, LayoutOptions.Start);
			getCreditReportHeader.Add(Label.HorizontalTextAlignmentProperty, TextAlignment.Start);
			GetCreditReportHeaderLabel = CreateStyle<Label>(getCreditReportHeader);

			Dictionary<BindableProperty, object> getCreditReportRegular = new Dictionary<BindableProperty, object>();
			getCreditReportRegular.Add(View.MarginProperty, new Thickness(15,5,15,5));
			getCreditReportRegular.Add(Label.FontFamilyProperty, RegualarFont);
			getCreditReportRegular.Add(Label.FontSizeProperty, FontNormalSize);
			getCreditReportRegular.Add(View.VerticalOptionsProperty, LayoutOptions.Center);
			getCreditReportRegular.Add(Label.VerticalTextAlignmentProperty, TextAlignment.Center);
			getCreditReportRegular.Add(View.HorizontalOptionsProperty, LayoutOptions.Start);
			getCreditReportRegular.Add(Label.HorizontalTextAlignmentProperty, TextAlignment.Start);
			GetCreditReportRegularLabel = CreateStyle<Label>(getCreditReportRegular);

			Dictionary<BindableProperty, object> getCreditReportRegularUnderline = new Dictionary<BindableProperty, object>();
			getCreditReportRegularUnderline.Add(Label.FontAttributesProperty, FontAttributes.Italic);
			// Only adds italics to GetCreditReportRegularLabel, keeping its margins and alignment.
			GetCreditReportRegularUnderlineLabel = CreateStyle<Label>(getCreditReportRegularUnderline, GetCreditReportRegularLabel);

			Dictionary<BindableProperty, object> getCreditReportBullet = new Dictionary<BindableProperty, object>();
			getCreditReportBullet.Add(View.MarginProperty, 0);
			getCreditReportBullet.Add(Label.FontFamilyProperty, RegualarFont);
			getCreditReportBullet.Add(Label.FontSizeProperty, FontLargeSize);
			getCreditReportBullet.Add(Label.TextColorProperty, Colors.DarkGreenTextColor);
			getCreditReportBullet.Add(View.VerticalOptionsProperty, LayoutOptions.Center);
			getCreditReportBullet.Add(Label.VerticalTextAlignmentProperty, TextAlignment.Center);
			getCreditReportBullet.Add(View.HorizontalOptionsProperty, LayoutOptions.Center);
			getCreditReportBullet.Add(Label.HorizontalTextAlignmentProperty, TextAlignment.Center);
			// Large dark green text centered both ways with no margin.
			GetCreditReportBulletLabel = CreateStyle<Label>(getCreditReportBullet);

			Dictionary<BindableProperty, object> getCreditReportAddressLabelStyle = new Dictionary<BindableProperty, object>();
			getCreditReportAddressLabelStyle.Add(View.MarginProperty, 0);
			// Zero margin on ContactUsLabelStyle, the same setter ContactUsAddressLabelStyle uses.
			GetCreditReportAddressLabelStyle = CreateStyle<Label>(getCreditReportAddressLabelStyle, ContactUsLabelStyle);

			Dictionary<BindableProperty, object> profileKeyLabelStyle = new Dictionary<BindableProperty, object>();
			profileKeyLabelStyle.Add(Label.FontSizeProperty, FontSmallSize);
			profileKeyLabelStyle.Add(View.MarginProperty, 5);
			profileKeyLabelStyle.Add(Label.VerticalTextAlignmentProperty, TextAlignment.Start);
			profileKeyLabelStyle.Add(View.VerticalOptionsProperty, LayoutOptions.Start);
			// Small text with margin 5, aligned to the top; the profile value and change password
			// labels build on it.
			ProfileKeyLabelStyle = CreateStyle<Label>(profileKeyLabelStyle, BasicLabelStyle);

			Dictionary<BindableProperty, object> profileValueLabelStyle = new Dictionary<BindableProperty, object>();
			profileValueLabelStyle.Add(Label.FontSizeProperty, FontSmallSize);
			profileValueLabelStyle.Add(Label.HorizontalTextAlignmentProperty, TextAlignment.End);
			// Repeats the small size and adds end alignment to the key style.
			ProfileValueLabelStyle = CreateStyle<Label>(profileValueLabelStyle, ProfileKeyLabelStyle);

			Dictionary<BindableProperty, object> changePasswordLabelStyle = new Dictionary<BindableProperty, object>();
			changePasswordLabelStyle.Add(Label.TextColorProperty, Colors.LinkBlue);
			// Four levels: base values from BasicLabelStyle, margin 5 and top alignment from the
			// key style, end alignment from the value style, and the link color here.
			ChangePasswordLabelStyle = CreateStyle<Label>(changePasswordLabelStyle, ProfileValueLabelStyle);

			Dictionary<BindableProperty, object> awesome = new Dictionary<BindableProperty, object>();
			awesome.Add(View.VerticalOptionsProperty, LayoutOptions.Center);
			awesome.Add(Label.VerticalTextAlignmentProperty, TextAlignment.Center);
			awesome.Add(Label.TextColorProperty, Colors.TextColor);
			awesome.Add(Label.FontFamilyProperty, FontAwesome.FontName);
            // The three platform values are all 20, so this is 20 everywhere.
            awesome.Add(Label.FontSizeProperty, Device.OnPlatform<double>(20,20,20));
			AwesomeStyle = CreateStyle<Label>(awesome);

			Dictionary<BindableProperty, object> myAccountIconLabelStyle = new Dictionary<BindableProperty, object>();
			myAccountIconLabelStyle.Add(Label.TextColorProperty, Color.White);
			// This style also supplies the label's text; a Text set directly on a label takes
			// precedence over a style setter.
			myAccountIconLabelStyle.Add(Label.TextProperty, FontAwesome.ThumbsDown);
			MyAccountIconStyle = CreateStyle<Label>(myAccountIconLabelStyle, AwesomeStyle);

			Dictionary<BindableProperty, object> yellowBannerStyle = new Dictionary<BindableProperty, object>();
			// Uses the icon font on top of BasicLabelStyle, with white text on gold; the font size
			// is 14 on iOS and Android, 20 on Windows Phone.
			yellowBannerStyle.Add(Label.FontFamilyProperty, FontAwesome.FontName);
            yellowBannerStyle.Add(Label.FontSizeProperty, Device.OnPlatform<double>(14, 14, 20));
			yellowBannerStyle.Add(Label.TextColorProperty, Color.White);
			yellowBannerStyle.Add(VisualElement.BackgroundColorProperty, Colors.GoldBackgroundColor);
			yellowBannerStyle.Add(View.HorizontalOptionsProperty, LayoutOptions.Fill);
			yellowBannerStyle.Add(Label.HorizontalTextAlignmentProperty, TextAlignment.Start);
			yellowBannerStyle.Add(View.MarginProperty, new Thickness(10, 5));
			YellowBannerStyle = CreateStyle<Label>(yellowBannerStyle, BasicLabelStyle);

			Dictionary<BindableProperty, object> disclaimerStyle = new Dictionary<BindableProperty, object>();
			disclaimerStyle.Add(View.HorizontalOptionsProperty, LayoutOptions.Fill);
			disclaimerStyle.Add(Label.HorizontalTextAlignmentProperty, TextAlignment.Start);
			disclaimerStyle.Add(Label.TextColorProperty, Colors.BlueTextColor);
			// The smallest font, word wrap and a white background, inset 10 at the sides and 5 at
			// the top and bottom.
			disclaimerStyle.Add(Label.FontSizeProperty, FontSmallTiny);
			disclaimerStyle.Add(VisualElement.BackgroundColorProperty, Color.White);
			disclaimerStyle.Add(View.MarginProperty, new Thickness(10, 5));
			disclaimerStyle.Add(Label.LineBreakModeProperty, LineBreakMode.WordWrap);
			DisclaimerStyle = CreateStyle<Label>(disclaimerStyle, BasicLabelStyle);

			Dictionary<BindableProperty, object> informationStyle = new Dictionary<BindableProperty, object>();
			informationStyle.Add(View.HorizontalOptionsProperty, LayoutOptions.Center);
			informationStyle.Add(Label.HorizontalTextAlignmentProperty, TextAlignment.Center);
			informationStyle.Add(Label.TextColorProperty, Color.White);
			informationStyle.Add(Label.FontSizeProperty, FontNormalSize);
			informationStyle.Add(VisualElement.BackgroundColorProperty, Color.Transparent);
			// Centered white text on a transparent background.
			InformationStyle = CreateStyle<Label>(informationStyle, BasicLabelStyle);

			Dictionary<BindableProperty, object> headerLabelStyle = new Dictionary<BindableProperty, object>();
			headerLabelStyle.Add(View.HorizontalOptionsProperty, LayoutOptions.Center);
			headerLabelStyle.Add(Label.HorizontalTextAlignmentProperty, TextAlignment.Center);
			headerLabelStyle.Add(Label.TextColorProperty, Colors.DarkGreenTextColor);
			headerLabelStyle.Add(Label.FontSizeProperty, FontLargeSize);
			headerLabelStyle.Add(Label.FontFamilyProperty, BoldFont);
			headerLabelStyle.Add(VisualElement.BackgroundColorProperty, Color.Transparent);
			// Bold, large, dark green centered text; several later header styles build on it.
			HeaderLabelStyle = CreateStyle<Label>(headerLabelStyle, BasicLabelStyle);

			Dictionary<BindableProperty, object> bannerStyle = new Dictionary<BindableProperty, object>();
			bannerStyle.Add( View.VerticalOptionsProperty, LayoutOptions.Center);
			bannerStyle.Add(Label.TextColorProperty, Color.White);
			bannerStyle.Add(Label.FontSizeProperty, FontLargeSize);
			bannerStyle.Add(Label.FontFamilyProperty, BoldFont);
			// Bold, large white text; RightArrowLabelStyle, BannerLabelBlackStyle and
			// CenteredBannerLabelStyle build on it.
			BannerLabelStyle = CreateStyle<Label>(bannerStyle, BasicLabelStyle);

			Dictionary<BindableProperty, object> messageDetailTitleLabelStyle = new Dictionary<BindableProperty, object>();
			messageDetailTitleLabelStyle.Add(Label.FontSizeProperty, FontLargeSize);
			messageDetailTitleLabelStyle.Add(Label.FontFamilyProperty, BoldFont);
			// Subject alignment from the notification detail style, with a larger bold font.
			MessageDetailTitleLabelStyle = CreateStyle<Label>(messageDetailTitleLabelStyle,NotificationDetailSubjectLabelStyle);

			// An empty dictionary: a message date looks like a notification date through a
			// separate Style object.
			MessageDetailDateLabelStyle = CreateStyle<Label>(new Dictionary<BindableProperty, object>(), NotificationDetailDateLabelStyle);

			Dictionary<BindableProperty, object> messageDetailDescriptionLabelStyle = new Dictionary<BindableProperty, object>();
			messageDetailDescriptionLabelStyle.Add(Label.TextColorProperty, Colors.GrayTextColor);
			messageDetailDescriptionLabelStyle.Add(Label.FontSizeProperty, FontLargeSize);
			// Gray, larger text on the notification message's top-left alignment.
			MessageDetailDescriptionLabelStyle = CreateStyle<Label>(messageDetailDescriptionLabelStyle, NotificationDetailMessageLabelStyle);

			// Same as a notification summary subject, through a separate Style object.
			MessagesSummaryNoMessagesLabelStyle = CreateStyle<Label>(new Dictionary<BindableProperty, object>() , NotificationsSummarySubjectLabelStyle);

			Dictionary<BindableProperty, object> messagesSummarySubjectLabelStyle = new Dictionary<BindableProperty, object>();
			messagesSummarySubjectLabelStyle.Add(Label.TextColorProperty, Colors.GrayTextColor);
			messagesSummarySubjectLabelStyle.Add(Label.FontFamilyProperty, BoldFont);
			messagesSummarySubjectLabelStyle.Add(Label.FontSizeProperty, FontLargeSize);
			// Gray, bold and larger than the notification subject it builds on.
			MessagesSummarySubjectLabelStyle = CreateStyle<Label>(messagesSummarySubjectLabelStyle, NotificationsSummarySubjectLabelStyle);

			Dictionary<BindableProperty, object> rightArrowStyle = new Dictionary<BindableProperty, object>();
			// Size 25 overrides FontLargeSize from BannerLabelStyle. The color, bold font and
			// centering are inherited.
			rightArrowStyle.Add(Label.FontSizeProperty, 25);
			// A 15-unit width with EndAndExpand pushes the arrow to the far end of a StackLayout
			// row.
			rightArrowStyle.Add(VisualElement.WidthRequestProperty, 15);
			rightArrowStyle.Add(View.HorizontalOptionsProperty, LayoutOptions.EndAndExpand);
			RightArrowLabelStyle = CreateStyle<Label>(rightArrowStyle, BannerLabelStyle);

			Dictionary<BindableProperty, object> messageHeaderLabelStyle = new Dictionary<BindableProperty, object>();
			messageHeaderLabelStyle.Add(View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand);
			messageHeaderLabelStyle.Add(VisualElement.BackgroundColorProperty, Colors.DarkGreenBackgroundColor);
			messageHeaderLabelStyle.Add(VisualElement.HeightRequestProperty, 35);
			messageHeaderLabelStyle.Add(Label.TextColorProperty, Color.White);
			// Inherits bold large centered text from HeaderLabelStyle; white replaces dark green,
			// the background turns dark green, and the label expands across the row at height 35.
			MessageHeaderLabelStyle = CreateStyle<Label>(messageHeaderLabelStyle, HeaderLabelStyle);


			Dictionary<BindableProperty, object> messagePopUpLableStyle = new Dictionary<BindableProperty, object>();
			messagePopUpLableStyle.Add(View.HorizontalOptionsProperty, LayoutOptions.StartAndExpand);
			messagePopUpLableStyle.Add(Label.HorizontalTextAlignmentProperty, TextAlignment.Start);
			// Text at the start, and StartAndExpand takes spare width in a StackLayout.
			MessagePopUpLabelStyle = CreateStyle<Label>(messagePopUpLableStyle, BasicLabelStyle);


			// Built without a base, so it sets its own color, bold font, small size and alignment.
			Dictionary<BindableProperty, object> SuperscriptStyle = new Dictionary<BindableProperty, object>();
			SuperscriptStyle.Add(Label.TextColorProperty, Colors.GrayTextColor);
			SuperscriptStyle.Add(Label.FontFamilyProperty, BoldFont);
			SuperscriptStyle.Add(Label.FontSizeProperty, FontSmallSize);
			// Shifted the number above normal and make superscript visible
			SuperscriptStyle.Add(View.MarginProperty, new Thickness(-8, -5, 0, 0));
			SuperscriptStyle.Add(View.VerticalOptionsProperty, LayoutOptions.Center);
			SuperscriptStyle.Add(Label.VerticalTextAlignmentProperty, TextAlignment.Center);
			SuperscriptStyle.Add(View.HorizontalOptionsProperty, LayoutOptions.Start);
			Superscript = CreateStyle<Label>(SuperscriptStyle);

			// An empty dictionary gives the same icon font as AwesomeStyle. AwesomeSolidStyle
			// swaps only the family, to FontAwesome.SolidFontName.
			AwesomeRegularStyle = CreateStyle<Label>(new Dictionary<BindableProperty, object>(), AwesomeStyle);
			AwesomeSolidStyle = CreateStyle<Label>(new Dictionary<BindableProperty, object> {
				{ Label.FontFamilyProperty, FontAwesome.SolidFontName } }, AwesomeStyle);
			// These icon styles all turn the text dark green; they differ in which font family
			// they start from.
			MyAccountIconRegularStyle = CreateStyle<Label>(new Dictionary<BindableProperty, object> {
				{ Label.TextColorProperty, Colors.DarkGreenTextColor } }, AwesomeStyle);
			MyAccountIconSolidStyle = CreateStyle<Label>(new Dictionary<BindableProperty, object> {
				{ Label.TextColorProperty, Colors.DarkGreenTextColor } }, AwesomeSolidStyle);
			SettingsIconStyle = CreateStyle<Label>(new Dictionary<BindableProperty, object> {
				{ Label.TextColorProperty, Colors.DarkGreenTextColor } }, AwesomeSolidStyle);
			// Dark green solid icon pushed to the end of a StackLayout row.
			MyDocumentsExpanderArrowLabelStyle = CreateStyle<Label>(new Dictionary<BindableProperty, object> {
				{ Label.TextColorProperty, Colors.DarkGreenTextColor }, { View.HorizontalOptionsProperty, LayoutOptions.EndAndExpand } }, AwesomeSolidStyle);
			// A 40-unit solid icon, matching the size of UploadDocAwesomeButtonStyle.
			UploadDocAwesomeLabelStyle = CreateStyle<Label>(new Dictionary<BindableProperty, object> {
				{ Label.TextColorProperty, Colors.DarkGreenTextColor }, { Label.FontSizeProperty, 40.0 } }, AwesomeSolidStyle);
			// Regular icon font in ButtonTextColor, at the end of its row, matching the menu
			// labels.
			MenuArrowStyle = CreateStyle<Label>(new Dictionary<BindableProperty, object> {
				{ Label.TextColorProperty, Colors.ButtonTextColor }, { View.HorizontalOptionsProperty, LayoutOptions.EndAndExpand } }, AwesomeStyle);
			// The valid and invalid check icons differ only in color, dark green or gray, at the
			// small size.
			PasswordRequirementCheckIconValidStyle = CreateStyle<Label>(new Dictionary<BindableProperty, object> {
				{ Label.TextColorProperty, Colors.DarkGreenTextColor }, { Label.FontSizeProperty, FontSmallSize } }, AwesomeSolidStyle);
			PasswordRequirementCheckIconInvalidStyle = CreateStyle<Label>(new Dictionary<BindableProperty, object> {
				{ Label.TextColorProperty, Colors.GrayTextColor }, { Label.FontSizeProperty, FontSmallSize } }, AwesomeSolidStyle);
			// The title is small and bold; the valid and invalid labels below are small and differ
			// only in color, like the icons.
			PasswordRequirementTitleStyle = CreateStyle<Label>(new Dictionary<BindableProperty, object> {
				{ Label.FontSizeProperty, FontSmallSize }, { Label.FontFamilyProperty, BoldFont } }, BasicLabelStyle);
			PasswordRequirementLabelValidStyle = CreateStyle<Label>(new Dictionary<BindableProperty, object> {
				{ Label.FontSizeProperty, FontSmallSize }, { Label.TextColorProperty, Colors.DarkGreenTextColor } }, BasicLabelStyle);
			PasswordRequirementLabelInvalidStyle = CreateStyle<Label>(new Dictionary<BindableProperty, object> {
				{ Label.FontSizeProperty, FontSmallSize }, { Label.TextColorProperty, Colors.GrayTextColor } }, BasicLabelStyle);
			// BasicLabelStyle with the bold family.
			BoldBasicLabelStyle = CreateStyle<Label>(new Dictionary<BindableProperty, object> {
				{ Label.FontFamilyProperty, BoldFont } }, BasicLabelStyle);
			// Header look at the normal size instead of the large one.
			SmallHeaderLabelStyle = CreateStyle<Label>(new Dictionary<BindableProperty, object> {
				{ Label.FontSizeProperty, FontNormalSize } }, HeaderLabelStyle);
			// Wrapped paragraph text at the small size.
			AcceptanceCheckboxLabel = CreateStyle<Label>(new Dictionary<BindableProperty, object> {
				{ Label.FontSizeProperty, FontSmallSize } }, TextBlockStyle);
			// Banner look with Colors.TextColor instead of white.
			BannerLabelBlackStyle = CreateStyle<Label>(new Dictionary<BindableProperty, object> {
				{ Label.TextColorProperty, Colors.TextColor } }, BannerLabelStyle);
			CenteredBannerLabelStyle = CreateStyle<Label>(new Dictionary<BindableProperty, object> {
				{ View.HorizontalOptionsProperty, LayoutOptions.Center }, { Label.HorizontalTextAlignmentProperty, TextAlignment.Center } }, BannerLabelStyle);
			// Three levels: banner font and color, centering from CenteredBannerLabelStyle, and
			// nothing added here.
			CustomNavigationHeaderLabelStyle = CreateStyle<Label>(new Dictionary<BindableProperty, object>(), CenteredBannerLabelStyle);
			ELoanTextLabelStyle = CreateStyle<Label>(new Dictionary<BindableProperty, object> {
				{ View.MarginProperty, new Thickness(10, 5) } }, TextBlockStyle);
			// The disbursement and header paragraph styles add nothing to ELoanTextLabelStyle.
			ELoanShowDisbursementDefaultLabelStyle = CreateStyle<Label>(new Dictionary<BindableProperty, object>(), ELoanTextLabelStyle);
			ELoanHeaderParagraphLabelStyle = CreateStyle<Label>(new Dictionary<BindableProperty, object>(), ELoanTextLabelStyle);
			ELoanBranchInfoLabelStyle = CreateStyle<Label>(new Dictionary<BindableProperty, object> {
				{ Label.HorizontalTextAlignmentProperty, TextAlignment.Center } }, ELoanTextLabelStyle);
			ELoanDisclaimerLabelStyle = CreateStyle<Label>(new Dictionary<BindableProperty, object> {
				{ Label.FontSizeProperty, FontSmallTiny }, { Label.TextColorProperty, Colors.GrayTextColor } }, ELoanTextLabelStyle);
			ELoanLoanAndPaymentTermsHeaderLabelStyle = CreateStyle<Label>(new Dictionary<BindableProperty, object> {
				{ Label.FontFamilyProperty, BoldFont }, { Label.TextColorProperty, Colors.DarkGreenTextColor } }, ELoanTextLabelStyle);
			// Five levels: BasicLabelStyle, TextBlockStyle wrapping, ELoanText margins, the bold
			// dark green header setters, and nothing added here.
			ELoanMilitaryLendingHeaderLabelStyle = CreateStyle<Label>(new Dictionary<BindableProperty, object>(), ELoanLoanAndPaymentTermsHeaderLabelStyle);
			ELoanLoanAndPaymentTermsBodyLabelStyle = CreateStyle<Label>(new Dictionary<BindableProperty, object> {
				{ Label.FontSizeProperty, FontSmallSize } }, ELoanTextLabelStyle);
			// Same as the terms body style: small wrapped paragraph text.
			ELoanMilitaryLendingBodyLabelStyle = CreateStyle<Label>(new Dictionary<BindableProperty, object>(), ELoanLoanAndPaymentTermsBodyLabelStyle);
			ELoanOfferHeaderLabelStyle = CreateStyle<Label>(new Dictionary<BindableProperty, object> {
				{ View.MarginProperty, new Thickness(10) } }, HeaderLabelStyle);
			ELoanCenteredLabelStyle = CreateStyle<Label>(new Dictionary<BindableProperty, object> {
				{ View.HorizontalOptionsProperty, LayoutOptions.Center }, { Label.HorizontalTextAlignmentProperty, TextAlignment.Center } }, BasicLabelStyle);
			ELoanBranchNameLabelStyle = CreateStyle<Label>(new Dictionary<BindableProperty, object> {
				{ Label.FontFamilyProperty, BoldFont } }, ELoanCenteredLabelStyle);
			ELoanThisIsAnOfferLabelStyle = CreateStyle<Label>(new Dictionary<BindableProperty, object> {
				{ Label.FontFamilyProperty, BoldFont }, { Label.TextColorProperty, Colors.DarkGreenTextColor } }, ELoanCenteredLabelStyle);
			ELoanGridLabelStyle = CreateStyle<Label>(new Dictionary<BindableProperty, object> {
				{ Label.FontSizeProperty, FontSmallSize }, { View.MarginProperty, new Thickness(10, 2) } }, BasicLabelStyle);
			ELoanStatusKeyLabelStyle = CreateStyle<Label>(new Dictionary<BindableProperty, object> {
				{ Label.TextColorProperty, Colors.GrayTextColor } }, ELoanGridLabelStyle);
			ELoanValueLabelStyle = CreateStyle<Label>(new Dictionary<BindableProperty, object> {
				{ Label.FontFamilyProperty, BoldFont }, { Label.HorizontalTextAlignmentProperty, TextAlignment.End } }, ELoanGridLabelStyle);
			ELoanStatusValueLabelStyle = CreateStyle<Label>(new Dictionary<BindableProperty, object>(), ELoanValueLabelStyle);
			LoginBiometricLabelStyle = CreateStyle<Label>(new Dictionary<BindableProperty, object> {
				{ View.HorizontalOptionsProperty, LayoutOptions.Center } }, LinkLabelStyle);
			LoginBiometricLabelSignUpStyle = CreateStyle<Label>(new Dictionary<BindableProperty, object> {
				{ Label.FontSizeProperty, FontSmallSize } }, BasicLabelStyle);
			WebErrorAppVersionLabelStyle = CreateStyle<Label>(new Dictionary<BindableProperty, object> {
				{ Label.FontSizeProperty, FontSmallTiny }, { Label.TextColorProperty, Colors.GrayTextColor } }, BasicLabelStyle);
			ShowAppVersionLabelStyle = CreateStyle<Label>(new Dictionary<BindableProperty, object> {
				{ View.HorizontalOptionsProperty, LayoutOptions.Center } }, WebErrorAppVersionLabelStyle);
			LoginMessagesHeaderLabelStyle = CreateStyle<Label>(new Dictionary<BindableProperty, object> {
				{ View.MarginProperty, new Thickness(0, 10) } }, HeaderLabelStyle);
			LoginMessagesLabelStyle = CreateStyle<Label>(new Dictionary<BindableProperty, object> {
				{ Label.HorizontalTextAlignmentProperty, TextAlignment.Center } }, TextBlockStyle);
			SubMenuLabelStyle = CreateStyle<Label>(new Dictionary<BindableProperty, object> {
				{ Label.FontSizeProperty, FontNormalSize }, { View.MarginProperty, new Thickness(20, 0, 0, 0) } }, MenuLabelStyle);
			MyDocumentsEmptyLabelStyle = CreateStyle<Label>(new Dictionary<BindableProperty, object> {
				{ View.HorizontalOptionsProperty, LayoutOptions.Center }, { View.MarginProperty, new Thickness(15) } }, BasicLabelStyle);
			MyDocumentsViewDocLabelStyle = CreateStyle<Label>(new Dictionary<BindableProperty, object> {
				{ View.HorizontalOptionsProperty, LayoutOptions.StartAndExpand } }, HeaderLabelStyle);
			MyDocumentsExpanderLabelStyle = CreateStyle<Label>(new Dictionary<BindableProperty, object> {
				{ Label.FontSizeProperty, FontSmallSize } }, BasicLabelStyle);
			StCardLogoLabelStyle = CreateStyle<Label>(new Dictionary<BindableProperty, object> {
				{ Label.HorizontalTextAlignmentProperty, TextAlignment.Center }, { View.MarginProperty, new Thickness(10) } }, TextBlockStyle);
			UploadDocDisclaimerLabelStyle = CreateStyle<Label>(new Dictionary<BindableProperty, object> {
				{ View.MarginProperty, new Thickness(10) } }, DisclaimerStyle);
			UserLoanOptionsButtonHeaderLabel = CreateStyle<Label>(new Dictionary<BindableProperty, object> {
				{ View.HorizontalOptionsProperty, LayoutOptions.Center }, { Label.TextColorProperty, Colors.DarkGreenTextColor }, { VisualElement.InputTransparentProperty, true } }, BasicLabelStyle);
			UserLoanOptionsButtonLabel = CreateStyle<Label>(new Dictionary<BindableProperty, object> {
				{ Label.FontSizeProperty, FontSmallSize } }, UserLoanOptionsButtonHeaderLabel);
			WebErrorLabelStyle = CreateStyle<Label>(new Dictionary<BindableProperty, object> {
				{ View.MarginProperty, new Thickness(15) } }, HeaderLabelStyle);
			WebErrorApologyLabelStyle = CreateStyle<Label>(new Dictionary<BindableProperty, object> {
				{ Label.HorizontalTextAlignmentProperty, TextAlignment.Center } }, TextBlockStyle);
			WebErrorContactUsLabelStyle = CreateStyle<Label>(new Dictionary<BindableProperty, object> {
				{ View.HorizontalOptionsProperty, LayoutOptions.Center } }, LinkLabelStyle);
		}
	}
}
