using System;
using System.Collections.Generic;
using System.Data;
using App.Shipping.Support;
using Bx;
using WeltaZo.Data;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources;

namespace rN
{
    /// <summary>
    /// Loads a stored shipment: its order, addresses, service (the carrier's code of the requested
    /// site service until it ships), account, status and rated totals,
    /// its packages with their ship results, special services, commodities, hazmat and SWOG orders,
    /// its shipment-level special services, its reference addresses and its export.
    /// </summary>
    internal static class yW
    {
        /// <summary>The shipment, or null when the site has no such order and shipment.</summary>
        public static WeltaZo.Core.Shipment yX(ShipmentIdentifier identifier)
        {
            const string shipmentSql = @"
                        select 
                            ShipmentId, ShipmentNumber, OrderNumber, SiteName, ShipmentStatus, TotalPackages,
                            ShipToCustomer, ShipToCompany, ShipToContact, ShipToAddress1, ShipToAddress2, ShipToAddress3,
                            ShipToCity, ShipToState, ShipToZip, CountryName as ShipToCountryName, ShipToPhone, ShipToReference, EmailAddressTo,
                            FromCompany, FromContact, FromAddress1, FromCity, FromState, FromZip, FromPhone, FromReference, EmailAddressFrom,
                            RequestedService, coalesce(ActualService, RequestedCarrierService.ServiceCode) as ActualService, CarrierAbbreviation, AccountName, AccountNumber, WorkstationName,
                            MasterTrackingNumber, RouteCode, Zone_Id, ShipmentHandlingCharge, TotalShipWeight, TotalActualWeight,
                            TotalShipPubRate, TotalShipNegRate, SpmtSSPubRate, SpmtSSNegRate, TotalPkgSSPubRate, TotalPkgSSNegRate,
                            GrandTotalPubRate, GrandTotalNegRate,
                            ProductCode, InternalShipmentNumber, ReferenceS1, ReferenceS2, ReferenceS3, ReferenceS4
                        from 
                            rstSites 
                            inner join rstOrders on SiteId = rstOrders.Site_Id and SiteName = @siteName
                            inner join rstShipments on OrderId = Order_Id and OrderNumber = @orderNumber and ShipmentNumber = @shipmentNumber
                            left join rstCountries on CountryId = ShipToCountry_Id
                            left join rstSiteAccounts on SiteAccountId = SiteAccount_Id
                            left join rstCarrierServices on CarrierServiceId = CarrierService_Id
                            left join rstSiteCarriers on SiteCarrierId = rstSiteAccounts.SiteCarrier_Id
                            left join rstCarriers on CarrierId = coalesce(rstCarrierServices.Carrier_Id, rstSiteCarriers.Carrier_Id)
                            left join rstWorkstations on WorkstationId = Workstation_Id
                            left join rstSiteServices RequestedSiteService on RequestedSiteService.Site_Id = SiteId and RequestedSiteService.SiteServiceCode = RequestedService
                            left join rstCompanyServices RequestedCompanyService on CompanyServiceId = RequestedSiteService.CompanyService_ID
                            left join rstCarrierServices RequestedCarrierService on RequestedCarrierService.CarrierServiceID = RequestedCompanyService.CarrierService_ID
                        ";
            var parameters = new StatementParameters();
            parameters.Add("@siteName", identifier.SiteName);
            parameters.Add("@orderNumber", identifier.OrderNumber);
            parameters.Add("@shipmentNumber", identifier.ShipmentNumber);

            using (var db = new DatabaseClient(DataSources.WeltaZo))
            {
                Shipment info;
                int shipmentId;
                using (IDataReader reader = db.ExecuteReader(shipmentSql, parameters))
                {
                    if (!reader.Read())
                    {
                        return null;
                    }
                    shipmentId = Convert.ToInt32(reader["ShipmentId"]);
                    var service = new SiteService
                    {
                        CarrierAbbreviation = Text(reader, "CarrierAbbreviation"),
                        SiteServiceCode = Text(reader, "RequestedService"),
                        CarrierServiceCode = Text(reader, "ActualService")
                    };
                    info = new Shipment
                    {
                        ShipmentIdentifier = new ShipmentIdentifier { SiteName = Text(reader, "SiteName"), OrderNumber = Text(reader, "OrderNumber"), ShipmentNumber = Text(reader, "ShipmentNumber") },
                        ShipmentStatus = ShipmentHelpers.ParseEnum(StatusName(reader["ShipmentStatus"]), default(ShipmentStatus)),
                        PackageCountForLabels = ShipmentHelpers.fr(reader["TotalPackages"]),
                        RequestedService = new RequestedService { Item = service },
                        SiteAccount = new AccountIdentifier { SiteName = Text(reader, "SiteName"), CarrierAbbreviation = service.CarrierAbbreviation, SiteAccountName = Text(reader, "AccountName"), SiteAccountNumber = Text(reader, "AccountNumber") },
                        ShipToAddress = new Address
                        {
                            CustomerName = Text(reader, "ShipToCustomer"), CompanyName = Text(reader, "ShipToCompany"), ContactName = Text(reader, "ShipToContact"),
                            AddressLine1 = Text(reader, "ShipToAddress1"), AddressLine2 = Text(reader, "ShipToAddress2"), AddressLine3 = Text(reader, "ShipToAddress3"),
                            City = Text(reader, "ShipToCity"), State = Text(reader, "ShipToState"), PostalCode = Text(reader, "ShipToZip"), CountryName = Text(reader, "ShipToCountryName"),
                            PhoneNumber = Text(reader, "ShipToPhone"), ReferenceNumber = Text(reader, "ShipToReference"), EmailAddress = Text(reader, "EmailAddressTo")
                        },
                        ShipFromAddress = new Address
                        {
                            CompanyName = Text(reader, "FromCompany"), ContactName = Text(reader, "FromContact"), AddressLine1 = Text(reader, "FromAddress1"),
                            City = Text(reader, "FromCity"), State = Text(reader, "FromState"), PostalCode = Text(reader, "FromZip"),
                            PhoneNumber = Text(reader, "FromPhone"), ReferenceNumber = Text(reader, "FromReference"), EmailAddress = Text(reader, "EmailAddressFrom")
                        },
                        ShippedAtWorkstation = Text(reader, "WorkstationName"),
                        ShipmentHandlingCharge = ShipmentHelpers.fs(reader["ShipmentHandlingCharge"], 0m),
                        Reference = new ShipmentReference
                        {
                            ProductCode = Text(reader, "ProductCode"), InternalShipmentNumber = Text(reader, "InternalShipmentNumber"),
                            ReferenceS1 = Text(reader, "ReferenceS1"), ReferenceS2 = Text(reader, "ReferenceS2"), ReferenceS3 = Text(reader, "ReferenceS3"), ReferenceS4 = Text(reader, "ReferenceS4")
                        },
                        ShipResult = new ShipmentShipResult
                        {
                            ShippingService = service,
                            MasterTrackingNumber = Text(reader, "MasterTrackingNumber"),
                            RouteCode = Text(reader, "RouteCode"),
                            Zone = ShipmentHelpers.fr(reader["Zone_Id"]),
                            TotalPackages = ShipmentHelpers.fr(reader["TotalPackages"]),
                            ShipmentHandlingCharge = ShipmentHelpers.fs(reader["ShipmentHandlingCharge"], 0m),
                            TotalShipWeight = ShipmentHelpers.fs(reader["TotalShipWeight"], 0m),
                            TotalActualWeight = ShipmentHelpers.fs(reader["TotalActualWeight"], 0m),
                            TotalShipPubRate = ShipmentHelpers.fs(reader["TotalShipPubRate"], 0m),
                            TotalShipNegRate = ShipmentHelpers.fs(reader["TotalShipNegRate"], 0m),
                            ShipmentSpecialServicePubRate = ShipmentHelpers.fs(reader["SpmtSSPubRate"], 0m),
                            ShipmentSpecialServiceNegRate = ShipmentHelpers.fs(reader["SpmtSSNegRate"], 0m),
                            TotalPackageSpecialServicePubRate = ShipmentHelpers.fs(reader["TotalPkgSSPubRate"], 0m),
                            TotalPackageSpecialServiceNegRate = ShipmentHelpers.fs(reader["TotalPkgSSNegRate"], 0m),
                            GrandTotalPubRate = ShipmentHelpers.fs(reader["GrandTotalPubRate"], 0m),
                            GrandTotalNegRate = ShipmentHelpers.fs(reader["GrandTotalNegRate"], 0m)
                        }
                    };
                }

                info.Packages = LoadPackages(db, info.ShipmentIdentifier, shipmentId);
                info.SpecialServices = LoadSpecialServices(db, info.ShipmentIdentifier.SiteName, service: info.ShipResult.ShippingService, shipmentId: shipmentId);
                foreach (var package in info.Packages)
                {
                    package.SpecialServices = LoadPackageSpecialServices(db, info.ShipmentIdentifier.SiteName, info.ShipResult.ShippingService, package.InternalIdentifier);
                    package.PackageCommodityList = LoadPackageCommodities(db, package.InternalIdentifier);
                    package.PackageHazmatList = LoadPackageHazmat(db, package.InternalIdentifier);
                    package.SwogOrders = LoadSwogOrders(db, package.PackageIdentifier);
                }
                info.ReferenceAddresses = LoadReferenceAddresses(db, shipmentId);
                info.ShipmentExport = LoadShipmentExport(db, shipmentId);
                return new WeltaZo.Core.Shipment(info, shipmentId);
            }
        }

