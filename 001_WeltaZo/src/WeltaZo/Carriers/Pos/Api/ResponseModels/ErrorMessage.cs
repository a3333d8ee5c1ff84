/*
 * Maps one entry of the errors array: its status, code, title and detail, plus the ErrorSource for
 * the request parameter involved.
 */
#region Usings
using System.Runtime.Serialization;
#endregion

namespace WeltaZo.Carriers.Pos.Api.ResponseModels
{
    /// <summary>
    /// Represents the USPS error message.
    /// </summary>
    [DataContract]
    class ErrorMessage
    {
        #region Properties
        /// <summary>
        /// Status is held as text, such as "405", not as an integer.
        /// </summary>
        [DataMember(Name = "status")]
        internal string Status { get; set; } = "";

        [DataMember(Name = "code")]
        internal string Code { get; set; } = "";

        [DataMember(Name = "title")]
        internal string Title { get; set; } = "";

        [DataMember(Name = "detail")]
        internal string Detail { get; set; } = "";

        /// <summary>
        /// Unlike the string members, which start empty, this stays null when no source object is
        /// read.
        /// </summary>
        [DataMember(Name = "source")]
        internal ErrorSource Source { get; set; }
        #endregion
    }
}
