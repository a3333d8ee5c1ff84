using System.Collections.Generic;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.Resources.Logging;

namespace App.Shipping.Support
{
    internal class ReferenceValue
    {
        /// <summary>
        /// Matches a wrapper by service name, ignoring case.
        /// </summary>
        internal class SpecialServiceNameMatcher
        {
            private readonly string serviceName;

            public SpecialServiceNameMatcher(string name)
            {
                serviceName = name;
            }

            public bool Matches(ReferenceValue item)
            {
                return string.Compare(item.ServiceName, serviceName, true) == 0;
            }
        }
        
        private readonly SpecialService specialService;

        private readonly List<SpecialServiceParameter> parameters = new List<SpecialServiceParameter>();

        /// <summary>
        /// ctor
        /// </summary>
        public ReferenceValue(SpecialService item)
        {
            // At least one option is required; every accessor below reads SpecialServiceOptions[0]
            // and relies on this check.
            if (item.SpecialServiceOptions == null || 
                item.SpecialServiceOptions.Length == 0)
            {
                throw ShipmentHelpers.CreateException(WeltaZo.Integration.Resources.MessageKeys.Exceptions.Parameters.Required, "Special Service Options");
            }

            this.specialService = item;

            if(item.SpecialServiceOptions != null && item.SpecialServiceOptions.Length != 0 && item.SpecialServiceOptions[0].SpecialServiceParameters != null && item.SpecialServiceOptions[0].SpecialServiceParameters.Length != 0)
            {
                // Only the first option's parameters are copied. Parameters stays an empty list,
                // not null, when that array is null or empty.
                this.parameters = new List<SpecialServiceParameter>(item.SpecialServiceOptions[0].SpecialServiceParameters);
            }
        }

        /// <summary>
        /// Special service name
        /// </summary>
        public string ServiceName { get { return specialService.SpecialServiceName; } }

        /// <summary>
        /// Raw special service
        /// </summary>
        public SpecialService Service { get { return specialService; } }

        /// <summary>
        /// Each of these returns the Value of the first parameter in the first option whose Name
        /// matches, ignoring case, or an empty string when none does.
        /// </summary>
        public string Amount { get { return FindParameterByName("Amount"); } }

        public string FirstValue { get { return FindParameterByName("Value1"); } }

        public string SecondValue { get { return FindParameterByName("Value2"); } }

        public string ThirdValue { get { return FindParameterByName("Value3"); } }

        /// <summary>
        /// Option within the special service
        /// </summary>
        public string OptionName
        {
            get
            {
                // Only the first option counts; any further options are ignored.
                return specialService.SpecialServiceOptions != null && specialService.SpecialServiceOptions.Length != 0 ? specialService.SpecialServiceOptions[0].Name : string.Empty;
            }
        }

        /// <summary>
        /// Option value within the special service
        /// </summary>
        public string OptionValue
        {
            get
            {
                // A null Value comes back as an empty string, unlike OptionName, which can return
                // null.
                return specialService.SpecialServiceOptions != null && specialService.SpecialServiceOptions.Length != 0 ? specialService.SpecialServiceOptions[0].Value ?? string.Empty : string.Empty;
            }
        }

        /// <summary>
        /// Parameters contained within the special service
        /// </summary>
        public List<SpecialServiceParameter> Parameters
        {
            get { return parameters; }
        }

        /// <summary>
        /// Get special service parameter with the provided parameter description
        /// </summary>
        public string FindParameterByDescription(string parameterDescription)
        {
            // Searches the option's own array, not the Parameters list, so entries added to
            // Parameters are never found here.
            if (specialService.SpecialServiceOptions[0].SpecialServiceParameters != null)
            {
                foreach(SpecialServiceParameter parameter in specialService.SpecialServiceOptions[0].SpecialServiceParameters)
                {
                    // The comparison ignores case and the first match wins; a null array or no
                    // match gives an empty string.
                    if(string.Compare(parameter.Description, parameterDescription, true) == 0)
                    {
                        return parameter.Value;
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Same lookup as FindParameterByDescription, keyed on Name instead of Description.
        /// </summary>
        public string FindParameterByName(string parameterName)
        {
            if (specialService.SpecialServiceOptions[0].SpecialServiceParameters != null)
            {
                foreach (SpecialServiceParameter parameter in specialService.SpecialServiceOptions[0].SpecialServiceParameters)
                {
                    if (string.Compare(parameter.Name, parameterName, true) == 0)
                    {
                        return parameter.Value;
                    }
                }
            }

            return string.Empty;
        }
    }
}