        private static Package[] LoadPackages(DatabaseClient db, ShipmentIdentifier identifier, int shipmentId)
        {
            const string packageSql = @"
                        select 
                            PackageId, PackageNumber, [Status], TrackingNumber, ActualWeight, ShipWeight, Length, Width, Height,
                            DimWeightFactor, FreightClass, ShipPubRate, ShipNegRate, PackageHandlingCharge, DimUOM,
                            InvoiceNumber, Picker, Packer, ReferenceP1, ReferenceP2, Shipper, ShipDateTime
                        from rstPackages 
                        where Shipment_Id = @shipmentId
                        order by PackageNumber
                        ";
            var parameters = new StatementParameters();
            parameters.Add("@shipmentId", shipmentId);
            var packages = new List<Package>();
            using (IDataReader reader = db.ExecuteReader(packageSql, parameters))
            {
                while (reader.Read())
                {
                    var package = new Package
                    {
                        PackageIdentifier = new PackageIdentifier { SiteName = identifier.SiteName, OrderNumber = identifier.OrderNumber, ShipmentNumber = identifier.ShipmentNumber, PackageNumber = ShipmentHelpers.fr(reader["PackageNumber"]) },
                        InternalIdentifier = Convert.ToInt32(reader["PackageId"]),
                        Status = ShipmentHelpers.ParseEnum(StatusName(reader["Status"]), default(PackageStatus)),
                        ActualWeight = ShipmentHelpers.fs(reader["ActualWeight"], 0m),
                        Length = (int)ShipmentHelpers.fs(reader["Length"], 0m),
                        Width = (int)ShipmentHelpers.fs(reader["Width"], 0m),
                        Height = (int)ShipmentHelpers.fs(reader["Height"], 0m),
                        DimWeightFactor = ShipmentHelpers.fr(reader["DimWeightFactor"]),
                        FreightClass = Text(reader, "FreightClass"),
                        DimUOM = Text(reader, "DimUOM"),
                        PackageHandlingCharge = ShipmentHelpers.fs(reader["PackageHandlingCharge"], 0m),
                        Reference = new PackageReference
                        {
                            InvoiceNumber = Text(reader, "InvoiceNumber"), Picker = Text(reader, "Picker"), Packer = Text(reader, "Packer"),
                            ReferenceP1 = Text(reader, "ReferenceP1"), ReferenceP2 = Text(reader, "ReferenceP2"), Shipper = Text(reader, "Shipper")
                        },
                        ShipResult = new PackageShipResult
                        {
                            TrackingNumber = Text(reader, "TrackingNumber"),
                            ShipWeight = ShipmentHelpers.fs(reader["ShipWeight"], 0m),
                            ShipPubRate = ShipmentHelpers.fs(reader["ShipPubRate"], 0m),
                            ShipNegRate = ShipmentHelpers.fs(reader["ShipNegRate"], 0m)
                        }
                    };
                    if (!DatabaseClient.IsNull(reader["ShipDateTime"]))
                    {
                        package.ShipDateTime = new PackageShipDateTime { Date = Convert.ToDateTime(reader["ShipDateTime"]) };
                    }
                    packages.Add(package);
                }
            }
            return packages.ToArray();
        }

