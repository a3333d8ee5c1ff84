/*
 * Maps the source object of one error, naming the request parameter involved and an example value;
 * both strings start empty rather than null.
 */
#region Usings
using System.Runtime.Serialization;
#endregion

namespace WeltaZo.Carriers.Pos.Api.ResponseModels
{
    /// <summary>
    /// Represents the USPS error source.
    /// </summary>
    [DataContract]
    class ErrorSource
    {
        #region Properties
        [DataMember(Name = "parameter")]
        internal string Parameter { get; set; } = "";

        [DataMember(Name = "example")]
        internal string Example { get; set; } = "";
        #endregion
    }
}
