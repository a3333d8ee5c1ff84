/*
 * Carries a domestic DALSALOR package through shipping. It assigns the package, return and master
 * tracking numbers, produces the route code and picks which special services to send. Once carrier
 * results arrive, it writes test-mode and Quantum View notification records before handing on to
 * the base class. Most branches hinge on whether the service is ground USPS, read from the rate
 * code object built once in the constructor. For ground USPS the final-mile carrier is worked out
 * on first use and cached; unless the package has a PO Box service, that first use reads
 * Rate.Zone, so Rate must be set before the tracking number is assigned. GetRouteCode also
 * rewrites the published rate and ship weight of light packages for one packaging option and caps
 * the negotiated rate.
 */
using WeltaZo.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using at;
using Bx;
using WeltaZo.Carriers.Dalsalor.Gateways;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using NE;

namespace Zd
{
    internal class DalsalorPackageShipperDom : WeltaZo.Core.Processing.PackageShipper
    {
        /// <summary>
        /// Built once from the site name and the shipment's service code, and read by every ground
        /// USPS check in this class.
        /// </summary>
        private readonly WeltaZo.Carrier.Dalsalor.DalsalorSiteRateCode specialServices;

        public DalsalorPackageShipperDom(WeltaZo.Core.Shipment shipment, Package package) : base(shipment, package)
        {
            specialServices = new WeltaZo.Carrier.Dalsalor.DalsalorSiteRateCode(Shipment.SiteName, GetServiceCode(Shipment));
        }

        /// <summary>
        /// For a ground USPS (SurePost) service the tracking number comes from the final-mile builder. This requires a
        /// final-mile carrier, otherwise it throws.
        /// </summary>
        protected override string AssignTrackingNumber()
        {
            if (specialServices.IsGroundUsps)
            {
                // Reading FinalMileDeliveryCarrier here is what first computes and caches it for
                // the return tracking number and later calls.
                if (!FinalMileDeliveryCarrier.HasValue)
                {
                    throw new CarrierModuleException("Unable to determine tracking number for Final Mile Delivery");
                }
                // The cached final-mile carrier value is handed to the generator that builds the
                // number.
                return new WeltaZo.Carriers.Dalsalor.SurePostFinalMileDeliveryLabelRequestGenerator(Shipment, Package, FinalMileDeliveryCarrier.Value).BuildProNumber();
            }
            // Every other service uses the standard provider.
            return new DalsalorTrackingNumberProvider(Shipment, Package).BuildProNumber();
        }

        protected override string AssignReturnTrackingNumber()
        {
            // Only ground USPS with a USPS final-mile carrier gets a return number; all other
            // cases, including a DALSALOR final-mile carrier, fall through to an empty string
            // rather than null.
            if (specialServices.IsGroundUsps)
            {
                if (FinalMileDeliveryCarrier.HasValue)
                {
                    if (FinalMileDeliveryCarrier.Value == SurePostFinalMileDeliveryCarrier.USPS)
                    {
                        string text = new DalsalorTrackingNumberProvider(Shipment, Package).GetSurePostTrackingNumber(Shipment.ShipmentInfo.SiteAccount.SiteAccountNumber, AccountProperties);
                        // "T" is appended in test mode, so a test number never equals the live
                        // number; AccountProperties is fetched again for this check.
                        if (ase.AseIntegrationUtilities.ValidateYesNoProperty(AccountProperties, "lwsTestMode"))
                            text += "T";
                        return text;
                    }
                }
            }
            return String.Empty;
        }

        protected override string AssignMasterTrackingNumber()
        {
            return new DalsalorTrackingNumberProvider(Shipment, Package).GetMasterTrackingNumber();
        }

