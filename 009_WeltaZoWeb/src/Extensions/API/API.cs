/*
 * Supplies the web API's request models, a reflection-based validator that walks them and collects
 * errors, and an exception handler that turns failures into HTTP responses.
 * CustomValidator.Validate descends through nested class properties and List<> properties. It
 * checks each property's ValidationAttribute instances, adds date checks for properties named
 * ShipDate and InHandDate, and builds dotted paths with list indices. CustomErrorHandler maps
 * BaseException subclasses to status codes and writes their ErrorResponse as indented JSON. Any
 * other exception becomes a fixed 500 message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data.OleDb;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.ExceptionHandling;
using Newtonsoft.Json;
using WeltaZo.Plugins;
using WeltaZo.Plugins.Helpers;
using WeltaZo.Web.Extensions.API.Exceptions;

namespace WeltaZo.Web.Extensions.API
{
    /// <summary>
    /// Request model for an address party. Required marks AddressLine1, City and CountryCode; with
    /// its defaults it fails on null, empty or whitespace-only strings. Most optional strings
    /// default to empty so they are not null after construction, but PostalCode has no default.
    /// </summary>
    public class ShippingParty
    {
        [Required]
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; } = string.Empty;
        public string AddressLine3 { get; set; } = string.Empty;
        [Required]
        public string City { get; set; }
        public string CompanyName { get; set; } = string.Empty;
        public string ContactName { get; set; } = string.Empty;
        [Required]
        public string CountryCode { get; set; }
        public string EmailAddress { get; set; } = string.Empty;
        public string PhoneNumber { get; set; } = string.Empty;
        public string PostalCode { get; set; }
        public string State { get; set; } = string.Empty;
    }

    /// <summary>
    /// Output counterpart with the same eleven properties but no validation attributes and no
    /// defaults, so unset values stay null.
    /// </summary>
    public class ShippingPartyResponse
    {
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string AddressLine3 { get; set; }
        public string City { get; set; }
        public string CompanyName { get; set; }
        public string ContactName { get; set; }
        public string CountryCode { get; set; }
        public string EmailAddress { get; set; }
        public string PhoneNumber { get; set; }
        public string PostalCode { get; set; }
        public string State { get; set; }
    }

    // Validation Custom Exceptions
    // Note: https://stackoverflow.com/questions/1065202/how-to-validate-all-the-properties-in-an-object-automatically
    public class CustomValidationResult
    {
        /// <summary>
        /// Dotted path of the failing property, including list indices, such as Shipper.City or
        /// Items[1].ActualWeight.
        /// </summary>
        public string MemberName { get; set; }
        public string ErrorMessage { get; set; }
    }

    public class CustomValidator
    {
        /// <summary>
        /// Creates a fresh result list and fills it recursively. A null object yields an empty
        /// list, so an empty result means no rule failed.
        /// </summary>
        public static List<CustomValidationResult> Validate(object obj)
        {
            var results = new List<CustomValidationResult>();
            ValidateObject(obj, results);
            return results;
        }

        /// <summary>
        /// Walks the public properties of the object's runtime type. The parent path is empty at
        /// the top level and grows by one segment per level of nesting.
        /// </summary>
        private static void ValidateObject(object obj, List<CustomValidationResult> validationResults, string parentPropertyName = "")
        {
            if (obj == null) { return; }

            // Validate all the properties
            var properties = obj.GetType().GetProperties();

            foreach (var property in properties)
            {
                var fullName = parentPropertyName + "." + property.Name;
                // Trim drops the leading dot added when the parent path is empty. A top-level City
                // becomes "City" rather than ".City", while City under a property Shipper becomes
                // "Shipper.City".
                fullName = fullName.Trim(new char[] { '.' });
                // The value is read before recursing. Only exact List<T> properties go to
                // ValidateList, other non-string class properties are validated as nested objects,
                // and value types such as decimal or int are checked only by their own attributes.
                var value = property.GetValue(obj);

                // If property is a list the process each member of list
                if (property.PropertyType.IsGenericType && property.PropertyType.GetGenericTypeDefinition() == typeof (List<>)) { ValidateList(value as System.Collections.IEnumerable, validationResults, fullName); }
                // If this property is a class then validate it
                else if (property.PropertyType.IsClass && property.PropertyType != typeof(string)) { ValidateObject(value, validationResults, fullName); }

                // Get all the Attributes on this property
                var validationAttributes = property.GetCustomAttributes(typeof(ValidationAttribute), true).Cast<ValidationAttribute>();

                // Validate the attributes
                foreach (var attribute in validationAttributes)
                {
                    // Each failing attribute adds its own entry, so one property can yield several
                    // results. FormatErrorMessage receives the full path as the display name.
                    if (!attribute.IsValid(value)) { validationResults.Add(new CustomValidationResult() { MemberName = fullName, ErrorMessage = attribute.FormatErrorMessage(fullName) }); }
                }
                // additional Validations
                if (property.Name == "ShipDate")
                {
                    // In effect ShipDate must be present: a null value, or one the helper turns
                    // into DateTime.MinValue, is reported as a bad format. The match is by
                    // property name only, so it applies on any model that has a ShipDate property.
                    if ((value == null ? DateTime.MinValue : Helpers.ConvertStringToDateTime(value.ToString())) == DateTime.MinValue)
                    {
                        validationResults.Add(new CustomValidationResult() { MemberName = fullName, ErrorMessage = fullName + " format is not valid." });
                    }
                }
                if (property.Name == "InHandDate") {
                    // InHandDate is optional: null or empty passes, and only a non-empty value
                    // that converts to DateTime.MinValue is reported.
                    if (!String.IsNullOrEmpty(value?.ToString()) && Helpers.ConvertStringToDateTime(value.ToString()) == DateTime.MinValue)
                    {
                        validationResults.Add(new CustomValidationResult() { MemberName = fullName, ErrorMessage = fullName + " format is not valid." });
                    }
                }

            }
        }

        /// <summary>
        /// A null list adds nothing here; an empty or missing list is reported only where
        /// AtLeastOneElementAttribute is applied.
        /// </summary>
        private static void ValidateList(System.Collections.IEnumerable list, List<CustomValidationResult> validationResults, string parentPropertyName)
        {
            if (list == null) { return; }

            int j = 0;
            // Each element is validated under its zero-based index, so the second element of a
            // list property Items gives paths like Items[1].ActualWeight. Null elements are passed
            // over by ValidateObject's null check.
            foreach (object obj in list) {
                ValidateObject(obj, validationResults, string.Format("{0}[{1}]", parentPropertyName, j));
                j++;
            }
        }
    }

    // Base Model Validations
    // Note: https://stackoverflow.com/questions/15570322/validation-one-property-is-required-based-upon-other-property
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class AtLeastOneElementAttribute : ValidationAttribute
    {
        /// <summary>
        /// Fails for null, for any value that is not IEnumerable, and for an empty sequence.
        /// Passing needs MoveNext to find a first element, so a non-empty string also passes
        /// because string is enumerable.
        /// </summary>
        public override bool IsValid(object value)
        {
            var IEnum = value as System.Collections.IEnumerable;
            if (IEnum == null) { return false; }
            return (IEnum != null && IEnum.GetEnumerator().MoveNext());
        }

        /// <summary>
        /// The name passed in is the full property path from CustomValidator, such as Items, giving
        /// "Items must exists and have at least one element."
        /// </summary>
        public override string FormatErrorMessage(string name)
        {
            return name + " must exists and have at least one element.";
        }
    }

    public class PackageRequest
    {
        public int PackageNumber { get; set; }

        /// <summary>
        /// Required never fails on a decimal because it cannot be null, so a missing weight arrives
        /// as 0 and is caught by Range. The range is inclusive, so 0.01 and 10000 pass and 0 fails.
        /// </summary>
        [Required]
        [Range(0.01, 10000)]
        public decimal ActualWeight { get; set; }
        /// <summary>
        /// The dimensions default to 0 and carry no attributes, so the validator accepts any value
        /// for them.
        /// </summary>
        public int DimHeight { get; set; } = 0;
        public int DimLength { get; set; } = 0;
        public int DimWidth { get; set; } = 0;

        public decimal DeclaredValue { get; set; }
        public string IsUnboxed { get; set; }
        public string ReferenceP1 { get; set; }
        public string ReferenceP2 { get; set; }
    }

    /// <summary>
    /// Global Web API exception handler that sets context.Result, so the framework sends that
    /// response instead of its default error.
    /// </summary>
    public class CustomErrorHandler : ExceptionHandler
    {
        /// <summary>
        /// BaseException subclasses get a mapped status and JSON body. Anything else gets a fixed
        /// text with status 500, and the exception's message is not written into the response.
        /// </summary>
        public override void Handle(ExceptionHandlerContext context)
        {
            if (context.Exception is BaseException) { HandleCustomExceptions(context, (BaseException)context.Exception); return; }

            context.Result = new TextPlainErrorResult
            {
                StatusCode = HttpStatusCode.InternalServerError,
                Request = context.ExceptionContext.Request,
                Content = "An error occurred while processing your request.",
            };
        }

        private void HandleCustomExceptions(ExceptionHandlerContext context, BaseException baseException)
        {
            // The body stays empty when ErrorResponse is null. Null members of the response object
            // are left out of the JSON.
            string jsonData = string.Empty;
            if (baseException.ErrorResponse != null) {
                var jset = new JsonSerializerSettings() { NullValueHandling = NullValueHandling.Ignore };
                jsonData = JsonConvert.SerializeObject(baseException.ErrorResponse, Formatting.Indented, jset);
            }

            // The checks run in order and each can override the one before, so for a type deriving
            // from several of these the last match wins. 422 is cast from its number, and any
            // other BaseException type stays at 500.
            var httpStatus = HttpStatusCode.InternalServerError;
            if (baseException is NotFoundException) { httpStatus = HttpStatusCode.NotFound; }
            if (baseException is ValidationException) { httpStatus = HttpStatusCode.BadRequest; }
            if (baseException is ServiceException) { httpStatus = (HttpStatusCode)422; }

            context.Result = new TextPlainErrorResult { StatusCode = httpStatus, Request = context.ExceptionContext.Request, Content = jsonData };
        }

        /// <summary>
        /// StringContent built from a plain string is sent as text/plain in UTF-8, even when the
        /// body holds JSON.
        /// </summary>
        private class TextPlainErrorResult : IHttpActionResult {
            public HttpRequestMessage Request { get; set; }
            public string Content { get; set; }
            public HttpStatusCode StatusCode { get; set; }

            public Task<HttpResponseMessage> ExecuteAsync(CancellationToken cancellationToken)
            {
                HttpResponseMessage response = new HttpResponseMessage(StatusCode)
                {
                    Content = new StringContent(Content),
                    RequestMessage = Request
                };
                // The response is built synchronously and returned as an already-completed task,
                // and the cancellation token is not consulted.
                return Task.FromResult(response);
            }
        }
    }
}
