/*
 * Passes pushes from the Firebase service to NotificationService through one stored slot.
 * SaveNotification writes the push under the "PUSH" key. A background loop started by
 * ListenForPush checks the slot once a second, reads and deletes its contents, and hands the push
 * to NotificationService.Instance. StopListening signals the loop to end.
 */
using Core.Services;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Core.Droid.Notifications;

namespace ObnoLin.Droid.Notifications
{
    public static class NotificationListener
    {
        private static object lockObj = new object();
        /// <summary>
        /// A manual-reset event stays set after StopListening, so the loop keeps seeing the stop
        /// signal until ListenForPush resets it.
        /// </summary>
        private static EventWaitHandle waiter = new EventWaitHandle(false, EventResetMode.ManualReset);
        public static bool Running = false;
        /// <summary>
        /// There is only one slot, so a second push saved before the loop reads the first one
        /// overwrites it.
        /// </summary>
        public static void SaveNotification(PushNotification push)
        {
            lock (lockObj)
            {
                Core.Logging.Logger.Trace("pushing notification onto queue", "SaveNotification");

                new Core.Droid.Services.AppPropertyStore().SaveObject("PUSH", push);
            }
        }

        /// <summary>
        /// The read and the delete happen under the same lock, so a push saved in between cannot be
        /// deleted unread.
        /// </summary>
        public static PushNotification RetreiveNotification()
        {
            lock (lockObj)
            {
                var propMan = new Core.Droid.Services.AppPropertyStore();
                var waiting = propMan.GetObject<PushNotification>("PUSH");
                propMan.Delete("PUSH");
                return waiting;
            }
        }

        /// <summary>
        /// Running prevents a second loop. WaitOne(0) checks the stop signal without blocking, and
        /// WaitOne(1000) sets the one-second poll interval while still waking early on stop.
        /// </summary>
        public static void ListenForPush()
        {
            if (Running)
                return;
            Running = true;
            waiter.Reset();
            Task.Run(() => {
                while (!waiter.WaitOne(0))
                {
                    if (NotificationService.Instance != null)
                    {
                        var push = RetreiveNotification();
                        if (push != null)
                        {
                            Core.Logging.Logger.Trace($"Found notification on queue", "ListenForPush");
                            NotificationService.Instance.InternalHandleIncomingNotification(push);
                        }
                    }
                    waiter.WaitOne(1000);
                }
                Running = false;
                return;
            });
        }

        public static void StopListening()
        {
            waiter.Set();
        }
    }
}
