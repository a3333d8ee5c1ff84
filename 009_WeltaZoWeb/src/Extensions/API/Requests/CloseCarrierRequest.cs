using System.ComponentModel.DataAnnotations;

namespace WeltaZo.Web.Extensions.API.Requests
{
    public class CloseCarrierRequest : BaseRequest
    {
        /// <summary>
        /// Site short name.
        /// Required
        /// </summary>
        [Required]
        public string SiteName { get; set; }

        /// <summary>
        /// Carrier abbreviation.
        /// Required
        /// </summary>
        [Required]
        [MaxLength(3)]
        public string Carrier { get; set; }
    }
}
