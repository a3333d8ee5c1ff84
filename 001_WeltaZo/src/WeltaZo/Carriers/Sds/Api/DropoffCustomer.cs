/*
 * Data contract for a drop-off customer, binding the customer_id, first_name, last_name and
 * phone_number JSON keys to string properties.
 */
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Sds.Api
{
    [DataContract]
    internal class DropoffCustomer
    {
        [DataMember(Name = "customer_id")]
        public string CustomerId { get; set; }

        [DataMember(Name = "first_name")]
        public string FirstName { get; set; }

        [DataMember(Name = "last_name")]
        public string LastName { get; set; }

        [DataMember(Name = "phone_number")]
        public string PhoneNumber { get; set; }
    }
}
