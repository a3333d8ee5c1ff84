/*
 * Holds the fields of a rate request as a data contract, so a DataContract-based serializer can
 * turn it into key/value pairs named by each DataMember Name. Every property is a plain get/set
 * over its own private field, with no validation, defaults or cross-field checks. Callers fill the
 * properties in any order and then hand the object to a serializer. Only the last two members are
 * left out when unset. Every other key is always written, even when it holds null or zero.
 */
namespace WeltaZo.Carriers.Pos.Api.RequestModels
{
    /// <summary>
    /// A DataContract serializer includes only members marked DataMember. The private backing
    /// fields carry no attribute, so each value is written once, through its property, under the
    /// Name given there.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]

    public class IntBaseRateRequest
    {

        /// <summary>
        /// Backing fields start as null for strings and 0 for decimals. Nothing here checks or
        /// changes what callers store in them.
        /// </summary>
        private string originZIPCodeField;

        /// <summary>
        /// The weight and size fields default to 0m. Their DataMember attributes lack
        /// EmitDefaultValue = false, so an unset weight is still written as 0 rather than dropped.
        /// </summary>
        private decimal weightField;

        private decimal lengthField;

        private decimal widthField;

        private decimal heightField;

        private string mailClassField;

        private string processingCategoryField;

        private string rateIndicatorField;

        private string destinationEntryFacilityTypeField;

        private string priceTypeField;

        private string mailingDateField;

        private string foreignPostalCodeField;

        private string destinationCountryCodeField;

        private string accountTypeField;

        private string accountNumberField;

        /// <summary>
        /// The Name value, not the C# property name, sets the key in the output. Renaming the
        /// property leaves the wire format unchanged, but editing Name changes the key the receiver
        /// sees.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "originZIPCode")]
        public string OriginZIPCode
        {
            get
            {
                return this.originZIPCodeField;
            }
            set
            {
                this.originZIPCodeField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Name = "weight")]
        public decimal Weight
        {
            get
            {
                return this.weightField;
            }
            set
            {
                this.weightField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Name = "length")]
        public decimal Length
        {
            get
            {
                return this.lengthField;
            }
            set
            {
                this.lengthField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Name = "width")]
        public decimal Width
        {
            get
            {
                return this.widthField;
            }
            set
            {
                this.widthField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Name = "height")]
        public decimal Height
        {
            get
            {
                return this.heightField;
            }
            set
            {
                this.heightField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Name = "mailClass")]
        public string MailClass
        {
            get
            {
                return this.mailClassField;
            }
            set
            {
                this.mailClassField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Name = "processingCategory")]
        public string ProcessingCategory
        {
            get
            {
                return this.processingCategoryField;
            }
            set
            {
                this.processingCategoryField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Name = "rateIndicator")]
        public string RateIndicator
        {
            get
            {
                return this.rateIndicatorField;
            }
            set
            {
                this.rateIndicatorField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Name = "destinationEntryFacilityType")]
        public string DestinationEntryFacilityType
        {
            get
            {
                return this.destinationEntryFacilityTypeField;
            }
            set
            {
                this.destinationEntryFacilityTypeField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Name = "priceType")]
        public string PriceType
        {
            get
            {
                return this.priceTypeField;
            }
            set
            {
                this.priceTypeField = value;
            }
        }

        /// <summary>
        /// The mailing date is a string and is passed through exactly as set. Any date format must
        /// be produced by the caller, because this class applies none.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "mailingDate")]
        public string MailingDate
        {
            get
            {
                return this.mailingDateField;
            }
            set
            {
                this.mailingDateField = value;
            }
        }

        /// <summary>
        /// Like most members here, a null value is still written out, as the key with a null value,
        /// because EmitDefaultValue keeps its default of true.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "foreignPostalCode")]
        public string ForeignPostalCode
        {
            get
            {
                return this.foreignPostalCodeField;
            }
            set
            {
                this.foreignPostalCodeField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Name = "destinationCountryCode")]
        public string DestinationCountryCode
        {
            get
            {
                return this.destinationCountryCodeField;
            }
            set
            {
                this.destinationCountryCodeField = value;
            }
        }

        /// <summary>
        /// EmitDefaultValue = false drops this key from the output when the value is null. For
        /// example, a request with AccountType left unset produces no accountType key at all,
        /// instead of an accountType null entry.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "accountType", EmitDefaultValue = false)]
        public string AccountType
        {
            get
            {
                return this.accountTypeField;
            }
            set
            {
                this.accountTypeField = value;
            }
        }

        /// <summary>
        /// The same omission applies here, but only for null, which is the default for string. An
        /// empty string is not the default, so it is still written as an empty accountNumber value.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "accountNumber", EmitDefaultValue = false)]
        public string AccountNumber
        {
            get
            {
                return this.accountNumberField;
            }
            set
            {
                this.accountNumberField = value;
            }
        }
    }
}
