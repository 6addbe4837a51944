/*
 * Customises the native Android text field behind ExtendedEntry. When the element is first
 * attached, it applies a password input type, an optional eye icon that toggles masking, and an
 * optional length limit, each driven by a property of the element. The eye icon is a compound
 * drawable, and a separate touch listener watches finger-up events over it, swapping between
 * masked and plain text and changing the icon to match. The visibility state lives in the native
 * EditText itself, as its transformation method and drawables, so the listener keeps no fields.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Widget;
using Core.Droid;
using Core.Views;
using System;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using KeyEvent = Android.Views.KeyEvent;

[assembly: ExportRenderer(typeof(ExtendedEntry), typeof(ExtendedEntryRenderer))]
namespace Core.Droid
{
    public class ExtendedEntryRenderer : EntryRenderer
    {
        /// <summary>
        /// Passes the application context to the base renderer rather than an activity context.
        /// </summary>
        public ExtendedEntryRenderer() : base(Android.App.Application.Context)
        {

        }
        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);
            // Configuration runs only when an element is first attached, not on detach or when the
            // renderer is reused with another element, so the native control is set up once.
            if (e.NewElement != null && e.OldElement == null)
            {
                // The cast relies on the export attribute pairing this renderer with
                // ExtendedEntry; any other Entry type reaching here would throw.
                ExtendedEntry extended = (ExtendedEntry)Element;
                this.SetAutoCaps(extended);
                this.SetShowHideEyeIcon(extended);
                // A MaxLength of zero means no limit, and the control's filters are left
                // untouched.
                if (extended.MaxLength != 0)
                {
                    SetMaxLength(extended);
                }

            }
        }


        private void SetMaxLength(ExtendedEntry view)
        {
            // Replaces the control's whole filter array, so this length filter is the only one set
            // here; with MaxLength 10, typed or pasted text beyond ten characters is cut off.
            Control.SetFilters(new IInputFilter[] { new InputFilterLengthFilter(view.MaxLength) });
        }

        private void ValidatePhoneNumber(object sender, EventArgs e)
        {
            // Get reference to the control
            var control = sender as FormsEditText;
            string originalPhoneNumber = control.Text;
            if (originalPhoneNumber != null)
            {
                if (!Regex.IsMatch(originalPhoneNumber, "[a-zA-Z]"))
                {
                    string onlyDigits = Regex.Replace(originalPhoneNumber, @"\D", "");
                    if (onlyDigits.Length <= 3)
                    {
                        // Unregister TextChanged event so it does not go back here
                        control.TextChanged -= ValidatePhoneNumber;
                        control.Text = onlyDigits;
                        control.SetSelection(control.Text.Length);
                        control.TextChanged += ValidatePhoneNumber;
                    }
                    else if (onlyDigits.Length <= 7)
                    {
                        control.TextChanged -= ValidatePhoneNumber;
                        control.Text = $"{onlyDigits.Substring(0, 3)}-{onlyDigits.Substring(3)}";
                        control.SetSelection(control.Text.Length);
                        control.TextChanged += ValidatePhoneNumber;
                    }
                    else if (onlyDigits.Length <= 10)
                    {
                        control.TextChanged -= ValidatePhoneNumber;
                        control.Text =
      $"{onlyDigits.Substring(0, 3)}-{onlyDigits.Substring(3, 3)}-{onlyDigits.Substring(6)}";
                        control.SetSelection(control.Text.Length);
                        control.TextChanged += ValidatePhoneNumber;
                    }
                    else
                    {
                        control.TextChanged -= ValidatePhoneNumber;
                        control.Text =
      $"+{onlyDigits.Substring(0, 1)} {onlyDigits.Substring(1, 3)}-{onlyDigits.Substring(4, 3)}-{onlyDigits.Substring(7)}";
                        control.SetSelection(control.Text.Length);
                        control.TextChanged += ValidatePhoneNumber;
                    }
                }
            }
        }

        void SetAutoCaps(ExtendedEntry view)
        {
            // Only password entries change; other entries keep the input type the base renderer
            // set.
            if (view.IsPassword)
                Control.InputType = InputTypes.TextVariationPassword | InputTypes.ClassText;

        }
        private void SetShowHideEyeIcon(ExtendedEntry view)
        {
            if (view.IsShowHideEyeIcon)
            {
                ConfigureControl();
            }

        }
        private void ConfigureControl()
        {

            var editText = Control as FormsEditText;

            // Puts the eye icon in the end slot, which is the right side in left-to-right layouts
            // and is the slot the touch listener measures; the zeros leave the other slots empty.
            editText.SetCompoundDrawablesRelativeWithIntrinsicBounds(0, 0, Resource.Drawable.eye_regular_14_14, 0);
            editText.SetOnTouchListener(new OnDrawableTouchListener());


        }
    }

    public class OnDrawableTouchListener : Java.Lang.Object, Android.Views.View.IOnTouchListener
    {
        /// <summary>
        /// Consumes only a finger lift over the icon area; every other event returns false, so the
        /// EditText still handles it normally, for example by moving the cursor or opening the
        /// keyboard.
        /// </summary>
        public bool OnTouch(Android.Views.View v, MotionEvent e)
        {
            //here v instanceof EditText
            if (v is EditText && e.Action == MotionEventActions.Up)
            {
                var editText = (EditText)v;


                // here drawableRight is the drawable resource for right side eye icon.
                // If you work in RTL support then check in DrawableLeft or DrawableTop or DrawableBottom

                if (e.RawX >= (editText.Right - editText.GetCompoundDrawables()[2].Bounds.Width()))
                {

                    // A null transformation means the text is currently shown plainly, so a tap
                    // masks it again and restores the open eye; otherwise masking is removed and
                    // the slashed eye signals that the text is visible.
                    if (editText.TransformationMethod == null)
                    {
                        editText.TransformationMethod = PasswordTransformationMethod.Instance;
                        editText.SetCompoundDrawablesRelativeWithIntrinsicBounds(0, 0, Resource.Drawable.eye_regular_14_14, 0);
                    }
                    else
                    {
                        editText.TransformationMethod = null;
                        editText.SetCompoundDrawablesRelativeWithIntrinsicBounds(0, 0, Resource.Drawable.eye_slash_regular_14_14, 0);
                    }

                    return true;
                }

            }
            return false;
        }
    }
}
