/*
 * Holds the inputs of a domestic base-rate query as a data contract, so a DataContract-family
 * serializer turns it into a payload whose keys are the DataMember names rather than the property
 * names. Each public property only reads and writes its private field, with no checks or
 * conversion, so callers must fill in every value the receiving side needs. Only members marked
 * DataMember are written, and without an Order setting the serializer sorts them by name, not by
 * the order they are declared in.
 */
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Pos.Api.RequestModels
{
    [DataContract]
    internal class DomesticBaseRateRequest
    {
        #region private members

        string m_OriginZIPCode;
        string m_DestinationZIPCode;
        decimal m_Weight;
        decimal m_Length;
        decimal m_Width;
        decimal m_Height;
        string m_MailClass;
        string m_PriceType;
        string m_MailingDate;
        string m_AccountType;
        string m_AccountNumber;
        string m_ProcessingCategory;
        string m_RateIndicator;
        string m_DestinationEntryFacilityType;

        #endregion

        #region Public Properties

        [DataMember(Name = "originZIPCode")]
        public string OriginZIPCode
        {
            get { return m_OriginZIPCode; }
            set { m_OriginZIPCode = value; }
        }

        [DataMember(Name = "destinationZIPCode")]
        public string DestinationZIPCode
        {
            get { return m_DestinationZIPCode; }
            set { m_DestinationZIPCode = value; }
        }

        /// <summary>
        /// Weight and the three dimensions are decimals without EmitDefaultValue = false, so an
        /// unset value is still sent as 0 rather than left out.
        /// </summary>
        [DataMember(Name = "weight")]
        public decimal Weight
        {
            get { return m_Weight; }
            set { m_Weight = value; }
        }

        [DataMember(Name = "length")]
        public decimal Length
        {
            get { return m_Length; }
            set { m_Length = value; }
        }

        [DataMember(Name = "width")]
        public decimal Width
        {
            get { return m_Width; }
            set { m_Width = value; }
        }

        [DataMember(Name = "height")]
        public decimal Height
        {
            get { return m_Height; }
            set { m_Height = value; }
        }

        [DataMember(Name = "mailClass")]
        public string MailClass
        {
            get { return m_MailClass; }
            set { m_MailClass = value; }
        }

        [DataMember(Name = "priceType")]
        public string PriceType
        {
            get { return m_PriceType; }
            set { m_PriceType = value; }
        }

        /// <summary>
        /// Kept as a string, so the caller decides its text format; nothing in this class parses or
        /// checks it.
        /// </summary>
        [DataMember(Name = "mailingDate")]
        public string MailingDate
        {
            get { return m_MailingDate; }
            set { m_MailingDate = value; }
        }

        /// <summary>
        /// With EmitDefaultValue = false, a null AccountType or AccountNumber drops out of the
        /// payload entirely, while any other unset string here, such as ProcessingCategory, is
        /// written with a null value.
        /// </summary>
        [DataMember(Name = "accountType", EmitDefaultValue = false)]
        public string AccountType
        {
            get { return m_AccountType; }
            set { m_AccountType = value; }
        }

        [DataMember(Name = "accountNumber", EmitDefaultValue = false)]
        public string AccountNumber
        {
            get { return m_AccountNumber; }
            set { m_AccountNumber = value; }
        }

        [DataMember(Name = "processingCategory")]
        public string ProcessingCategory
        {
            get { return m_ProcessingCategory; }
            set { m_ProcessingCategory = value; }
        }

        [DataMember(Name = "rateIndicator")]
        public string RateIndicator
        {
            get { return m_RateIndicator; }
            set { m_RateIndicator = value; }
        }

        [DataMember(Name = "destinationEntryFacilityType")]
        public string DestinationEntryFacilityType
        {
            get { return m_DestinationEntryFacilityType; }
            set { m_DestinationEntryFacilityType = value; }
        } 
        #endregion
    }
}
