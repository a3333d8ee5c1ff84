using System.Net;
using System.Web.Http;
using WeltaZo.Web.Extensions.API.Requests.Ship;
using WeltaZo.Web.Extensions.API.Responses;
using WeltaZo.Web.Extensions.API.Security;
using WeltaZo.Web.Extensions.API.Services;
using Swashbuckle.Swagger.Annotations;

namespace WeltaZo.Web.Extensions.API.Controllers
{
    /// <summary>
    ///     Provide the ability to build a shipment or parcel
    /// </summary>
    [DSAuthorize]
    [RateLimit]
    public class ShipController : BaseController
    {
        /// <summary>
        ///     Create a new shipment.
        /// </summary>
        /// <remarks>
        ///     Example Request: /extensions/api/v1/ship
        ///     Example Request Body: Amendment with Label Returned
        ///     {
        ///     "siteName": "0001",
        ///     "orderNumber": "Op123",
        ///     "requestedService": "DALSALOR:DALSALOR_03",
        ///     "shipDate": "2025-06-25",
        ///     "inHandDate" :"" ,
        ///     "billingType" :"" ,
        ///     "billingAccountNumber": "",
        ///     "isResidentialDelivery" :"N",
        ///     "signatureOption" :"NOSIGREQ",
        ///     "shipToReference" :"Ref1234" ,
        ///     "packages": [
        ///     {
        ///     "dimHeight": 18,
        ///     "dimLength": 18,
        ///     "dimWidth": 12,
        ///     "isUnboxed": "N",
        ///     "weight": 70   ,
        ///     "description" :"" ,
        ///     "declaredValue" :"" ,
        ///     "sortOrder" :"" , 
        ///     "references" :" " 
        ///     }
        ///     ],
        ///     "shipFrom": {
        ///     "addressLine1": "",
        ///     "addressLine2": "",
        ///     "addressLine3": "",
        ///     "city": "",
        ///     "companyName": "",
        ///     "contactName": "",
        ///     "countryCode":"",
        ///     "emailAddress": "",
        ///     "phone":"",
        ///     "postalCode": "",
        ///     "state":""
        ///     },
        ///     "shipTo": {
        ///     "addressLine1": "1234 Test Address",
        ///     "addressLine2": "",
        ///     "addressLine3": "",
        ///     "city": "Test City",
        ///     "companyName": "Test Company",
        ///     "contactName": "Test Contact",
        ///     "countryCode": "US",
        ///     "emailAddress": "contact@test.example",
        ///     "phonenumber": "5555550100",
        ///     "postalCode": "90000",
        ///     "state": "CA"
        ///     },
        ///     "billTo": {
        ///     "addressLine1":"",
        ///     "addressLine2":"",
        ///     "addressLine3":"",
        ///     "city":"",
        ///     "companyName":"",
        ///     "contactName":"",
        ///     "countryCode":"",
        ///     "emailAddress":"",
        ///     "phoneNumber":"",
        ///     "postalCode":"",
        ///     "state":""
        ///     },
        ///     "exportInfo": {
        ///     "contentType": "MERCHANDISE"  ,
        ///     "descriptionOfGoods" : "2133" , 
        ///     "destinationControlStatement" : "" ,
        ///     "aesExemptionOrNumber": "ERROR, NO LICENSE",
        ///     "licenseNumber": "1234" ,
        ///     "items" : [{ 
        ///     "partNumber" : " PART-123",
        ///     "description" : "Screws" ,
        ///     "quantity" : 1 , 
        ///     "value" : 100 , 
        ///     "weight" : 70.0 , 
        ///     "hsTariffCode": "1272929" , 
        ///     "countryOfOrigin" : "US"
        ///     }] 
        ///     },
        ///     "shipmentHandlingCharge" : 50.0
        ///     }
        /// </remarks>
        /// <response code="400">Bad request. Request was incomplete or invalid. Review returned errors.</response>
        /// <response code="422">
        ///     Unprocessable content. Request was completed but was not successful. Review returned
        ///     errors.
        /// </response>
        /// <exception cref="HttpResponseException">User is not authorized or user is not authenticated.</exception>
        /// <param name="shipRequest"></param>
        /// <returns>ShipResponse object with the result of shipment</returns>
        [HttpPost]
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(ShipResponse))]
        [SwaggerResponse(HttpStatusCode.BadRequest,
            Description = "Bad request. Request was incomplete or invalid. Review returned errors.",
            Type = typeof(ErrorResponse))]
        [SwaggerResponse(HttpStatusCode.Forbidden, Description = "User is inactive or missing permissions.",
            Type = typeof(string))]
        [SwaggerResponse(HttpStatusCode.Unauthorized, Type = typeof(string))]
        [SwaggerResponse(((HttpStatusCode) 422),
            Description = "Unprocessable content. Request was completed but was not successful. Review returned errors.",
            Type = typeof(ErrorResponse))]
        [SwaggerResponse(HttpStatusCode.InternalServerError,
            Description = "Internal Server Error. The service is unavailable or offline.", Type = typeof(string))]
        [SwaggerResponse(((HttpStatusCode) 429), Description = "Too Many Requests.", Type = typeof(string))]
        public IHttpActionResult CreateShipment([FromBody] ShipRequest shipRequest)
        {
            // The whole request is passed to ShipService, and its result is returned as a 200.
            var response = ShipService.DoShip(shipRequest);
            return Ok(response);
        }
    }
}
