/*
 * Close result response; adds nothing beyond the base success, message and transaction id.
 */
namespace WeltaZo.Web.Extensions.API.Responses
{
    public class CloseResponse : BaseResponse
    {
    }
}
