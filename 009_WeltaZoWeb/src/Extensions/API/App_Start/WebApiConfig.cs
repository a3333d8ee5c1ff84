/*
 * Sets up Web API with attribute routes, the header-stripping handler on every message, and
 * CustomErrorHandler in place of the default exception handler.
 */
using System.Web.Http;
using System.Web.Http.ExceptionHandling;
using System.Web.Http.Validation.Providers;

namespace WeltaZo.Web.Extensions.API.App_Start
{
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            config.MapHttpAttributeRoutes();

            config.MessageHandlers.Add(new RemoveHeadersHandler());

            config.Services.Replace(typeof(IExceptionHandler), new CustomErrorHandler());
        }
    }
}