        private static SpecialService[] LoadSpecialServices(DatabaseClient db, string siteName, SiteService service, int shipmentId)
        {
            const string specialServiceSql = @"
                        select SpecialServiceName, SSPubCharge, SSNegCharge
                        from 
                            rstShipmentSpecialServices 
                            inner join rstSpecialServices on SpecialServiceId = SpecialService_Id
                        where Shipment_Id = @shipmentId
                        ";
            var parameters = new StatementParameters();
            parameters.Add("@shipmentId", shipmentId);
            var specialServices = new List<SpecialService>();
            using (IDataReader reader = db.ExecuteReader(specialServiceSql, parameters))
            {
                while (reader.Read())
                {
                    specialServices.Add(new SpecialService
                    {
                        SiteName = siteName,
                        SiteService = service,
                        SpecialServiceName = Text(reader, "SpecialServiceName"),
                        PubCharge = ShipmentHelpers.fs(reader["SSPubCharge"], 0m),
                        NegCharge = ShipmentHelpers.fs(reader["SSNegCharge"], 0m),
                        SpecialServiceType = SpecialServiceType.Shipment
                    });
                }
            }
            return specialServices.ToArray();
        }

        private static SpecialService[] LoadPackageSpecialServices(DatabaseClient db, string siteName, SiteService service, int packageId)
        {
            const string specialServiceSql = @"
                        select SpecialServiceName, SSPubCharge, SSNegCharge
                        from 
                            rstPackageSpecialServices 
                            inner join rstSpecialServices on SpecialServiceId = SpecialService_Id
                        where Package_Id = @packageId
                        ";
            var parameters = new StatementParameters();
            parameters.Add("@packageId", packageId);
            var specialServices = new List<SpecialService>();
            using (IDataReader reader = db.ExecuteReader(specialServiceSql, parameters))
            {
                while (reader.Read())
                {
                    specialServices.Add(new SpecialService
                    {
                        SiteName = siteName,
                        SiteService = service,
                        SpecialServiceName = Text(reader, "SpecialServiceName"),
                        PubCharge = ShipmentHelpers.fs(reader["SSPubCharge"], 0m),
                        NegCharge = ShipmentHelpers.fs(reader["SSNegCharge"], 0m),
                        SpecialServiceType = SpecialServiceType.Package
                    });
                }
            }
            return specialServices.ToArray();
        }

