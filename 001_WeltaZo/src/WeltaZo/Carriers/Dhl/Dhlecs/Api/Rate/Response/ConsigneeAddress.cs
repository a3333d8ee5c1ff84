/*
 * Carries a consignee's name, company, two street lines, city, state, country, postal code and
 * email as string properties, each backed by its own private field and tagged with the DataMember
 * key it maps to; RateResponse holds one instance in its consigneeAddress member. The object does
 * no checking or formatting, so values reach callers exactly as the serializer assigned them, and
 * any key missing from the payload leaves its property null.
 */
namespace WeltaZo.Carriers.Dhl.Dhlecs.Api.Rate.Response
{
    /// <summary>
    /// Because the class is a DataContract, only DataMember-tagged members are read or written; the
    /// private fields carry no attribute and are reached only through their properties.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class ConsigneeAddress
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
        /// The Name argument, not the C# property name, is the wire key: renaming the property
        /// keeps the format, while editing the string stops this member matching the payload.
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

        /// <summary>
        /// Address2 is kept apart from Address1 and nothing here joins them, so a one-line address
        /// simply leaves this null.
        /// </summary>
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
    }
}
