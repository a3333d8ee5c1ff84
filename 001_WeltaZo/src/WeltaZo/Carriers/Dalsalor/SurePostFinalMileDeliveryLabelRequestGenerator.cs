using System;
using WeltaZo.Core;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Carriers.Dalsalor.Requests;
using WeltaZo.Common.Utilities;
#endif
using ase;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Integration.DataObjects.Carriers;
#endif
using WeltaZo.Integration.Exceptions;
using WeltaZo.Carriers.Dalsalor.Gateways;
using Shipment = WeltaZo.Core.Shipment;

namespace WeltaZo.Carriers.Dalsalor
{
    /// <summary>
    /// Class to represent a DALSALOR SurePost Final Mile Delivery request
    /// </summary>
    internal class SurePostFinalMileDeliveryLabelRequestGenerator : Zd.DalsalorTrackingNumberProvider
    {
        /// <summary>
        /// Carrier that performs the Final Mile Delivery
        /// </summary>
        protected readonly SurePostFinalMileDeliveryCarrier finalMileCarrier;

        /// <summary>
        /// Initializes a new instance of the SurePostFinalMileDeliveryLabelRequestGenerator class.
        /// </summary>
        /// <param name="shipment">Shipment object</param>
        /// <param name="package">Package object</param>
        /// <param name="fmd">Final Mile Delivery carrier</param>
        public SurePostFinalMileDeliveryLabelRequestGenerator(Shipment shipment, Package package, SurePostFinalMileDeliveryCarrier fmd)
            : base(shipment, package)
        {
            this.finalMileCarrier = fmd;
        }

        /// <summary>
        /// Retrives service level code
        /// </summary>
        /// <param name="shipment">Shipment object</param>
        /// <param name="package">Package object</param>
        /// <param name="dalsalor">Collection of DALSALOR account credentials object</param>
        /// <returns>Service level code</returns>
        protected override string GetTrackingSequence(Shipment shipment, Package package, DalsalorAccountProperties dalsalor)
        {
            // The service definition is built from the requested service, not from the shipment
            // parameter, so the code depends only on what was requested.
            WeltaZo.Carrier.Dalsalor.DalsalorSiteRateCode service = new WeltaZo.Carrier.Dalsalor.DalsalorSiteRateCode(this.ShippingService.SiteName, this.ShippingService.SiteServiceCode);
            // Final-mile carrier decides the code family: USPS delivery and DALSALOR delivery map the
            // same SurePost service classes to different codes.
            if (this.finalMileCarrier == SurePostFinalMileDeliveryCarrier.USPS) // US Postal Service
            {
                if (service.IsUspsLightweight)
                {
                    // The account's subclass property is compared as text, so both the two-digit
                    // and zero-padded three-digit forms must be listed.
                    string group = dalsalor.GetProperty("lwsSubClass");
                    if ((group == "77") || (group == "077"))
                    {
                        return "YP"; // DALSALOR SurePost To USPS Box 77 rate code
                    }
                    // A selected sub-classification accessorial yields the same code as the
                    // account subclass check; either condition alone is enough.
                    App.Shipping.Support.ShipmentReferenceLookup selectedAccessorials = new App.Shipping.Support.ShipmentReferenceLookup(this.Shipment.ShipmentInfo);
                    // Matching is a case-insensitive prefix test, so any accessorial whose name
                    // begins with this text counts.
                    if (selectedAccessorials.Exists(x => x.ServiceName.StartsWith("Sub-classification", StringComparison.InvariantCultureIgnoreCase)))
                    {
                        return "YP"; // DALSALOR SurePost To USPS sub-classification rate code
                    }
                    return "YN"; // DALSALOR SurePost To USPS rate code
                }
                else if (service.IsUspsOversizeEligible)
                {
                    return "YW"; // DALSALOR SurePost More Than 1lb To USPS rate code
                }
                else if (service.IsUspsBoundPrintedMatter)
                {
                    return "3A";
                }
                else if (service.IsUspsMediaMail)
                {
                    return "3H";
                }
                else
                {
                    // A SurePost service outside the four known classes has no code, so the
                    // request fails instead of sending an empty code.
                    throw new CarrierModuleException("Unable to determine DALSALOR SurePost service level for USPS Delivery");
                }
            }
            else if (this.finalMileCarrier == SurePostFinalMileDeliveryCarrier.DALSALOR)
            {
                if (service.IsUspsLightweight)
                {
                    return "YH";
                }
                else if (service.IsUspsOversizeEligible)
                {
                    return "YT";
                }
                else if (service.IsUspsBoundPrintedMatter)
                {
                    return "YY";
                }
                else if (service.IsUspsMediaMail)
                {
                    return "3G";
                }
                else
                {
                    throw new CarrierModuleException("Unable to determine DALSALOR SurePost service level for DALSALOR Delivery");
                }
            }
            else
            {
                // Any final-mile carrier other than USPS or DALSALOR is rejected.
                throw new CarrierModuleException("Unable to determine DALSALOR SurePost service level for Final Mile Delivery");
            }
        }
    }
}
