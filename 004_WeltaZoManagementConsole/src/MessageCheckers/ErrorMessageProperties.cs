/*
 * Holds one error text that ToCarrierMessage turns into a processed CarrierMessage.
 */
namespace WeltaZo.ManagementConsole.MessageCheckers
{
    public class ErrorMessageProperties
    {
        public string Message { get; set; }
    }
}
