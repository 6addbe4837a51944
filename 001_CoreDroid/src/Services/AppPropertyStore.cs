/*
 * Persists app settings in Android's default shared preferences, keyed by string. Save puts
 * strings, booleans and ints in their native slots and doubles in the float slot, and writes every
 * other type as JSON text in the string slot, so a value must be read back as the same type it was
 * saved as. Each write opens an editor and commits synchronously before returning. Reads go
 * through GetObject, GetValueOrDefault or the typed getters, and the static Save, Get and Has
 * helpers route through the shared Instance.
 */
using System;
using Android.Content;
using AndroidX.Preference;
using Newtonsoft.Json;
using Core.Logging;
using Core.Services;

[assembly: Xamarin.Forms.Dependency(typeof(Core.Droid.Services.AppPropertyStore))]
namespace Core.Droid.Services
{
    public class AppPropertyStore : IAppPropertyStore
    {
        /// <summary>
        /// Shared instance: whichever constructor ran last, including one made by the dependency
        /// service, is what Instance returns.
        /// </summary>
        static AppPropertyStore instance;
        readonly Context context;

        //Singleton
        public AppPropertyStore()
        {
            instance = this;
            context = Android.App.Application.Context;
        }

        /// <summary>
        /// Creates an instance lazily only when no constructor has run yet.
        /// </summary>
        public static AppPropertyStore Instance => instance ?? (instance = new AppPropertyStore());

        /// <summary>
        /// Because T must be a reference type, values saved here land in the string slot, either as
        /// the string itself or as JSON.
        /// </summary>
        public void SaveObject<T>(string key, T Value) where T : class //must be a class, so it _could_ be null
        {
            ISharedPreferencesEditor editor = PreferenceManager.GetDefaultSharedPreferences(context).Edit();

            if (typeof(T) == typeof(string))
            {
                editor.PutString(key, Value as string);
            }
            else if (typeof(T) == typeof(bool))
            {
                editor.PutBoolean(key, Value as bool? ?? default(bool));
            }
            else if (typeof(T) == typeof(int))
            {
                editor.PutInt(key, Value as int? ?? default(int));
            }
            else if (typeof(T) == typeof(double))
            {
                editor.PutFloat(key, Value as float? ?? default(float));
            }
            else
            {
                string toSave = JsonConvert.SerializeObject(Value);
                editor.PutString(key, toSave);
            }

            // Commit persists synchronously, blocking the caller until the write finishes.
            editor.Commit();

        }

        public void Save<T>(string key, T Value)
        {
            ISharedPreferencesEditor editor = PreferenceManager.GetDefaultSharedPreferences(context).Edit();

            if (typeof(T) == typeof(string))
            {
                editor.PutString(key, Value as string);
            }
            else if (typeof(T) == typeof(bool))
            {
                editor.PutBoolean(key, Value as bool? ?? default(bool));
            }
            else if (typeof(T) == typeof(int))
            {
                editor.PutInt(key, Value as int? ?? default(int));
            }
            else if (typeof(T) == typeof(double))
            {
                // Shared preferences have no double slot, so the value is narrowed to float; 0.1
                // reads back as about 0.10000000149.
                editor.PutFloat(key, (float)(Value as double? ?? default(double)));
            }
            else
            {
                // Any other type, including long, float and DateTime, becomes JSON in the string
                // slot; a null object is written as the text null.
                string toSave = JsonConvert.SerializeObject(Value);
                editor.PutString(key, toSave);
            }

            editor.Commit();
        }

        /// <summary>
        /// Strings come back null when missing, other reference types are JSON-deserialized, and
        /// missing or whitespace text yields null.
        /// </summary>
        public T GetObject<T>(string key) where T : class
        {
            T returnVal;

            try
            {
                ISharedPreferences prefs = PreferenceManager.GetDefaultSharedPreferences(context);

                if (typeof(T) == typeof(string))
                {
                    returnVal = prefs.GetString(key, null) as T;
                    return returnVal;
                }

                if (typeof(T) == typeof(bool))
                {
                    returnVal = prefs.GetBoolean(key, false) as T;
                    return returnVal;
                }

                if (typeof(T) == typeof(int))
                {
                    returnVal = prefs.GetInt(key, 0) as T;
                    return returnVal;
                }

                if (typeof(T) == typeof(double))
                {
                    returnVal = prefs.GetFloat(key, 0) as T;
                    return returnVal;
                }

                var str = prefs.GetString(key, null);
                if (string.IsNullOrWhiteSpace(str))
                {
                    returnVal = default(T);
                    return returnVal;
                }

                returnVal = JsonConvert.DeserializeObject<T>(str);
                return returnVal;

            }
            catch (Exception ex)
            {
                // A key holding a different type makes the preference getter throw; that error and
                // malformed JSON are logged and become null.
                Logger.LogException(ex, "Getting value for " + key);
                returnVal = default(T);
            }

            return returnVal;
        }

