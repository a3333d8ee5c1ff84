/*
 * Response tagged print_label, which adds no fields beyond the error flag and message.
 */
namespace TELMELIN.Responses
{
    internal class LabelResponse : BaseResponse
    {
        public LabelResponse()
        {
            this.ResponseType = "print_label";
        }
    }
}
