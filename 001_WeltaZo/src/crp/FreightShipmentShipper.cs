using System;
using System.Collections.Generic;
using System.Linq;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;

namespace crp
{
    /// <summary>
    /// Ships each freight unit as a numbered package, stores its results, and on any failure voids
    /// what was shipped and deletes the shipment.
    /// </summary>
    internal class FreightShipmentShipper : at.iX
    {
        public FreightShipmentShipper(Shipment shipment) : base(shipment)
        {
        }

        /// <summary>
        /// Returns the default special services of the requested service that the shipment does not
        /// already carry.
        /// </summary>
        protected override List<SpecialService> gR()
        {
            clh.clw serviceOptions = new clh.clw(gC.SiteName, gC.ShipmentInfo.RequestedService.Item as SiteService);
            var list = new List<SpecialService>();
            foreach (string item in serviceOptions.WA)
            {
                // Skips services already on the shipment so none is added twice.
                if (!gC.HasShipmentSpecialService(item))
                {
                    SpecialService specialService = serviceOptions.kA(item);
                    if (specialService != null)
                    {
                        list.Add(specialService);
                    }
                }
            }
            // Any hazmat freight item adds the hazmat service unless it is already present.
            if (gC.ShipmentInfo.FreightDetail != null && gC.ShipmentInfo.FreightDetail.FreightItems != null && gC.ShipmentInfo.FreightDetail.FreightItems.Any(x => x.HazmatFlag) && !gC.HasShipmentSpecialService(clh.clw.dxI.dxK))
            {
                SpecialService specialService2 = serviceOptions.kA(clh.clw.dxI.dxK);
                if (specialService2 != null)
                {
                    list.Add(specialService2);
                }
            }
            return list;
        }

