/*
 * Data contracts for reading a response that returns a label image, a label address, a tracking
 * number, weights and charges. International has no DataContract attribute and only groups the
 * nested types. RootResponse is the top-level object and holds one LabelAddress, lists of
 * ExtraService and Fee, and the money and weight values. All members are internal and take part in
 * serialization through their DataMember attributes. None of the members has an initializer.
 */
using System.Collections.Generic;

namespace WeltaZo.Carriers.Pos.Api.Response
{
    using System.Runtime.Serialization;

    internal class International
    {
        [DataContract]
        internal class RootResponse
        {
            /// <summary>
            /// Wire keys are used exactly as written in Name, so this key and SKU are capitalized
            /// while the other keys are camelCase; changing a Name value changes which key binds.
            /// </summary>
            [DataMember(Name = "LabelImage")]
            internal string LabelImage { get; set; }

            [DataMember(Name = "labelAddress")]
            internal LabelAddress LabelAddress { get; set; }

            [DataMember(Name = "internationalTrackingNumber")]
            internal string InternationalTrackingNumber { get; set; }

            [DataMember(Name = "SKU")]
            internal string SKU { get; set; }

            /// <summary>
            /// Money and weight values are decimal here, unlike the double prices in
            /// ResponseModels.Rate; an absent key leaves the default 0.
            /// </summary>
            [DataMember(Name = "postage")]
            internal decimal Postage { get; set; }

            [DataMember(Name = "extraServices")]
            internal List<ExtraService> ExtraServices { get; set; }

            [DataMember(Name = "internationalPriceGroup")]
            internal string InternationalPriceGroup { get; set; }

            /// <summary>
            /// Weight and DimensionalWeight are bare numbers, and their unit comes only from this
            /// string, so read the two together.
            /// </summary>
            [DataMember(Name = "weightUOM")]
            internal string WeightUOM { get; set; }

            [DataMember(Name = "weight")]
            internal decimal Weight { get; set; }

            [DataMember(Name = "dimensionalWeight")]
            internal decimal DimensionalWeight { get; set; }

            /// <summary>
            /// Either list is null, not empty, when its key is missing, so callers must check it
            /// before iterating.
            /// </summary>
            [DataMember(Name = "fees")]
            internal List<Fee> Fees { get; set; }
        }

        [DataContract]
        internal class LabelAddress
        {
            [DataMember(Name = "streetAddress")]
            internal string StreetAddress { get; set; }

            [DataMember(Name = "streetAddressAbbreviation")]
            internal string StreetAddressAbbreviation { get; set; }

            [DataMember(Name = "secondaryAddress")]
            internal string SecondaryAddress { get; set; }

            [DataMember(Name = "cityAbbreviation")]
            internal string CityAbbreviation { get; set; }

            [DataMember(Name = "city")]
            internal string City { get; set; }

            [DataMember(Name = "postalCode")]
            internal string PostalCode { get; set; }

            [DataMember(Name = "province")]
            internal string Province { get; set; }

            [DataMember(Name = "country")]
            internal string Country { get; set; }

            [DataMember(Name = "countryISOAlpha2Code")]
            internal string CountryISOAlpha2Code { get; set; }

            [DataMember(Name = "firstName")]
            internal string FirstName { get; set; }

            [DataMember(Name = "lastName")]
            internal string LastName { get; set; }

            [DataMember(Name = "firm")]
            internal string Firm { get; set; }

            [DataMember(Name = "phone")]
            internal string Phone { get; set; }
        }

        [DataContract]
        internal class ExtraService
        {
            [DataMember(Name = "serviceID")]
            internal string ServiceID { get; set; }

            [DataMember(Name = "serviceName")]
            internal string ServiceName { get; set; }

            [DataMember(Name = "price")]
            internal decimal Price { get; set; }
        }

        /// <summary>
        /// Same shape as ResponseModels.Fee, but this is a separate nested type with a decimal
        /// Price, so the two are not interchangeable.
        /// </summary>
        [DataContract]
        internal class Fee
        {
            [DataMember(Name = "name")]
            internal string Name { get; set; }

            [DataMember(Name = "SKU")]
            internal string SKU { get; set; }

            [DataMember(Name = "price")]
            internal decimal Price { get; set; }
        }
    }
}