        /// <summary>
        /// The shipment's reference addresses, their type from the stored code (xV.yq).
        /// </summary>
        private static Address[] LoadReferenceAddresses(DatabaseClient db, int shipmentId)
        {
            const string addressSql = @"
                        select 
                            ReferenceType, ReferenceCustomer, ReferenceCompany, ReferenceContact, ReferenceAddress1, ReferenceAddress2, ReferenceAddress3,
                            ReferenceCity, ReferenceState, ReferenceZip, CountryName, ReferencePhone, ReferenceNumber, ReferenceFax, ReferenceEmail
                        from 
                            rstShipmentReferenceAddresses 
                            left join rstCountries on CountryId = ReferenceCountry_ID
                        where Shipment_Id = @shipmentId
                        ";
            var parameters = new StatementParameters();
            parameters.Add("@shipmentId", shipmentId);
            var addresses = new List<Address>();
            using (IDataReader reader = db.ExecuteReader(addressSql, parameters))
            {
                while (reader.Read())
                {
                    addresses.Add(new Address
                    {
                        AddressType = xV.yq(Text(reader, "ReferenceType")),
                        CustomerName = Text(reader, "ReferenceCustomer"), CompanyName = Text(reader, "ReferenceCompany"), ContactName = Text(reader, "ReferenceContact"),
                        AddressLine1 = Text(reader, "ReferenceAddress1"), AddressLine2 = Text(reader, "ReferenceAddress2"), AddressLine3 = Text(reader, "ReferenceAddress3"),
                        City = Text(reader, "ReferenceCity"), State = Text(reader, "ReferenceState"), PostalCode = Text(reader, "ReferenceZip"), CountryName = Text(reader, "CountryName"),
                        PhoneNumber = Text(reader, "ReferencePhone"), ReferenceNumber = Text(reader, "ReferenceNumber"), FaxNumber = Text(reader, "ReferenceFax"), EmailAddress = Text(reader, "ReferenceEmail")
                    });
                }
            }
            return addresses.ToArray();
        }

