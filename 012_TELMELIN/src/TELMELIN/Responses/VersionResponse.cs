/*
 * Version response tagged version_info, carrying major, minor and build numbers that default to
 * zero.
 */
namespace TELMELIN.Responses
{
    internal class VersionResponse : BaseResponse
    {
        public int Major { get; set; }
        public int Minor { get; set; }
        public int Build { get; set; }

        public VersionResponse()
        {
            ResponseType = "version_info";
        }
    }
}
