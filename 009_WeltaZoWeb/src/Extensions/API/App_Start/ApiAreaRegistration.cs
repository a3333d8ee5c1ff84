/*
 * Registers the api MVC area, routing extensions/api/v1/{controller}/{id} to each controller's
 * Index action with an optional id. Controller lookup is limited to the namespace of
 * BaseController.
 */
using System.Web.Mvc;
using WeltaZo.Web.Extensions.API.Controllers;

namespace WeltaZo.Web.Extensions.API.App_Start
{
    public class ApiAreaRegistration : AreaRegistration 
    {
        public override string AreaName 
        {
            get 
            {
                return "api";
            }
        }
        
        public override void RegisterArea(AreaRegistrationContext context)
        {
            // Requests for .axd handlers are left out of this area's routing.
            context.Routes.IgnoreRoute("{resource}.axd/{*pathInfo}");
            
            context.MapRoute("DefaultApi", "extensions/api/v1/{controller}/{id}", // DS-7132
                new { action = "Index", id = UrlParameter.Optional },
                new[] { typeof(BaseController).Namespace }
            );

        }
    }
}
