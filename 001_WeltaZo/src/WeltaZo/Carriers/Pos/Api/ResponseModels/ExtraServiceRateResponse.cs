/*
 * Maps one priced extra service returned by the extras rate call: its service code, name, SKU,
 * price type and price, plus any warnings.
 */
#region Usings
using System.Runtime.Serialization;
#endregion

namespace WeltaZo.Carriers.Pos.Api.ResponseModels
{
    /// <summary>
    /// Response after calling /extrasRates
    /// </summary>
    [DataContract]
    class ExtraServiceRateResponse
    {
        #region Properties
        [DataMember(Name = "extraService")]
        internal string ExtraService { get; set; }

        [DataMember(Name = "name")]
        internal string Name { get; set; }

        [DataMember(Name = "SKU")]
        internal string SKU { get; set; }

        [DataMember(Name = "priceType")]
        internal string PriceType { get; set; }

        /// <summary>
        /// A decimal keeps cent amounts such as 4.15 exact, but a missing price reads as 0, which
        /// looks the same as a free service.
        /// </summary>
        [DataMember(Name = "price")]
        internal decimal Price { get; set; }

        /// <summary>
        /// Null, not an empty array, when the response carries no warnings.
        /// </summary>
        [DataMember(Name = "warnings")]
        internal string[] Warnings { get; set; }
        #endregion
    }
}
