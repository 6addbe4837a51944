using System;
using Android.Content;
using AndroidX.Preference;
using Newtonsoft.Json;
using Core.Logging;
using Core.Services;

[assembly: Xamarin.Forms.Dependency(typeof(Core.Droid.Services.AccountStore))]
namespace Core.Droid.Services
{
    /// <summary>
    /// Keeps each account entry as JSON text in the default SharedPreferences, under its service id
    /// and key, as AppPropertyStore keeps objects.
    /// </summary>
    public class AccountStore : IAccountStore
    {
        readonly Context context = Android.App.Application.Context;

        /// <summary>
        /// Returns the default of T when nothing is stored or the text cannot be read back.
        /// </summary>
        public T Get<T>(string key, string serviceId)
        {
            try
            {
                var str = PreferenceManager.GetDefaultSharedPreferences(context).GetString(serviceId + "." + key, null);
                if (string.IsNullOrWhiteSpace(str))
                {
                    return default(T);
                }

                return JsonConvert.DeserializeObject<T>(str);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Getting account value for " + key);
            }

            return default(T);
        }

        public void Save<T>(string key, T value, string serviceId)
        {
            ISharedPreferencesEditor editor = PreferenceManager.GetDefaultSharedPreferences(context).Edit();
            editor.PutString(serviceId + "." + key, JsonConvert.SerializeObject(value));
            editor.Commit();
        }
    }
}
