/*
 * Log store contract: setup, append an entry, read all entries, clear all.
 */
using System.Collections.Generic;
using Core.Models;

namespace Core.Logging
{
    public interface IDataManager
    {
        void Initialize();
        void AddLogData(LogEntry entry);
        List<LogEntry> GetAllLogData();
        void ClearAllLogs();
    }
}
