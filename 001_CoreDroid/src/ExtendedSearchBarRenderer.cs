/*
 * Makes the search field of ExtendedSearchBar accept numbers when its IsNumeric flag is set,
 * applying the input type once when the element is first attached and the native control exists;
 * otherwise the default input type stays.
 */
using Android.App;
using Android.Content;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.Content;
using Core.Droid;
using Core.Resources;
using Core.Style;
using Core.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;


[assembly: ExportRenderer(typeof(ExtendedSearchBar), typeof(ExtendedSearchBarRenderer))]
namespace Core.Droid
{
    public class ExtendedSearchBarRenderer : SearchBarRenderer
    {
        public ExtendedSearchBarRenderer() : base(Android.App.Application.Context)
        {

        }

        protected override void OnElementChanged(ElementChangedEventArgs<SearchBar> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement !=null && e.OldElement == null)
            {
                if(Control != null)
                {
                    ExtendedSearchBar element = (ExtendedSearchBar)e.NewElement;
                    if (element.IsNumeric)
                    {
                        // ClassNumber alone gives plain digit entry, without the signed or decimal
                        // variations.
                        Control.SetInputType(Android.Text.InputTypes.ClassNumber);
                    }

                }
            }
        }
    }
}
