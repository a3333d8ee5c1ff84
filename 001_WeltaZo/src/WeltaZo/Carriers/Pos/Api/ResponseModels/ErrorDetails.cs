/*
 * Maps the "error" object of a USPS error response, which is ErrorResponse.Error: a summary code
 * and message, plus the list of individual errors, each read into an ErrorMessage.
 */
#region Usings
using System.Collections.Generic;
using System.Runtime.Serialization;
#endregion

namespace WeltaZo.Carriers.Pos.Api.ResponseModels
{
    /// <summary>
    /// Represents the USPS error response.
    /// </summary>
    [DataContract]
    class ErrorDetails
    {
        #region Properties

        [DataMember(Name = "code")]
        internal string Code { get; set; } = "";

        [DataMember(Name = "message")]
        internal string Message { get; set; } = "";

        /// <summary>
        /// Has no default, so it stays null rather than empty when no errors array is read.
        /// </summary>
        [DataMember(Name = "errors")]
        internal List<ErrorMessage> Errors { get; set; }
        #endregion
    }
}