        /// <summary>
        /// Applies the PO Box check and the packaging-option rate overrides to the current Rate,
        /// then returns the default manifest type from the shipping rules as the route code,
        /// whatever the earlier steps did.
        /// </summary>
        protected override string GetRouteCode()
        {
            // A PO Box package with a zone below 9 needs its destination zip among the final mile PO box zips;
            // if it is not found, shipping fails.
            if (specialServices.IsGroundUsps &&
                Rate.Zone.ZoneNumber < 9 &&
                Shipment.HasPackageSpecialService(Package.PackageIdentifier.PackageNumber, "PO Box") &&
                SurePostFinalMileRepository.GetOptionsByPostalCodeOnly(Shipment.ShipmentInfo.ShipToAddress.PostalCode) == null)
            {
                // The repository lookup runs last in the condition, so it is only queried for
                // ground USPS PO Box packages below zone 9; zone 9 and above is exempt, matching
                // the zone 9 threshold where DetermineFinalMileDeliveryCarrier switches to USPS.
                throw new CarrierModuleException("Zip code for PO Box is not serviced by DALSALOR SurePost");
            }

            // Rate changes here apply only when the shipment carries the "DALSALOR Packaging Type"
            // service and the package's reference value for it is "04"; a missing reference value
            // leaves Rate untouched.
            if (Shipment.HasPackageSpecialService("DALSALOR Packaging Type"))
            {
                App.Shipping.Support.ReferenceValue currentValue = new App.Shipping.Support.ShipmentReferenceLookup(Package).FindByName("DALSALOR Packaging Type");
                if (currentValue != null && currentValue.OptionValue == "04")
                {
                    #region 1 lb rate adjustments
                    // Actual weights of 1 lb or less, including zero, are shipped at 1 lb.
                    // Example: 0.4 lb in zone 82 gets ship weight 1 and PubRate 76.55. Zones with
                    // an empty case (83, 910, 914 to 919) and zones not listed keep their PubRate
                    // but still get ship weight 1.
                    if (Rate.PackageWeight.ActualWeight <= Decimal.One)
                    {
                        Rate.PackageWeight.ShipWeight = Decimal.One;
                        switch (Rate.Zone.ZoneNumber)
                        {
                            case 81:
                                Rate.PubRate = 73.80M; break;
                            case 82:
                                Rate.PubRate = 76.55m; break;
                            case 83:
                                break;
                            case 84:
                                Rate.PubRate = 69.21m; break;
                            case 901:
                                Rate.PubRate = 83.32M; break;
                            case 902:
                                Rate.PubRate = 75.19M; break;
                            case 903:
                                Rate.PubRate = 94.59M; break;
                            case 904:
                                Rate.PubRate = 96.17M; break;
                            case 905:
                                Rate.PubRate = 91.95M; break;
                            case 906:
                                Rate.PubRate = 110.23M; break;
                            case 907:
                                Rate.PubRate = 144.63M; break;
                            case 908:
                                Rate.PubRate = 151.56M; break;
                            case 909:
                                Rate.PubRate = 77.49M; break;
                            case 910:
                                break;
                            case 911:
                                Rate.PubRate = 94.45M; break;
                            case 912:
                                Rate.PubRate = 90.69M; break;
                            case 913:
                                Rate.PubRate = 80.49M; break;
                            case 914:
                                break;
                            case 915:
                                break;
                            case 916:
                                break;
                            case 917:
                                break;
                            case 918:
                                break;
                            case 919:
                                break;
                            case 920:
                                Rate.PubRate = 72.41M; break;
                            case 921:
                                Rate.PubRate = 78.50M; break;
                        }
                    }
                    #endregion
                    #region 2 lb rate adjustments
                    // Weights above 1 lb up to 2 lb get ship weight 2. The two ranges do not
                    // overlap, so at most one of the two blocks runs, and heavier packages keep
                    // their weight and rate. Example: 1.5 lb in zone 901 gets PubRate 87.612.
                    if (Rate.PackageWeight.ActualWeight > Decimal.One && Rate.PackageWeight.ActualWeight <= 2)
                    {
                        Rate.PackageWeight.ShipWeight = 2;
                        switch (Rate.Zone.ZoneNumber)
                        {
                            case 81:
                                Rate.PubRate = 80.30M; break;
                            case 82:
                                Rate.PubRate = 84.05M; break;
                            case 83:
                                break;
                            case 84:
                                Rate.PubRate = 72.72M; break;
                            case 901:
                                Rate.PubRate = 87.612M; break;
                            case 902:
                                Rate.PubRate = 83.07M; break;
                            case 903:
                                Rate.PubRate = 96.60M; break;
                            case 904:
                                Rate.PubRate = 103.98M; break;
                            case 905:
                                Rate.PubRate = 97.42M; break;
                            case 906:
                                Rate.PubRate = 147.83M; break;
                            case 907:
                                Rate.PubRate = 171.26M; break;
                            case 908:
                                Rate.PubRate = 180.15M; break;
                            case 909:
                                Rate.PubRate = 84.07M; break;
                            case 910:
                                break;
                            case 911:
                                Rate.PubRate = 108.93M; break;
                            case 912:
                                Rate.PubRate = 98.75M; break;
                            case 913:
                                Rate.PubRate = 89.73M; break;
                            case 914:
                                break;
                            case 915:
                                break;
                            case 916:
                                break;
                            case 917:
                                break;
                            case 918:
                                break;
                            case 919:
                                break;
                            case 920:
                                Rate.PubRate = 82.26M; break;
                            case 921:
                                Rate.PubRate = 102.43M; break;
                        }
                    }
                    #endregion
                    // This cap runs for every package with this packaging option, whether or not a
                    // rate was replaced. Example: NegRate 80.00 with PubRate set to 76.55 becomes
                    // 76.55; a NegRate already at or below PubRate is kept.
                    if (Rate.NegRate > Rate.PubRate)
                    {
                        Rate.NegRate = Rate.PubRate;
                    }
                }
            }

            // The route code is the same whichever of the adjustments above ran.
            return new DalsalorShippingRules(Shipment.ShipmentInfo).GetDefaultManifestType();
        }

