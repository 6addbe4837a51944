/*
 * List view renderer that reads DisableScroll, DisableSelection and SelectedColor from an
 * ExtendedListView when it first attaches. The two flags are copied into fields so
 * DispatchTouchEvent can filter touches: disabled selection swallows every touch, disabled scroll
 * swallows only move events. Long clicks are turned off for every list it renders.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using Core.Droid.Renderers;
using Core.Views;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using AApp = Android.App.Application;
using AList = Xamarin.Forms.ListView;

[assembly: ExportRenderer(typeof(ExtendedListView), typeof(ExtendedListViewRenderer))]
namespace Core.Droid.Renderers
{
    public class ExtendedListViewRenderer : ListViewRenderer
    {
        private bool DisableScroll;
        private bool DisableSelection;

        public ExtendedListViewRenderer() : base(AApp.Context)
        {
            // You must have an empty constructor
        }

        protected override void OnElementChanged(ElementChangedEventArgs<AList> e)
        {
            base.OnElementChanged(e);

            // Runs only on first attach; a renderer reused for another element keeps the first
            // element's settings.
            if (e.OldElement == null && e.NewElement != null)
            {
                if (Control != null)
                {
                    if (e.NewElement is ExtendedListView listView)
                    {
                        if (listView.DisableScroll)
                        {
                            Control.VerticalScrollBarEnabled = false;
                        }
                        // The selector is recolored when selection is disabled or a
                        // non-transparent color is set; with selection disabled and a transparent
                        // SelectedColor, the pressed highlight becomes invisible.
                        if (listView.DisableSelection || listView.SelectedColor != Xamarin.Forms.Color.Transparent)
                        {

                            Android.Graphics.Color sc = listView.SelectedColor.ToAndroid();


                            Control.CacheColorHint = sc;
                            Control.Selector = new ColorDrawable() { Color = sc };
                        }

                        DisableScroll = listView.DisableScroll;
                        DisableSelection = listView.DisableSelection;
                    }

                    Control.LongClickable = false;
                }
            }
        }

        public override bool DispatchTouchEvent(MotionEvent e)
        {
            // Returning true marks the event consumed without passing it on, so taps, long presses
            // and scrolling all stop.
            if (DisableSelection)
            {
                return true;
            }

            // Down and Up events still pass, so taps and selection keep working; only dragging is
            // blocked.
            if (DisableScroll && e.Action == MotionEventActions.Move)
            {
                return true;
            }

            return base.DispatchTouchEvent(e);
        }
    }
}