        /// <summary>
        /// Looks up key by T and falls back to defaultValue when a string or JSON key is missing,
        /// or when any read or conversion throws.
        /// </summary>
        public T GetValueOrDefault<T>(string key, T defaultValue = default(T))
        {
            try
            {
                object ret = default(T);

                ISharedPreferences prefs = PreferenceManager.GetDefaultSharedPreferences(context);
                if (typeof(T) == typeof(string))
                {
                    // For strings Convert.ToString passes the default through, so a null default
                    // gives null for a missing key.
                    ret = prefs.GetString(key, Convert.ToString(defaultValue));
                }
                else if (typeof(T) == typeof(bool))
                {
                    ret = prefs.GetBoolean(key, false);
                }
                else if ((typeof(T) == typeof(long) || typeof(T) == typeof(float)) && TryGetJson(prefs, key, out T stored))
                {
                    // Save<long> and Save<float> write JSON text, so read it back from the string slot.
                    return stored;
                }
                else if (typeof(T) == typeof(int) || typeof(T) == typeof(long))
                {
                    // int and long share the int slot; long only reaches here when its string slot
                    // was empty or held a non-string, e.g. a missing key reads as 0 converted to
                    // long.
                    ret = Convert.ChangeType(prefs.GetInt(key, 0), typeof(T));
                }
                else if (typeof(T) == typeof(double) || typeof(T) == typeof(float))
                {
                    // The float is widened with ChangeType, so a double saved as 2.5 comes back
                    // exactly, but 0.1 comes back as its float approximation.
                    ret = Convert.ChangeType(prefs.GetFloat(key, 0), typeof(T));
                }
                else
                {
                    var str = prefs.GetString(key, null);
                    if (string.IsNullOrWhiteSpace(str))
                    {
                        return defaultValue;
                    }

                    // Malformed JSON throws here and is caught below, returning defaultValue.
                    return JsonConvert.DeserializeObject<T>(str);
                }
                return (T)ret;

            }
            catch (Exception ex)
            {
                Logger.LogException(ex, "Getting value for " + key);
            }

            return defaultValue;
        }

        /// <summary>
        /// Returns false for a missing, blank or non-string entry; Android throws the
        /// ClassCastException when the key holds, e.g., an int. JSON errors are not caught here and
        /// reach the caller's handler.
        /// </summary>
        static bool TryGetJson<T>(ISharedPreferences prefs, string key, out T value)
        {
            value = default(T);
            try
            {
                var str = prefs.GetString(key, null);
                if (string.IsNullOrWhiteSpace(str))
                {
                    return false;
                }
                value = JsonConvert.DeserializeObject<T>(str);
                return true;
            }
            catch (Java.Lang.ClassCastException)
            {
                return false;
            }
        }

        /// <summary>
        /// The typed getters read a single slot with no catch: missing keys give false, 0 or null,
        /// and a key of another type throws.
        /// </summary>
        public bool GetBool(string key) => PreferenceManager.GetDefaultSharedPreferences(context).GetBoolean(key, false);

        public int GetInt(string key) => PreferenceManager.GetDefaultSharedPreferences(context).GetInt(key, 0);
        
        public string GetString(string key) => PreferenceManager.GetDefaultSharedPreferences(context).GetString(key, null);

        /// <summary>
        /// Reads the float slot that Save&lt;double&gt; writes, widened to double.
        /// </summary>
        public double GetDouble(string key) => PreferenceManager.GetDefaultSharedPreferences(context).GetFloat(key, 0);

        public void Delete(string key)
        {
            ISharedPreferencesEditor editor = PreferenceManager.GetDefaultSharedPreferences(context).Edit();
            editor.Remove(key);
            editor.Commit();
        }

        /// <summary>
        /// Test Property store - DONT CALL IN CODE!
        /// </summary>
        public static void Test()
        {

        }

        /// <summary>
        /// Throws a plain Exception when the condition is false.
        /// </summary>
        static void Assert(bool assertVal)
        {
            if (!assertVal)
            {
                throw new Exception("Bad bad bad");
            }
        }

        public static void Save(string key, string value)
        {
            Instance.Save(key, value);
        }
        public static string Get(string key)
        {
            return Instance.GetString(key);
        }
        /// <summary>
        /// True only when the key holds non-blank text; missing keys, whitespace and non-string
        /// values all count as absent, the last because the read throws and GetValueOrDefault
        /// returns the null default.
        /// </summary>
        public static bool Has(string key)
        {
            return !string.IsNullOrWhiteSpace(Instance.GetValueOrDefault<string>(key, null));
        }
    }
}
