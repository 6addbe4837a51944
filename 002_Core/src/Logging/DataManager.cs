using System.Collections.Generic;
using System.Linq;
using Core.Models;
using Core.Services;
using SQLite;

namespace Core.Logging
{
    /// <summary>The log store on sqlite; the platform sets DataHelper, then calls Initialize, which opens the connection kept for the app's life.</summary>
    public abstract class DataManager : IDataManager
    {
        SQLiteConnection db;

        public static IDataManager Instance { get; set; }

        public static bool IsInstanceSet => Instance != null;

        public ISQLite DataHelper { get; set; }

        protected DataManager() { }

        public virtual void Initialize()
        {
            db = DataHelper.GetConnection();
            db.CreateTable<LogEntry>();
        }

        public void AddLogData(LogEntry entry) => db.Insert(entry);

        public List<LogEntry> GetAllLogData() => db.Table<LogEntry>().OrderBy(e => e.Id).ToList();

        public void ClearAllLogs() => db.DeleteAll<LogEntry>();
    }
}
