/*
 * Holds the return address from a rate response: the same string members as ConsigneeAddress plus
 * a phone, each backed by its own private field and mapped by DataMember name. RateResponse keeps
 * one in returnAddress. The two address classes share no base type, so a change to one does not
 * carry over to the other, and code that treats them alike must copy field by field.
 */
namespace WeltaZo.Carriers.Dhl.Dhlecs.Api.Rate.Response
{
    [System.Runtime.Serialization.DataContract]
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

        /// <summary>
        /// phone exists only here, not on ConsigneeAddress; it is stored as a string, so any
        /// formatting in the payload is kept as sent.
        /// </summary>
        private string phone;

        /// <summary>
        /// Each DataMember Name is matched exactly against the payload key, so the camelCase
        /// strings here must stay as they are even if the properties are renamed.
        /// </summary>
        [System.Runtime.Serialization.DataMember(Name = "name")]
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        [System.Runtime.Serialization.DataMember(Name = "companyName")]
        public string CompanyName
        {
            get
            {
                return this.companyName;
            }
            set
            {
                this.companyName = value;
            }
        }

        [System.Runtime.Serialization.DataMember(Name = "address1")]
        public string Address1
        {
            get
            {
                return this.address1;
            }
            set
            {
                this.address1 = value;
            }
        }

        [System.Runtime.Serialization.DataMember(Name = "address2")]
        public string Address2
        {
            get
            {
                return this.address2;
            }
            set
            {
                this.address2 = value;
            }
        }

        [System.Runtime.Serialization.DataMember(Name = "city")]
        public string City
        {
            get
            {
                return this.city;
            }
            set
            {
                this.city = value;
            }
        }

        [System.Runtime.Serialization.DataMember(Name = "state")]
        public string State
        {
            get
            {
                return this.state;
            }
            set
            {
                this.state = value;
            }
        }

        [System.Runtime.Serialization.DataMember(Name = "country")]
        public string Country
        {
            get
            {
                return this.country;
            }
            set
            {
                this.country = value;
            }
        }

        [System.Runtime.Serialization.DataMember(Name = "postalCode")]
        public string PostalCode
        {
            get
            {
                return this.postalCode;
            }
            set
            {
                this.postalCode = value;
            }
        }

        /// <summary>
        /// email is not validated; an empty or malformed value is stored unchanged, and a missing
        /// one leaves null.
        /// </summary>
        [System.Runtime.Serialization.DataMember(Name = "email")]
        public string Email
        {
            get
            {
                return this.email;
            }
            set
            {
                this.email = value;
            }
        }

        [System.Runtime.Serialization.DataMember(Name = "phone")]
        public string Phone
        {
            get
            {
                return this.phone;
            }
            set
            {
                this.phone = value;
            }
        }
    }
}