        protected override List<SpecialService> GetSpecialServices()
        {
            List<SpecialService> specialServiceList = new List<SpecialService>();
            // A service already on this package, matched by name, is not sent again; the check is
            // per package number, not per shipment.
            foreach (SpecialService specialService in specialServices.GetAccessorialsToSend(Shipment, Package))
            {
                if (!Shipment.HasPackageSpecialService(Package.PackageIdentifier.PackageNumber, specialService.SpecialServiceName))
                    specialServiceList.Add(specialService);
            }
            return specialServiceList;
        }

        protected override void ApplyCarrierResults(WeltaZo.Integration.ShipmentAuditData shipmentResults, WeltaZo.Integration.PackageAuditData packageResults)
        {
            // In test mode, ground USPS shipments are recorded by shipment ID before any notification
            // records are written.
            if (specialServices.IsGroundUsps && ase.AseIntegrationUtilities.ValidateYesNoProperty(AccountProperties, "lwsTestMode"))
            {
                StatementParameters mDalsalorSurepostLink_data = new StatementParameters();
                mDalsalorSurepostLink_data.Add("@shipmentID", Shipment.InternalShipmentId);
                using (DatabaseClient database = new DatabaseClient(DataSources.WeltaZo))
                {
                    database.ExecuteNonQueryProcedure("pelreto_RecordSurepostTestModeShipment", mDalsalorSurepostLink_data);
                }
            }
            // This first lookup is built from both the shipment info and the package; the two
            // later lookups in the no-subject branch each use only one of them.
            App.Shipping.Support.ShipmentReferenceLookup accessorialList = new App.Shipping.Support.ShipmentReferenceLookup(Shipment.ShipmentInfo, Package);

            if (accessorialList.ContainsAnyName("Quantum View Delivery Notification", "Quantum View Exception Notification", "Quantum View In-Transit Notification", "Quantum View Inbound Notification", "Quantum View Pre-Alert Notification", "Quantum View Ship Notification"))
            {
                // Empty unless the account's subject code is set and the reference field it
                // selects yields a value.
                string subjectCode = GetQuantumViewSubjectCode();

                if (!String.IsNullOrEmpty(subjectCode))
                {
                    // Codes "01" and "02" write shipment-level records and every other code writes
                    // package-level records, both with the subject code attached.
                    if (subjectCode == "01" || subjectCode == "02")
                    {
                        RecordShipmentQuantumView(accessorialList, subjectCode);
                    }
                    else
                    {
                        RecordPackageQuantumView(accessorialList, subjectCode);
                    }
                }
                else
                {
                    // With no subject code the shipment-level and package-level lookups are
                    // checked separately, so both, one or neither may write records. subjectCode
                    // is empty here, so each notification is only recorded when it lists more than
                    // one email address.
                    App.Shipping.Support.ShipmentReferenceLookup secondAccessorialList = new App.Shipping.Support.ShipmentReferenceLookup(Shipment.ShipmentInfo);
                    if (secondAccessorialList.ContainsAnyName("Quantum View Delivery Notification", "Quantum View Exception Notification", "Quantum View In-Transit Notification", "Quantum View Inbound Notification", "Quantum View Pre-Alert Notification", "Quantum View Ship Notification"))
                    {
                        RecordShipmentQuantumView(secondAccessorialList, subjectCode);
                    }

                    // check to see if the individual packages need records
                    App.Shipping.Support.ShipmentReferenceLookup thirdAccessorialList = new App.Shipping.Support.ShipmentReferenceLookup(Package);
                    if (thirdAccessorialList.ContainsAnyName("Quantum View Delivery Notification", "Quantum View Exception Notification", "Quantum View In-Transit Notification", "Quantum View Inbound Notification", "Quantum View Pre-Alert Notification", "Quantum View Ship Notification"))
                    {
                        RecordPackageQuantumView(thirdAccessorialList, subjectCode);
                    }
                }
            }

            // The base handling runs only after all notification rows are written; an exception
            // from a stored procedure above stops it.
            base.ApplyCarrierResults(shipmentResults, packageResults);
        }

