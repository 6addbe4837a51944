/*
 * Shared app pieces: analytics and localization contracts, a version holder, a collection that
 * swaps its contents with one notification, an async command that blocks re-entry, string helpers,
 * and text lookup across registered resource managers. AppVersion reports "0.0" and " (0)" until
 * the platform calls SetVersion. TranslateCommon returns null until AddResourceManager has been
 * called.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Core
{
    public interface IAnalytics
    {
        void SendEvent(string category, string actionName);
        void SendEvent(string category, string actionName, string label);
        void SendEvent(string category, string actionName, string parameterKey, string parameterValue);
        void SetCurrentScreen(string screenName, string screenClassOverride);
        void SetUserId(string userId);
        void SetStartSession(bool value);
        void SetEndSession(bool value);
    }

    public interface ILocalize
    {
        CultureInfo GetCurrentCultureInfo();
        void SetLocale();
    }

    public enum ConfigEnvironment { PROD, STAGING, DEV }

    /// <summary>The app's version, set at start by the platform project.</summary>
    public static class AppVersion
    {
        static string versionName;
        static long versionCode;

        /// <summary>
        /// A name that is unset or not a plain version, such as "2.1-beta", gives 0.0 instead of
        /// throwing.
        /// </summary>
        public static Version MainVersion => Version.TryParse(versionName, out var v) ? v : new Version(0, 0);

        public static void SetVersion(string name, long code)
        {
            versionName = name;
            versionCode = code;
        }

        /// <summary>
        /// Name "2.1.0" with code 45 gives "2.1.0 (45)".
        /// </summary>
        public static string GetVersion() => $"{versionName} ({versionCode})";
    }

    public class ObservableCollectionFast<T> : ObservableCollection<T>
    {
        public ObservableCollectionFast() { }

        public ObservableCollectionFast(IEnumerable<T> items) : base(items) { }

        /// <summary>Replaces every item and raises a single Reset.</summary>
        public void Reset(IEnumerable<T> items)
        {
            // Writing to Items directly skips the per-item CollectionChanged events, so a bound
            // list redraws once. The Count and "Item[]" notifications match what
            // ObservableCollection raises on its own. A null argument just empties the collection.
            Items.Clear();
            foreach (var item in items ?? Enumerable.Empty<T>())
                Items.Add(item);
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }

    /// <summary>Runs an async action; it cannot run again until the previous run finished.</summary>
    public class AsyncCommand : ICommand
    {
        readonly Func<Task> execute;
        bool isExecuting;

        public AsyncCommand(Func<Task> execute) { this.execute = execute; }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => !isExecuting;

        public async void Execute(object parameter)
        {
            if (isExecuting)
                return;
            isExecuting = true;
            // Raised before and after the run, so bound buttons disable while it runs and enable
            // again even when the action throws.
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
            try { await execute(); }
            finally
            {
                isExecuting = false;
                CanExecuteChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    public static class CommonStyles
    {
        public static Color DarkGreenBackgroundColor = Color.FromHex("#008795");
    }

    /// <summary>Looks texts up in the resource managers the app registers, in the current UI culture.</summary>
    public static class TranslateCommon
    {
        /// <summary>
        /// Searched in registration order, and the first non-null string wins, so a manager added
        /// earlier overrides the same keys in later ones.
        /// </summary>
        static readonly List<ResourceManager> managers = new List<ResourceManager>();

        public static void AddResourceManager(ResourceManager manager) => managers.Add(manager);

        /// <summary>
        /// A null or empty key gives null without touching the managers. A key found nowhere also
        /// gives null, which CoreViewModel.L turns back into the key itself.
        /// </summary>
        public static string Translate(string key)
            => string.IsNullOrEmpty(key) ? null : managers.Select(m => m.GetString(key, CultureInfo.CurrentUICulture)).FirstOrDefault(s => s != null);
    }

    public static class StringExtensions
    {
        public static bool IsNullOrWhiteSpace(this string value) => string.IsNullOrWhiteSpace(value);

        public static bool IsEmpty(this string value) => string.IsNullOrEmpty(value);

        /// <summary>
        /// Whitespace counts as a value here, unlike IsNullOrWhiteSpace.
        /// </summary>
        public static bool HasValue(this string value) => !string.IsNullOrEmpty(value);

        /// <summary>Keeps the digits only: "(555) 123-4567" gives "5551234567".</summary>
        public static string GetNumbers(this string value) => value == null ? null : new string(value.Where(char.IsDigit).ToArray());
    }

    public class ExtendedNavigationPage : NavigationPage
    {
        public ExtendedNavigationPage(Page root) : base(root) { }
    }
}
