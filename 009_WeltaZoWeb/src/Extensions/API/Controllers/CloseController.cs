using System.Net;
using System.Web.Http;
using WeltaZo.Web.Extensions.API.Requests;
using WeltaZo.Web.Extensions.API.Responses;
using WeltaZo.Web.Extensions.API.Security;
using WeltaZo.Web.Extensions.API.Services;
using Swashbuckle.Swagger.Annotations;

namespace WeltaZo.Web.Extensions.API.Controllers
{
    /// <summary>
    ///     Manifest provides the capability to close manifests that are generated from the ship transactions.
    /// </summary>
    [RoutePrefix("extensions/api/v1/Close")]
    [DSAuthorize]
    [RateLimit]
    public class CloseController : BaseController
    {
        /// <summary>
        ///     Close manifest based on Site and Carrier
        /// </summary>
        /// <remarks>
        ///     Example Request: /extensions/api/v1/Close/Carrier
        /// </remarks>
        /// <response code="400">Bad request. Request was incomplete or invalid. Review returned errors.</response>
        /// <response code="422">
        ///     Unprocessable content. Request was completed but was not successful. Review returned
        ///     errors.
        /// </response>
        /// <exception cref="HttpResponseException">User is not authorized or user is not authenticated.</exception>
        /// <param name="request"></param>
        /// <returns>CloseResponse with the result of manifest close.</returns>
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(CloseResponse))]
        [SwaggerResponse(HttpStatusCode.Forbidden, Description = "User is inactive or missing permissions.",
            Type = typeof(string))]
        [SwaggerResponse(HttpStatusCode.Unauthorized, Type = typeof(string))]
        [SwaggerResponse(HttpStatusCode.InternalServerError, Type = typeof(string))]
        [SwaggerResponse(HttpStatusCode.BadRequest,
            Description = "Bad request. Request was incomplete or invalid. Review returned errors.",
            Type = typeof(ErrorResponse))]
        [SwaggerResponse(((HttpStatusCode) 422),
            Description = "Unprocessable content. Request was completed but was not successful. Review returned errors.",
            Type = typeof(ErrorResponse))]
        [SwaggerResponse(((HttpStatusCode) 429), Description = "Too Many Requests.", Type = typeof(string))]
        [HttpPost]
        [Route("Carrier")]
        public IHttpActionResult Carrier([FromBody] CloseCarrierRequest request)
        {
            // Model validation is not checked here, so any invalid-state handling falls to the
            // service or to filters.
            var response = CloseService.CloseByCarrier(request);
            return Ok(response);
        }

        /// <summary>
        ///     Close manifest based on Account
        /// </summary>
        /// <remarks>
        ///     Example Request: /extensions/api/v1/Close/Account
        /// </remarks>
        /// <response code="400">Bad request. Request was incomplete or invalid. Review returned errors.</response>
        /// <response code="422">
        ///     Unprocessable content. Request was completed but was not successful. Review returned
        ///     errors.
        /// </response>
        /// <exception cref="HttpResponseException">User is not authorized or user is not authenticated.</exception>
        /// <param name="request"></param>
        /// <returns>CloseResponse with the result of manifest close.</returns>
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(CloseResponse))]
        [SwaggerResponse(HttpStatusCode.Forbidden, Description = "User is inactive or missing permissions.",
            Type = typeof(string))]
        [SwaggerResponse(HttpStatusCode.Unauthorized, Type = typeof(string))]
        [SwaggerResponse(HttpStatusCode.InternalServerError, Type = typeof(string))]
        [SwaggerResponse(HttpStatusCode.BadRequest,
            Description = "Bad request. Request was incomplete or invalid. Review returned errors.",
            Type = typeof(ErrorResponse))]
        [SwaggerResponse(((HttpStatusCode) 422),
            Description = "Unprocessable content. Request was completed but was not successful. Review returned errors.",
            Type = typeof(ErrorResponse))]
        [SwaggerResponse(((HttpStatusCode) 429), Description = "Too Many Requests.", Type = typeof(string))]
        [HttpPost]
        [Route("Account")]
        public IHttpActionResult Account([FromBody] CloseAccountRequest request)
        {
            // Same flow as Carrier: the service result is always wrapped in a 200, and other
            // status codes come from the service or filters.
            var response = CloseService.CloseByAccount(request);
            return Ok(response);
        }
    }
}
