/*
 * Holds the Amazon MWS settings the plugin uses. Seller id, developer account number, access key,
 * secret key and carrier abbreviation throw PluginException when read while null or empty, so a
 * missing setting shows up where it is first used rather than when it is loaded. Application name,
 * version and service URL fall back to built-in defaults instead. Plain public fields carry the
 * other optional values. AutomationLogEnabled builds a time window from three of those fields.
 */
using System;

namespace WeltaZo.Plugins.Amazon.MWS
{
    public class MWSConfigurations
    {
        private string sellerId;
        public string SellerId
        {
            get
            {
                // The setter accepts anything, including an empty string, so the check happens
                // only on read; a value that was loaded empty still throws here.
                if (string.IsNullOrEmpty(sellerId))
                {
                    throw new PluginException(typeof(MWSConfigurations), "Amazon 'SellerId' has not been configured");
                }
                return this.sellerId;
            }
            set { this.sellerId = value; }
        }

        private string developerAccountNumber;
        public string DeveloperAccountNumber
        {
            get
            {
                if (string.IsNullOrEmpty(developerAccountNumber))
                {
                    throw new PluginException(typeof(MWSConfigurations), "Amazon 'DeveloperAccountNumber (MWSAuthToken)' has not been configured");
                }
                return this.developerAccountNumber;
            }
            set { this.developerAccountNumber = value; }
        }

        private string awsAccessKey;
        public string AwsAccessKey
        {
            get
            {
                if (string.IsNullOrEmpty(awsAccessKey))
                {
                    throw new PluginException(typeof(MWSConfigurations), "Amazon 'AwsAccessKey' has not been configured");
                }
                return this.awsAccessKey;
            }
            set
            {
                this.awsAccessKey = value;
            }
        }

        private string secretKey;
        public string SecretKey
        {
            get
            {
                if (string.IsNullOrEmpty(secretKey))
                {
                    throw new PluginException(typeof(MWSConfigurations), "Amazon 'SecretKey' has not been configured");
                }
                return this.secretKey;
            }
            set
            {
                this.secretKey = value;
            }
        }

        private string carrierAbbreviation;
        public string CarrierAbbreviation
        {
            get
            {
                if (string.IsNullOrEmpty(carrierAbbreviation))
                {
                    throw new PluginException(typeof(MWSConfigurations), "Amazon 'CarrierAbbreviation' has not been configured");
                }
                return this.carrierAbbreviation;
            }
            set
            {
                this.carrierAbbreviation = value;
            }
        }

        /// <summary>
        /// Return the App Name property or "PELRETO" as defualt
        /// </summary>
        private string appName;
        public string AppName
        {
            get
            {
                // Null and empty both select the default, so an empty configured value cannot
                // replace it.
                if (string.IsNullOrEmpty(appName))
                {
                    return "PELRETO";
                }

                return this.appName;
            }
            set
            {
                this.appName = value;
            }
        }

        /// <summary>
        /// Return the version of the application or "5" as default
        /// </summary>
        private string appVersion;
        public string AppVersion
        {
           get
            {
                if (string.IsNullOrEmpty(appVersion))
                {
                    return "5";
                }

                return this.appVersion;
            }
            set { this.appVersion = value; }
        }

        private string serviceURL;
        public string ServiceURL
        {
            // Follows the same fallback rule as AppName and AppVersion, returning the built-in
            // service endpoint when nothing usable is configured.
            get
            {
                if (string.IsNullOrEmpty(serviceURL))
                {
                    return "https://mws.amazonservices.com";
                }
                return this.serviceURL;
            }
            set
            {
                this.serviceURL = value;
            }
        }

        public string AutomationServiceCode;
        public string EmailAddress;
        public string GroupReferenceField;
        public string AmazonOrderIdReferenceField;
        /// <summary>
        /// Stays false unless the loader finds the logging app setting and sets it.
        /// </summary>
        public bool TransactionLogEnabled = false;
        public DateTime AutomationLogDate;
        public TimeSpan AutomationLogTime;
        public TimeSpan AutomationLogDuration;

        /// <summary>
        /// True while the current local time lies inside a window that starts at AutomationLogDate
        /// plus AutomationLogTime and lasts AutomationLogDuration, with both ends inclusive. For
        /// example, a time of 08:30 and a duration of 90 minutes give a window from 08:30 to 10:00
        /// on that date. A zero duration shrinks the window to a single instant, and a negative one
        /// makes it empty.
        /// </summary>
        public bool AutomationLogEnabled
        {
            get
            {
                DateTime now = DateTime.Now;
                if(now>=(AutomationLogDate.Add(AutomationLogTime)) && now<=(AutomationLogDate.Add(AutomationLogTime).Add(AutomationLogDuration)))
                {
                    return true;
                }

                return false;
            }
        }
    }
}
