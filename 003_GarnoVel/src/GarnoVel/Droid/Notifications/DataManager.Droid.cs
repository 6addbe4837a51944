/*
 * Sets up the Android DataManager once. Init creates an instance only when none is set, publishes
 * it, attaches the SQLite helper, and then initializes it.
 */
using Core.Logging;

namespace GarnoVel.Droid.Notifications
{
    public class DroidDataManager : DataManager
    {
        protected DroidDataManager() : base()
        {
        }

        public static void Init()
        {
            if (!DataManager.IsInstanceSet)
            {
                var works = new DroidDataManager();
                DataManager.Instance = works;
                works.DataHelper = new Core.Droid.SqlLite_droid();
                works.Initialize();
            }

        }
    }
}
