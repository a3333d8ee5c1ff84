/*
 * Strips the Server, X-AspNet-Version and X-Powered-By headers from each response after the rest
 * of the pipeline has produced it.
 */
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace WeltaZo.Web.Extensions.API.App_Start
{
    public class RemoveHeadersHandler : DelegatingHandler
    {
        protected async override Task<HttpResponseMessage> SendAsync(
            HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var response = await base.SendAsync(request, cancellationToken);

            //Remove server headers
            response.Headers.Remove("Server");
            // Remove returns false when a header is absent, so a missing header causes no error.
            response.Headers.Remove("X-AspNet-Version");
            response.Headers.Remove("X-Powered-By");

            return response;
        }
    }
}
