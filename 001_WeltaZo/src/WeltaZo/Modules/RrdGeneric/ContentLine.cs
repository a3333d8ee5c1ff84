/*
 * Holds one row of customs contents as display strings. Every text field starts as an empty string
 * and the weight starts null, so a ContentLine that nobody fills in shows as empty cells.
 */
namespace WeltaZo.Modules.RrdGeneric
{
    class ContentLine
    {
        private Weight weight;
        private string quantity = string.Empty;
        private string description = string.Empty;
        private string value = string.Empty;
        private string countryOfOrigin = string.Empty;

        public string Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }

        public string CountryOfOrigin
        {
            get { return countryOfOrigin; }
            set { countryOfOrigin = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public Weight Weight
        {
            get { return weight; }
            set { weight = value; }
        }

        /// <summary>
        /// The three weight texts read from the attached Weight and return an empty string when
        /// none is set, as on the blank lines CustomsForm returns for unfilled slots.
        /// </summary>
        public string WeightText
        {
            get
            {
                if (Weight != null)
                {
                    return Weight.Total;
                }
                return string.Empty;
            }
        }

        public string PoundsText
        {
            get 
            {
                if (Weight != null)
                {
                    return Weight.Pounds;
                }
                return string.Empty;
            }
        }

        public string OuncesText
        {
            get 
            {
                if (Weight != null)
                {
                    return Weight.Ounces;
                }
                return string.Empty;
            }
        }

        public string Value
        {
            // this.value names the field, because plain value in a setter is the incoming
            // argument.
            get { return this.value; }
            set { this.value = value; }
        }
    }
}