        /// <summary>
        /// The package's commodities as PackageDataProvider.AddPackageCommodity stores them (the country of
        /// manufacture in MfrCountry).
        /// </summary>
        private static PackageCommodity[] LoadPackageCommodities(DatabaseClient db, int packageId)
        {
            const string commoditySql = "select * from rstPackageCommodities where Package_Id = @packageId order by PackageCommodityID";
            var parameters = new StatementParameters();
            parameters.Add("@packageId", packageId);
            var commodities = new List<PackageCommodity>();
            using (IDataReader reader = db.ExecuteReader(commoditySql, parameters))
            {
                while (reader.Read())
                {
                    commodities.Add(new PackageCommodity
                    {
                        PartNumber = Text(reader, "PartNumber"), InvoiceLineNumber = ShipmentHelpers.fr(reader["InvoiceLineNumber"]), CommodityDesc = Text(reader, "CommodityDesc"),
                        CommodityQuantity = (int)ShipmentHelpers.fs(reader["CommodityQuantity"], 0m), CommodityUOM = Text(reader, "CommodityUOM"),
                        CommodityWeight = ShipmentHelpers.fs(reader["CommodityWeight"], 0m), CommodityValue = ShipmentHelpers.fs(reader["CommodityValue"], 0m),
                        CommodityRemarks = Text(reader, "CommodityRemarks"), CommodityCurrencyType = Text(reader, "CommodityCurrencyType"),
                        CommodityCONumber = Text(reader, "CommodityCONumber"), CommodityCOType = Text(reader, "CommodityCOType"), CountryOfManufacture = Text(reader, "MfrCountry"),
                        HarmonizedCode = Text(reader, "HarmonizedCode"), MarksAndNumbers = Text(reader, "MarksAndNumbers"), EECAgreement = ShipmentHelpers.fy(reader["EECAgreement"]),
                        EFTAAgreement = ShipmentHelpers.fy(reader["EFTAAgreement"]), NAFTAAgreement = ShipmentHelpers.fy(reader["NAFTAAgreement"]),
                        LicenseExceptionSymbol = Text(reader, "LicenseExceptionSymbol"), LicenseExportNumber = Text(reader, "LicenseExportNumber"),
                        LicenseExpirationDate = DatabaseClient.IsNullOrEmpty(reader["LicenseExpirationDate"]) ? (DateTime?)null : ShipmentHelpers.fq(reader["LicenseExpirationDate"], DateTime.MinValue),
                        ECCN = Text(reader, "ECCN"), SEDRequired = ShipmentHelpers.fy(reader["SEDRequired"]), SEDLineAmount = Amount(reader, "SEDLineAmount"),
                        ScheduleBCode = Text(reader, "ScheduleBCode"), ScheduleB1UOM = Text(reader, "ScheduleB1UOM"), ScheduleB1Quantity = (int)ShipmentHelpers.fs(reader["ScheduleB1Quantity"], 0m),
                        ScheduleB2UOM = Text(reader, "ScheduleB2UOM"), ScheduleB2Quantity = (int)ShipmentHelpers.fs(reader["ScheduleB2Quantity"], 0m),
                        NAFTAPrefCriterion = Text(reader, "NAFTAPrefCriterion"), NAFTAProducer = Text(reader, "NAFTAProducer"), NAFTANetCost = Text(reader, "NAFTANetCost"),
                        ProducerOfGoodsCode = Text(reader, "ProducerOfGoodsCode"), NetCostRVCBegDate = Text(reader, "NetCostRVCBegDate"), NetCostRVCEndDate = Text(reader, "NetCostRVCEndDate"),
                        SalesOrderNumber = Text(reader, "SalesOrderNumber"), SalesOrderQuantity = (int)ShipmentHelpers.fs(reader["SalesOrderQty"], 0m)
                    });
                }
            }
            return commodities.ToArray();
        }

