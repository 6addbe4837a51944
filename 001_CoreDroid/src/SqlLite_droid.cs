/*
 * Opens an SQLite connection to a database file in the app's Personal folder, with
 * applicationDb.db3 as the default name.
 */
using System;
using System.IO;
using Core.Droid;
using Core.Services;
using SQLite;

[assembly: Xamarin.Forms.Dependency(typeof(Core.Droid.SqlLite_droid))]
namespace Core.Droid
{
    public class SqlLite_droid : ISQLite
    {
        #region ISQLite implementation

        public SQLiteConnection GetConnection(string dbName = "applicationDb.db3")
        {

            // Documents folder
            var documentsPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            // Get the library application data folder
            var libraryPath = Path.Combine(documentsPath, dbName);

            // Each call opens a new connection that the caller must dispose; DateTime values are
            // stored as ticks.
            var conn = new SQLiteConnection(libraryPath, storeDateTimeAsTicks: true);
            
            return conn;
        }

        #endregion
    }
}
