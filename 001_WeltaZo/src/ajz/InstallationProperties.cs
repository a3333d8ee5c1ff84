using System.Collections.Generic;

namespace ajz
{
    /// <summary>
    /// Holds the shipper and installation property groups read from an installation file, plus any
    /// reported communication error.
    /// </summary>
    internal class InstallationProperties
    {
        private bool hasError;
        private string errorCode;
        private string errorText;
        private string fileName;

        protected Dictionary<string, string> shipperProperties = new Dictionary<string, string>();
        protected Dictionary<string, string> installProperties = new Dictionary<string, string>();
        /// <summary>
        /// These defaults describe this client. Parse can override them with values from the file's
        /// installation group.
        /// </summary>
        public InstallationProperties()
        {
            //Read-only installation properties describing this client
            SetInstallProperty("systemVendor", amf.alp);
            SetInstallProperty("systemModel", amf.alm);
            SetInstallProperty("shippingSoftwareVersion", amf.akO);
            SetInstallProperty("commSoftwareVersion", aqW.arw());
        }
        /// <summary>
        /// Gets whether a communication error was reported.
        /// </summary>
        /// <returns>
        /// True when both an error code and an error text were reported.
        /// </returns>
        public bool HasError
        {
            get
            {
                return hasError;
            }
            private set
            {
                hasError = value;
            }
        }
        /// <summary>
        /// Gets the code for the most recent communication error.
        /// </summary>
        /// <returns>
        /// The string containing the error code.
        /// </returns>
        public string ErrorCode
        {
            get
            {
                return errorCode;
            }
            set
            {
                errorCode = value;
            }
        }
        /// <summary>
        /// Gets the message for the most recent communication error.
        /// </summary>
        /// <returns>
        /// The string containing the communication error message.
        /// </returns>
        public string ErrorText
        {
            get
            {
                return errorText;
            }
            set
            {
                errorText = value;
            }
        }
        /// <summary>
        /// Gets the file name
        /// </summary>
        public string FileName
        {
            get
            {
                return fileName;
            }
            set
            {
                fileName = value;
            }
        }

        /// <summary>
        /// Values from the file replace existing keys of the same name. A missing group leaves the
        /// dictionary unchanged.
        /// </summary>
        private void MergeProperties(Dictionary<string, string> props, arI group)
        {
            if (group == null || group.arK == null)
            {
                return;
            }

            foreach (KeyValuePair<string, string> p in group.arK)
            {
                if (!props.ContainsKey(p.Key))
                {
                    props.Add(p.Key, p.Value);
                }
                else
                {
                    props[p.Key] = p.Value;
                }
            }
        }

        private void SetInstallProperty(string propName, string propValue)
        {
            if (installProperties.ContainsKey(propName))
            {
                installProperties[propName] = propValue;
                return;
            }
            installProperties.Add(propName, propValue);
        }

        internal void Parse(arO parser)
        {
            ErrorCode = parser.arS("error", "errorCode");
            ErrorText = parser.arS("error", "errorText");
            // An error counts only when both the code and the text are present.
            HasError = !string.IsNullOrEmpty(ErrorCode) && !string.IsNullOrEmpty(ErrorText);
            FileName = parser.arT("shipper");

            // Parse properties
            MergeProperties(shipperProperties, parser.arU("shipper"));
            MergeProperties(installProperties, parser.arU("installation"));

            //Use default values for missing fields
            if (shipperProperties.ContainsKey("lwsMailerID")
                || shipperProperties.ContainsKey("lwsServiceSPPS")
                || shipperProperties.ContainsKey("lwsTestMode"))
            {
                if (!shipperProperties.ContainsKey("lwsContractPct"))
                {
                    shipperProperties.Add("lwsContractPct", "071");
                }
                if (!shipperProperties.ContainsKey("lwsSubClass"))
                {
                    shipperProperties.Add("lwsSubClass", "078");
                }
            }
        }
        /// <summary>
        /// Gets the shipper properties
        /// @return shipper properties
        /// </summary>
        public Dictionary<string, string> ShipperProperties
        {
            get
            {
                if (shipperProperties == null)
                {
                    return new Dictionary<string, string>();
                }
                return shipperProperties;
            }
        }
        /// <summary>
        /// Gets the install properties
        /// @return install properties
        /// </summary>
        public Dictionary<string, string> InstallProperties
        {
            get
            {
                if (installProperties == null)
                {
                    return new Dictionary<string, string>();
                }
                return installProperties;
            }
        }
        /// <summary>
        /// Checks the existance of the property names which needs to be updated.
        /// @return True if all the necessary shipper properties exist else return false.
        /// </summary>
        public bool HasLwsSequenceProperties
        {
            get
            {
                return shipperProperties.ContainsKey("lwsMailerID") && shipperProperties.ContainsKey("lwsStartSeqNum") && shipperProperties.ContainsKey("lwsEndSeqNum");
            }
        }
        /// <summary>
        /// Checks the existance of the property names which needs to be updated.
        /// @return True if all the necessary shipper properties exist else return false.
        /// </summary>
        public bool HasMiSequenceProperties
        {
            get
            {
                return shipperProperties.ContainsKey("miMailerID") && shipperProperties.ContainsKey("startSeqNum") && shipperProperties.ContainsKey("endSeqNum");
            }
        }
    }
}
