/*
 * Backs a log viewer: on creation it logs the page opening, then loads all stored entries into
 * LogData. Commands close the modal page, share the entries as text, or clear the store after
 * confirmation, then log the clear and reload.
 */
namespace Core
{
    using System;
    using System.Collections.Generic;

    using Xamarin.Essentials;
    using Xamarin.Forms;

    using Core.Models;
    using Core.Logging;

    public class LogViewerViewModel : CoreViewModel
    {
        List<LogEntry> logData;

        public LogViewerViewModel()
        {
            // Logged before the load below, so the loaded list can contain this opening entry.
            DataManager.Instance.AddLogData(new LogEntry($"Logging Page Opened : {AppVersion.GetVersion()}"));

            refreshLogs();
        }
        public Command CloseCommand
        {
            get { return GetCommand(close); }
        }

        public Command CopyCommand
        {
            get { return GetCommand(copyToClipboard); }
        }
        public Command ClearCommand
        {
            get { return GetCommand(clearLogs); }
        }

        async void close()
        {
            await Navigation.PopModalAsync(false);
        }
        async void copyToClipboard()
        {
            // Builds a header line, then one line per entry; with no entries only the header is
            // shared.
            var extractData = "Log Data Extacted:";
            foreach (var item in LogData)
            {
                extractData += Environment.NewLine;
                extractData += $"{item.DisplayCreated} : {item.Message}";
            }
            await Share.RequestAsync(new ShareTextRequest(extractData, "Device Logs"));

        }
        public List<LogEntry> LogData
        {
            get { return logData; }
            // Replacing the list, not changing it in place, is what raises the change notice that
            // refreshes bound views.
            set
            {
                logData = value;
                OnPropertyChanged(nameof(LogData));
            }
        }

        void refreshLogs()
        {
            LogData = DataManager.Instance.GetAllLogData();
        }

        async void clearLogs()
        {
            var doRemove = await Application.Current.MainPage.DisplayAlert(
                "Are you sure?",
                "Clear all log entries?",
                "Yes", "Cancel");

            // Cancel returns before anything is removed.
            if (!doRemove)
                return;

            DataManager.Instance.ClearAllLogs();
            DataManager.Instance.AddLogData(new LogEntry($"Logs Manually Cleared."));
            refreshLogs();
        }
    }
}
