using WeltaZo.Carriers.Umi;
using WeltaZo.Carriers.Umi.Services;

namespace bsz
{
    /// <summary>
    /// A UMI service as its DALSALOR Ready label and tracking number read it: the UMI service with
    /// the USPS service type code, indicia imprint (the mail class printed) and data matrix
    /// processing category of its code in the UMI service map (rstServiceMapUmi; empty when the
    /// code has none), and its first-class (First-Class and flats) and Parcel Select services.
    /// </summary>
    internal class UmiDalsalorReadyService : bqc.UmiService
    {
        private readonly ServiceCodeInfo map;

        public UmiDalsalorReadyService(string siteName, string siteServiceCode)
            : base(siteName, siteServiceCode)
        {
            UmiDataAccess.GetServiceMaps().TryGetValue(Abbreviation ?? string.Empty, out map);
        }

        public string ServiceTypeCode
        {
            get { return map == null ? string.Empty : map.ServiceType; }
        }

        public string MailClass
        {
            get { return map == null ? string.Empty : map.UspsIndicium; }
        }

        public string ProcessingCategory
        {
            get { return map == null ? string.Empty : map.ProcessingCategoryDataMatrix; }
        }

        public bool IsFirstClassMail
        {
            get { return IsFlats || Abbreviation == "UPSMI1"; }
        }

        public bool IsParcelSelect
        {
            get { return IsPrioritySelect || IsParcelSelectLightweight; }
        }
    }
}
