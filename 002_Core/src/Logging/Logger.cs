using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Core.Models;

namespace Core.Logging
{
    /// <summary>Writes to the debug output and, once DataManager.Instance is set, to the log the viewer shows. Never throws.</summary>
    public static class Logger
    {
        public static void Trace(string message, [CallerMemberName] string method = null) => Write($"{method}: {message}");

        public static void LogException(Exception ex, string message = null) => Write($"{message} {ex}".TrimStart());

        static void Write(string text)
        {
            try
            {
                Debug.WriteLine(text);
                if (DataManager.IsInstanceSet)
                    DataManager.Instance.AddLogData(new LogEntry(text));
            }
            catch (Exception e)
            {
                Debug.WriteLine(e);
            }
        }
    }
}