        /// <summary>
        /// The package's hazmat lines as PackageDataProvider.AddPackageHazmat stores them (a space where there is no regulation indicator).
        /// </summary>
        private static PackageHazmat[] LoadPackageHazmat(DatabaseClient db, int packageId)
        {
            const string hazmatSql = "select * from rstPackageHazmat where Package_ID = @packageId";
            var parameters = new StatementParameters();
            parameters.Add("@packageId", packageId);
            var hazmat = new List<PackageHazmat>();
            using (IDataReader reader = db.ExecuteReader(hazmatSql, parameters))
            {
                while (reader.Read())
                {
                    hazmat.Add(new PackageHazmat
                    {
                        RegulationIndicator = Code<RegulationIndicator>(reader, "RegulationIndicator"), ProperShippingName = Text(reader, "ProperShippingName"),
                        TechnicalName = Text(reader, "TechnicalName"), ClassDivisionNumber = Text(reader, "ClassDivisionNumber"), SubriskClass = Text(reader, "SubriskClass"),
                        UNIDNumber = Text(reader, "UNIDNumber"), ADRItemNumber = Text(reader, "ADRItemNumber"), Quantity = ShipmentHelpers.fs(reader["Quantity"], 0m),
                        UnitOfMeasure = Text(reader, "UnitOfMeasure"), ReportableQuantity = Text(reader, "ReportableQuantity"), PackingType = Text(reader, "PackingType"),
                        PackingGroup = Text(reader, "PackingGroup"), PackingInstructions = Text(reader, "PackingInstructions"), PackagingType = Text(reader, "PackagingType"),
                        LabelsRequired = Text(reader, "LabelsRequired"), TransportationMode = Text(reader, "TransportationMode"), HandlingInformation = Text(reader, "HandlingInformation"),
                        AuthorizedContactName = Text(reader, "AuthorizedContactName"), AuthorizedContactTitle = Text(reader, "AuthorizedContactTitle"),
                        EmergencyPhone = Text(reader, "EmergencyPhone"), PlaceOfSignature = Text(reader, "PlaceOfSignature"), DGPackagesInShipment = ShipmentHelpers.fr(reader["DGPackagesInShipment"]),
                        CargoAircraftOnlyFlag = ShipmentHelpers.fy(reader["CargoAircraftOnlyFlag"]), ConcentrationPercent = ShipmentHelpers.fr(reader["ConcentrationPercent"]),
                        AllPackedInOneFlag = ShipmentHelpers.fy(reader["AllPackedInOneFlag"]),
                        OverpackFlag = DatabaseClient.IsNull(reader["OverpackFlag"]) ? (bool?)null : ShipmentHelpers.fy(reader["OverpackFlag"]),
                        NumberOfOverpacks = ShipmentHelpers.fr(reader["NumberOfOverpacks"]), ConsignOfOverpacks = Text(reader, "ConsignOfOverpacks"),
                        OuterContPackingType = Text(reader, "OuterContPackingType"), DGAuthorization = Text(reader, "DGAuthorization"), RARadionuclideName = Text(reader, "RARadionuclideName"),
                        RAActivity = Text(reader, "RAActivity"), RAActivityMeasurement = Text(reader, "RAActivityMeasurement"), TransportIndex = Text(reader, "TransportIndex"),
                        SurfaceReading = Text(reader, "SurfaceReading"), DimUnits = Text(reader, "DimUnits"), PhysicalForm = Text(reader, "PhysicalForm"),
                        ChemicalFormFormula = Text(reader, "ChemicalFormFormula"), RAMaterialsIndicator = Text(reader, "RAMaterialsIndicator"), ResponsibleParty = Text(reader, "ResponsibleParty"),
                        InfectiousPhone = Text(reader, "InfectiousPhone"), A81Flag = ShipmentHelpers.fy(reader["A81Flag"]), DGPackageLength = ShipmentHelpers.fr(reader["DGPackageLength"]),
                        DGPackageWidth = ShipmentHelpers.fr(reader["DGPackageWidth"]), DGPackageHeight = ShipmentHelpers.fr(reader["DGPackageHeight"]),
                        EmergencyPhoneContact = Text(reader, "EmergencyPhoneContact"), QValue = Amount(reader, "QValue"),
                        PackagingTypeQuantity = ShipmentHelpers.fr(reader["PackagingTypeQuantity"]), RegulatoryQuantityCode = Text(reader, "RegulatoryQuantityCode")
                    });
                }
            }
            return hazmat.ToArray();
        }

