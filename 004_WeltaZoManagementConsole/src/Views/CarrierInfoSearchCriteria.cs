/*
 * Carries one carrier search's filters to the service call; each member stays null unless the
 * search field or filter index sets it.
 */
using System;

namespace WeltaZo.ManagementConsole.Views
{
    [Serializable]
    public class CarrierInfoSearchCriteria
    {
        public string SiteName { get; set; }
        public string CarrierAbbreviation { get; set; }
        public string CarrierName { get; set; }  
        public bool? IsActive { get; set; }
        public bool? IsGeneric { get; set; }
        public bool? IsLicensed { get; set; }     
    }
}
