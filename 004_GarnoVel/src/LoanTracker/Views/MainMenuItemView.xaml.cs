/*
 * A reusable menu row built on a Grid that shows a text label and, optionally, a count badge, an
 * expand/collapse arrow and a toggle switch, and runs a command when tapped. Each bindable
 * property has a static change callback that pushes the new value onto one named child element
 * from the XAML, so the public properties are the only input and the children only display them. A
 * value whose runtime type the callback does not expect leaves the child unchanged.
 */
using System.Windows.Input;
using Core.Views;
using GarnoVel.LoanTracker.Enums;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarnoVel.LoanTracker.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainMenuItemView : Grid
    {
        #region Bindable Properties

        /// <summary>
        /// The callback copies only non-null strings to ItemLabel, so setting Text to null keeps
        /// whatever the label last showed.
        /// </summary>
        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(
                nameof(Text),
                typeof(string),
                typeof(MainMenuItemView),
                propertyChanged: OnTextPropertyChanged);

        /// <summary>
        /// Declared as ICommand, but its callback forwards only values that are Xamarin.Forms
        /// Command instances to the tap recognizer.
        /// </summary>
        public static readonly BindableProperty TapCommandProperty =
            BindableProperty.Create(
                nameof(TapCommand),
                typeof(ICommand),
                typeof(MainMenuItemView),
                propertyChanged: OnTapCommandPropertyChanged);

        /// <summary>
        /// Declared as object, but only a value of the Pages enum reaches the recognizer's
        /// CommandParameter; any other value is stored on the property without reaching the
        /// recognizer.
        /// </summary>
        public static readonly BindableProperty TapCommandParameterProperty =
            BindableProperty.Create(
                nameof(TapCommandParameter),
                typeof(object),
                typeof(MainMenuItemView),
                propertyChanged: OnTapCommandParameterPropertyChanged);

        /// <summary>
        /// Xamarin.Forms calls propertyChanged only when a value changes, so the default
        /// MenuLabelStyle is not applied to ItemLabel by this callback unless the property is set
        /// to a different value first.
        /// </summary>
        public static readonly BindableProperty ItemStyleProperty =
            BindableProperty.Create(
                nameof(ItemStyle),
                typeof(Style),
                typeof(MainMenuItemView),
                Styles.MenuLabelStyle,
                propertyChanged: OnStylePropertyChanged);

        /// <summary>
        /// The badge and the count are separate switches: ShowBadge controls whether the whole
        /// BadgeGrid is visible, and BadgeCount controls only the text inside it.
        /// </summary>
        public static readonly BindableProperty ShowBadgeProperty =
            BindableProperty.Create(
                nameof(ShowBadge),
                typeof(bool),
                typeof(MainMenuItemView),
                false,
                propertyChanged: OnShowBadgePropertyChanged);

        /// <summary>
        /// The count is not range-checked, so a negative or zero value is shown as typed.
        /// </summary>
        public static readonly BindableProperty BadgeCountProperty =
            BindableProperty.Create(
                nameof(BadgeCount),
                typeof(int),
                typeof(MainMenuItemView),
                0,
                propertyChanged: OnBadgeCountPropertyChanged);

        public static readonly BindableProperty ShowArrowProperty =
            BindableProperty.Create(
                nameof(ShowArrow),
                typeof(bool),
                typeof(MainMenuItemView),
                false,
                propertyChanged: OnShowArrowPropertyChanged);

        /// <summary>
        /// Only changes the arrow glyph; whether the arrow is visible at all depends on ShowArrow.
        /// </summary>
        public static readonly BindableProperty ExpandedProperty =
            BindableProperty.Create(
                nameof(Expanded),
                typeof(bool),
                typeof(MainMenuItemView),
                false,
                propertyChanged: OnExpandedPropertyChanged);

        public static readonly BindableProperty ShowToggleProperty =
            BindableProperty.Create(
                nameof(ShowToggle),
                typeof(bool),
                typeof(MainMenuItemView),
                false,
                propertyChanged: OnShowTogglePropertyChanged);

        /// <summary>
        /// The value flows one way, from this property into ToggleSwitch.IsToggled; nothing here
        /// copies the switch's state back when the user flips it.
        /// </summary>
        public static readonly BindableProperty ToggleStatusProperty =
            BindableProperty.Create(
                nameof(ToggleStatus),
                typeof(bool),
                typeof(MainMenuItemView),
                false,
                propertyChanged: OnToggleStatusPropertyChanged);

        #endregion Bindable Properties

        public MainMenuItemView()
        {
            // Must run first, because the named child fields used below and in every callback are
            // assigned by the generated InitializeComponent.
            InitializeComponent();

            // Giving each child this control as its BindingContext means any bindings declared on
            // them in XAML resolve against this view's properties rather than the binding context
            // inherited from the page.
            TapGestureRecognizer.BindingContext = this;
            ItemLabel.BindingContext = this;
            BadgeGrid.BindingContext = this;
            BadgeGridLabel.BindingContext = this;
            ArrowGrid.BindingContext = this;
            ArrowLabel.BindingContext = this;
            ToggleSwitch.BindingContext = this;
        }

        public string Text
        {
            get => (string) GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public ICommand TapCommand
        {
            get => (ICommand) GetValue(TapCommandProperty);
            set => SetValue(TapCommandProperty, value);
        }

        public object TapCommandParameter
        {
            get => GetValue(TapCommandParameterProperty);
            set => SetValue(TapCommandParameterProperty, value);
        }

        public Style ItemStyle
        {
            get => (Style) GetValue(ItemStyleProperty);
            set => SetValue(ItemStyleProperty, value);
        }

        public bool ShowBadge
        {
            get => (bool) GetValue(ShowBadgeProperty);
            set => SetValue(ShowBadgeProperty, value);
        }

        public int BadgeCount
        {
            get => (int) GetValue(BadgeCountProperty);
            set => SetValue(BadgeCountProperty, value);
        }

        public bool ShowArrow
        {
            get => (bool) GetValue(ShowArrowProperty);
            set => SetValue(ShowArrowProperty, value);
        }

        public bool Expanded
        {
            get => (bool) GetValue(ExpandedProperty);
            set => SetValue(ExpandedProperty, value);
        }

        public bool ShowToggle
        {
            get => (bool) GetValue(ShowToggleProperty);
            set => SetValue(ShowToggleProperty, value);
        }

        public bool ToggleStatus
        {
            get => (bool) GetValue(ToggleStatusProperty);
            set => SetValue(ToggleStatusProperty, value);
        }

        // Internal

        private static void OnTextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // Every callback begins with this type check because the static callback receives the
            // owner only as a BindableObject.
            if (bindable is MainMenuItemView control)
            {
                if (newValue is string text)
                {
                    control.ItemLabel.Text = text;
                }
            }
        }

        private static void OnTapCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is MainMenuItemView control)
            {
                if (newValue is Command command)
                {
                    // Assigning the command here, rather than raising Tapped, lets the recognizer
                    // handle CanExecute and pass CommandParameter when the row is tapped.
                    control.TapGestureRecognizer.Command = command;
                }
            }
        }

        private static void OnTapCommandParameterPropertyChanged(BindableObject bindable,
            object oldValue,
            object newValue)
        {
            if (bindable is MainMenuItemView control)
            {
                if (newValue is Pages pages)
                {
                    // Changing the parameter later replaces the one used by the next tap, whether
                    // it is set before or after TapCommand.
                    control.TapGestureRecognizer.CommandParameter = pages;
                }
            }
        }

        private static void OnStylePropertyChanged(BindableObject bindable,
            object oldValue,
            object newValue)
        {
            if (bindable is MainMenuItemView control)
            {
                if (newValue is Style style)
                {
                    control.ItemLabel.Style = style;
                }
            }
        }

        private static void OnShowBadgePropertyChanged(BindableObject bindable,
            object oldValue,
            object newValue)
        {
            if (bindable is MainMenuItemView control)
            {
                if (newValue is bool isVisible)
                {
                    control.BadgeGrid.IsVisible = isVisible;
                }
            }
        }

        private static void OnBadgeCountPropertyChanged(BindableObject bindable,
            object oldValue,
            object newValue)
        {
            if (bindable is MainMenuItemView control)
            {
                if (newValue is int count)
                {
                    // The count is converted to text with ToString, so a BadgeCount of 12 shows
                    // "12", formatted for the current culture.
                    control.BadgeGridLabel.Text = count.ToString();
                }
            }
        }

        private static void OnShowArrowPropertyChanged(BindableObject bindable,
            object oldValue,
            object newValue)
        {
            if (bindable is MainMenuItemView control)
            {
                if (newValue is bool isVisible)
                {
                    // Only ArrowLabel's visibility changes here, not ArrowGrid's, so the grid
                    // keeps its place in the layout when the arrow is hidden.
                    control.ArrowLabel.IsVisible = isVisible;
                }
            }
        }

        private static void OnExpandedPropertyChanged(BindableObject bindable,
            object oldValue,
            object newValue)
        {
            if (bindable is MainMenuItemView control)
            {
                if (newValue is bool expanded)
                {
                    // True shows the caret-down glyph and false the caret-right glyph, so setting
                    // Expanded to true turns the caret from pointing right to pointing down.
                    control.ArrowLabel.Text = expanded ? FontAwesome.Caret_down : FontAwesome.Caret_right;
                }
            }
        }

        private static void OnShowTogglePropertyChanged(BindableObject bindable,
            object oldValue,
            object newValue)
        {
            if (bindable is MainMenuItemView control)
            {
                if (newValue is bool isVisible)
                {
                    // Hiding the switch does not reset its IsToggled state, so showing it again
                    // displays the last ToggleStatus.
                    control.ToggleSwitch.IsVisible = isVisible;
                }
            }
        }

        private static void OnToggleStatusPropertyChanged(BindableObject bindable,
            object oldValue,
            object newValue)
        {
            if (bindable is MainMenuItemView control)
            {
                if (newValue is bool toggled)
                {
                    // Setting IsToggled here also raises the switch's own Toggled event when the
                    // value actually changes.
                    control.ToggleSwitch.IsToggled = toggled;
                }
            }
        }
    }
}
