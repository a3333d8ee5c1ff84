/*
 * Return-leg details for a return shipment request, with the carrier code capped at three
 * characters and the service level read as an enum name.
 */
using System.ComponentModel.DataAnnotations;
using WeltaZo.Web.Extensions.API.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace WeltaZo.Web.Extensions.API.Requests
{
    public class ReturnDetail
    {
        [Required][MaxLength(3)]public string Carrier { get; set; }

        /// <summary>
        /// StringEnumConverter reads the JSON string as a ServiceLevelType member name. Because the
        /// enum is not nullable, an omitted value leaves the default member and Required does not
        /// see it.
        /// </summary>
        [Required(ErrorMessage = "Service Level is required and should be one of the valid values.")]
        [JsonConverter(typeof(StringEnumConverter))]
        public ServiceLevelType ServiceLevel { get; set; }

        public string AccountNumber { get; set; }
        public string ReferenceNumber { get; set; }
        public string RMANumber { get; set; }
        public string ReasonForReturn { get; set; }
        public string DescriptionOfGoods { get; set; }
    }
}
