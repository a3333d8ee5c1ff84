/*
 * Data contract for a recipient's address and identity details, used as the consigneeAddress
 * member of RateRequest. The DataMember attributes sit on the properties, so the private fields
 * only back them and are not serialized under their own names. Every member except isBusiness has
 * EmitDefaultValue = false, so any string left null is dropped from the output instead of written
 * as null. The two integer codes follow the same rule, so a code of 0 cannot be told apart from
 * one never set. Nothing here checks lengths, formats or which fields must be filled.
 */
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Dhl.Dhlecs.Api.Rate.Request
{
    [DataContract]
    public class ConsigneeAddress
    {
        private string name;
        private string companyName;
        private string address1;
        private string address2;
        private string address3;
        private string city;
        private string state;
        private string country;
        private string postalCode;
        private string email;
        private string phone;
        /// <summary>
        /// Not marked EmitDefaultValue = false, unlike every other member of this class.
        /// </summary>
        private bool isBusiness;
        private string idNumber;
        private int idType;
        private string taxId;
        private int taxIdType;

        [DataMember(EmitDefaultValue = false, Name = "name")]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        [DataMember(EmitDefaultValue = false, Name = "companyName")]
        public string CompanyName
        {
            get { return companyName; }
            set { companyName = value; }
        }

        [DataMember(EmitDefaultValue = false, Name = "address1")]
        public string Address1
        {
            get { return address1; }
            set { address1 = value; }
        }

        [DataMember(EmitDefaultValue = false, Name = "address2")]
        public string Address2
        {
            get { return address2; }
            set { address2 = value; }
        }

        [DataMember(EmitDefaultValue = false, Name = "address3")]
        public string Address3
        {
            get { return address3; }
            set { address3 = value; }
        }

        [DataMember(EmitDefaultValue = false, Name = "city")]
        public string City
        {
            get { return city; }
            set { city = value; }
        }

        [DataMember(EmitDefaultValue = false, Name = "state")]
        public string State
        {
            get { return state; }
            set { state = value; }
        }

        [DataMember(EmitDefaultValue = false, Name = "country")]
        public string Country
        {
            get { return country; }
            set { country = value; }
        }

        [DataMember(EmitDefaultValue = false, Name = "postalCode")]
        public string PostalCode
        {
            get { return postalCode; }
            set { postalCode = value; }
        }

        [DataMember(EmitDefaultValue = false, Name = "email")]
        public string Email
        {
            get { return email; }
            set { email = value; }
        }

        [DataMember(EmitDefaultValue = false, Name = "phone")]
        public string Phone
        {
            get { return phone; }
            set { phone = value; }
        }

        /// <summary>
        /// Always emitted, so false is sent explicitly even on an object where IsBusiness was never
        /// assigned.
        /// </summary>
        [DataMember(Name = "isBusiness")]
        public bool IsBusiness
        {
            get { return isBusiness; }
            set { isBusiness = value; }
        }

        /// <summary>
        /// Nothing in this class ties IdNumber to IdType, so either can be serialized without the
        /// other.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Name = "idNumber")]
        public string IdNumber
        {
            get { return idNumber; }
            set { idNumber = value; }
        }

        /// <summary>
        /// Zero is omitted: IdType = 0 writes no idType member, while IdType = 2 writes idType with
        /// the value 2.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Name = "idType")]
        public int IdType
        {
            get { return idType; }
            set { idType = value; }
        }

        /// <summary>
        /// Like IdNumber and IdType, TaxId and TaxIdType are serialized independently of each
        /// other.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Name = "taxId")]
        public string TaxId
        {
            get { return taxId; }
            set { taxId = value; }
        }

        /// <summary>
        /// The same zero rule applies: TaxIdType = 0 leaves the taxIdType member out entirely.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Name = "taxIdType")]
        public int TaxIdType
        {
            get { return taxIdType; }
            set { taxIdType = value; }
        }
    }
}