        /// <summary>
        /// Writes one package-level row per Quantum View notification in the lookup and skips any
        /// other accessorial names. Email addresses come from ThirdValue split on commas and
        /// semicolons, keeping only untrimmed pieces that contain "@"; at most five are stored and
        /// the rest are dropped. Example: "a@x,b@y;note" keeps a@x and b@y, a count of 2.
        /// </summary>
        private void RecordPackageQuantumView(App.Shipping.Support.ShipmentReferenceLookup accessorials, string subjectCode)
        {
            // package accessorials only
            foreach (App.Shipping.Support.ReferenceValue accessorial in accessorials)
            {
                switch (accessorial.ServiceName)
                {
                    case "Quantum View Delivery Notification":
                    case "Quantum View Exception Notification":
                    case "Quantum View In-Transit Notification":
                    case "Quantum View Inbound Notification":
                    case "Quantum View Pre-Alert Notification":
                    case "Quantum View Ship Notification":
                        IEnumerable<string> emailAddressList = (accessorial.ThirdValue ?? String.Empty).Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries)
                            .Where(x => x.Contains("@"));

                        int emailAddressCount = emailAddressList.Count();

                        // A row is written when a subject code is present or more than one address
                        // was kept; with no subject code and a single address, nothing is
                        // recorded.
                        if (!String.IsNullOrEmpty(subjectCode) || emailAddressCount > 1)
                        {
                            StatementParameters mDalsalorQvpackage_data = new StatementParameters();
                            mDalsalorQvpackage_data.Add("@packageID", Package.InternalIdentifier);
                            mDalsalorQvpackage_data.Add("@specialServiceName", accessorial.ServiceName);
                            // A null subject code is stored as an empty string; unused email slots
                            // are empty strings too.
                            mDalsalorQvpackage_data.Add("@subjectCode", subjectCode ?? String.Empty);
                            mDalsalorQvpackage_data.Add("@email1", emailAddressCount > 0 ? emailAddressList.ElementAt(0) : String.Empty);
                            mDalsalorQvpackage_data.Add("@email2", emailAddressCount > 1 ? emailAddressList.ElementAt(1) : String.Empty);
                            mDalsalorQvpackage_data.Add("@email3", emailAddressCount > 2 ? emailAddressList.ElementAt(2) : String.Empty);
                            mDalsalorQvpackage_data.Add("@email4", emailAddressCount > 3 ? emailAddressList.ElementAt(3) : String.Empty);
                            mDalsalorQvpackage_data.Add("@email5", emailAddressCount > 4 ? emailAddressList.ElementAt(4) : String.Empty);
                            using (DatabaseClient database = new DatabaseClient(DataSources.WeltaZo))
                            {
                                database.ExecuteNonQueryProcedure("pelreto_RecordDalsalorQvPackage", mDalsalorQvpackage_data);
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Mirrors the package method above, with the same email parsing and recording rule, but
        /// calls the shipment-level stored procedure.
        /// </summary>
        private void RecordShipmentQuantumView(App.Shipping.Support.ShipmentReferenceLookup accessorials, string subjectCode)
        {
            foreach (App.Shipping.Support.ReferenceValue accessorial in accessorials)
            {
                switch (accessorial.ServiceName)
                {
                    case "Quantum View Delivery Notification":
                    case "Quantum View Exception Notification":
                    case "Quantum View In-Transit Notification":
                    case "Quantum View Inbound Notification":
                    case "Quantum View Pre-Alert Notification":
                    case "Quantum View Ship Notification":

                        IEnumerable<string> emailAddressList = (accessorial.ThirdValue ?? String.Empty).Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries)
                            .Where(x => x.Contains("@"));

                        int emailAddressCount = emailAddressList.Count();

                        if (!String.IsNullOrEmpty(subjectCode) || emailAddressCount > 1)
                        {
                            StatementParameters mDalsalorQVshipment_data = new StatementParameters();
                            mDalsalorQVshipment_data.Add("@shipmentID", Package.InternalIdentifier);
                            mDalsalorQVshipment_data.Add("@specialServiceName", accessorial.ServiceName);
                            mDalsalorQVshipment_data.Add("@subjectCode", subjectCode ?? String.Empty);
                            mDalsalorQVshipment_data.Add("@email1", emailAddressCount > 0 ? emailAddressList.ElementAt(0) : String.Empty);
                            mDalsalorQVshipment_data.Add("@email2", emailAddressCount > 1 ? emailAddressList.ElementAt(1) : String.Empty);
                            mDalsalorQVshipment_data.Add("@email3", emailAddressCount > 2 ? emailAddressList.ElementAt(2) : String.Empty);
                            mDalsalorQVshipment_data.Add("@email4", emailAddressCount > 3 ? emailAddressList.ElementAt(3) : String.Empty);
                            mDalsalorQVshipment_data.Add("@email5", emailAddressCount > 4 ? emailAddressList.ElementAt(4) : String.Empty);
                            using (DatabaseClient database = new DatabaseClient(DataSources.WeltaZo))
                            {
                                database.ExecuteNonQueryProcedure("pelreto_RecordDalsalorQvShipment", mDalsalorQVshipment_data);
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Maps the account's subject code "01" to "07" onto RefField1 to RefField7 and passes that
        /// field to gg. The code itself is returned, not the value from gg, and only when gg gave a
        /// non-empty value; an unset or unrecognised code, or an empty value, gives an empty
        /// string. Example: code "03" with gg returning empty yields empty.
        /// </summary>
        private string GetQuantumViewSubjectCode()
        {
            // Read into a local once because each read of AccountProperties looks the account up
            // again.
            DalsalorAccountProperties dalsalorAccountProperties = this.AccountProperties;

            String subjectValue = String.Empty;

            if (!String.IsNullOrEmpty(dalsalorAccountProperties.QuantumViewSubjectCode))
            {
                switch (dalsalorAccountProperties.QuantumViewSubjectCode)
                {
                    case "01":
                        subjectValue = App.Shipping.Support.ShipmentHelpers.gg(Shipment.ShipmentInfo, Package, dalsalorAccountProperties.RefField1);
                        break;
                    case "02":
                        subjectValue = App.Shipping.Support.ShipmentHelpers.gg(Shipment.ShipmentInfo, Package, dalsalorAccountProperties.RefField2);
                        break;
                    case "03":
                        subjectValue = App.Shipping.Support.ShipmentHelpers.gg(Shipment.ShipmentInfo, Package, dalsalorAccountProperties.RefField3);
                        break;
                    case "04":
                        subjectValue = App.Shipping.Support.ShipmentHelpers.gg(Shipment.ShipmentInfo, Package, dalsalorAccountProperties.RefField4);
                        break;
                    case "05":
                        subjectValue = App.Shipping.Support.ShipmentHelpers.gg(Shipment.ShipmentInfo, Package, dalsalorAccountProperties.RefField5);
                        break;
                    case "06":
                        subjectValue = App.Shipping.Support.ShipmentHelpers.gg(Shipment.ShipmentInfo, Package, dalsalorAccountProperties.RefField6);
                        break;
                    case "07":
                        subjectValue = App.Shipping.Support.ShipmentHelpers.gg(Shipment.ShipmentInfo, Package, dalsalorAccountProperties.RefField7);
                        break;
                }
            }

            if (String.IsNullOrEmpty(subjectValue))
            {
                return String.Empty;
            }

            return dalsalorAccountProperties.QuantumViewSubjectCode;
        }

        /// <summary>
        /// Not cached: each read looks the account up by site and site account, so repeated reads
        /// repeat the lookup.
        /// </summary>
        virtual protected DalsalorAccountProperties AccountProperties
        {
            get
            {
                Account dalsalorAccountInfo = at.dD.dK.eA(Shipment.SiteName).GetAccount(Shipment.ShipmentInfo.SiteAccount);
                // If the account has no stored properties, they are read from the account.
                // Otherwise the stored item is cast, and it is null if it is not a
                // DalsalorAccountProperties.
                if (dalsalorAccountInfo.AccountProperties == null ||
                    dalsalorAccountInfo.AccountProperties.Item == null)
                {
                    return DalsalorAccounts.DalsalorAccountRepository.GetDalsalorAccountProperties(dalsalorAccountInfo);
                }

                return dalsalorAccountInfo.AccountProperties.Item as DalsalorAccountProperties;
            }
        }

        /// <summary>
        /// Backing cache for FinalMileDeliveryCarrier; null until first computed.
        /// </summary>
        private SurePostFinalMileDeliveryCarrier? finalMileDeliveryCarrier;
        /// <summary>
        /// This is worked out once and kept for later calls. It stays null for a service that is not ground USPS.
        /// </summary>
        public virtual SurePostFinalMileDeliveryCarrier? FinalMileDeliveryCarrier
        {
            get
            {
                if (specialServices.IsGroundUsps)
                {
                    if (!finalMileDeliveryCarrier.HasValue)
                    {
                        // otherwise determine through the zip code & zone...
                        // only need to do this once...
                        if (!this.finalMileDeliveryCarrier.HasValue)
                        {
                            // Computed at most once per shipper; unless the package has a PO Box
                            // service, this reads Rate.Zone, so Rate must be set by then.
                            this.finalMileDeliveryCarrier = DetermineFinalMileDeliveryCarrier();
                        }
                    }
                }

                return finalMileDeliveryCarrier;
            }
        }

        /// <summary>
        /// A PO Box or a zone of 9 or more goes to USPS. Otherwise the zip lookup decides, and DALSALOR
        /// is used when the zip is not found.
        /// </summary>
        virtual protected SurePostFinalMileDeliveryCarrier DetermineFinalMileDeliveryCarrier()
        {
            if (Shipment.HasPackageSpecialService(Package.PackageIdentifier.PackageNumber, "PO Box"))
            {
                return SurePostFinalMileDeliveryCarrier.USPS;
            }

            // Example: zone 12 goes to USPS at once; zone 5 goes on to the zip lookup.
            int zoneNumber = Rate.Zone.ZoneNumber;
            if (zoneNumber >= 9)
            {
                return SurePostFinalMileDeliveryCarrier.USPS;
            }

            // This uses GetOptionsByOtherOptions, unlike the PO Box check in GetRouteCode, which
            // uses GetOptionsByPostalCodeOnly.
            var zipInfo = SurePostFinalMileRepository.GetOptionsByOtherOptions(Shipment.ShipmentInfo.ShipToAddress.PostalCode);
            if (zipInfo != null)
            {
                return zipInfo.Carrier;
            }

            // An unknown zip defaults to DALSALOR rather than failing.
            return SurePostFinalMileDeliveryCarrier.DALSALOR;
        }
    }
}
