/*
 * Collects the parsed reply to an access-level request into error fields, a shipper name and two
 * key/value maps. The constructor seeds the installation map with vendor, model, software and comm
 * versions. Load then reads the error group and the shipper name, and merges the parser's shipper
 * and installation groups over the maps, so a parsed value replaces a seeded one with the same
 * key. MgdAccessLevelResponse later writes both maps back out as key=value lines.
 */
namespace WeltaZo.Carriers.Dalsalor.Dalsalor5
{
    using System.Collections.Generic;

    /// <summary>
    /// Holds the response of a DALSALOR LOU access level request.
    /// </summary>
    internal sealed class LouAccessLevelResponse : LouResponse
    {
        private string mailboxId;
        private string accessLevel;

        public string MailboxId
        {
            get { return mailboxId; }
            set { mailboxId = value; }
        }

        public string AccessLevel
        {
            get { return accessLevel; }
            set { accessLevel = value; }
        }
    }

    /// <summary>
    /// Holds the response of a DALSALOR LOU request.
    /// </summary>
    internal class LouResponse
    {
        #region Private members
        private bool hasError;

        private string errorCode;

        private string errorText;
        private string shipper;
        #endregion

        /// <summary>
        /// Protected so that derived responses share the maps. Nothing clears them, so entries
        /// build up across repeated Load calls.
        /// </summary>
        protected Dictionary<string, string> shipperProperties = new System.Collections.Generic.Dictionary<string, string>();

        protected Dictionary<string, string> installationProperties = new System.Collections.Generic.Dictionary<string, string>();

        #region Constructors
        public LouResponse()
        {
            // Seeded values come from the version set chosen when the response is constructed, not
            // when it is loaded.
            SetInstallationProperty("systemVendor", DalsalorVersionInfo.SystemVendor);
            SetInstallationProperty("systemModel", DalsalorVersionInfo.SystemModel);
            SetInstallationProperty("shippingSoftwareVersion", DalsalorVersionInfo.ShippingSoftwareVersion);
            SetInstallationProperty("commSoftwareVersion", aqV.arv());
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets a value indicating whether the response holds an error.
        /// </summary>
        /// <value><c>true</c> if this instance has a error otherwise, <c>false</c>.</value>
        public bool HasError
        {
            get { return this.hasError; }
            private set { this.hasError = value; }
        }

        /// <summary>
        /// Gets the error code.
        /// </summary>
        /// <value>The error code.</value>
        public string ErrorCode
        {
            get { return this.errorCode; }
            set { this.errorCode = value; }
        }

        /// <summary>
        /// Gets the error text.
        /// </summary>
        /// <value>The error text.</value>
        public string ErrorText
        {
            get { return this.errorText; }
            set { this.errorText = value; }
        }

        /// <summary>
        /// Gets the shipper name.
        /// </summary>
        /// <value>The shipper.</value>
        public string Shipper
        {
            get { return this.shipper; }
            set { this.shipper = value; }
        }
        #endregion
        #region 
        /// <summary>
        /// Adds new keys and overwrites existing ones, so the last value for a key wins; a null
        /// group or a null arJ leaves the map unchanged.
        /// </summary>
        private void MergeGroup(Dictionary<string, string> props, arH group)
        {
            if (group == null || group.arJ == null)
                return;

            foreach (KeyValuePair<string, string> pair in group.arJ)
            {
                if (!props.ContainsKey(pair.Key))
                    props.Add(pair.Key, pair.Value);
                else
                    props[pair.Key] = pair.Value;
            }
        }

        private void SetInstallationProperty(string propName, string propValue)
        {
            if (installationProperties.ContainsKey(propName))
            {
                installationProperties[propName] = propValue;
            }
            else
            {
                installationProperties.Add(propName, propValue);
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Loads the values of this response from the specified parser.
        /// </summary>
        /// <param name="parser">The parser.</param>
        internal void Load(arN parser)
        {
            ErrorCode = parser.arR("error", "errorCode");
            ErrorText = parser.arR("error", "errorText");

            // HasError needs both a code and a text: a code with an empty text, or a text with an
            // empty code, counts as no error.
            this.HasError = (!string.IsNullOrEmpty(this.ErrorCode) && !string.IsNullOrEmpty(this.ErrorText));

            Shipper = parser.arS("shipper");

            MergeGroup(shipperProperties, parser.arT("shipper"));
            MergeGroup(installationProperties, parser.arT("installation"));

            // When the reply has any of the three lws keys, the contract percentage and subclass
            // default to 071 and 078 unless the reply already supplied them. When none of those
            // keys is present, the map stays as merged.
            if (shipperProperties.ContainsKey("lwsMailerID") || shipperProperties.ContainsKey("lwsServiceSPPS") || shipperProperties.ContainsKey("lwsTestMode"))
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
        #endregion

        /// <summary>
        /// Returns the live map, so changes a caller makes show up in this response and in any
        /// message built from it later.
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

        public Dictionary<string, string> InstallationProperties
        {
            get
            {
                if (installationProperties == null)
                {
                    return new Dictionary<string, string>();
                }

                return installationProperties;
            }
        }

        /// <summary>
        /// True only when the mailer id and both sequence bounds are present; the values are not
        /// checked, so an empty string still counts.
        /// </summary>
        public bool HasLwsSequenceRange
        {
            get { return shipperProperties.ContainsKey("lwsMailerID") && shipperProperties.ContainsKey("lwsStartSeqNum") && shipperProperties.ContainsKey("lwsEndSeqNum"); }
        }

        /// <summary>
        /// The same check for the non-lws key names miMailerID, startSeqNum and endSeqNum.
        /// </summary>
        public bool HasSequenceRange
        {
            get { return shipperProperties.ContainsKey("miMailerID") && shipperProperties.ContainsKey("startSeqNum") && shipperProperties.ContainsKey("endSeqNum"); }
        }
    }
}
