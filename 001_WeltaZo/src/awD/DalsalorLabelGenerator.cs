/*
 * Chooses the label builder for one package and produces that package's printable label data
 * through it. The constructor stores the shipment, package and label type and picks the builder at
 * once, so the ship results and service references must already be filled in. LabelData asks the
 * chosen builder for a template for the stored label type and then for the printable text,
 * repeating both steps on every read. Returns and import-control services get a PackageWithNoLabel
 * builder, while a ground USPS rate code with a return tracking number gets the SurePost builder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using awD;
using Bx;
using WeltaZo.Integration.Resources;
using Zd;
using WeltaZo.Carriers.Dalsalor.Label;

namespace awD
{
    class DalsalorLabelGenerator
    {
        WeltaZo.Integration.DataObjects.Shipping.Shipment shipment;
        WeltaZo.Integration.DataObjects.Shipping.Package package;
        WeltaZo.Integration.DataObjects.Shipping.LabelType labelType;
        WeltaZo.Integration.Implementations.DALSALOR.Shipping.Label.ILabelBuilder builder;

        public DalsalorLabelGenerator(WeltaZo.Integration.DataObjects.Shipping.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package, WeltaZo.Integration.DataObjects.Shipping.LabelType labelType)
        {
            this.shipment = shipment;
            this.package = package;
            this.labelType = labelType;
            builder = CreateBuilder();
        }

        /// <summary>
        /// Recomputed on every read; with DalsalorStandardLabelBuilder a non-Gif label type throws
        /// here, not in the constructor.
        /// </summary>
        public string LabelData
        {
            get
            {
                WeltaZo.Integration.Implementations.DALSALOR.Shipping.Label.ILabelTemplate template = builder.BuildLabelTemplate(labelType);
                return builder.BuildPrintableLabelData(shipment, package, template);
            }
        }

        /// <summary>
        /// The checks run in order and the first match wins, so a package that qualifies for the
        /// SurePost case is never tested for returns or import control.
        /// </summary>
        WeltaZo.Integration.Implementations.DALSALOR.Shipping.Label.ILabelBuilder CreateBuilder()
        {
            WeltaZo.Carrier.Dalsalor.DalsalorSiteRateCode drateRenToInfo = new WeltaZo.Carrier.Dalsalor.DalsalorSiteRateCode(shipment.ShipmentIdentifier.SiteName, shipment.ShipResult.ShippingService.SiteServiceCode);
            // The hazmat flag is true when any package reference has a service name starting with
            // Content - Hazmat; unlike the checks below, this comparison is case-sensitive.
            if (drateRenToInfo.IsGroundUsps && (!string.IsNullOrEmpty(package.ShipResult.ReturnTrackingNumber)))
                return new DalsalorSurePostUspsDeliveryLabelBuilder(new App.Shipping.Support.ShipmentReferenceLookup(package).Any(x => x.ServiceName.StartsWith("Content - Hazmat")));

            if (IsReturnsService(shipment))
                return new PackageWithNoLabel();

            if (IsImportControlService(shipment))
                return new PackageWithNoLabel();

            return new DalsalorStandardLabelBuilder();
        }

        /// <summary>
        /// True when any shipment reference carries one of three returns service names, compared
        /// without regard to case. The StartsWith filter only narrows the list before the exact
        /// matches.
        /// </summary>
        bool IsReturnsService(WeltaZo.Integration.DataObjects.Shipping.Shipment shipment)
        {
            App.Shipping.Support.ShipmentReferenceLookup specs = new App.Shipping.Support.ShipmentReferenceLookup(shipment);
            if (specs.Count > 0)
            {
                List<App.Shipping.Support.ReferenceValue> list_1 = specs.FindAll(x => x.ServiceName.StartsWith("Returns", StringComparison.InvariantCultureIgnoreCase));
                if (list_1 != null && list_1.Count() > 0)
                {
                    if (list_1.Exists(x => x.ServiceName.Equals("Returns Plus 1 Service", StringComparison.InvariantCultureIgnoreCase)))
                        return true;
                    if (list_1.Exists(x => x.ServiceName.Equals("Returns Plus 3 Service", StringComparison.InvariantCultureIgnoreCase)))
                        return true;
                    if (list_1.Exists(x => x.ServiceName.Equals("Returns Electronic Return Label", StringComparison.InvariantCultureIgnoreCase)))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Follows the same pattern as IsReturnsService, matching three import-control service
        /// names without regard to case.
        /// </summary>
        bool IsImportControlService(WeltaZo.Integration.DataObjects.Shipping.Shipment shipment)
        {
            App.Shipping.Support.ShipmentReferenceLookup specs = new App.Shipping.Support.ShipmentReferenceLookup(shipment);
            if (specs.Count > 0)
            {
                List<App.Shipping.Support.ReferenceValue> list_1 = specs.FindAll(x => x.ServiceName.StartsWith("Import Control", StringComparison.InvariantCultureIgnoreCase));
                if (list_1 != null && list_1.Count() > 0)
                {
                    if (list_1.Exists(x => x.ServiceName.Equals("Import Control Electronic Label", StringComparison.InvariantCultureIgnoreCase)))
                        return true;
                    if (list_1.Exists(x => x.ServiceName.Equals("Import Control Print and Mail Label", StringComparison.InvariantCultureIgnoreCase)))
                        return true;
                    if (list_1.Exists(x => x.ServiceName.Equals("Import Control Three Attempts", StringComparison.InvariantCultureIgnoreCase)))
                        return true;
                }
            }
            return false;
        }
    }
}
