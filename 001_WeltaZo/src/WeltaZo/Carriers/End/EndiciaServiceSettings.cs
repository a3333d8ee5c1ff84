/*
 * Holds the settings of one Endicia service as plain strings. The service code is fixed when the
 * object is built, while the site, account, mail class, mailpiece shape, sort type and description
 * can be set and replaced at any time.
 */
namespace WeltaZo.Carriers.End {

    internal class EndiciaServiceSettings {
        /// <summary>
        /// Each of these fields stays null until its property is set.
        /// </summary>
        private string siteName;
        private string carrierAbbreviation;
        private string accountNumber;
        private string accountName;
        private string mailClass;
        private string mailpieceShape;
        private string sortType;
        private string description;
        /// <summary>
        /// Readonly and without a setter, so the service code stays the same for the object's whole
        /// life.
        /// </summary>
        private readonly string serviceCode;

        /// <summary>
        /// The code is stored as is: a null or empty value is not rejected.
        /// </summary>
        public EndiciaServiceSettings(string serviceCode) {
            this.serviceCode = serviceCode;
        }

        /// <summary>
        /// Setters only store the value, with no checks and no change notification.
        /// </summary>
        public string SiteName {
            get { return this.siteName; }
            set { this.siteName = value; }
        }

        public string CarrierAbbreviation {
            get { return this.carrierAbbreviation; }
            set { this.carrierAbbreviation = value; }
        }

        public string ServiceCode {
            get { return this.serviceCode; }
        }

        public string AccountNumber {
            get { return this.accountNumber; }
            set { this.accountNumber = value; }
        }

        public string AccountName {
            get { return this.accountName; }
            set { this.accountName = value; }
        }

        public string MailClass {
            get { return this.mailClass; }
            set { this.mailClass = value; }
        }

        public string MailpieceShape {
            get { return this.mailpieceShape; }
            set { this.mailpieceShape = value; }
        }

        public string SortType {
            get { return this.sortType; }
            set { this.sortType = value; }
        }

        public string Description {
            get { return this.description; }
            set { this.description = value; }
        }
    }
}
