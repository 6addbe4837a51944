/*
 * Collapses and expands a scroll view by animating HeightRequest between a half-unit minimum and
 * its content height over Speed milliseconds, 250 by default. A change of Expanded from null
 * applies instantly, and later changes animate. Opacity rises before an expand and drops to zero
 * only once a collapse ends at the minimum.
 */
using Xamarin.Forms;

namespace GarnoVel.LoanTracker.Views
{
    public class AccordianView : ScrollView
    {
        public static readonly BindableProperty SpeedProperty = Core.Views.ExtendedContentPage.PropD<uint, AccordianView>(250u);

        public static readonly BindableProperty ExpandedProperty = Core.Views.ExtendedContentPage.Prop<bool?, AccordianView>(ExpandedChanged);

        /// <summary>
        /// Collapsed height, compared exactly with HeightRequest in both finish handlers to detect
        /// a finished collapse.
        /// </summary>
        double minHeight = 0.5;
        public AccordianView()
        {
        }

        public uint Speed
        {
            get { return (uint)GetValue(SpeedProperty); }
            set { SetValue(SpeedProperty, value); }
        }

        public bool? Expanded
        {
            get { return (bool?)GetValue(ExpandedProperty); }
            set { SetValue(ExpandedProperty, value); }
        }

        private static void ExpandedChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is AccordianView view)
            {
                // Any change from null counts as initial layout with no animation, including after
                // Expanded is reset to null and then set again.
                if (oldValue == null)
                {
                    view.SetInitialState();
                }
                else
                {
                    view.SetState();
                }
            }
        }

        private void SetInitialState()
        {
            if (!Expanded.HasValue) return;

            if (Expanded.Value)
            {
                HeightRequest = -1;
                Opacity = 1;
            }
            else
            {
                HeightRequest = minHeight;
                Opacity = 0;
            }
        }

        private void SetState()
        {
            if (!Expanded.HasValue) return;

            Animation animation = null;

            if (Expanded.Value == true)
            {
                Opacity = 1;
                animation = new Animation(HandleAnimation, minHeight, ContentSize.Height, Easing.Linear, AnimationComplete);
            }
            else
            {
                animation = new Animation(HandleAnimation, ContentSize.Height, minHeight, Easing.Linear, AnimationComplete);
            }
            // Each run starts from a fixed endpoint, minHeight or ContentSize.Height, not the
            // current height, so toggling mid-animation makes the height jump.
            animation.Commit(this, "animation", 16, Speed, null, onFinished, null);
        }

        private void onFinished(double arg1, bool arg2)
        {
            if (this.HeightRequest == minHeight)
            {
                this.Opacity = 0;
            }
        }

        private void AnimationComplete()
        {
            if (this.HeightRequest == minHeight)
            {
                this.Opacity = 0;
            }
        }

        private void HandleAnimation(double height)
        {
           HeightRequest = height;
        }

    }
}