        /// <summary>
        /// The package's SWOG orders: the rstSwog rows that PackageDataProvider.SaveSwogOrder keys on the package's
        /// site, order (the master order), shipment and package number.
        /// </summary>
        private static SwogOrder[] LoadSwogOrders(DatabaseClient db, PackageIdentifier identifier)
        {
            const string swogSql = @"
                        select OrderNumber, ProductCode, PackageNumber, SwogRef1, SwogRef2, SwogRef3, SwogRef4
                        from rstSwog
                        where SiteName = @siteName and MasterOrderNumber = @orderNumber and ShipmentNumber = @shipmentNumber and PackageNumber = @packageNumber
                        order by SwogId
                        ";
            var parameters = new StatementParameters();
            parameters.Add("@siteName", identifier.SiteName);
            parameters.Add("@orderNumber", identifier.OrderNumber);
            parameters.Add("@shipmentNumber", identifier.ShipmentNumber);
            parameters.Add("@packageNumber", identifier.PackageNumber);
            var orders = new List<SwogOrder>();
            using (IDataReader reader = db.ExecuteReader(swogSql, parameters))
            {
                while (reader.Read())
                {
                    orders.Add(new SwogOrder
                    {
                        OrderNumber = Text(reader, "OrderNumber"), ProductCode = Text(reader, "ProductCode"), PackageNumber = ShipmentHelpers.fr(reader["PackageNumber"]),
                        SwogRef1 = Text(reader, "SwogRef1"), SwogRef2 = Text(reader, "SwogRef2"), SwogRef3 = Text(reader, "SwogRef3"), SwogRef4 = Text(reader, "SwogRef4")
                    });
                }
            }
            return orders.ToArray();
        }

