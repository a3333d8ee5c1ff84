/*
 * Carries the inputs of a domestic extra-service price query as a data contract for serialization,
 * and each property only passes its value through to its field. Unlike the base-rate request, its
 * properties are internal; DataContract serializers still include non-public members that carry
 * the DataMember attribute.
 */
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Pos.Api.RequestModels
{
    [DataContract]
    internal class DomesticExtraServiceRequest
    {

        #region private members

        int m_ExtraService;
        string m_MailClass;
        string m_PriceType;
        decimal m_ItemValue;
        decimal m_Weight;
        string m_MailingDate;
        string m_AccountType;
        string m_AccountNumber;

        #endregion

        #region Public Porperties

        /// <summary>
        /// ExtraService is an int, so an unset value serializes as 0 instead of being omitted; the
        /// same holds for ItemValue and Weight.
        /// </summary>
        [DataMember(Name = "extraService")]
        internal int ExtraService
        {
            get { return m_ExtraService; }
            set { m_ExtraService = value; }
        }

        [DataMember(Name = "mailClass")]
        internal string MailClass
        {
            get { return m_MailClass; }
            set { m_MailClass = value; }
        }

        [DataMember(Name = "priceType")]
        internal string PriceType
        {
            get { return m_PriceType; }
            set { m_PriceType = value; }
        }

        [DataMember(Name = "itemValue")]
        internal decimal ItemValue
        {
            get { return m_ItemValue; }
            set { m_ItemValue = value; }
        }

        [DataMember(Name = "weight")]
        internal decimal Weight
        {
            get { return m_Weight; }
            set { m_Weight = value; }
        }

        [DataMember(Name = "mailingDate")]
        internal string MailingDate
        {
            get { return m_MailingDate; }
            set { m_MailingDate = value; }
        }

        /// <summary>
        /// Only these two members are dropped from the output when null; MailClass, PriceType and
        /// MailingDate are written even when they are null.
        /// </summary>
        [DataMember(Name = "accountType", EmitDefaultValue = false)]
        internal string AccountType
        {
            get { return m_AccountType; }
            set { m_AccountType = value; }
        }

        [DataMember(Name = "accountNumber", EmitDefaultValue = false)]
        internal string AccountNumber
        {
            get { return m_AccountNumber; }
            set { m_AccountNumber = value; }
        }

        #endregion
    }

}
