/*
 * Turns on Swashbuckle for the global Web API configuration, describing a single v1 API and
 * serving a customised Swagger UI.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web.Http;
using System.Web.Http.Description;
using System.Web.Http.Validation;
using Swashbuckle.Application;

namespace WeltaZo.Web.Extensions.API.App_Start
{
    public class SwaggerConfig
    {
        public static void Register()
        {
            var thisAssembly = typeof(SwaggerConfig).Assembly;

            GlobalConfiguration.Configuration.EnableSwagger(c =>
                {

                    c.SingleApiVersion("v1", "DS Lite REST API");

                    c.PrettyPrint();

                    // NOTE: must exist in the bin folder
                    var xrmlPath = Path.Combine(System.AppContext.BaseDirectory + "\\bin", "WeltaZo.Web.xml");
                    // The XML documentation file is read from the bin folder under the application
                    // base directory.
                    c.IncludeXmlComments(xrmlPath);

                    // Schema ids are bare type names, so two types with the same name in different
                    // namespaces share one id.
                    c.SchemaId(type => type.Name);

                    
                    c.IgnoreObsoleteProperties();

                    // Enums appear as their names without camel-casing, since the argument is
                    // false.
                    c.DescribeAllEnumsAsStrings(false);

                    c.OperationFilter<SwaggerAddRequiredHeaderParameter>();//required custom header
                    
                    // In this case, select the first one.
                    c.ResolveConflictingActions(apiDescriptions => apiDescriptions.First());
                })
                .EnableSwaggerUi(c =>
                {
                    c.DocumentTitle("DS Lite REST API");
                    // The stylesheet is an embedded resource of this assembly, looked up by its
                    // manifest name.
                    c.InjectStylesheet(thisAssembly, "WeltaZo.Web.Content.Styles.ds-swagger.css", "screen", false);
                    c.DisableValidator();
                    c.DocExpansion(DocExpansion.List);
                });
        }
    }
}
