/*
 * Defines parts of the rate response: special services with their fees, the echoed recipient
 * address and the parcel weight.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Pbi.Api.Rate.Response
{
    [DataContract]
    public class SpecialService
    {
        /// <summary>
        /// Fee and Weight.Amount are doubles here while the request weight is decimal, so copying
        /// between them needs an explicit conversion.
        /// </summary>
        [DataMember(Name = "fee")]
        public double Fee { get; set; }

        [DataMember(Name = "inputParameters")]
        public List<InputParameter> InputParameters { get; set; }

        [DataMember(Name = "specialServiceId")]
        public string SpecialServiceId { get; set; }
    }

    [DataContract]
    public class ToAddress
    {
        /// <summary>
        /// AddressLines is a list of object, so each entry is whatever the JSON reader produces and
        /// must be converted before use as text.
        /// </summary>
        [DataMember(Name = "addressLines")]
        public List<object> AddressLines { get; set; }

        [DataMember(Name = "postalCode")]
        public string PostalCode { get; set; }

        [DataMember(Name = "countryCode")]
        public string CountryCode { get; set; }
    }

    [DataContract]
    public class Weight
    {
        [DataMember(Name = "unitOfMeasurement")]
        public string UnitOfMeasurement { get; set; }

        [DataMember(Name = "weight")]
        public double Amount { get; set; }
    }
}
