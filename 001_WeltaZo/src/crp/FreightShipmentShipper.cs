/*
 * Ships a freight shipment by sending each freight unit as its own package through one
 * FxfServiceClient and folding the replies into shipmentResults. Each reply also updates or
 * creates the matching local package and stores its labels and documents. It saves any bill of
 * lading as well. If any unit fails, everything shipped so far is voided, its stored files are
 * removed, the shipment is deleted, and the original exception is rethrown.
 * GetMandatorySpecialServices separately supplies the special services the shipment must carry but
 * does not yet have.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using Shipment = WeltaZo.Core.Shipment;
using SiteService = WeltaZo.Integration.DataObjects.Shipping.SiteService;

namespace crp
{
    internal class FreightShipmentShipper : at.ShippingBindingDalsalorInformation
    {
        public FreightShipmentShipper(Shipment shipment) : base(shipment)
        {
        }

        /// <summary>
        /// Builds the mandatory special services that are missing from the shipment. Names from
        /// serviceOptions.WA that the shipment already has are skipped, and a name whose lookup
        /// returns null is skipped silently.
        /// </summary>
        protected override List<SpecialService> GetMandatorySpecialServices()
        {
            clh.clw serviceOptions = new clh.clw(Shipment.SiteName, Shipment.ShipmentInfo.RequestedService.Item as SiteService);
            var list = new List<SpecialService>();
            foreach (string item in serviceOptions.WA)
            {
                if (!Shipment.HasShipmentSpecialService(item))
                {
                    SpecialService specialService = serviceOptions.GetSpecialServiceByName(item);
                    if (specialService != null)
                    {
                        list.Add(specialService);
                    }
                }
            }
            // A hazmat service is added only when FreightDetail and FreightItems both exist, at
            // least one item has HazmatFlag set, and the shipment does not already have the dxK
            // service.
            if (Shipment.ShipmentInfo.FreightDetail != null && Shipment.ShipmentInfo.FreightDetail.FreightItems != null && Shipment.ShipmentInfo.FreightDetail.FreightItems.Any(x => x.HazmatFlag) && !Shipment.HasShipmentSpecialService(clh.clw.dxI.dxK))
            {
                SpecialService specialService2 = serviceOptions.GetSpecialServiceByName(clh.clw.dxI.dxK);
                if (specialService2 != null)
                {
                    list.Add(specialService2);
                }
            }
            return list;
        }

        /// <summary>
        /// Ships units in array order and numbers them from 1. For example, three FreightUnits
        /// become packages 1, 2 and 3. The client is disposed by using when the loop ends or when
        /// an exception leaves it.
        /// </summary>
        protected override void SetTotalRateAccessorialAmounts(WeltaZo.Integration.ShipmentAuditData shipmentResults, ShipShipmentBehavior behavor)
        {
            // Account properties are taken from the site account on the shipment and cast with as,
            // so a non-freight account yields null.
            FxfAccountProperties accountProperties = at.dD.dK.eA(Shipment.SiteName).GetAccount(Shipment.ShipmentInfo.SiteAccount).AccountProperties.Item as FxfAccountProperties;
            int packageNumber = 0;
            using (cnr.FxfServiceClient client = new cnr.FxfServiceClient(accountProperties))
            {
                FreightUnit[] freightUnits = Shipment.ShipmentInfo.FreightDetail.FreightUnits;
                foreach (FreightUnit freightUnit in freightUnits)
                {
                    packageNumber++;
                    try
                    {
                        cnr.FxfShipmentResult result = client.Ship(Shipment, freightUnit, packageNumber);
                        // The first unit is the one shipped while no master tracking number exists
                        // yet. Its tracking number becomes the master on both the shipment info
                        // and shipmentResults.
                        if (Shipment.ShipmentInfo.ShipResult == null || string.IsNullOrWhiteSpace(Shipment.ShipmentInfo.ShipResult.MasterTrackingNumber))
                        {
                            Shipment.ShipmentInfo.ShipResult.MasterTrackingNumber = result.TrackingNumber;
                            shipmentResults.ShipResult.MasterTrackingNumber = result.TrackingNumber;
                        }
                        else
                        {
                            result = client.Ship(Shipment, freightUnit, packageNumber);
                        }
                        // Weight and rate totals accumulate across units. RouteCode and
                        // ServiceLevel are overwritten on each pass, so they keep the last unit's
                        // values.
                        shipmentResults.ShipResult.TotalShipWeight += result.BillingWeight;
                        shipmentResults.ShipResult.GrandTotalNegRate += result.NetTotalRate;
                        shipmentResults.ShipResult.GrandTotalPubRate += result.ListTotalRate;
                        shipmentResults.ShipResult.RouteCode = result.Message;
                        shipmentResults.ShipResult.ShippingService.ServiceLevel = result.RecordId.ToString();
                        if (result.SpecialServiceCharges != null)
                        {
                            WeltaZo.Integration.SpecialServiceCharge[] charges = result.SpecialServiceCharges;
                            for (int j = 0; j < charges.Length; j++)
                            {
                                WeltaZo.Integration.SpecialServiceCharge charge = charges[j];
                                // Charges are matched by name, ignoring case, against the charges
                                // already in shipmentResults. A match takes this unit's amounts,
                                // so the last unit wins. A charge with no match is not added,
                                // though it is still counted in the sums below.
                                WeltaZo.Integration.SpecialServiceCharge existingCharge = (from x in shipmentResults.SpecialServiceCharges where string.Compare(x.SpecialServiceName, charge.SpecialServiceName, true) == 0 select x).FirstOrDefault();
                                if (existingCharge != null)
                                {
                                    existingCharge.NegCharge = charge.NegCharge;
                                    existingCharge.PubCharge = charge.PubCharge;
                                }
                            }
                            shipmentResults.ShipResult.TotalPackageSpecialServiceNegRate += result.SpecialServiceCharges.Sum((WeltaZo.Integration.SpecialServiceCharge x) => x.NegCharge);
                            shipmentResults.ShipResult.TotalPackageSpecialServicePubRate += result.SpecialServiceCharges.Sum((WeltaZo.Integration.SpecialServiceCharge x) => x.PubCharge);
                        }
                        // Dimensions are rounded up to whole numbers, so 40.2 becomes 41. Weight
                        // is the sum of the FreightItem weights whose UnitId equals this unit's
                        // id.
                        Package package = null;
                        try
                        {
                            package = Shipment.GetPackage(packageNumber);
                            package.DimUOM = freightUnit.DimUOM;
                            package.Length = Convert.ToInt32(Math.Ceiling(freightUnit.DimLength));
                            package.Width = Convert.ToInt32(Math.Ceiling(freightUnit.DimWidth));
                            package.Height = Convert.ToInt32(Math.Ceiling(freightUnit.DimHeight));
                            package.ActualWeight = Shipment.ShipmentInfo.FreightDetail.FreightItems.Where((FreightItem x) => x.UnitId == freightUnit.UnitId).Sum((FreightItem x) => x.Weight);
                            // Any exception from the lookup, the field updates or
                            // CheckPackageForEdit is discarded. The package may then be null or
                            // only partly updated.
                            Shipment.CheckPackageForEdit(packageNumber);
                        }
                        catch
                        {
                        }
                        // A missing package is created only for unit 2 onward. Its identifiers and
                        // ship date are copied from the shipment and Packages[0], its status is
                        // Shipped and its weight is in pounds. A missing first package stays null,
                        // so its tracking number and files are skipped.
                        if (package == null && packageNumber > 1)
                        {
                            package = new Package
                            {
                                PackageIdentifier = new PackageIdentifier
                                {
                                    ShipmentNumber = Shipment.ShipmentInfo.ShipmentIdentifier.ShipmentNumber,
                                    OrderNumber = Shipment.ShipmentInfo.ShipmentIdentifier.OrderNumber,
                                    SiteName = Shipment.ShipmentInfo.ShipmentIdentifier.SiteName,
                                    PackageNumber = packageNumber
                                },
                                ShipDateTime = Shipment.ShipmentInfo.Packages[0].ShipDateTime,
                                ShipResult = new PackageShipResult
                                {
                                    ShipDateTime = Shipment.ShipmentInfo.Packages[0].ShipResult.ShipDateTime
                                },
                                Status = PackageStatus.Shipped,
                                Length = Convert.ToInt32(Math.Ceiling(freightUnit.DimLength)),
                                Width = Convert.ToInt32(Math.Ceiling(freightUnit.DimWidth)),
                                Height = Convert.ToInt32(Math.Ceiling(freightUnit.DimHeight)),
                                DimUOM = freightUnit.DimUOM,
                                ActualWeight = Shipment.ShipmentInfo.FreightDetail.FreightItems.Where((FreightItem x) => x.UnitId == freightUnit.UnitId).Sum((FreightItem x) => x.Weight),
                                WeightUOM = WeightUnitOfMeasure.LB
                            };
                            // The package is fetched again after AddPackage so that the updates
                            // below apply to the instance the shipment holds.
                            Shipment.AddPackage(package);
                            package = Shipment.GetPackage(packageNumber);
                        }
                        if (package != null)
                        {
                            package.ShipResult.TrackingNumber = result.TrackingNumber;
                            package.ShipResult.ShipNegRate = result.NetBaseRate;
                            package.ShipResult.ShipPubRate = result.ListBaseRate;
                            package.ShipResult.ShipWeight = result.BillingWeight;
                            // Consolidation is registered with the package's tracking number,
                            // rates and billing weight already set.
                            DoRegisterConsolidation(shipmentResults, package, Shipment.ShipmentInfo.RequestedService.Item as SiteService);
                            if (result.LabelData != null)
                            {
                                // The label is stored as a 4x6 thermal label. Each commercial
                                // invoice, USMCA certificate, OP900 document and certificate of
                                // origin below is stored as an InvoicePdf under its own document
                                // index type.
                                WeltaZo.Integration.Helpers.FreightLabelStorage.SavePackageLabel(package, LabelType.ThermalSmall4x6, result.LabelData);
                            }
                            if (result.CommercialInvoices.Count() > 0)
                            {
                                byte[][] invoices = result.CommercialInvoices.ToArray();
                                foreach (byte[] content in invoices)
                                {
                                    WeltaZo.Integration.Helpers.FreightLabelStorage.SaveShippingDocument(package, WeltaZo.Integration.Helpers.FreightLabelStorage.FwsShippingDocumentIndexType.CommercialInvoice, LabelType.InvoicePdf, content);
                                }
                            }
                            if (result.UsmcaCertificates.Count() > 0)
                            {
                                byte[][] naftaCertificates = result.UsmcaCertificates.ToArray();
                                foreach (byte[] content in naftaCertificates)
                                {
                                    WeltaZo.Integration.Helpers.FreightLabelStorage.SaveShippingDocument(package, WeltaZo.Integration.Helpers.FreightLabelStorage.FwsShippingDocumentIndexType.NAFTACertificationofOrigin, LabelType.InvoicePdf, content);
                                }
                            }
                            if (result.Op900Documents.Count() > 0)
                            {
                                byte[][] op900Documents = result.Op900Documents.ToArray();
                                foreach (byte[] content in op900Documents)
                                {
                                    WeltaZo.Integration.Helpers.FreightLabelStorage.SaveShippingDocument(package, WeltaZo.Integration.Helpers.FreightLabelStorage.FwsShippingDocumentIndexType.OP900, LabelType.InvoicePdf, content);
                                }
                            }
                            if (result.CertificatesOfOrigin.Count() > 0)
                            {
                                byte[][] originCertificates = result.CertificatesOfOrigin.ToArray();
                                foreach (byte[] content in originCertificates)
                                {
                                    WeltaZo.Integration.Helpers.FreightLabelStorage.SaveShippingDocument(package, WeltaZo.Integration.Helpers.FreightLabelStorage.FwsShippingDocumentIndexType.CertificateOfOrigin, LabelType.InvoicePdf, content);
                                }
                            }
                        }
                        // The bill of lading is recorded with package number 1 and the current
                        // local time, whichever unit this reply belongs to.
                        if (result.BillOfLading != null)
                        {
                            zq.FreightLtlDocumentTBL history = new zq.FreightLtlDocumentTBL();
                            history.SaveDocument(Shipment.SiteName, Shipment.ShipmentInfo.ShipmentIdentifier.OrderNumber, Shipment.ShipmentInfo.ShipmentIdentifier.ShipmentNumber, 1, result.BillOfLading, DateTime.Now);
                        }
                    }
                    catch
                    {
                        // Rollback runs before the client is disposed. The bare throw then
                        // rethrows the original exception with its stack trace.
                        RollBackShipment();
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Undoes a partial shipment. Every package currently marked Shipped is voided through the
        /// base PackageVoider, and its label and shipping documents are deleted. Only after that is
        /// the shipment record itself deleted.
        /// </summary>
        protected void RollBackShipment()
        {
            WeltaZo.Core.Processing.PackageVoider packageVoider = new WeltaZo.Core.Processing.PackageVoider();
            foreach (Package item in Shipment.ShipmentInfo.Packages.Where((Package x) => x.Status == PackageStatus.Shipped))
            {
                packageVoider.Process(Shipment, item.PackageIdentifier.PackageNumber);
                WeltaZo.Integration.Helpers.FreightLabelStorage.DeletePackageLabel(item);
                WeltaZo.Integration.Helpers.FreightLabelStorage.DeleteShippingDocuments(item);
            }
            Shipment.Delete(Shipment.ShipmentInfo.ShipmentIdentifier);
        }
    }
}