        /// <summary>
        /// The shipment's export as xV.yn stores it (its countries by their id, an unset AES filing status as Z), or null
        /// when it has none.
        /// </summary>
        private static ShipmentExport LoadShipmentExport(DatabaseClient db, int shipmentId)
        {
            const string exportSql = @"
                        select 
                            rstShipmentExports.*, UltDest.CountryName as UltDestCountryName, CommodityOrigin.CountryName as CommodityOriginCountryName
                        from 
                            rstShipmentExports 
                            left join rstCountries UltDest on UltDest.CountryId = UltDestCountry_ID
                            left join rstCountries CommodityOrigin on CommodityOrigin.CountryId = CommodityOriginCountry_ID
                        where Shipment_ID = @shipmentId
                        ";
            var parameters = new StatementParameters();
            parameters.Add("@shipmentId", shipmentId);
            using (IDataReader reader = db.ExecuteReader(exportSql, parameters))
            {
                if (!reader.Read())
                {
                    return null;
                }
                return new ShipmentExport
                {
                    UltimateDestinationCountryName = Text(reader, "UltDestCountryName"),
                    CommodityOrigin = new ShipmentExportCommodityOrigin { CountryName = Text(reader, "CommodityOriginCountryName"), Type = Code<CommodityOriginType>(reader, "COType"), Code = Text(reader, "COCode") },
                    SenderIdentificationNumber = new IdentificationNumber { Number = Text(reader, "SenderEIN"), Type = ShipmentHelpers.ParseEnum(reader["SenderIDType"], default(IdentificationNumberType)) },
                    ExporterIdentificationNumber = new IdentificationNumber { Number = Text(reader, "ExporterEIN"), Type = ShipmentHelpers.ParseEnum(reader["ExporterIDType"], default(IdentificationNumberType)) },
                    RecipientIdentificationNumber = new IdentificationNumber { Number = Text(reader, "RecipientEIN") },
                    IsPartiesRelated = ShipmentHelpers.fy(reader["PartiesRelated"]), DescriptionOfGoods = Text(reader, "DescriptionOfGoods"),
                    TermsOfShipment = Code<TermsOfShipment>(reader, "TermsOfShipment"), ReasonForExport = Text(reader, "ReasonForExport"),
                    CurrencyType = Text(reader, "CurrencyType"), CurrencyRate = Text(reader, "CurrencyRate"), FTSRExcemptionNumber = Text(reader, "FTSRExcemptionNumber"),
                    XTNSuffixNumber = Text(reader, "XTNSuffixNumber"), IsDocumentsOnly = ShipmentHelpers.fy(reader["DocumentsOnlyFlag"]), DocumentType = Text(reader, "DocumentType"),
                    IsNAFTA = ShipmentHelpers.fy(reader["NAFTAFlag"]), CommercialInvoiceFlag = ShipmentHelpers.fy(reader["CIFlag"]),
                    CommercialInvoice = new ShipmentExportCommercialInvoice
                    {
                        InvoiceType = Code<CommercialInvoiceType>(reader, "CIType"), FreightCharge = Amount(reader, "CIFreightCharge"),
                        FreightChargeType = Code<FreightChargeType>(reader, "CIFreightChargeType"), InsuranceCharge = Amount(reader, "CIInsuranceCharge"),
                        InsuranceChargeType = Code<FreightChargeType>(reader, "CIInsuranceChargeType"), OtherCharge = Amount(reader, "CIOtherCharge"),
                        NumberOfTransactions = DatabaseClient.IsNull(reader["CITransCount"]) ? (int?)null : ShipmentHelpers.fr(reader["CITransCount"]),
                        MiscCharge = Text(reader, "CIMiscCharge"), DiscountRebate = Amount(reader, "CIDiscountRebate"), InvoiceNumber = Text(reader, "CINumber"),
                        DeclarationStatement = Text(reader, "CIDeclarationStatement"), DestControlStatement = Text(reader, "CIDestControlStatement"), AdditionalComments = Text(reader, "CIAdditionalComments")
                    },
                    AESFilingStatus = Code<AESFilingStatus>(reader, "AESFilingStatus"), AESTransNumber = Text(reader, "AESTransNumber"),
                    IsRoutedTransaction = ShipmentHelpers.fy(reader["RoutedTransIndicator"]), ExportInformationCode = Code<ExportInformationCode>(reader, "ExportInformationCode"),
                    IsPowerOfAttorney = ShipmentHelpers.fy(reader["PowerOfAttorney"]), PackagingType = Text(reader, "PackagingType"),
                    AcSmtPowerOfAttorneyCategoryCd = Text(reader, "AcSmtPowerOfAttorneyCategoryCd"), AESExemptionLegend = Text(reader, "AESExemptionLegend"),
                    UltimateConsigneeType = Text(reader, "UltimateConsigneeType"), USStateofOriginCode = Text(reader, "USStateofOriginCode"), InbondCode = Text(reader, "InbondCode"),
                    InbondNumber = Text(reader, "InbondNumber"), FTZIdentifier = Text(reader, "FTZIdentifier"), ApprovedCommunityMemberNum = Text(reader, "ApprovedCommunityMemberNum"),
                    DDTCUSMLCategoryCode = Text(reader, "DDTCUSMLCategoryCode"), DDTCEligiblePartyCertificationInd = Text(reader, "DDTCEligiblePartyCertificationInd"),
                    LicenseType = Text(reader, "LicenseType"), DDTCRegistrationNum = Text(reader, "DDTCRegistrationNum"), ForeignDomesticOriginInd = Text(reader, "ForeignDomesticOriginInd"),
                    DDTCQuantity = ShipmentHelpers.fr(reader["DDTCQuantity"]), DDTCUnitofMeasureCode = Text(reader, "DDTCUnitofMeasureCode"),
                    LicenseLineValue = Amount(reader, "LicenseLineValue"), DDTCSignificantMilitaryEquipmentSMEInd = Text(reader, "DDTCSignificantMilitaryEquipmentSMEInd")
                };
            }
        }

        /// <summary>
        /// The data store keeps the statuses its procedures set as codes (SHIP, HOLD, CLOSE, VOID); other statuses by their
        /// name.
        /// </summary>
        private static string StatusName(object status)
        {
            switch (status.ToString().Trim().ToUpperInvariant())
            {
                case "SHIP": return "Shipped";
                case "HOLD": return "Held";
                case "CLOSE": return "Closed";
                case "VOID": return "Voided";
                default: return status.ToString();
            }
        }

        private static string Text(IDataReader reader, string column)
        {
            return reader[column].ToString();
        }

        /// <summary>The column's number, or null where it holds none.</summary>
        private static decimal? Amount(IDataReader reader, string column)
        {
            return DatabaseClient.IsNullOrEmpty(reader[column]) ? (decimal?)null : ShipmentHelpers.fs(reader[column], 0m);
        }

        /// <summary>The member of the enumeration that the column names, or null where it names none.</summary>
        private static T? Code<T>(IDataReader reader, string column) where T : struct
        {
            T value;
            return Enum.TryParse(Text(reader, column).Trim(), true, out value) && Enum.IsDefined(typeof(T), value) ? value : (T?)null;
        }
    }
}
