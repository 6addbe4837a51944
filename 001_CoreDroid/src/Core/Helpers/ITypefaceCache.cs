/*
 * Declares a contract to store, remove and look up Android typefaces by string key.
 */
using Android.Graphics;
using Xamarin.Forms;

namespace Core.Helpers
{
    public interface ITypefaceCache
    {
        void StoreTypeface(string key, Typeface typeface);

        void RemoveTypeface(string key);

        Typeface RetrieveTypeface(string key);
    }
}
