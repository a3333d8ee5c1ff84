/*
 * Carrier close request narrowed to one required account number, 100 characters max.
 */
using System.ComponentModel.DataAnnotations;

namespace WeltaZo.Web.Extensions.API.Requests
{
    public class CloseAccountRequest : CloseCarrierRequest
    {
        [Required]
        [MaxLength(100)]
        public string AccountNumber { get; set; }
    }
}
