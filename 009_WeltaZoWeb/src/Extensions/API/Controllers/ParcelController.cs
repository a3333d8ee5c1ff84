using System.Net;
using System.Web.Http;
using WeltaZo.Web.Extensions.API.Requests.Rate;
using WeltaZo.Web.Extensions.API.Responses;
using WeltaZo.Web.Extensions.API.Security;
using WeltaZo.Web.Extensions.API.Services;
using Swashbuckle.Swagger.Annotations;

namespace WeltaZo.Web.Extensions.API.Controllers
{
    /// <summary>
    ///     Controller class for all the Parcel operations
    /// </summary>  
    [RoutePrefix("extensions/api/v1/Parcel")]
    [DSAuthorize]
    [RateLimit]
    public class ParcelController : BaseController
    {
        /// <summary>
        ///     This will allow you to get a rate for a shipment
        /// </summary>
        /// <remarks>
        ///     Example Request: /extensions/api/v1/Parcel/Rate
        ///     Example Request Body:
        ///     {
        ///     "SiteName": "SiteName",
        ///     "RequestedService": "SGR",
        ///     "ShipDate": "2025-07-18",
        ///     "InHandDate": "",
        ///     "ShipTo": {
        ///     "StreetAddress": "1234 Test Address",
        ///     "City": "Test City",
        ///     "State": "GA",
        ///     "Zip": "",
        ///     "CountryCode": "US"
        ///     },
        ///     "IsResidential": "",
        ///     "IsSaturdayDelivery": "",
        ///     "Packages": [
        ///     {
        ///     "ActualWeight": 12,
        ///     "DimHeight": 0,
        ///     "DimLength": 0,
        ///     "DimWidth": 0,
        ///     "DeclaredValue": 100,
        ///     "IsUnboxed": ""
        ///     }
        ///     ]
        ///     }
        /// </remarks>
        /// <response code="400">Bad request. Request was incomplete or invalid. Review returned errors.</response>
        /// <response code="422">
        ///     Unprocessable content. Request was completed but was not successful. Review returned
        ///     errors.
        /// </response>
        /// <exception cref="HttpResponseException">User is not authorized or user is not authenticated.</exception>
        /// <param name="rateRequest"></param>
        /// <returns>RateResponse object with the result of rate request.</returns>
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(RateResponse))]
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
        [Route("Rate")]
        public IHttpActionResult GetRateForParcel([FromBody] RateRequest rateRequest)
        {
            // Shares RateService.DoRate with RateController, but this overload takes the
            // multi-package RateRequest.
            var response = RateService.DoRate(rateRequest);
            return Ok(response);
        }
    }
}
