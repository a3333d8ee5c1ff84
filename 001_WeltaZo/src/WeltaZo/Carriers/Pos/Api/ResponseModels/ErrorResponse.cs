#region Usings
using System.Runtime.Serialization;
#endregion

namespace WeltaZo.Carriers.Pos.Api.ResponseModels
{
    /// <summary>
    /// Represents the USPS error response.
    /// Example:
    /// 
    /// {
    ///    "apiVersion": "v3",
    ///    "error": {
    ///        "code": "E-405-01",
    ///        "message": "Method Not Allowed",
    ///        "errors": [
    ///            {
    ///                "status": "405",
    ///                "code": "E-405-01",
    ///                "title": "Method Not Allowed",
    ///                "detail": "The domestic service POST is not supported",
    ///                "source": {
    ///                    "parameter": "",
    ///                    "example": ""
    ///                }
    ///            }
    ///        ]
    ///    }
    /// }
    /// </summary>
    [DataContract]
    class ErrorResponse
    {
        #region Properties
        /// <summary>
        /// Only apiVersion and error are read; other top-level keys are ignored.
        /// </summary>
        [DataMember(Name = "apiVersion")]
        internal string ApiVersion { get; set; }

        /// <summary>
        /// Stays null if the reply has no "error" object, so it must be checked before its fields
        /// are used.
        /// </summary>
        [DataMember(Name = "error")]
        internal ErrorDetails Error { get; set; }
        #endregion
    }
}
