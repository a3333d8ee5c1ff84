#region Usings
using System.Collections.Generic;
using System.Runtime.Serialization;
#endregion

namespace WeltaZo.Carriers.Pos.Api.ResponseModels
{
    /// <summary>
    /// Response holding the total base price and its rates.
    /// </summary>
    [DataContract]
    class BaseRateResponse
    {
        #region Properties
        /// <summary>
        /// Taken as sent by the carrier; it is never checked against the sum of Rates.
        /// </summary>
        [DataMember(Name = "totalBasePrice")]
        internal decimal TotalBasePrice { get; set; }

        /// <summary>
        /// Rate is declared elsewhere; this member stays null when the key is missing.
        /// </summary>
        [DataMember(Name = "rates")]
        internal List<Rate> Rates { get; set; }
        #endregion
    }
}
