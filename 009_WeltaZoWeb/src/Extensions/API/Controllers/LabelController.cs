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
    ///     Provide the ability to get a copy of the label or label and document for an existing parcel shipment.
    /// </summary>
    [DSAuthorize]
    [RateLimit]
    public class LabelController : BaseController
    {
        /// <summary>
        ///     This will Get the shipping label for a shipment for the site and order number
        /// </summary>
        /// <remarks>
        ///     Example Request: /extensions/api/v1/Label?siteName=0001&amp;orderNumber=9990012&amp;format=PDF" The only support
        ///     Type is ZPL and PDF
        /// </remarks>
        /// <response code="400">Bad request. Request was incomplete or invalid. Review returned errors.</response>
        /// <response code="422">
        ///     Unprocessable content. Request was completed but was not successful. Review returned
        ///     errors.
        /// </response>
        /// <exception cref="HttpResponseException">User is not authorized or user is not authenticated.</exception>
        /// <param name="labelRequest"></param>
        /// <returns>LabelResponse object with the shipment label</returns>
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(LabelResponse))]
        [SwaggerResponse(HttpStatusCode.NotFound, Type = typeof(ErrorResponse))]
        [SwaggerResponse(HttpStatusCode.BadRequest,
            Description = "Bad request. Request was incomplete or invalid. Review returned errors.",
            Type = typeof(ErrorResponse))]
        [SwaggerResponse(HttpStatusCode.Forbidden, Description = "User is inactive or missing permissions.",
            Type = typeof(string))]
        [SwaggerResponse(HttpStatusCode.Unauthorized, Type = typeof(string))]
        [SwaggerResponse(HttpStatusCode.InternalServerError, Type = typeof(string))]
        [SwaggerResponse(((HttpStatusCode) 422),
            Description = "Unprocessable content. Request was completed but was not successful. Review returned errors.",
            Type = typeof(ErrorResponse))]
        [SwaggerResponse(((HttpStatusCode) 429), Description = "Too Many Requests.", Type = typeof(string))]
        [HttpGet]
        public IHttpActionResult GetLabel([FromUri] LabelRequest labelRequest)
        {
            // LabelRequest is bound from the query string because of FromUri, not from the body.
            var response = LabelService.Get(labelRequest);
            return Ok(response);
        }

        /// <summary>
        ///     This will Get the shipping label for a shipment for the site and order number
        /// </summary>
        /// <remarks>
        ///     Example Request: /extensions/api/v1/Label/{id} The only support tracking number label Type is ZPL and
        ///     Documents (Commercial Invoice &amp; Return Label) Type is PDF
        /// </remarks>
        /// <response code="400">Bad request. Request was incomplete or invalid. Review returned errors.</response>
        /// <response code="422">
        ///     Unprocessable content. Request was completed but was not successful. Review returned
        ///     errors.
        /// </response>
        /// <exception cref="HttpResponseException">User is not authorized or user is not authenticated.</exception>
        /// <param name="id"></param>
        /// <returns>LabelResponse object with the shipment label</returns>
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(LabelResponse))]
        [SwaggerResponse(HttpStatusCode.NotFound, Type = typeof(ErrorResponse))]
        [SwaggerResponse(HttpStatusCode.BadRequest,
            Description = "Bad request. Request was incomplete or invalid. Review returned errors.",
            Type = typeof(ErrorResponse))]
        [SwaggerResponse(HttpStatusCode.Forbidden, Description = "User is inactive or missing permissions.",
            Type = typeof(string))]
        [SwaggerResponse(HttpStatusCode.Unauthorized, Type = typeof(string))]
        [SwaggerResponse(HttpStatusCode.InternalServerError, Type = typeof(string))]
        [SwaggerResponse(((HttpStatusCode) 422),
            Description = "Unprocessable content. Request was completed but was not successful. Review returned errors.",
            Type = typeof(ErrorResponse))]
        [SwaggerResponse(((HttpStatusCode) 429), Description = "Too Many Requests.", Type = typeof(string))]
        [HttpGet]
        public IHttpActionResult GetByTracking(string id)
        {
            // The format is fixed to "ZPL", so this route always asks the service for a ZPL label.
            var response = LabelService.Get(id, "ZPL");
            return Ok(response);
        }

        /// <summary>
        ///     This will Get the shipping label or document for a shipment for the site and order number
        /// </summary>
        /// <remarks>
        ///     Example Request: /extensions/api/v1/Label/GetPDFByTracking/{id}/{format} The only support tracking number label
        ///     Type is ZPL and Documents (Commercial Invoice &amp; Return Label) Type is PDF
        /// </remarks>
        /// <response code="400">Bad request. Request was incomplete or invalid. Review returned errors.</response>
        /// <response code="422">
        ///     Unprocessable content. Request was completed but was not successful. Review returned
        ///     errors.
        /// </response>
        /// <exception cref="HttpResponseException">User is not authorized or user is not authenticated.</exception>
        /// <param name="id"></param>
        /// <param name="labeltype"></param>
        /// <returns>LabelResponse object with the shipment label</returns>
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(LabelResponse))]
        [SwaggerResponse(HttpStatusCode.NotFound, Type = typeof(ErrorResponse))]
        [SwaggerResponse(HttpStatusCode.BadRequest,
            Description = "Bad request. Request was incomplete or invalid. Review returned errors.",
            Type = typeof(ErrorResponse))]
        [SwaggerResponse(HttpStatusCode.Forbidden, Description = "User is inactive or missing permissions.",
            Type = typeof(string))]
        [SwaggerResponse(HttpStatusCode.Unauthorized, Type = typeof(string))]
        [SwaggerResponse(HttpStatusCode.InternalServerError, Type = typeof(string))]
        [SwaggerResponse(((HttpStatusCode) 422),
            Description = "Unprocessable content. Request was completed but was not successful. Review returned errors.",
            Type = typeof(ErrorResponse))]
        [SwaggerResponse(((HttpStatusCode) 429), Description = "Too Many Requests.", Type = typeof(string))]
        [HttpGet]
        public IHttpActionResult GetPDFByTracking(string id, string labeltype)
        {
            // labeltype comes straight from the caller and is passed on unchanged, so any check on
            // which formats are allowed happens in the service.
            var response = LabelService.Get(id, labeltype);
            return Ok(response);
        }
    }
}
