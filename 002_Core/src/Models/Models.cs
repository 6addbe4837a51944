/*
 * Data records: LogEntry rows that sqlite stores for the log viewer, and IdentityModel holding the
 * sign-in state.
 */
using System;
using SQLite;

namespace Core.Models
{
    public class LogEntry
    {
        public LogEntry() { }

        public LogEntry(string message)
        {
            Message = message;
            // Stamped in the device's local time.
            Created = DateTime.Now;
        }

        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public DateTime Created { get; set; }

        public string Message { get; set; }

        /// <summary>
        /// Ignore keeps this computed text out of the table's columns.
        /// </summary>
        [Ignore]
        public string DisplayCreated => Created.ToString("yyyy-MM-dd HH:mm:ss");
    }

    /// <summary>The signed-in user's credentials and access token, kept in the account store.</summary>
    public class IdentityModel
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public string AccessToken { get; set; }
        /// <summary>
        /// HasGoodInfo compares this with DateTime.UtcNow. A null value makes that comparison
        /// false, so a token with no expiry fails the check.
        /// </summary>
        public DateTime? TokenExpires { get; set; }

        /// <summary>
        /// Checks only that both are present; the token is not needed.
        /// </summary>
        public bool HasValidCredentials() => !string.IsNullOrEmpty(UserName) && !string.IsNullOrEmpty(Password);

        /// <summary>Credentials plus a token that has not expired.</summary>
        public bool HasGoodInfo() => HasValidCredentials() && !string.IsNullOrEmpty(AccessToken) && TokenExpires > DateTime.UtcNow;
    }
}
