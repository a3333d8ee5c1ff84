/*
 * Base API request carrying an optional transaction id, 128 characters max.
 */
using System.ComponentModel.DataAnnotations;

namespace WeltaZo.Web.Extensions.API.Requests
{
    public class BaseRequest
    {
        [MaxLength(128)]
        public string TransactionId { get; set; } = string.Empty;
    }
}
