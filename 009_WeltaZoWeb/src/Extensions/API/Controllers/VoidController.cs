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
    ///     Provide the ability to Void a shipment or parcel that you have created using the Shipment API Single endpoint
    /// </summary>
    [DSAuthorize]
    [RateLimit]
    public class VoidController : BaseController
    {
        /// <summary>
        ///     Void a shipment
        /// </summary>
        /// <remarks>
        ///     Example Request: /extensions/api/v1/void
        ///     Request Body:
        ///     {
        ///     "siteName": "0001",
        ///     "orderNumber": "1234",
        ///     "shipmentNumber": "20250625125126679"
        ///     }
        /// </remarks>
        /// <response code="400">Bad request. Request was incomplete or invalid. Review returned errors.</response>
        /// <response code="422">
        ///     Unprocessable content. Request was completed but was not successful. Review returned
        ///     errors.
        /// </response>
        /// <exception cref="HttpResponseException">User is not authorized or user is not authenticated.</exception>
        /// <param name="voidShipmentRequest"></param>
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(VoidResponse))]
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
        public IHttpActionResult VoidShipment([FromBody] VoidShipmentRequest voidShipmentRequest)
        {
            // Voids a whole shipment, named by site, order and shipment number in the body.
            var response = VoidService.DoVoid(voidShipmentRequest);
            return Ok(response);
        }

        /// <summary>
        ///     Void a package
        /// </summary>
        /// <remarks>
        ///     Example Request: /extensions/api/v1/void/{id}
        ///     Request Parameters:
        ///     {
        ///     "id" :" the package label tracking number",
        ///     }
        /// </remarks>
        /// <response code="400">Bad request. Request was incomplete or invalid. Review returned errors.</response>
        /// <response code="422">
        ///     Unprocessable content. Request was completed but was not successful. Review returned
        ///     errors.
        /// </response>
        /// <exception cref="HttpResponseException">User is not authorized or user is not authenticated.</exception>
        /// <param name="id">Package tracking number;</param>
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(VoidPackageResponse))]
        [SwaggerResponse(HttpStatusCode.NotFound, Type = typeof(ErrorResponse))]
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
        [HttpPatch]
        public IHttpActionResult VoidShipment(string id)
        {
            // This overload shares the name VoidShipment and is kept apart only by HttpPatch and
            // the id parameter; it voids one package by tracking number.
            var response = VoidService.DoVoid(id);
            return Ok(response);
        }
    }
}
