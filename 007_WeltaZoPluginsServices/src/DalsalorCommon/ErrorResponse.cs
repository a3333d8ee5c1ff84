using System.Collections.Generic;
using Newtonsoft.Json;

// DALSALOR Error response in HTTP REST 400-599 Status codes
// {"response":{"errors":[{"code":"250002","message":"Invalid Authentication Information"}]}}
// {"response":{"errors":[{"code":"250003","message":"Invalid Access License number"}]}}
namespace WeltaZo.Plugins.Services.DalsalorCommon
{
    /// <summary>
    /// Item in the service's error body, shaped as in the example above.
    /// </summary>
    public class Error
    {
        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }
    }

    public class Response
    {
        [JsonProperty("errors")]
        public List<Error> Errors { get; set; }
    }

    /// <summary>
    /// Root of the error body. Any field may be missing, so callers check each level for null.
    /// </summary>
    public class ErrorResponse
    {
        [JsonProperty("response")]
        public Response Response { get; set; }
    }
}
