/*
 * Colors an Android switch for a Xamarin.Forms Switch: the track is tinted black, and the thumb is
 * tinted light green when checked and white otherwise. The thumb tint is applied when the element
 * attaches and again on every checked change.
 */
using Android.Content;
using Android.Graphics;
using Android.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using static Android.Widget.CompoundButton;
using Color = Android.Graphics.Color;
using Switch = Xamarin.Forms.Switch;

namespace Core.Droid
{
	public class ExtendedSwitchRenderer : SwitchRenderer
	{
		Color trackColor = Color.Black;
		Color switchOffColor = Color.White;
		Color switchOnColor = Color.LightGreen;

		public ExtendedSwitchRenderer(Context context) : base(context)
		{
		}

		protected override void Dispose(bool disposing)
		{
			// Removes the handler added in OnElementChanged, so the native switch stops calling
			// into this renderer once it is disposed.
			Control.CheckedChange -= OnCheckedChange;
			base.Dispose(disposing);
		}

		protected override void OnElementChanged(ElementChangedEventArgs<Switch> e)
		{
			base.OnElementChanged(e);

			if (Control != null)
			{
				// SrcAtop keeps the drawable's own alpha, so only its visible shape takes the
				// color.
				Control.TrackDrawable.SetColorFilter(new PorterDuffColorFilter(trackColor, PorterDuff.Mode.SrcAtop));

				if (Control.Checked)
					Control.ThumbDrawable.SetColorFilter(new PorterDuffColorFilter(switchOnColor, PorterDuff.Mode.SrcAtop));
				else
					Control.ThumbDrawable.SetColorFilter(new PorterDuffColorFilter(switchOffColor, PorterDuff.Mode.SrcAtop));

				Control.CheckedChange += OnCheckedChange;
			}
		}

		void OnCheckedChange(object sender, CheckedChangeEventArgs e)
		{
			// Copies the native checked state back to the Forms element, so IsToggled follows taps
			// on the switch.
			Element.IsToggled = Control.Checked;

			if (Control.Checked)
				Control.ThumbDrawable.SetColorFilter(new PorterDuffColorFilter(switchOnColor, PorterDuff.Mode.SrcAtop));
			else
				Control.ThumbDrawable.SetColorFilter(new PorterDuffColorFilter(switchOffColor, PorterDuff.Mode.SrcAtop));
		}
	}
}
