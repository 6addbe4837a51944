/*
 * Lets a date picker show and bind an empty date. NullableDate is a two-way bindable value kept in
 * step with Date. While it is null, the picker shows gray quoted placeholder text as its Format.
 * Once it holds a date, the real format and black text come back, and user picks flow back into it
 * through the Date change notice.
 */
using System;

using Xamarin.Forms;

namespace GarnoVel.LoanTracker.Controls
{
    public class NullableDatePicker : DatePicker
    {
        public string PlaceholderText { set; get; }
        /// <summary>
        /// Holds the real Format while the placeholder is shown, and is null when no placeholder is
        /// applied.
        /// </summary>
        private string _format;

        public static readonly BindableProperty NullableDateProperty =
            BindableProperty.Create(
                propertyName: "NullableDate",
                returnType: typeof(DateTime?),
                declaringType: typeof(NullableDatePicker),
                defaultValue: null,
                defaultBindingMode: BindingMode.TwoWay,
                propertyChanged: OnItemsSourceChanged);

        public DateTime? NullableDate
        {
            set
            {
                SetValue(NullableDateProperty, value);
                UpdateDate();
            }
            get
            {
                return (DateTime?)GetValue(NullableDateProperty);
            }
        }

        private void UpdateDate()
        {
            if (NullableDate.HasValue)
            {
                if (_format != null)
                {
                    Format = _format;
                    _format = null;
                }
                TextColor = Color.Black;
                Date = NullableDate.Value;
            }
            else
            {
                // Saved before Format is overwritten; only the first time while empty, so the
                // quoted placeholder is never what gets saved.
                if (_format == null)
                {
                    _format = Format;
                }
                TextColor = Color.DarkGray;
                // Single quotes make the format string print the text literally, so
                // PlaceholderText "Due date" gives Format "'Due date'", which displays as Due
                // date.
                Format = string.IsNullOrEmpty(PlaceholderText) ? "'Select Date...'" : "'" + PlaceholderText + "'";
            }
        }

        static void OnItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            NullableDatePicker picker = (NullableDatePicker)bindable;
            picker.NullableDate = (DateTime?)newValue;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // The null default never raises the change callback, so this call is what first shows
            // the placeholder for an unset date.
            UpdateDate();
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if(propertyName == nameof(Date))
            {
                // Copies a user's pick into the nullable value, which drops the placeholder and
                // pushes the date out through the two-way binding.
                NullableDate = Date;
            }
        }
    }
}
