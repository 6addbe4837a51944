/*
 * Gives Xamarin.Forms controls extra bindable properties, and adds two value converters,
 * phone-number formatting and Font Awesome glyph constants. Every property is created through
 * ExtendedContentPage.Prop, or PropD when a default value is given. Some also pass a change
 * callback (b, o, n) that hands the new value n on to another property. Most classes only hold
 * values. The only C# behaviour is ExtendedImage and TemplateStack passing values on, and
 * Separator fixing its height.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace Core.Views
{
    public class ExtendedEntry : Entry
    {
        public static readonly BindableProperty IsShowHideEyeIconProperty = ExtendedContentPage.Prop<bool, ExtendedEntry>();
        /// <summary>
        /// Defaults to true, so an entry has a border unless a page sets HasBorder to false.
        /// </summary>
        public static readonly BindableProperty HasBorderProperty = ExtendedContentPage.PropD<bool, ExtendedEntry>(true);
        public static readonly BindableProperty DisableSpellcheckProperty = ExtendedContentPage.Prop<bool, ExtendedEntry>();

        /// <summary>Shows an eye icon that toggles the masking of the text.</summary>
        public bool IsShowHideEyeIcon { get => (bool)GetValue(IsShowHideEyeIconProperty); set => SetValue(IsShowHideEyeIconProperty, value); }
        public bool HasBorder { get => (bool)GetValue(HasBorderProperty); set => SetValue(HasBorderProperty, value); }
        public bool DisableSpellcheck { get => (bool)GetValue(DisableSpellcheckProperty); set => SetValue(DisableSpellcheckProperty, value); }
    }

    public class ExtendedSearchBar : SearchBar
    {
        public static readonly BindableProperty IsNumericProperty = ExtendedContentPage.Prop<bool, ExtendedSearchBar>();

        /// <summary>Numeric keyboard.</summary>
        public bool IsNumeric { get => (bool)GetValue(IsNumericProperty); set => SetValue(IsNumericProperty, value); }
    }

    public class ExtendedListView : ListView
    {
        public static readonly BindableProperty DisableScrollProperty = ExtendedContentPage.Prop<bool, ExtendedListView>();
        public static readonly BindableProperty DisableSelectionProperty = ExtendedContentPage.Prop<bool, ExtendedListView>();
        /// <summary>
        /// Transparent by default, so this property supplies no visible highlight colour until one
        /// is set.
        /// </summary>
        public static readonly BindableProperty SelectedColorProperty = ExtendedContentPage.PropD<Color, ExtendedListView>(Color.Transparent);

        public bool DisableScroll { get => (bool)GetValue(DisableScrollProperty); set => SetValue(DisableScrollProperty, value); }
        public bool DisableSelection { get => (bool)GetValue(DisableSelectionProperty); set => SetValue(DisableSelectionProperty, value); }
        public Color SelectedColor { get => (Color)GetValue(SelectedColorProperty); set => SetValue(SelectedColorProperty, value); }
    }

    /// <summary>A view with a rounded, filled and bordered background, drawn by the platform renderer.</summary>
    public class ExtendedView : View
    {
        public static readonly BindableProperty CornerRadiusProperty = ExtendedContentPage.Prop<int, ExtendedView>();
        /// <summary>
        /// FillColor and BorderColor both default to Transparent, so neither shows until a colour
        /// is assigned.
        /// </summary>
        public static readonly BindableProperty FillColorProperty = ExtendedContentPage.PropD<Color, ExtendedView>(Color.Transparent);
        public static readonly BindableProperty BorderColorProperty = ExtendedContentPage.PropD<Color, ExtendedView>(Color.Transparent);
        public static readonly BindableProperty BorderThicknessProperty = ExtendedContentPage.Prop<int, ExtendedView>();
        public static readonly BindableProperty TiledBackgroundImageProperty = ExtendedContentPage.Prop<string, ExtendedView>();

        public int CornerRadius { get => (int)GetValue(CornerRadiusProperty); set => SetValue(CornerRadiusProperty, value); }
        public Color FillColor { get => (Color)GetValue(FillColorProperty); set => SetValue(FillColorProperty, value); }
        public Color BorderColor { get => (Color)GetValue(BorderColorProperty); set => SetValue(BorderColorProperty, value); }
        public int BorderThickness { get => (int)GetValue(BorderThicknessProperty); set => SetValue(BorderThicknessProperty, value); }
        public string TiledBackgroundImage { get => (string)GetValue(TiledBackgroundImageProperty); set => SetValue(TiledBackgroundImageProperty, value); }
    }

    /// <summary>Covers the status bar; the renderer sets its height.</summary>
    public class StatusbarCoverView : ExtendedView { }

    /// <summary>
    /// Adds no members. It is a second name for the same view, differing from StatusbarCoverView
    /// only in letter case, so both spellings can be used in markup and code.
    /// </summary>
    public class StatusBarCoverView : StatusbarCoverView { }

    /// <summary>A button the renderer draws with a distinct background while disabled.</summary>
    public class DisabledButton : Button { }

    /// <summary>
    /// Adds no members to Button; it exists only as a distinct type.
    /// </summary>
    public class ExtendedButton : Button { }

    /// <summary>Sized to its parent's width and height, the image keeping its aspect.</summary>
    public class ExtendedImage : Image
    {
        /// <summary>
        /// The change callback copies the new value into WidthRequest, so binding ParentWidth to
        /// 320 requests a width of 320. ParentHeight does the same for HeightRequest. Values are
        /// used as given, so a negative number passes straight through.
        /// </summary>
        public static readonly BindableProperty ParentWidthProperty = ExtendedContentPage.Prop<double, ExtendedImage>((b, o, n) => ((ExtendedImage)b).WidthRequest = (double)n);
        public static readonly BindableProperty ParentHeightProperty = ExtendedContentPage.Prop<double, ExtendedImage>((b, o, n) => ((ExtendedImage)b).HeightRequest = (double)n);

        public double ParentWidth { get => (double)GetValue(ParentWidthProperty); set => SetValue(ParentWidthProperty, value); }
        public double ParentHeight { get => (double)GetValue(ParentHeightProperty); set => SetValue(ParentHeightProperty, value); }
    }

    /// <summary>Shows a disclosure chevron on iOS.</summary>
    public class ExtendedTextCell : TextCell
    {
        /// <summary>
        /// Defaults to true, so every ExtendedTextCell asks for the chevron unless ShowDisclosure
        /// is set to false. ExtendedViewCell below has the same default.
        /// </summary>
        public static readonly BindableProperty ShowDisclosureProperty = ExtendedContentPage.PropD<bool, ExtendedTextCell>(true);

        public bool ShowDisclosure { get => (bool)GetValue(ShowDisclosureProperty); set => SetValue(ShowDisclosureProperty, value); }
    }

    public class ExtendedViewCell : ViewCell
    {
        public static readonly BindableProperty ShowDisclosureProperty = ExtendedContentPage.PropD<bool, ExtendedViewCell>(true);

        public bool ShowDisclosure { get => (bool)GetValue(ShowDisclosureProperty); set => SetValue(ShowDisclosureProperty, value); }
    }

    /// <summary>A one-unit line.</summary>
    public class Separator : BoxView
    {
        public Separator()
        {
            // Only the height is fixed; width, colour and margins come from wherever the separator
            // is used.
            HeightRequest = 1;
        }
    }

    /// <summary>A stack with one child per item, made from ItemTemplate.</summary>
    public class TemplateStack : StackLayout
    {
        /// <summary>
        /// The callback passes each new source to BindableLayout.SetItemsSource, which builds one
        /// child per item. For an INotifyCollectionChanged source it also keeps the children in
        /// step with later adds and removes. Setting BindableLayout.ItemsSource directly bypasses
        /// this property, which then keeps its old value.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty = ExtendedContentPage.Prop<IEnumerable, TemplateStack>((b, o, n) => BindableLayout.SetItemsSource(b, (IEnumerable)n));
        /// <summary>
        /// Forwards the template the same way; BindableLayout uses it to build each child.
        /// </summary>
        public static readonly BindableProperty ItemTemplateProperty = ExtendedContentPage.Prop<DataTemplate, TemplateStack>((b, o, n) => BindableLayout.SetItemTemplate(b, (DataTemplate)n));

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }
    }

    public class ReverseBooleanConverter : IValueConverter
    {
        /// <summary>
        /// Anything that is not exactly true maps to true. So true gives false, while false, null
        /// or a string all give true.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => !(value is bool b && b);

        /// <summary>
        /// Applies the same negation, so a two-way binding round-trips: false from the control
        /// becomes true in the source.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => !(value is bool b && b);
    }

    /// <summary>true gives a row as high as the parameter, false a row of height 0.</summary>
    public class GridRowVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// The parameter is parsed with the invariant culture, so "44.5" means 44.5 units on any
        /// device. For example, true with "40" gives an absolute row of 40, and false, null or a
        /// non-bool value gives an absolute 0. When the value is true, a missing parameter throws
        /// NullReferenceException and a non-number throws FormatException.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => value is bool visible && visible ? new GridLength(double.Parse(parameter.ToString(), CultureInfo.InvariantCulture)) : new GridLength(0);

        /// <summary>
        /// Throws, so the converter suits only one-way bindings.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();
    }

    public static class PhoneNumberConverter
    {
        /// <summary>Ten digits as "(555) 555-1234"; anything else is returned as it is.</summary>
        public static string PhoneNumber(string number)
        {
            // The ?. lets a null result from GetNumbers fall back to the input. If GetNumbers
            // yields 5555551234, the three Substring calls give 555, 555 and 1234, formatted as
            // (555) 555-1234. A result of nine or eleven characters returns number untouched.
            var digits = number.GetNumbers();
            return digits?.Length == 10 ? $"({digits.Substring(0, 3)}) {digits.Substring(3, 3)}-{digits.Substring(6)}" : number;
        }

        /// <summary>Ten digits as "(555)555-1234".</summary>
        public static string PhoneNumberWithOutSpace(string number) => PhoneNumber(number)?.Replace(") ", ")");
    }

    /// <summary>
    /// Font family names plus one-character glyph strings. A glyph string shows as its icon only in
    /// a label that uses one of these two fonts.
    /// </summary>
    public static class FontAwesome
    {
        public const string FontName = "FontAwesome5Free-Regular";
        public const string SolidFontName = "FontAwesome5Free-Solid";

        public const string Angle_left = "\uf104";
        public const string Arrow_left = "\uf060";
        public const string Bars = "\uf0c9";
        public const string Bell = "\uf0f3";
        public const string Calendar_alt = "\uf073";
        public const string Camera = "\uf030";
        public const string Caret_down = "\uf0d7";
        public const string Caret_right = "\uf0da";
        public const string Chart_bar = "\uf080";
        public const string Check_circle = "\uf058";
        public const string Chevron_down = "\uf078";
        public const string Chevron_right = "\uf054";
        public const string Clock = "\uf017";
        public const string Comment_dots = "\uf4ad";
        public const string Comment_slash = "\uf4b3";
        public const string File_alt = "\uf15c";
        public const string File_pdf = "\uf1c1";
        public const string Mobile_alt = "\uf3cd";
        public const string Money_bill_alt = "\uf3d1";
        public const string Question_circle = "\uf059";
        public const string ThumbsDown = "\uf165";
    }
}
