/*
 * Carries the fields for an international extra-service request: service code, mail class, price
 * type, value, weight, date, account, rate indicator and destination. Each property is written
 * under its DataMember Name. Only the two account fields carry EmitDefaultValue = false, so only
 * they can be left out; every other key is always sent, and an unset one goes out as null or 0.
 */
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Pos.Api.RequestModels
{
    [DataContract]
    internal class IntExtraServiceRequest
    {
        private int extraService;
        private string mailClass;
        private string priceType;
        private string itemValue;
        private decimal weight;
        private string mailingDate;
        private string accountType;
        private string accountNumber;
        private string rateIndicator;
        private string destinationCountryCode;
        /// <summary>
        /// An int, so an unset service is still sent, as 0.
        /// </summary>
        [DataMember(Name = "extraService")]
        internal int ExtraService
        {
            get => extraService;
            set => extraService = value;
        }

        [DataMember(Name = "mailClass")]
        internal string MailClass
        {
            get => mailClass;
            set => mailClass = value;
        }

        [DataMember(Name = "priceType")]
        internal string PriceType
        {
            get => priceType;
            set => priceType = value;
        }

        /// <summary>
        /// Held as a string rather than a number, so it is sent as a JSON string. The caller
        /// decides how the amount is formatted.
        /// </summary>
        [DataMember(Name = "itemValue")]
        internal string ItemValue
        {
            get => itemValue;
            set => itemValue = value;
        }

        [DataMember(Name = "weight")]
        internal decimal Weight
        {
            get => weight;
            set => weight = value;
        }

        /// <summary>
        /// A plain string, so the caller supplies the date already in the format the service
        /// expects.
        /// </summary>
        [DataMember(Name = "mailingDate")]
        internal string MailingDate
        {
            get => mailingDate;
            set => mailingDate = value;
        }

        /// <summary>
        /// The account type and number are both left out while null, so a request can go without
        /// account details.
        /// </summary>
        [DataMember(Name = "accountType", EmitDefaultValue = false)]
        internal string AccountType
        {
            get => accountType;
            set => accountType = value;
        }

        [DataMember(Name = "accountNumber", EmitDefaultValue = false)]
        internal string AccountNumber
        {
            get => accountNumber;
            set => accountNumber = value;
        }

        [DataMember(Name = "rateIndicator")]
        internal string RateIndicator
        {
            get => rateIndicator;
            set => rateIndicator = value;
        }

        [DataMember(Name = "destinationCountryCode")]
        internal string DestinationCountryCode
        {
            get => destinationCountryCode;
            set => destinationCountryCode = value;
        }
    }
}
