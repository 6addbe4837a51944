namespace Core.Droid.Notifications
{
    /// <summary>
    /// These keys are shared by the notification service, the Firebase service and the channel
    /// setup.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// The app's registration key
        /// </summary>
        public static readonly string AppRegistrationIDKey = "notif_AppRegistrationIDKey";

        /// <summary>
        /// The app's background status key
        /// </summary>
        public static readonly string AppBackgroundStatusKey = "notif_backgroundStatus";
        /// <summary>
        /// The channel identifier
        /// </summary>
        public static readonly string CHANNEL_ID = "selrinia_notification";
        /// <summary>
        /// The channel name
        /// </summary>
        public static readonly string ChannelName = "General Notifications";

        /// <summary>
        /// Key under which the Firebase registration token is persisted.
        /// </summary>
        public static readonly string FirebaseToken = "FirebaseToken";

    }
}
