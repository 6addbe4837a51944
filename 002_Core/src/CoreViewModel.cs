using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Xam.Forms.Labs.Mvvm;
using Xamarin.Forms;

namespace Core
{
    /// <summary>
    /// Base view model: a property bag with change notification, cached commands, the page lifecycle
    /// hooks that ExtendedContentPage calls, and alerts shown on the app's main page.
    /// </summary>
    public class CoreViewModel : ViewModel
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();
        readonly Dictionary<string, Command> commands = new Dictionary<string, Command>();
        readonly Dictionary<string, Action<object>> actions = new Dictionary<string, Action<object>>();
        bool isRunning;

        public string Title { get => GetProperty<string>(); set => SetProperty(value); }

        /// <summary>Set on a menu's root page, so back toggles the menu instead of popping.</summary>
        public bool IsRoot { get; set; }

        public IAnalytics Analytics => DependencyService.Get<IAnalytics>();

        public virtual string AnalyticsScreenName => null;

        /// <summary>Called once when the page first appears, before InitPage.</summary>
        public virtual void Init() { }

        /// <summary>Called once when the page first appears.</summary>
        public virtual void InitPage() { }

        /// <summary>Called each time the page appears again.</summary>
        public virtual void Refresh() { }

        /// <summary>Hardware back on the page; true means handled, false lets the page pop.</summary>
        public virtual bool HandleBackPressed(Page page) => false;

        /// <summary>Called when the page goes away or a popup is asked to close.</summary>
        public virtual void HandleClose() { }

        #region Property bag
        public T GetProperty<T>([CallerMemberName] string name = null)
            => properties.TryGetValue(name, out var value) && value is T t ? t : default(T);

        public void SetProperty<T>(T value, [CallerMemberName] string name = null) => SetProperty(name, (object)value);

        /// <summary>Name first, for string values; without it SetProperty("Name", text) would bind to the generic form with the arguments swapped.</summary>
        public void SetProperty(string name, string value) => SetProperty(name, (object)value);

        public void SetProperty(string name, object value)
        {
            if (properties.TryGetValue(name, out var old) && Equals(old, value))
                return;
            properties[name] = value;
            raisePropertyChanged(name);
        }

        public T GetProp<T>([CallerMemberName] string name = null) => GetProperty<T>(name);

        /// <summary>Sets the value and, when it changed, runs onChanged(old, new) after the notification.</summary>
        public void SetProp<T>(T value, Action<T, T> onChanged = null, [CallerMemberName] string name = null)
        {
            var old = GetProperty<T>(name);
            if (properties.ContainsKey(name) && EqualityComparer<T>.Default.Equals(old, value))
                return;
            properties[name] = value;
            raisePropertyChanged(name);
            onChanged?.Invoke(old, value);
        }

        public void raisePropertyChanged(string propertyName) => NotifyPropertyChanged(propertyName);

        public void OnPropertyChanged([CallerMemberName] string name = null) => NotifyPropertyChanged(name);
        #endregion

        #region Commands
        /// <summary>
        /// One command per key (the calling member by default): later calls return the same command, which
        /// from then on runs the action given last.
        /// </summary>
        public Command GetCommand(Action execute, [CallerMemberName] string key = null) => CachedCommand(key, p => execute());

        public Command GetCommand(Func<Task> execute, [CallerMemberName] string key = null) => CachedCommand(key, async p => await execute());

        public Command GetCommand<T>(Action<T> execute, [CallerMemberName] string key = null) => CachedCommand(key, p => execute((T)p));

        Command CachedCommand(string key, Action<object> execute)
        {
            actions[key] = execute;
            if (!commands.TryGetValue(key, out var command))
                commands[key] = command = new Command(p => actions[key](p));
            return command;
        }

        /// <summary>Runs the action unless one started through this view model is still running.</summary>
        public async Task EnsureSingle(Func<Task> action)
        {
            if (isRunning)
                return;
            isRunning = true;
            try { await action(); }
            finally { isRunning = false; }
        }
        #endregion

        #region Dialogs
        static Page MainPage => Application.Current.MainPage;

        /// <summary>Texts may be resource keys. Only a wait dialog's task waits until the user dismisses it.</summary>
        public static async Task DisplayAlert(string title, string message, string cancel = null, bool isWaitDialog = false)
        {
            var shown = MainPage.DisplayAlert(L(title), L(message), L(cancel ?? "OK"));
            if (isWaitDialog)
                await shown;
        }

        public static Task<bool> DisplayAlertPrompt(string title, string message, string accept = null, string cancel = null)
            => MainPage.DisplayAlert(L(title), L(message), L(accept ?? "Yes"), L(cancel ?? "No"));

        public static Task<bool> DisplayYesNoQuestion(string title, string message, string answerYes = null, string answerNo = null)
            => DisplayAlertPrompt(title, message, answerYes, answerNo);

        /// <summary>Shows the texts translated and returns the chosen one as the caller passed it (e.g. "cancel").</summary>
        public static async Task<string> DisplayActions(string title, string cancel, string destruction, params string[] buttons)
        {
            var chosen = await MainPage.DisplayActionSheet(L(title), L(cancel), L(destruction), buttons.Select(L).ToArray());
            return new[] { cancel, destruction }.Concat(buttons).FirstOrDefault(text => text != null && L(text) == chosen) ?? chosen;
        }

        public static Task<string> DisplayCustomActions(string title, string cancel, string[] buttons)
            => DisplayActions(title, cancel, null, buttons);

        /// <summary>The translation of a resource key, or the text itself when no resource has it.</summary>
        public static string L(string key) => TranslateCommon.Translate(key) ?? key;
        #endregion
    }
}
