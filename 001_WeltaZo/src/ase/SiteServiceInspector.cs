using System;
using System.Linq;

namespace ase
{
    /// <summary>
    /// A DALSALOR site service with the service families the validation rules ask about, told
    /// apart by the carrier service code (Abbreviation, e.g. "UPSSP1").
    /// </summary>
    internal class SiteServiceInspector : at.ShippingService
    {
        /// <summary>
        /// The heaviest package with hazardous materials that a service without hazardous support
        /// takes.
        /// </summary>
        public const decimal MaxAllowedPounds = 70M;

        /// <summary>The longest side a package left at a DALSALOR Access Point may have, in inches.</summary>
        public static decimal getLengthLimit()
        {
            return 36M;
        }

        /// <summary>The largest length plus girth (length + 2 x width + 2 x height) at an Access Point, in inches.</summary>
        public static decimal getMaxDimension()
        {
            return 108M;
        }

        /// <summary>The heaviest package an Access Point takes, in pounds.</summary>
        public static decimal getWeightLimit()
        {
            return 44M;
        }

        public SiteServiceInspector(string siteName, string siteServiceCode)
            : base(siteName, "DALSALOR", siteServiceCode)
        {
        }

        /// <summary>SurePost: the services handed to the postal service for delivery.</summary>
        public bool IsSpDalsalorUsps { get { return Zd.DimensionalRestrictions.IsSurePostService(this.Abbreviation); } }

        /// <summary>SurePost under 1 lb.</summary>
        public bool IsSpDalsalorUspsPMOD { get { return Zd.DimensionalRestrictions.IsSurePostBasicService(this.Abbreviation); } }

        /// <summary>SurePost 1 lb or greater.</summary>
        public bool IsSpDalsalorUspsParcelSelect { get { return Zd.DimensionalRestrictions.IsSurePostOnePoundService(this.Abbreviation); } }

        public bool IsSpDalsalorUspsBpm { get { return Zd.DimensionalRestrictions.IsBoundPrintedMatterService(this.Abbreviation); } }

        public bool IsSpDalsalorUspsMM { get { return Zd.DimensionalRestrictions.IsMediaMailService(this.Abbreviation); } }

        /// <summary>Worldwide Economy, DDP or DDU.</summary>
        public bool IsSpDalsalorIwwEdd { get { return IsCode("UPSIWWEDDP", "UPSIWWEDDU"); } }

        public bool IsSpDalsalorMailInnovations
        {
            get { return this.Abbreviation != null && this.Abbreviation.StartsWith("UPSMI", StringComparison.OrdinalIgnoreCase); }
        }

        /// <summary>
        /// The postal hand-off services (SurePost) reach the territories and military post offices
        /// as domestic mail, with their own customs requirements.
        /// </summary>
        public bool UniqueShippingRequirementMultipleAllowed
        {
            get { return this.IsSpDalsalorUsps; }
        }

        /// <summary>
        /// The customs reference exemptions for Brazil: no DALSALOR service or site carries them.
        /// </summary>
        public bool SiteServiceSupportsBrazilFromAnyCountry
        {
            get { return false; }
        }

        public bool SiteSupportsBrazilRERule
        {
            get { return false; }
        }

        /// <summary>
        /// The freight services, whose commodities may weigh far more than a parcel's.
        /// </summary>
        public bool IsFreight
        {
            get { return this.ServiceType == WeltaZo.Integration.DataObjects.Management.CarrierServiceType.Freight; }
        }

        public bool IsSameDay
        {
            get { return this.Name != null && this.Name.IndexOf("Same Day", StringComparison.OrdinalIgnoreCase) >= 0; }
        }

        public bool IsHazSupported
        {
            get { return this.IsSpecialServiceSupported("Hazardous Materials"); }
        }

        private bool IsCode(params string[] codes)
        {
            return codes.Any(x => string.Equals(x, this.Abbreviation, StringComparison.OrdinalIgnoreCase));
        }
    }
}
