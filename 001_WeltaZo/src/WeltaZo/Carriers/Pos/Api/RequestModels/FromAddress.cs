/*
 * Describes the sender's address as a data contract so it can be nested in a serialized request,
 * and each property only stores its value. Keys come from the DataMember names, so renaming a
 * property leaves the payload unchanged, but editing a Name changes the key that is sent.
 * ZIPPlus4, Urbanization and LastName are left out when null; every other field is always written,
 * as null if unset.
 */
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Pos.Api.RequestModels
{
    [DataContract]
    internal class FromAddress
    {
        #region private members

        private string m_StreetAddress;
        private string m_SecondaryAddress;
        private string m_City;
        private string m_State;
        private string m_ZIPCode;
        private string m_ZIPPlus4;
        private string m_Urbanization;
        private string m_FirstName;
        private string m_LastName;
        private string m_Firm;

        #endregion

        #region Public Properties

        [DataMember(Name = "streetAddress")]
        public string StreetAddress
        {
            get { return m_StreetAddress; }
            set { m_StreetAddress = value; }
        }

        [DataMember(Name = "secondaryAddress")]
        public string SecondaryAddress
        {
            get { return m_SecondaryAddress; }
            set { m_SecondaryAddress = value; }
        }

        [DataMember(Name = "city")]
        public string City
        {
            get { return m_City; }
            set { m_City = value; }
        }

        [DataMember(Name = "state")]
        public string State
        {
            get { return m_State; }
            set { m_State = value; }
        }

        /// <summary>
        /// These two keys start with capitals, unlike the camelCase keys around them; names are
        /// matched exactly, so changing the casing changes the key that is sent.
        /// </summary>
        [DataMember(Name = "ZIPCode")]
        public string ZIPCode
        {
            get { return m_ZIPCode; }
            set { m_ZIPCode = value; }
        }

        [DataMember(Name = "ZIPPlus4", EmitDefaultValue = false)]
        public string ZIPPlus4
        {
            get { return m_ZIPPlus4; }
            set { m_ZIPPlus4 = value; }
        }

        [DataMember(Name = "urbanization", EmitDefaultValue = false)]
        public string Urbanization
        {
            get { return m_Urbanization; }
            set { m_Urbanization = value; }
        }

        /// <summary>
        /// FirstName is always written while LastName may be omitted, so a payload can carry a
        /// first name with no last-name key at all.
        /// </summary>
        [DataMember(Name = "firstName")]
        public string FirstName
        {
            get { return m_FirstName; }
            set { m_FirstName = value; }
        }

        [DataMember(Name = "lastName", EmitDefaultValue = false)]
        public string LastName
        {
            get { return m_LastName; }
            set { m_LastName = value; }
        }

        [DataMember(Name = "firm")]
        public string Firm
        {
            get { return m_Firm; }
            set { m_Firm = value; }
        }

        #endregion
    }
}
