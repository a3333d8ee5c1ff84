/*
 * Pairs one CustomsInfo header with a list of CustomsItem lines so both serialize together under
 * the keys customsInfo and customsItems. The class holds no logic, and each property only reads
 * and writes its backing field.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace WeltaZo.Carriers.Pbi.Api.Ship.Request
{
    [DataContract]
    public class Customs
    {
        private CustomsInfo customsInfo;
        [DataMember(Name = "customsInfo")]
        public CustomsInfo CustomsInfo
        {
            get
            {
                return customsInfo;
            }
            set
            {
                customsInfo = value;
            }
        }
        /// <summary>
        /// Starts as null and is never created here, so code that adds items must assign a list
        /// first, or the Add call throws.
        /// </summary>
        private List<CustomsItem> customsItems;
        [DataMember(Name = "customsItems")]
        public List<CustomsItem> CustomsItems
        {
            get
            {
                return customsItems;
            }
            set
            {
                customsItems = value;
            }
        }
    }
}
