/*
 * Holds one carrier property row as four strings: carrier abbreviation, property name, value and
 * modified time, filled by RegionalCarrierPropertyData.GetProperties from the matching result
 * columns.
 */
using Bx;
using WeltaZo.Integration.Resources;
using at;
namespace CarrierData {
    internal class RegionalCarrierProperty {
        private string carrierAbbreviation;
        private string propertyName;
        private string propertyValue;
        private string modified;
        public string CarrierAbbreviation {
            get {
                return carrierAbbreviation;
            }
            set {
                carrierAbbreviation = value;
            }
        }
        public string PropertyName {
            get {
                return propertyName;
            }
            set {
                propertyName = value;
            }
        }
        public string PropertyValue {
            get {
                return propertyValue;
            }
            set {
                propertyValue = value;
            }
        }
        /// <summary>
        /// Kept as the column's text rather than a parsed date, so its format is whatever the
        /// column value's ToString produces.
        /// </summary>
        public string Modified {
            get {
                return modified;
            }
            set {
                modified = value;
            }
        }
    }
}
