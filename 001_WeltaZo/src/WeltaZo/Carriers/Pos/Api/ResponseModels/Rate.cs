/*
 * Data contracts for a rate result. Each Rate carries a SKU, a price, weights, a mail class and a
 * zone, plus its Fee and Warning lists. The start and end dates stay as unparsed strings.
 */
using System.Collections.Generic;

namespace WeltaZo.Carriers.Pos.Api.ResponseModels
{
    using System.Runtime.Serialization;

    [DataContract]
    internal class Rate
    {
        [DataMember(Name = "SKU")]
        internal string SKU { get; set; }

        [DataMember(Name = "description")]
        internal string Description { get; set; }

        [DataMember(Name = "priceType")]
        internal string PriceType { get; set; }

        /// <summary>
        /// Prices here are double, including Fee.Price below, whereas the International response
        /// types use decimal.
        /// </summary>
        [DataMember(Name = "price")]
        internal double Price { get; set; }

        [DataMember(Name = "weight")]
        internal decimal Weight { get; set; }

        [DataMember(Name = "dimWeight")]
        internal decimal DimWeight { get; set; }

        [DataMember(Name = "fees")]
        internal List<Fee> Fees { get; set; }

        [DataMember(Name = "startDate")]
        internal string StartDate { get; set; }

        /// <summary>
        /// The wire key is EndDate, capitalized unlike startDate, and the property is named
        /// endDate; renaming the property is harmless, but changing the Name value changes which
        /// key binds.
        /// </summary>
        [DataMember(Name = "EndDate")]
        internal string endDate { get; set; }

        [DataMember(Name = "mailClass")]
        internal string MailClass { get; set; }

        [DataMember(Name = "zone")]
        internal string Zone { get; set; }

        /// <summary>
        /// Fees and Warnings stay null, not empty, when their key is absent.
        /// </summary>
        [DataMember(Name = "warnings")]
        internal List<Warning> Warnings { get; set; }
    }

    [DataContract]
    internal class Fee
    {
        [DataMember(Name = "name")]
        internal string Name { get; set; }

        [DataMember(Name = "SKU")]
        internal string SKU { get; set; }

        [DataMember(Name = "price")]
        internal double Price { get; set; }
    }

    [DataContract]
    internal class Warning
    {
        [DataMember(Name = "warningCode")]
        internal string WarningCode { get; set; }

        [DataMember(Name = "warningDescription")]
        internal string WarningDescription { get; set; }
    }
}
