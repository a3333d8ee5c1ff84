/*
 * Holds static pass/fail checks for CAL package validation, where true means the package passes.
 * The length, width and height checks pass outright when context, shipment or package data is
 * missing, when the service is not a SiteService, when the carrier setting AllowZeroDimension is
 * on, or when the service type is Freight. Otherwise they require a positive dimension. The
 * Saturday-delivery check fails a Saturday ship date and otherwise defers to dsR.
 */
using System;
using System.Linq;
using WeltaZo.Integration.DataObjects.Shipping;
using CarrierServiceType = WeltaZo.Integration.DataObjects.Management.CarrierServiceType;

namespace dtm
{
    internal sealed class dtn
    {
        private dtn()
        {
        }

        /// <summary>
        /// Setting to bypass zero dimension validation
        /// </summary>
        private static bool AllowZeroDimension
        {
            // The setting is read on every access. The compare ignores case, so "true" or "TRUE"
            // enables it, while a missing value or any other text gives false.
            get
            {
                if (0 == string.Compare(new CarrierData.RegionalCarrierProperties("CAL").GetProperty("AllowZeroDimension"), bool.TrueString, true))
                {
                    return true;
                }
                return false;
            }
        }
        public static bool blx(qg.qZ context)
        {
            // Missing context parts count as a pass, so the check cannot fire without package
            // data.
            if (context == null || context.gC == null || context.gE == null)
            {
                return true;
            }

            SiteService serviceInfo = context.gC.RequestedService.Item as SiteService;
            if (serviceInfo == null)
            {
                return true;
            }

            //Overridable setting
            if (AllowZeroDimension)
            {
                return true;
            }
            // Freight services are exempt from the dimension requirement.
            if (new drE.dsW(context.gC.ShipmentIdentifier.SiteName, serviceInfo.SiteServiceCode).ServiceType
                == CarrierServiceType.Freight)
                return true;
            // A length of zero or less fails.
            return context.gE.Length > 0;
        }
        public static bool bly(qg.qZ context)
        {
            if (context == null || context.gC == null || context.gE == null)
            {
                return true;
            }

            SiteService serviceInfo = context.gC.RequestedService.Item as SiteService;
            if (serviceInfo == null)
            {
                return true;
            }

            //Overridable setting
            if (AllowZeroDimension)
            {
                return true;
            }
            if (new drE.dsW(context.gC.ShipmentIdentifier.SiteName, serviceInfo.SiteServiceCode).ServiceType
                == CarrierServiceType.Freight)
                return true;
            // A width of zero or less fails.
            return context.gE.Width > 0;
        }
        public static bool blz(qg.qZ context)
        {
            if (context == null || context.gC == null || context.gE == null)
            {
                return true;
            }

            SiteService serviceInfo = context.gC.RequestedService.Item as SiteService;
            if (serviceInfo == null)
            {
                return true;
            }

            //Overridable setting
            if (AllowZeroDimension)
            {
                return true;
            }
            if (new drE.dsW(context.gC.ShipmentIdentifier.SiteName, serviceInfo.SiteServiceCode).ServiceType
                == CarrierServiceType.Freight)
                return true;
            // A height of zero or less fails.
            return context.gE.Height > 0;
        }

        public static bool auX(qg.qZ context)
        {
            if (context == null || context.gC == null || context.gE == null)
            {
                return true;
            }

            // if no specialservices
            if (context.gE.SpecialServices == null)
            {
                return true;
            }

            foreach (SpecialService ss in context.gE.SpecialServices)
            {
                // Only the first "Saturday Delivery" entry, matched ignoring case, decides the
                // result, since this branch always returns.
                if (ss.SpecialServiceName.Equals("Saturday Delivery", StringComparison.InvariantCultureIgnoreCase))
                {
                    Package package = context.gC.Packages.FirstOrDefault();

                    // Without a package the current date and time are used; only the weekday
                    // matters here.
                    DateTime shipDate = package != null && package.ShipDateTime != null ? package.ShipDateTime.Date : DateTime.Now;
                    // if shipment dates saturday
                    if (shipDate.DayOfWeek == DayOfWeek.Saturday)
                    {
                        // Saturday delivery on a shipment that itself ships on Saturday fails.
                        return false;
                    }
                    // is it a saturday-delivery able destinations & service
                    return new drE.dsR(context.gC).afY();
                }
            }

            // No Saturday delivery was requested, so the check passes.
            return true;
        }
    }
}
