/*
 * Configures the web application at startup by registering the Web API configuration and an
 * extension route, and fixes the culture to en-US with a dollar currency symbol. Before headers go
 * out on each response, it strips the headers that name the server software.
 */
using WeltaZo.Web.Extensions.API.App_Start;
using System;
using System.Globalization;
using System.Web;
using System.Web.Http;
using System.Web.Routing;

namespace WeltaZo.Web
{
    public class Global : HttpApplication
    {
        protected void Application_Start(object sender, EventArgs e)
        {
            // Extended API 
            GlobalConfiguration.Configure(WebApiConfig.Register);
            // Matches URLs of the form extensions/api/v1/{controller}/{id}/{labelType}. Because id
            // and labelType are optional, a path with only a controller segment also matches.
            RouteTable.Routes.MapHttpRoute(
                name: "DefaultApi",
                routeTemplate: "extensions/api/v1/{controller}/{id}/{labelType}",
                defaults: new {
                    id = RouteParameter.Optional,
                    labelType = RouteParameter.Optional
                }
            );

            var culture = new CultureInfo("en-US") { NumberFormat = { CurrencySymbol = "$" } };
            CultureInfo.CurrentCulture = culture;
            CultureInfo.CurrentUICulture = culture;
            CultureInfo.DefaultThreadCurrentCulture = culture;
            CultureInfo.DefaultThreadCurrentUICulture = culture;
        }

        protected void Application_PreSendRequestHeaders()
        {
            Response.Headers.Remove("Server");
            Response.Headers.Remove("X-AspNet-Version");
            Response.Headers.Remove("X-Powered-By");
        }
    }
}
