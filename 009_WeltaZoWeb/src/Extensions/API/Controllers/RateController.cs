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
    /// This class has no RoutePrefix or Route attribute, so its URL comes from convention-based
    /// routing; the remarks show /extensions/api/v1/Rate.
    /// </summary>
    [DSAuthorize]
    [RateLimit]
    public class RateController : BaseController
    {
        /// <summary>
        ///     This will allow you to get a rate for a shipment
        /// </summary>
        /// <remarks>
        ///     Example Request: /extensions/api/v1/Rate
        ///     Example Request Body:
        ///     {
        ///     "siteName": "SiteName",
        ///     "orderNumber": "TestOrder",
        ///     "shipmentNumber": "",
        ///     "carrier": "FEDEX",
        ///     "requestedService": "FEDEX:FEDEX_INTERNATIONAL_PRIORITY",
        ///     "packageType": "BOX",
        ///     "shipDate": "2025-04-16",
        ///     "inHandDate": "",
        ///     "givenAddress": {
        ///     "streetAddress": "1234 Test Address",
        ///     "city": "Test City",
        ///     "state": "MI",
        ///     "zip": "",
        ///     "countryCode": "CA"
        ///     },
        ///     "isResidential": "N",
        ///     "isSaturdayDelivery": "N",
        ///     "skipLis": "",
        ///     "shipType": "R",
        ///     "supplierAccountNumber": "",
        ///     "retailerAccountNumber": "",
        ///     "warehouseRef": "",
        ///     "currencyCode": "CAD",
        ///     "txDate": "",
        ///     "requestType":"",
        ///     "package": {
        ///     "weight": 3.5,
        ///     "weightUnit": "LBS",
        ///     "dimensionUnit": "IN",
        ///     "dimHeight": 7,
        ///     "dimLength": 6,
        ///     "dimWidth": 5,
        ///     "declaredValue": 100,
        ///     "isUnboxed": ""
        ///     },
        ///     "services": {
        ///     "requestedService": "FEDEX:FEDEX_INTERNATIONAL_PRIORITY",
        ///     "packageType": "BOX",
        ///     "isResidential": "N",
        ///     "isSaturdayDelivery": "N",
        ///     "harmonizedCode": "12345",
        ///     "currencyCode": "CAD"
        ///     }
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
        public IHttpActionResult Rate([FromBody] LegacyRateRequest rateRequest)
        {
            // Binds the single-package LegacyRateRequest; fields in the remarks example that this
            // type lacks are ignored by the JSON binder.
            var response = RateService.DoRate(rateRequest);
            return Ok(response);
        }
    }
}
