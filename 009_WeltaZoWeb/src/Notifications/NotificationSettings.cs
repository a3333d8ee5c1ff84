/*
 * Caches the notification email behavior settings in one shared instance. The values are read once
 * from application properties under the "WeltaZo/Notifications" path and written back to the same
 * place. Settings loads on first use through GetSettings, and UpdateNotificationSettings saves
 * both values before replacing the cached copy.
 */
using WeltaZo.Plugins.Settings;
using System;

namespace WeltaZo.Web.Notifications
{
    /// <summary>
    /// Loads and saves the notification settings.
    /// </summary>
    public class NotificationSettingsDataSource
    {
        private static NotificationSettingsDataSource instance = null;
        private static readonly object instanceLock = new object();

        private NotificationSettings settings;

        /// <summary>
        /// Constructor.
        /// </summary>
        private NotificationSettingsDataSource()
        {
        }

        /// <summary>
        /// The singleton instance.
        /// </summary>
        public static NotificationSettingsDataSource Instance
        {
            get
            {
                // The lock ensures that concurrent first calls create only one instance.
                lock (instanceLock)
                {
                    if (instance == null)
                    {
                        instance = new NotificationSettingsDataSource();
                    }
                }
                return instance;
            }
        }
        
        /// <summary>
        /// The settings instance.
        /// </summary>
        public NotificationSettings Settings
        {
            get
            {
                // Loads only on first access; later reads return the cached object until
                // UpdateNotificationSettings replaces it.
                if (this.settings == null)
                {
                    this.settings = this.GetSettings();
                }
                return this.settings;
            }
        }

        /// <summary>
        /// Starts from the constructor's defaults, Error for both values, and overrides each value
        /// only when its property node exists.
        /// </summary>
        private NotificationSettings GetSettings()
        {
            this.settings = new NotificationSettings();

            IPropertyNode node = ApplicationProperties.Get("CarrierNotificationMissingEmailBehavior", "WeltaZo/Notifications");
            if (node != null)
            {
                // An unknown name makes Enum.Parse throw an ArgumentException, so a bad stored
                // value fails the first Settings read.
                this.settings.CarrierNotificationMissingEmailBehavior = NotificationSettingsDataSource.ConvertToEnum<NotificationEmailBehavior>(node.Value);
            }
            IPropertyNode node2 = ApplicationProperties.Get("CarrierNotificationMalformedCarrierCompliantEmailBehavior", "WeltaZo/Notifications");
            if (node2 != null)
            {
                this.settings.CarrierNotificationMalformedCarrierCompliantEmailBehavior = NotificationSettingsDataSource.ConvertToEnum<NotificationEmailBehavior>(node2.Value);
            }
            return this.settings;
        }

        public void UpdateNotificationSettings(NotificationSettings settings)
        {
            // Do the save first to avoid putting the system into an inconsistent state (saved settings, but unsavable).
            ApplicationProperties.Save("CarrierNotificationMissingEmailBehavior", settings.CarrierNotificationMissingEmailBehavior.ToString(), "WeltaZo/Notifications");
            ApplicationProperties.Save("CarrierNotificationMalformedCarrierCompliantEmailBehavior", settings.CarrierNotificationMalformedCarrierCompliantEmailBehavior.ToString(), "WeltaZo/Notifications");
            // Because this follows both saves, an exception from either save leaves the previously
            // cached settings in place.
            this.settings = settings;
        }

        /// <summary>
        /// Converts a name to a behavior using the same rules as loading, so null gives the enum's
        /// zero value.
        /// </summary>
        public static NotificationEmailBehavior ToEmailBehavior(string value)
        {
            return ConvertToEnum<NotificationEmailBehavior>(value);
        }

        #region Private Methods
        /// <summary>
        /// Returns default(T) for null or DBNull, which for an enum is the member with value 0 and
        /// not necessarily Error. Otherwise it parses the text by name, case-sensitively, and also
        /// accepts a numeric string.
        /// </summary>
        private static T ConvertToEnum<T>(Object o)
        {
            if (o == null || o == DBNull.Value)
            {
                return (T)Activator.CreateInstance(typeof(T));
            }
            return (T)Enum.Parse(typeof(T), o.ToString());
        }
        #endregion
    }

    /// <summary>
    /// Holds the notification email behavior settings.
    /// </summary>
    public class NotificationSettings
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public NotificationSettings()
        {
            // Default values
            this.CarrierNotificationMissingEmailBehavior = NotificationEmailBehavior.Error;
            this.CarrierNotificationMalformedCarrierCompliantEmailBehavior = NotificationEmailBehavior.Error;
        }

        public NotificationEmailBehavior CarrierNotificationMissingEmailBehavior { get; set; }

        public NotificationEmailBehavior CarrierNotificationMalformedCarrierCompliantEmailBehavior { get; set; }
    }
}
