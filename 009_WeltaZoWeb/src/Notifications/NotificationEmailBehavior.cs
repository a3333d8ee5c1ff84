namespace WeltaZo.Web.Notifications
{
    /// <summary>
    /// Represents the interaction when an email address is required, but not provided.
    /// </summary>
    public enum NotificationEmailBehavior
    {
        /// <summary>
        /// Skip is the default value when an email address is missing.
        /// </summary>
        Skip,
        Error
    }
}
