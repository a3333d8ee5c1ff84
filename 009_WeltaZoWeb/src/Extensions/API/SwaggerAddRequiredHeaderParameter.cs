/*
 * Swashbuckle operation filter that appends two required string header parameters, x-api-key and
 * x-app-id, to each Swagger operation it is applied to, so the generated docs show both headers on
 * every call.
 */
using System.Collections.Generic;
using System.Web.Http.Description;
using Swashbuckle.Swagger;

namespace WeltaZo.Web.Extensions.API
{
    public class SwaggerAddRequiredHeaderParameter : IOperationFilter
    {
        public void Apply(Operation operation, SchemaRegistry schemaRegistry, ApiDescription apiDescription)
        {
            // An operation with no declared parameters can have a null list, so one is created
            // here to keep the two Add calls below from throwing.
            if (operation.parameters == null)
            {
                operation.parameters = new List<Parameter>();
            }

            operation.parameters.Add(new Parameter
            {
                name = "x-api-key",
                @in = "header",
                type = "string",
                description = "Api key",
                required = true
            });

            operation.parameters.Add(new Parameter
            {
                name = "x-app-id",
                @in = "header",
                type = "string",
                description = "App Id",
                required = true
            });
        }
    }
}
