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
    internal class DalsalorPackageShipperDom : gx
    {
        private readonly aen specialServices;

        public DalsalorPackageShipperDom(Shipment shipment, Package package) : base(shipment, package)
        {
            specialServices = new aen(gC.SiteName, gQ(gC));
        }

        /// <summary>
        /// When aeG is set, the tracking number comes from the final-mile builder. This requires a
        /// final-mile carrier, otherwise it throws.
        /// </summary>
        protected override string gT()
        {
            if (specialServices.aeG)
            {
                if (!FinalMileDeliveryCarrier.HasValue)
                {
                    throw new CarrierModuleException("Unable to determine tracking number for Final Mile Delivery");
                }
                return new ahP(gC, gE, FinalMileDeliveryCarrier.Value).gT();
            }
            return new ahD(gC, gE).gT();
        }

        protected override string gV()
        {
            if (specialServices.aeG)
            {
                if (FinalMileDeliveryCarrier.HasValue)
                {
                    if (FinalMileDeliveryCarrier.Value == SurePostFinalMileDeliveryCarrier.USPS)
                    {
                        // Only USPS final-mile packages get this number. Test-mode accounts get
                        // "T" added to it, and all other cases return an empty string.
                        string text = new ahD(gC, gE).ahH(gC.ShipmentInfo.SiteAccount.SiteAccountNumber, AccountProperties);
                        if (adZ.aea(AccountProperties, "lwsTestMode"))
                            text += "T";
                        return text;
                    }
                }
            }
            return String.Empty;
        }

        protected override string gX()
        {
            return new ahD(gC, gE).gX();
        }

        protected override string gZ()
        {
            // A PO Box package with a zone below 9 needs its destination zip to be found by aCO;
            // if it is not found, shipping fails.
            if (specialServices.aeG &&
                gN.Zone.ZoneNumber < 9 &&
                gC.HasPackageSpecialService(gE.PackageIdentifier.PackageNumber, "PO Box") &&
                aAN.aCN.aCO(gC.ShipmentInfo.ShipToAddress.PostalCode) == null)
            {
                throw new CarrierModuleException("Zip code for PO Box is not serviced by DALSALOR SurePost");
            }

            if (gC.HasPackageSpecialService("DALSALOR Packaging Type"))
            {
                au currentValue = new aR(gE).aU("DALSALOR Packaging Type");
                // Packaging type "04" weighing 1 lb or less is billed at 1 lb, and over 1 up to 2
                // lb is billed at 2 lb. The published rate is replaced per zone, and zones not
                // listed keep their rated value.
                if (currentValue != null && currentValue.aM == "04")
                {
                    #region 1 lb rate adjustments
                    if (gN.PackageWeight.ActualWeight <= Decimal.One)
                    {
                        gN.PackageWeight.ShipWeight = Decimal.One;
                        switch (gN.Zone.ZoneNumber)
                        {
                            case 81:
                                gN.PubRate = 73.80M; break;
                            case 82:
                                gN.PubRate = 76.55m; break;
                            case 83:
                                break;
                            case 84:
                                gN.PubRate = 69.21m; break;
                            case 901:
                                gN.PubRate = 83.32M; break;
                            case 902:
                                gN.PubRate = 75.19M; break;
                            case 903:
                                gN.PubRate = 94.59M; break;
                            case 904:
                                gN.PubRate = 96.17M; break;
                            case 905:
                                gN.PubRate = 91.95M; break;
                            case 906:
                                gN.PubRate = 110.23M; break;
                            case 907:
                                gN.PubRate = 144.63M; break;
                            case 908:
                                gN.PubRate = 151.56M; break;
                            case 909:
                                gN.PubRate = 77.49M; break;
                            case 910:
                                break;
                            case 911:
                                gN.PubRate = 94.45M; break;
                            case 912:
                                gN.PubRate = 90.69M; break;
                            case 913:
                                gN.PubRate = 80.49M; break;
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
                                gN.PubRate = 72.41M; break;
                            case 921:
                                gN.PubRate = 78.50M; break;
                        }
                    }
                    #endregion
                    #region 2 lb rate adjustments
                    // The lower bound keeps this block from running again on packages already
                    // handled by the 1 lb block. Packages over 2 lb skip both blocks.
                    if (gN.PackageWeight.ActualWeight > Decimal.One && gN.PackageWeight.ActualWeight <= 2)
                    {
                        gN.PackageWeight.ShipWeight = 2;
                        switch (gN.Zone.ZoneNumber)
                        {
                            case 81:
                                gN.PubRate = 80.30M; break;
                            case 82:
                                gN.PubRate = 84.05M; break;
                            case 83:
                                break;
                            case 84:
                                gN.PubRate = 72.72M; break;
                            case 901:
                                gN.PubRate = 87.612M; break;
                            case 902:
                                gN.PubRate = 83.07M; break;
                            case 903:
                                gN.PubRate = 96.60M; break;
                            case 904:
                                gN.PubRate = 103.98M; break;
                            case 905:
                                gN.PubRate = 97.42M; break;
                            case 906:
                                gN.PubRate = 147.83M; break;
                            case 907:
                                gN.PubRate = 171.26M; break;
                            case 908:
                                gN.PubRate = 180.15M; break;
                            case 909:
                                gN.PubRate = 84.07M; break;
                            case 910:
                                break;
                            case 911:
                                gN.PubRate = 108.93M; break;
                            case 912:
                                gN.PubRate = 98.75M; break;
                            case 913:
                                gN.PubRate = 89.73M; break;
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
                                gN.PubRate = 82.26M; break;
                            case 921:
                                gN.PubRate = 102.43M; break;
                        }
                    }
                    #endregion
                    // Caps the negotiated rate so it never exceeds the overridden published rate.
                    if (gN.NegRate > gN.PubRate)
                    {
                        gN.NegRate = gN.PubRate;
                    }
                }
            }

            // The rate changes above are made before this call, so they apply to whatever it
            // produces.
            return new afX(gC.ShipmentInfo).gZ();
        }

        protected override List<SpecialService> gR()
        {
            List<SpecialService> specialServiceList = new List<SpecialService>();
            // Special services that the package already carries are skipped, so none is added
            // twice.
            foreach (SpecialService specialService in specialServices.aeX(gC, gE))
            {
                if (!gC.HasPackageSpecialService(gE.PackageIdentifier.PackageNumber, specialService.SpecialServiceName))
                    specialServiceList.Add(specialService);
            }
            return specialServiceList;
        }

        protected override void gY(mT shipmentResults, mG packageResults)
        {
            // In test mode, aeG shipments are recorded by shipment ID before any notification
            // records are written.
            if (specialServices.aeG && adZ.aea(AccountProperties, "lwsTestMode"))
            {
                StatementParameters mDalsalorSurepostLink_data = new StatementParameters();
                mDalsalorSurepostLink_data.Add("@shipmentID", gC.InternalShipmentId);
                using (DatabaseClient database = new DatabaseClient(DataSources.WeltaZo))
                {
                    database.ExecuteNonQueryProcedure("pelreto_RecordSurepostTestModeShipment", mDalsalorSurepostLink_data);
                }
            }
            aR accessorialList = new aR(gC.ShipmentInfo, gE);

            if (accessorialList.aT("Quantum View Delivery Notification", "Quantum View Exception Notification", "Quantum View In-Transit Notification", "Quantum View Inbound Notification", "Quantum View Pre-Alert Notification", "Quantum View Ship Notification"))
            {
                string subjectCode = GetQuantumViewSubjectCode();

                if (!String.IsNullOrEmpty(subjectCode))
                {
                    // Subject codes "01" and "02" are recorded at shipment level, and any other
                    // non-empty code at package level.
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
                    // With no subject code, shipment-level and package-level notifications are
                    // checked separately, and each level that has any is recorded.
                    aR secondAccessorialList = new aR(gC.ShipmentInfo);
                    if (secondAccessorialList.aT("Quantum View Delivery Notification", "Quantum View Exception Notification", "Quantum View In-Transit Notification", "Quantum View Inbound Notification", "Quantum View Pre-Alert Notification", "Quantum View Ship Notification"))
                    {
                        RecordShipmentQuantumView(secondAccessorialList, subjectCode);
                    }

                    // check to see if the individual packages need records
                    aR thirdAccessorialList = new aR(gE);
                    if (thirdAccessorialList.aT("Quantum View Delivery Notification", "Quantum View Exception Notification", "Quantum View In-Transit Notification", "Quantum View Inbound Notification", "Quantum View Pre-Alert Notification", "Quantum View Ship Notification"))
                    {
                        RecordPackageQuantumView(thirdAccessorialList, subjectCode);
                    }
                }
            }

            // The base results handling always runs after the notification records, whichever
            // branch was taken.
            base.gY(shipmentResults, packageResults);
        }

        private void RecordPackageQuantumView(aR accessorials, string subjectCode)
        {
            // package accessorials only
            foreach (au accessorial in accessorials)
            {
                switch (accessorial.ay)
                {
                    case "Quantum View Delivery Notification":
                    case "Quantum View Exception Notification":
                    case "Quantum View In-Transit Notification":
                    case "Quantum View Inbound Notification":
                    case "Quantum View Pre-Alert Notification":
                    case "Quantum View Ship Notification":
                        // The list is split on commas or semicolons, and only entries that contain
                        // "@" are kept. At most the first five are stored.
                        IEnumerable<string> emailAddressList = (accessorial.aI ?? String.Empty).Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries)
                            .Where(x => x.Contains("@"));

                        int emailAddressCount = emailAddressList.Count();

                        // With no subject code, a row is written only when there are two or more
                        // addresses. A single address is not recorded.
                        if (!String.IsNullOrEmpty(subjectCode) || emailAddressCount > 1)
                        {
                            StatementParameters mDalsalorQvpackage_data = new StatementParameters();
                            mDalsalorQvpackage_data.Add("@packageID", gE.InternalIdentifier);
                            mDalsalorQvpackage_data.Add("@specialServiceName", accessorial.ay);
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
        /// Records the same notification details as the package version, but through the shipment
        /// procedure.
        /// </summary>
        private void RecordShipmentQuantumView(aR accessorials, string subjectCode)
        {
            foreach (au accessorial in accessorials)
            {
                switch (accessorial.ay)
                {
                    case "Quantum View Delivery Notification":
                    case "Quantum View Exception Notification":
                    case "Quantum View In-Transit Notification":
                    case "Quantum View Inbound Notification":
                    case "Quantum View Pre-Alert Notification":
                    case "Quantum View Ship Notification":

                        IEnumerable<string> emailAddressList = (accessorial.aI ?? String.Empty).Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries)
                            .Where(x => x.Contains("@"));

                        int emailAddressCount = emailAddressList.Count();

                        if (!String.IsNullOrEmpty(subjectCode) || emailAddressCount > 1)
                        {
                            StatementParameters mDalsalorQVshipment_data = new StatementParameters();
                            // The value given as "@shipmentID" is the package's internal
                            // identifier.
                            mDalsalorQVshipment_data.Add("@shipmentID", gE.InternalIdentifier);
                            mDalsalorQVshipment_data.Add("@specialServiceName", accessorial.ay);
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
        /// Returns the account's subject code only when the reference field it picks resolves to a
        /// non-empty value, otherwise an empty string. Codes outside "01" to "07" also give an
        /// empty string.
        /// </summary>
        private string GetQuantumViewSubjectCode()
        {
            DalsalorAccountProperties dalsalorAccountProperties = this.AccountProperties;

            String subjectValue = String.Empty;

            if (!String.IsNullOrEmpty(dalsalorAccountProperties.QuantumViewSubjectCode))
            {
                switch (dalsalorAccountProperties.QuantumViewSubjectCode)
                {
                    case "01":
                        subjectValue = App.Shipping.Support.ShipmentHelpers.gg(gC.ShipmentInfo, gE, dalsalorAccountProperties.RefField1);
                        break;
                    case "02":
                        subjectValue = App.Shipping.Support.ShipmentHelpers.gg(gC.ShipmentInfo, gE, dalsalorAccountProperties.RefField2);
                        break;
                    case "03":
                        subjectValue = App.Shipping.Support.ShipmentHelpers.gg(gC.ShipmentInfo, gE, dalsalorAccountProperties.RefField3);
                        break;
                    case "04":
                        subjectValue = App.Shipping.Support.ShipmentHelpers.gg(gC.ShipmentInfo, gE, dalsalorAccountProperties.RefField4);
                        break;
                    case "05":
                        subjectValue = App.Shipping.Support.ShipmentHelpers.gg(gC.ShipmentInfo, gE, dalsalorAccountProperties.RefField5);
                        break;
                    case "06":
                        subjectValue = App.Shipping.Support.ShipmentHelpers.gg(gC.ShipmentInfo, gE, dalsalorAccountProperties.RefField6);
                        break;
                    case "07":
                        subjectValue = App.Shipping.Support.ShipmentHelpers.gg(gC.ShipmentInfo, gE, dalsalorAccountProperties.RefField7);
                        break;
                }
            }

            if (String.IsNullOrEmpty(subjectValue))
            {
                return String.Empty;
            }

            return dalsalorAccountProperties.QuantumViewSubjectCode;
        }

        virtual protected DalsalorAccountProperties AccountProperties
        {
            get
            {
                Account dalsalorAccountInfo = at.dD.dK.eA(gC.SiteName).GetAccount(gC.ShipmentInfo.SiteAccount);
                // If the account has no stored properties, aAY builds them from the account.
                // Otherwise the stored item is cast, and it is null if it is not a
                // DalsalorAccountProperties.
                if (dalsalorAccountInfo.AccountProperties == null ||
                    dalsalorAccountInfo.AccountProperties.Item == null)
                {
                    return aAN.YS.aAY(dalsalorAccountInfo);
                }

                return dalsalorAccountInfo.AccountProperties.Item as DalsalorAccountProperties;
            }
        }

        private SurePostFinalMileDeliveryCarrier? finalMileDeliveryCarrier;
        /// <summary>
        /// This is worked out once and kept for later calls. It stays null when aeG is not set.
        /// </summary>
        public virtual SurePostFinalMileDeliveryCarrier? FinalMileDeliveryCarrier
        {
            get
            {
                if (specialServices.aeG)
                {
                    if (!finalMileDeliveryCarrier.HasValue)
                    {
                        // otherwise determine through the zip code & zone...
                        // only need to do this once...
                        if (!this.finalMileDeliveryCarrier.HasValue)
                        {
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
            if (gC.HasPackageSpecialService(gE.PackageIdentifier.PackageNumber, "PO Box"))
            {
                return SurePostFinalMileDeliveryCarrier.USPS;
            }

            int zoneNumber = gN.Zone.ZoneNumber;
            if (zoneNumber >= 9)
            {
                return SurePostFinalMileDeliveryCarrier.USPS;
            }

            var zipInfo = aAN.aCN.aCP(gC.ShipmentInfo.ShipToAddress.PostalCode);
            if (zipInfo != null)
            {
                return zipInfo.aCu;
            }

            return SurePostFinalMileDeliveryCarrier.DALSALOR;
        }
    }
}
