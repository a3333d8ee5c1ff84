/*
 * Data contract for an address, used as the optional returnAddress member of RateRequest. It has
 * the contact and location strings of ConsigneeAddress but no address3, business flag, identity or
 * tax members. Every member has EmitDefaultValue = false, so only the strings actually assigned
 * are written, and an instance with nothing set serializes to an empty object. No field is checked
 * for length, format or presence.
 */
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Dhl.Dhlecs.Api.Rate.Request
{
    [DataContract]
    public class ReturnAddress
    {
        private string name;
        private string companyName;
        private string address1;
        private string address2;
        private string city;
        private string state;
        private string country;
        private string postalCode;
        private string email;
        private string phone;

        /// <summary>
        /// Null is omitted, so an unset Name adds no member at all to the output.
        /// </summary>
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

        /// <summary>
        /// Second address line, omitted when null like every other member in this class.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Name = "address2")]
        public string Address2
        {
            get { return address2; }
            set { address2 = value; }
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

        /// <summary>
        /// Country and postal code are plain strings, with no format or code check applied here.
        /// </summary>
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

        /// <summary>
        /// Contact details are optional on output: a null Email or Phone writes nothing.
        /// </summary>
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
    }
}
