/*
 * Data contract wrapping the list of ExtraServiceRateResponse items found under the extraServices
 * key.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Pos.Api.ResponseModels
{
    [DataContract]
    internal class IntExtraServiceRateResponse
    {
        [DataMember(Name = "extraServices")]
        internal List<ExtraServiceRateResponse> ExtraServices { get; set; }
    }
}
