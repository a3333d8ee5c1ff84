/*
 * Holds one account search's filters; members stay null unless the chosen search field or filter
 * index sets them.
 */
namespace WeltaZo.ManagementConsole.Views
{
    public class SiteAccountInfoSearchCriteria
    {
        public string SiteName { get; set; }
        public string CarrierAbbreviation { get; set; }
        public string AccountName { get; set; }
        public string AccountNumber { get; set; }        
        public bool? IsActive { get; set; }
    }
}
