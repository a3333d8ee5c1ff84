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
    ///     Provides the ability to handle rma's for domestic and global return shipments.
    /// </summary>
    [DSAuthorize]
    [RateLimit]
    public class ReturnsController : BaseController
    {
        /// <summary>
        ///     Returns Shipment
        /// </summary>
        /// <remarks>
        ///     Example Request: /extensions/api/v1/Returns
        ///     Request Body:
        ///     {
        ///     "siteName": "0001",
        ///     "orderNumber": "TestOrder4",
        ///     "return": {
        ///     "carrier": "FEDEX",
        ///     "serviceLevel": "FEDEX:FEDEX_INTERNATIONAL_PRIORITY",
        ///     "accountNumber": "",
        ///     "referenceNumber": "",
        ///     "rmaNumber": "",
        ///     "reasonForReturn": "",
        ///     "descriptionOfGoods": ""
        ///     }
        ///     }
        /// </remarks>
        /// <response code="400">Bad request. Request was incomplete or invalid. Review returned errors.</response>
        /// <response code="422">
        ///     Unprocessable content. Request was completed but was not successful. Review returned
        ///     errors.
        /// </response>
        /// <exception cref="HttpResponseException">User is not authorized or user is not authenticated.</exception>
        /// <param name="request"></param>
        /// <returns>ReturnShipmentResponse object with the result of return shipment request.</returns>
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(ReturnShipmentResponse))]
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
        public IHttpActionResult ReturnShipment([FromBody] ReturnShipmentRequest request)
        {
            // The return body nests a ReturnDetail under "return"; its Carrier is capped at three
            // characters.
            var response = ReturnService.DoReturn(request);
            return Ok(response);
        }
    }
}
