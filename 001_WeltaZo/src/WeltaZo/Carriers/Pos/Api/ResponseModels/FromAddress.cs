/*
 * Maps the sender address object of a SCAN form response and is used as
 * SCANFormResponse.FromAddress. Unlike the other response models, its properties are public, but
 * in a DataContract class only the DataMember-marked members are read or written. Each JSON key
 * comes from the DataMember Name, not the property name.
 */
#region Usings
using System.Runtime.Serialization;
#endregion

namespace WeltaZo.Carriers.Pos.Api.ResponseModels
{
    /// <summary>
    /// Represents the address where the SCAN form is FROM.
    /// </summary>
    [DataContract]
    class FromAddress
    {
        #region Properties

        [DataMember(Name = "streetAddress")]
        public string StreetAddress { get; set; }
        /// <summary>
        /// Abbreviated form of the street line, sent next to the full StreetAddress;
        /// CityAbbreviation pairs with City in the same way.
        /// </summary>
        [DataMember(Name = "streetAddressAbbreviation")]
        public string StreetAddressAbbreviation { get; set; }

        [DataMember(Name = "secondaryAddress")]
        public string SecondaryAddress { get; set; }
        [DataMember(Name = "cityAbbreviation")]
        public string CityAbbreviation { get; set; }
        [DataMember(Name = "city")]
        public string City { get; set; }
        [DataMember(Name = "state")]
        public string State { get; set; }
        /// <summary>
        /// Kept as a string so leading zeros survive: a ZIPPlus4 of "0953" held as a number would
        /// become 953. ZIPPlus4 is kept as text for the same reason.
        /// </summary>
        [DataMember(Name = "ZIPCode")]
        public string ZIPCode { get; set; }
        [DataMember(Name = "ZIPPlus4")]
        public string ZIPPlus4 { get; set; }
        [DataMember(Name = "urbanization")]
        public string Urbanization { get; set; }
        [DataMember(Name = "firstName")]
        public string FirstName { get; set; }
        [DataMember(Name = "lastName")]
        public string LastName { get; set; }
        [DataMember(Name = "firm")]
        public string Firm { get; set; }
        #endregion
    }
}
