/*
 * Walks an object graph by reflection and collects validation failures, each tagged with a dotted
 * member path. Validate starts a recursive ValidateObject that, for each public property, first
 * descends into List<T> values through ValidateList and into other class-typed values, then runs
 * that property's ValidationAttributes and two date-format checks. All calls append to one shared
 * result list, so failures inside a nested object are recorded before the failures of the property
 * that holds it. AtLeastOneElementAttribute adds a rule that a collection must be non-empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;

namespace WeltaZo.Web.Extensions.RpgActionServices
{
    public class CustomValidationResult
    {
        /// <summary>
        /// Path such as "Items[0].Sku", built from property names and list indexes.
        /// </summary>
        public string MemberName { get; set; }
        public string ErrorMessage { get; set; }
    }
    public class CustomValidator
    {
        public static List<CustomValidationResult> Validate(object obj)
        {
            var validationResults = new List<CustomValidationResult>();
            ValidateObject(obj, validationResults);
            return validationResults;
        }

        private static void ValidateObject(object obj, List<CustomValidationResult> validationResults, string parentPropertyName = "")
        {
            if (obj == null)
                return;

            var properties = obj.GetType().GetProperties();

            foreach (var property in properties)
            {
                // Trim('.') drops the leading dot at the top level, so "" + "." + "Items" becomes
                // "Items", and "Items[0]" + "." + "Sku" becomes "Items[0].Sku".
                var currentPropertyName = (parentPropertyName + "." + property.Name).Trim('.');
                var value = property.GetValue(obj);

                // is property list ?
                if (property.PropertyType.IsGenericType &&
                    property.PropertyType.GetGenericTypeDefinition() == typeof(List<>))
                {
                    // Only properties declared as List<T> take this branch; arrays and other
                    // collections fall into the class branch below and are inspected as plain
                    // objects.
                    ValidateList(value as IEnumerable, validationResults, currentPropertyName);
                }
                else if (property.PropertyType.IsClass && property.PropertyType != typeof(string)) // is property object; intentionally ignore string fields
                {
                    // Recursively validate nested objects
                    ValidateObject(value, validationResults, currentPropertyName);
                }

                // Validate current property
                foreach (var attribute in property.GetCustomAttributes(typeof(ValidationAttribute), true).Cast<ValidationAttribute>())
                {
                    // Attributes see the raw value, so a Required on a null nested object still
                    // fires even though ValidateObject returned early for it.
                    if (!attribute.IsValid(value))
                    {
                        validationResults.Add(new CustomValidationResult { MemberName = currentPropertyName, ErrorMessage = attribute.FormatErrorMessage(currentPropertyName) });
                    }
                }

                // Additional validations specific to your scenario
                if (property.Name == "ShipDate" && value != null && Helpers.ConvertStringToDateTime(value.ToString()) == DateTime.MinValue)
                {
                    validationResults.Add(new CustomValidationResult { MemberName = currentPropertyName, ErrorMessage = currentPropertyName + " format is not valid." });
                }
                // Unlike ShipDate, InHandDate also skips empty strings, so it is optional; both
                // checks treat a converted value of DateTime.MinValue as a bad format.
                if (property.Name == "InHandDate" && value != null && !string.IsNullOrEmpty(value.ToString()) && Helpers.ConvertStringToDateTime(value.ToString()) == DateTime.MinValue)
                {
                    validationResults.Add(new CustomValidationResult { MemberName = currentPropertyName, ErrorMessage = currentPropertyName + " format is not valid." });
                }
            }
        }

        private static void ValidateList(IEnumerable list, List<CustomValidationResult> validationResults, string parentPropertyName)
        {
            if (list == null)
                return;

            // Null items are skipped by ValidateObject but still advance the index, keeping paths
            // aligned with list positions.
            int index = 0;
            foreach (var item in list)
            {
                ValidateObject(item, validationResults, $"{parentPropertyName}[{index}]");
                index++;
            }
        }
    }

    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class AtLeastOneElementAttribute : ValidationAttribute
    {
        public override bool IsValid(object value)
        {
            // Succeeds once the enumerator yields one item; null or non-enumerable values fail,
            // and a non-empty string passes because strings are enumerable.
            if (value is IEnumerable enumerable && enumerable.GetEnumerator().MoveNext())
            {
                return true;
            }
            return false;
        }

        public override string FormatErrorMessage(string name)
        {
            // name is the dotted path, giving for example "Order.Lines must exists and have at
            // least one element."
            return name + " must exists and have at least one element.";
        }
    }
}
