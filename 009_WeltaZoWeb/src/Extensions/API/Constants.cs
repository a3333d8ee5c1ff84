/*
 * Holds fixed description texts for HTTP error responses. The texts are internal constants inside
 * a public nested static class, so other assemblies can see the class but not the strings, and the
 * compiler copies each value into the code wherever it is used.
 */
namespace WeltaZo.Web.Extensions.API
{
    public static class Constants
    {
        public static class HttpErrors
        {
            internal const string BAD_REQUEST_DESCRIPTION = "Bad request. Request was incomplete or invalid. Review returned errors.";
            internal const string UNPROCESSABLE_DESCRIPTION = "Unprocessable content. Request was completed but was not successful. Review returned errors.";
            internal const string FORBIDDEN_DESCRIPTION = "User is inactive or missing permissions.";
            internal const string TOO_MANY_REQUESTS_DESCRIPTION = "Too Many Requests.";
            internal const string INTERNAL_SERVER_ERROR = "Internal Server Error. The service is unavailable or offline.";
        }
    }
}