        protected override void gY(at.mT shipmentResults, ShipShipmentBehavior behavor)
        {
            // Account properties come from the site's configuration for the shipment's site
            // account.
            FxfAccountProperties accountProperties = at.dD.dK.eA(gC.SiteName).mh(gC.ShipmentInfo.SiteAccount).AccountProperties.Item as FxfAccountProperties;
            // Package numbers start at 1 and rise with each freight unit in array order.
            int packageNumber = 0;
            using (crq client = new crq(accountProperties))
            {
                FreightUnit[] freightUnits = gC.ShipmentInfo.FreightDetail.FreightUnits;
                foreach (FreightUnit freightUnit in freightUnits)
                {
                    packageNumber++;
                    try
                    {
                        ckM result = client.da(gC, freightUnit, packageNumber);
                        // The first result supplies the master tracking number; when one already
                        // exists the unit is shipped again and the first result is discarded.
                        if (gC.ShipmentInfo.ShipResult == null || string.IsNullOrWhiteSpace(gC.ShipmentInfo.ShipResult.MasterTrackingNumber))
                        {
                            gC.ShipmentInfo.ShipResult.MasterTrackingNumber = result.VZ;
                            shipmentResults.ni.MasterTrackingNumber = result.VZ;
                        }
                        else
                        {
                            result = client.da(gC, freightUnit, packageNumber);
                        }
                        // Weights and rates add up across units, while route code and service
                        // level keep the last unit's value.
                        shipmentResults.ni.TotalShipWeight += result.aED;
                        shipmentResults.ni.GrandTotalNegRate += result.aJj;
                        shipmentResults.ni.GrandTotalPubRate += result.cov;
                        shipmentResults.ni.RouteCode = result.Ns;
                        shipmentResults.ni.ShippingService.ServiceLevel = result.aFq.ToString();
                        if (result.bUT != null)
                        {
                            at.ms[] charges = result.bUT;
                            for (int j = 0; j < charges.Length; j++)
                            {
                                at.ms charge = charges[j];
                                // Charge codes match case-insensitively; a charge with no existing
                                // entry is not added to the list.
                                at.ms existingCharge = (from x in shipmentResults.iC where string.Compare(x.lk, charge.lk, true) == 0 select x).FirstOrDefault();
                                if (existingCharge != null)
                                {
                                    existingCharge.mA = charge.mA;
                                    existingCharge.mx = charge.mx;
                                }
                            }
                            shipmentResults.ni.TotalPackageSpecialServiceNegRate += result.bUT.Sum((at.ms x) => x.mA);
                            shipmentResults.ni.TotalPackageSpecialServicePubRate += result.bUT.Sum((at.ms x) => x.mx);
                        }
                        // Any error while loading or updating the package is swallowed and leaves
                        // package null or partly updated.
                        Package package = null;
                        try
                        {
                            package = gC.GetPackage(packageNumber);
                            package.DimUOM = freightUnit.DimUOM;
                            package.Length = Convert.ToInt32(Math.Ceiling(freightUnit.DimLength));
                            package.Width = Convert.ToInt32(Math.Ceiling(freightUnit.DimWidth));
                            package.Height = Convert.ToInt32(Math.Ceiling(freightUnit.DimHeight));
                            package.ActualWeight = gC.ShipmentInfo.FreightDetail.FreightItems.Where((FreightItem x) => x.UnitId == freightUnit.UnitId).Sum((FreightItem x) => x.Weight);
                            gC.CheckPackageForEdit(packageNumber);
                        }
                        catch
                        {
                        }
                        // A missing package is created only for units after the first, and copies
                        // its ship times from package 0.
                        if (package == null && packageNumber > 1)
                        {
                            package = new Package
                            {
                                PackageIdentifier = new PackageIdentifier
                                {
                                    ShipmentNumber = gC.ShipmentInfo.ShipmentIdentifier.ShipmentNumber,
                                    OrderNumber = gC.ShipmentInfo.ShipmentIdentifier.OrderNumber,
                                    SiteName = gC.ShipmentInfo.ShipmentIdentifier.SiteName,
                                    PackageNumber = packageNumber
                                },
                                ShipDateTime = gC.ShipmentInfo.Packages[0].ShipDateTime,
                                ShipResult = new PackageShipResult
                                {
                                    ShipDateTime = gC.ShipmentInfo.Packages[0].ShipResult.ShipDateTime
                                },
                                Status = PackageStatus.Shipped,
                                Length = Convert.ToInt32(Math.Ceiling(freightUnit.DimLength)),
                                Width = Convert.ToInt32(Math.Ceiling(freightUnit.DimWidth)),
                                Height = Convert.ToInt32(Math.Ceiling(freightUnit.DimHeight)),
                                DimUOM = freightUnit.DimUOM,
                                ActualWeight = gC.ShipmentInfo.FreightDetail.FreightItems.Where((FreightItem x) => x.UnitId == freightUnit.UnitId).Sum((FreightItem x) => x.Weight),
                                WeightUOM = WeightUnitOfMeasure.LB
                            };
                            // Reloaded after adding so the following updates go to the stored
                            // instance.
                            gC.AddPackage(package);
                            package = gC.GetPackage(packageNumber);
                        }
                        if (package != null)
                        {
                            package.ShipResult.TrackingNumber = result.VZ;
                            package.ShipResult.ShipNegRate = result.coo;
                            package.ShipResult.ShipPubRate = result.cor;
                            package.ShipResult.ShipWeight = result.aED;
                            // Runs after the package rates are set so it sees this unit's values.
                            jd(shipmentResults, package, gC.ShipmentInfo.RequestedService.Item as SiteService);
                            if (result.coL != null)
                            {
                                clh.clm.cln(package, LabelType.ThermalSmall4x6, result.coL);
                            }
                            // The document arrays are read with Count() without a null check, so
                            // each must be non-null.
                            if (result.coz.Count() > 0)
                            {
                                byte[][] invoices = result.coz;
                                foreach (byte[] content in invoices)
                                {
                                    clh.clm.clp(package, clh.clm.FwsShippingDocumentIndexType.CommercialInvoice, LabelType.InvoicePdf, content);
                                }
                            }
                            if (result.coC.Count() > 0)
                            {
                                byte[][] naftaCertificates = result.coC;
                                foreach (byte[] content in naftaCertificates)
                                {
                                    clh.clm.clp(package, clh.clm.FwsShippingDocumentIndexType.NAFTACertificationofOrigin, LabelType.InvoicePdf, content);
                                }
                            }
                            if (result.coI.Count() > 0)
                            {
                                byte[][] op900Documents = result.coI;
                                foreach (byte[] content in op900Documents)
                                {
                                    clh.clm.clp(package, clh.clm.FwsShippingDocumentIndexType.OP900, LabelType.InvoicePdf, content);
                                }
                            }
                            if (result.coF.Count() > 0)
                            {
                                byte[][] originCertificates = result.coF;
                                foreach (byte[] content in originCertificates)
                                {
                                    clh.clm.clp(package, clh.clm.FwsShippingDocumentIndexType.CertificateOfOrigin, LabelType.InvoicePdf, content);
                                }
                            }
                        }
                        // History is written with package number 1 whatever unit this is.
                        if (result.aFA != null)
                        {
                            zq.Bq history = new zq.Bq();
                            history.AM(gC.SiteName, gC.ShipmentInfo.ShipmentIdentifier.OrderNumber, gC.ShipmentInfo.ShipmentIdentifier.ShipmentNumber, 1, result.aFA, DateTime.Now);
                        }
                    }
                    catch
                    {
                        // Any failure on any unit undoes every shipped package and the shipment
                        // before the exception is rethrown.
                        RollBackShipment();
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Voids every shipped package, removes its stored labels and documents, then deletes the
        /// shipment.
        /// </summary>
        protected void RollBackShipment()
        {
            at.hl packageVoider = new at.hl();
            foreach (Package item in gC.ShipmentInfo.Packages.Where((Package x) => x.Status == PackageStatus.Shipped))
            {
                // Calls the base voider, not the freight one that always throws.
                packageVoider.hk(gC, item.PackageIdentifier.PackageNumber);
                clh.clm.clo(item);
                clh.clm.clq(item);
            }
            Shipment.Delete(gC.ShipmentInfo.ShipmentIdentifier);
        }
    }
}
