/*
 * Ships, rates and voids orders through Amazon Merchant Fulfillment for a single dsBaseClass
 * shipment record. CreateShipmentRequestDetails builds the request from the record (current
 * package items, dimensions in inches, weight in ounces, from-address, service options), and both
 * rating and shipping use it. Site service codes and Amazon ShippingServiceIds are translated in
 * both directions through the cached MWSShippingServicesFinder mapping. After a shipment,
 * ProcessResults copies tracking and rate into the record, and StoreData inserts the label and
 * ShipmentId into AMZ_MWS_DATA. VoidShipment reads that ShipmentId back per package, voids it and
 * deletes the row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.Linq;
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Plugins.Helpers;

namespace WeltaZo.Plugins.Amazon.MWS
{
    public class MWSShippingAgent
    {
        /// <summary>
        /// Loaded once per agent instance; supplies the automation service code, carrier
        /// abbreviation, the reference fields for order id and service group, and the fallback
        /// sender email.
        /// </summary>
        protected readonly MWSConfigurations config;
        public MWSShippingAgent()
        {
            config = MWSConfigurationsFinder.Find();
        }

        public virtual void ShipAmazonOrder(dsBaseClass.dsBaseClass dsBase)
        {
            // Checks commodities across every package, so a record with none at all returns
            // without contacting Amazon. A record whose current package alone is empty still
            // reaches GetItemList, which throws.
            if (dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable.Count == 0)
            {
                return;
            }

            // Built before either branch so both shipping paths send the same request; this throws
            // when dimensions are zero or the current package has no items.
            var shipmentRequestDetails = CreateShipmentRequestDetails(dsBase);
            var service = new MWSServiceClient();
            MWSMerchantFulfillmentService.Model.Shipment result;
            // Case-insensitive match on the configured automation code. On a match, Amazon chooses
            // the service, guided by the service group read from the configured reference field
            // and the PO box flag. Otherwise the requested site service is mapped to a specific
            // Amazon service id.
            if (string.Compare(dsBase.RequestedService, this.config.AutomationServiceCode, true) == 0)
            {
                result = service.AutomatedShip(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber, shipmentRequestDetails, GetServiceGroup(dsBase), dsBase.IsPoBox);
                // Replaces the requested service with the site code of the service Amazon actually
                // used. The required lookup throws PluginException if that id is unmapped, and in
                // that case ProcessResults is not reached.
                dsBase.RequestedService = GetSiteService(result.ShippingService.ShippingServiceId);
                ProcessResults(dsBase, result);
            }
            else
            {
                var shippingServiceId = GetAmazonServiceId(dsBase.RequestedService);
                result = service.Ship(shipmentRequestDetails, shippingServiceId);
                dsBase.RequestedService = GetSiteService(result.ShippingService.ShippingServiceId);
                ProcessResults(dsBase, result);
            }
        }

        /// <summary>
        /// Voids only the rows whose status is SHIP or HOLD, compared case-insensitively; one
        /// service client is reused for the whole loop.
        /// </summary>
        public virtual void VoidShipment(dsBaseClass.dsBaseClass dsBase)
        {
            var service = new MWSServiceClient();
            for (int i = 0; i < dsBase.ShipmentDataSet.ShipmentTable.Rows.Count; i++)
            {
                if (string.Compare(dsBase.ShipmentDataSet.ShipmentTable.Rows[i].Field<string>("Status"), "SHIP", true) == 0 || string.Compare(dsBase.ShipmentDataSet.ShipmentTable.Rows[i].Field<string>("Status"), "HOLD", true) == 0)
                {
                    // PackageNumber is stored as text, so int.Parse throws on a non-numeric value
                    // and stops the loop for the rows after it.
                    var packageNumber = int.Parse(dsBase.ShipmentDataSet.ShipmentTable.Rows[i].Field<string>("PackageNumber"));
                    var shipmentId = GetShipmentId(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber, packageNumber);
                    // Voiding comes before the delete, so if VoidPackage throws, the stored row
                    // remains and can still be found on a later attempt.
                    service.VoidPackage(shipmentId);
                    RemoveData(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber, packageNumber.ToString());
                }
            }
        }

        /// <summary>
        /// Returns the ShipmentId of the first matching AMZ_MWS_DATA row, or null when no row
        /// matches.
        /// </summary>
        protected virtual string GetShipmentId(string siteName, string orderNumber, string shipmentNumber, int packageNumber)
        {
            const string query = "select ShipmentId from AMZ_MWS_DATA where SiteName = ? and OrderNumber = ? and ShipmentNumber = ? and PackageNumber = ?";
            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var cmd = new OleDbCommand(query, conn))
                {
                    // OleDb binds the ? placeholders by position and ignores parameter names, so
                    // the Add calls must follow the order of the WHERE clause.
                    cmd.Parameters.AddWithValue("SiteName", siteName);
                    cmd.Parameters.AddWithValue("OrderNumber", orderNumber);
                    cmd.Parameters.AddWithValue("ShipmentNumber", shipmentNumber);
                    cmd.Parameters.AddWithValue("PackageNumber", packageNumber);
                    using (var r = cmd.ExecuteReader())
                    {
                        if (r.Read())
                        {
                            return r[0].ToString();
                        }
                        return null;
                    }
                }
            }
        }

        /// <summary>
        /// Deletes every row matching the four keys, so repeated inserts for the same package are
        /// all removed together.
        /// </summary>
        protected virtual void RemoveData(string siteName, string orderNumber, string shipmentNumber, string packageNumber)
        {
            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var cmd = new OleDbCommand("DELETE FROM AMZ_MWS_DATA WHERE SiteName = ? AND OrderNumber = ? AND ShipmentNumber = ? AND PackageNumber = ?", conn))
                {
                    cmd.Parameters.AddWithValue("@SiteName", siteName);
                    cmd.Parameters.AddWithValue("@OrderNumber", orderNumber);
                    cmd.Parameters.AddWithValue("@ShipmentNumber", shipmentNumber);
                    cmd.Parameters.AddWithValue("@PackageNumber", packageNumber);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        public virtual MWSMerchantFulfillmentService.Model.ShipmentRequestDetails CreateShipmentRequestDetails(dsBaseClass.dsBaseClass dsBase)
        {
            // GetAmazonOrderId and GetItemList run inside the initializer, so a missing
            // current-package item throws before the dimension check does.
            var shipmentRequestDetails = new MWSMerchantFulfillmentService.Model.ShipmentRequestDetails
            {
                AmazonOrderId = GetAmazonOrderId(dsBase),
                ItemList = GetItemList(dsBase),
                PackageDimensions = new MWSMerchantFulfillmentService.Model.PackageDimensions
                {
                    Length = (decimal)dsBase.Length,
                    Width = (decimal)dsBase.Width,
                    Height = (decimal)dsBase.Height,
                    Unit = "inches"
                }
            };
            // Any zero dimension rejects the request, for example 10 x 0 x 4.
            if (shipmentRequestDetails.PackageDimensions.Width == 0 ||
                shipmentRequestDetails.PackageDimensions.Height == 0 ||
                shipmentRequestDetails.PackageDimensions.Length == 0)
            {
                throw new PluginException(typeof(IShipmentsPlugin), "Package dimensions are required.");
            }

            shipmentRequestDetails.SellerOrderId = dsBase.OrderNumber;
            // DateTime.Parse uses the current culture and throws if ShipDate cannot be parsed.
            shipmentRequestDetails.ShipDate = DateTime.Parse(dsBase.ShipDate);
            if (dsBase.InHandDate.HasValue)
            {
                // MustArriveByDate is set only when an in-hand date exists; otherwise it is left
                // unset.
                shipmentRequestDetails.MustArriveByDate = dsBase.InHandDate.Value;
            }
            shipmentRequestDetails.ShipFromAddress = this.GetFromAddress(dsBase);
            shipmentRequestDetails.ShippingServiceOptions = GetShippingServiceOptions(dsBase);
            // ActualWeight is multiplied by 16 to give ounces, which treats it as pounds: 2.5
            // becomes 40 ounces.
            shipmentRequestDetails.Weight = new MWSMerchantFulfillmentService.Model.Weight
            {
                Value = dsBase.ActualWeight * 16,
                Unit = "ounces"
            };
            return shipmentRequestDetails;
        }

        /// <summary>
        /// Returns an empty list for any carrier other than the configured Amazon carrier;
        /// otherwise it lists one rate per eligible Amazon service that maps to a site service.
        /// </summary>
        public virtual IEnumerable<ExternalRateResult> MakeExternalRateResults(dsBaseClass.dsBaseClass dsBase, IEnumerable<SiteServiceInfo> siteServiceInfo)
        {
            var externalRateResults = new List<ExternalRateResult>();
            if (IsAmazonShipment(dsBase.CarrierAbbrev))
            {
                var shipmentRequestDetails = CreateShipmentRequestDetails(dsBase);
                var eligibleServices = new MWSServiceClient().GetEligibleServices(shipmentRequestDetails);

                // Orders the results cheapest first, then by the earlier latest delivery date,
                // then by the earlier earliest delivery date.
                foreach (var x in eligibleServices.OrderBy(x => x.Rate.Amount).ThenBy(x => x.LatestEstimatedDeliveryDate).ThenBy(x => x.EarliestEstimatedDeliveryDate))
                {
                    // Called with required set to false, so Amazon services without an enabled
                    // mapping are skipped rather than thrown on.
                    var siteService = this.GetSiteService(x.ShippingServiceId, false);
                    if (!string.IsNullOrEmpty(siteService))
                    {
                        var e = new ExternalRateResult
                        {
                            ServiceLevel = Convert.ToInt32((x.LatestEstimatedDeliveryDate.Date - x.ShipDate.Date).TotalDays),
                            NegRate = x.Rate?.Amount ?? 0,
                            PubRate = x.Rate?.Amount ?? 0,
                            ServiceDescription = x.ShippingServiceName ?? string.Empty,
                            SiteServiceCode = siteService,
                            ShipWeight = dsBase.ActualWeight,
                            TransactionId = x.ShippingServiceId ?? string.Empty
                        };
                        externalRateResults.Add(e);
                    }
                }
            }
            return externalRateResults;
        }

        public virtual string GetSiteService(string amazonServiceId)
        {
            // The strict form: it throws when the id has no enabled mapping.
            return this.GetSiteService(amazonServiceId, true);
        }

        public virtual string GetSiteService(string amazonServiceId, bool required)
        {
            // Matches the id case-sensitively. When several enabled rows share an id, the first
            // one loaded wins.
            var ss = MWSShippingServicesFinder.Find().FirstOrDefault(x => x.ShippingServiceId == amazonServiceId && x.Enabled);
            if (ss == null)
            {
                if (!required) return string.Empty;
                throw new PluginException(typeof(IShipmentsPlugin), "Site Service has not been mapped to Amazon Service.");
            }
            return ss.SiteServiceCode;
        }

        public virtual string GetAmazonServiceId(string siteserviceCode)
        {
            // The reverse lookup, from an exact site service code to the first enabled Amazon
            // ShippingServiceId. It throws if there is none, which blocks a non-automated
            // shipment.
            var ss = MWSShippingServicesFinder.Find().FirstOrDefault(x => x.SiteServiceCode == siteserviceCode && x.Enabled);
            if (ss == null)
            {
                throw new PluginException(typeof(IShipmentsPlugin), string.Format("Site Service {0} has not been mapped to an Amazon ShippingServiceId", siteserviceCode));
            }
            return ss.ShippingServiceId;
        }

        /// <summary>
        /// Copies a non-empty dropdown selection into whichever reference property the config names
        /// as the group field. A configured name outside the listed cases changes nothing.
        /// </summary>
        public virtual void SetDropDownListValues(dsBaseClass.dsBaseClass dsBase)
        {
            if (dsBase.DropDownListId == config.GroupReferenceField && !string.IsNullOrEmpty(dsBase.DropDownListValue))
            {
                switch (config.GroupReferenceField)
                {
                    case "ReferenceP1":
                        dsBase.ReferenceP1 = dsBase.DropDownListValue;
                        break;
                    case "ReferenceP2":
                        dsBase.ReferenceP2 = dsBase.DropDownListValue;
                        break;
                    case "ReferenceP3":
                        dsBase.ReferenceP3 = dsBase.DropDownListValue;
                        break;
                    case "ReferenceP4":
                        dsBase.ReferenceP4 = dsBase.DropDownListValue;
                        break;
                    case "ReferenceP5":
                        dsBase.ReferenceP5 = dsBase.DropDownListValue;
                        break;
                    case "ReferenceP6":
                        dsBase.ReferenceP6 = dsBase.DropDownListValue;
                        break;
                    case "ReferenceP7":
                        dsBase.ReferenceP7 = dsBase.DropDownListValue;
                        break;
                    case "ReferenceP8":
                        dsBase.ReferenceP8 = dsBase.DropDownListValue;
                        break;
                    case "ReferenceS1":
                        dsBase.ReferenceS1 = dsBase.DropDownListValue;
                        break;
                    case "ReferenceS2":
                        dsBase.ReferenceS2 = dsBase.DropDownListValue;
                        break;
                    case "ReferenceS3":
                        dsBase.ReferenceS3 = dsBase.DropDownListValue;
                        break;
                    case "ReferenceS4":
                        dsBase.ReferenceS4 = dsBase.DropDownListValue;
                        break;
                }
            }
        }

        /// <summary>
        /// Fills the dropdown with enabled group names, using each name as both text and value. The
        /// current group from the reference field is preselected when it is not empty. When the
        /// finder returns null, the existing items are left unchanged.
        /// </summary>
        public virtual void GetDropDownListValues(dsBaseClass.dsBaseClass dsBase)
        {
            if (dsBase.DropDownListId == config.GroupReferenceField)
            {
                var names = MWSServiceGroupFinder.FindEnabledGroupsNames();
                if (names != null)
                {
                    dsBase.DropDownListItems = new List<DropDownListItem>();
                    foreach (var groupName in names)
                    {
                        dsBase.DropDownListItems.Add(new DropDownListItem
                        {
                            Text = groupName,
                            Value = groupName
                        });
                    }
                    var selectedValue = GetServiceGroup(dsBase);
                    if (!string.IsNullOrEmpty(selectedValue))
                    {
                        dsBase.DropDownListValue = selectedValue;
                    }
                }
            }
        }

        /// <summary>
        /// Builds one Item per commodity row of the current package. The part number is sent as
        /// Amazon's OrderItemId.
        /// </summary>
        protected virtual List<MWSMerchantFulfillmentService.Model.Item> GetItemList(dsBaseClass.dsBaseClass dsBase)
        {
            var items = new List<MWSMerchantFulfillmentService.Model.Item>();

            // Row filter expression built from CurrentPackage; package 2 gives "PackageNumber=2".
            var dv = new DataView(dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable, "PackageNumber=" + dsBase.CurrentPackage, string.Empty, DataViewRowState.CurrentRows);

            for (int i = 0; i < dv.Count; i++)
            {
                var partNumber = dv[i].Row.Field<string>("PartNumber");
                var quantity = dv[i].Row.Field<int>("CommodityQuantity");
                items.Add(new MWSMerchantFulfillmentService.Model.Item
                {
                    OrderItemId = partNumber,
                    Quantity = quantity
                });
            }

            // Throws a plain Exception, not PluginException, when the current package has no
            // contents.
            if (items.Count <= 0)
            {
                throw new Exception("Line items required for AMZ, no package contents set.");
            }

            return items;
        }

        protected virtual MWSMerchantFulfillmentService.Model.ShippingServiceOptions GetShippingServiceOptions(dsBaseClass.dsBaseClass dsBase)
        {
            var shippingServiceOptions = new MWSMerchantFulfillmentService.Model.ShippingServiceOptions();
            // Uses the first Declared Value service, matched case-insensitively, for the current
            // package only, and always sends the amount in USD.
            var declareValueSpecialService = dsBase.SpecialServicesDataSet.SpecialServicesTable.FirstOrDefault(x => x.SpecialServiceName.Equals("Declared Value", StringComparison.OrdinalIgnoreCase) && x.CurrentPackage == dsBase.CurrentPackage);
            if (declareValueSpecialService != null)
            {
                shippingServiceOptions.DeclaredValue = new MWSMerchantFulfillmentService.Model.CurrencyAmount
                {
                    Amount = declareValueSpecialService.Amount,
                    CurrencyCode = "USD"
                };
            }

            // This match is not filtered by package, so a Signature Required service on any
            // package requests signature confirmation.
            var signatureSpecialService = dsBase.SpecialServicesDataSet.SpecialServicesTable.FirstOrDefault(x => x.SpecialServiceName.Equals("Signature Required", StringComparison.OrdinalIgnoreCase));
            if (signatureSpecialService != null)
            {
                shippingServiceOptions.DeliveryExperience = "DeliveryConfirmationWithSignature";
            }
            else
            {
                shippingServiceOptions.DeliveryExperience = "DeliveryConfirmationWithoutSignature";
            }
            return shippingServiceOptions;
        }

        /// <summary>
        /// Uses the shipment's From fields only when both company and zip are present; otherwise it
        /// uses the site's address, named by its alias or, failing that, its site name.
        /// </summary>
        protected virtual MWSMerchantFulfillmentService.Model.Address GetFromAddress(dsBaseClass.dsBaseClass dsBase)
        {
            MWSMerchantFulfillmentService.Model.Address fromaddress;
            if (!string.IsNullOrEmpty(dsBase.FromCompany) && !string.IsNullOrEmpty(dsBase.FromZip))
            {
                fromaddress = new MWSMerchantFulfillmentService.Model.Address
                {
                    AddressLine1 = dsBase.FromAddress1,
                    AddressLine2 = dsBase.FromAddress2,
                    City = dsBase.FromCity,
                    CountryCode = "US",
                    Email = dsBase.EmailAddressFrom,
                    Name = dsBase.FromCompany,
                    Phone = dsBase.FromPhone,
                    PostalCode = dsBase.FromZip,
                    StateOrProvinceCode = dsBase.FromState
                };

                // Both branches fall back to the configured email when the chosen address has
                // none.
                if (string.IsNullOrEmpty(fromaddress.Email))
                {
                    fromaddress.Email = config.EmailAddress;
                }
                return fromaddress;
            }
            fromaddress = new MWSMerchantFulfillmentService.Model.Address
            {
                AddressLine1 = dsBase.SiteAddressLine1,
                AddressLine2 = dsBase.SiteAddressLine2,
                City = dsBase.SiteCity,
                CountryCode = "US",
                Email = dsBase.SiteEmailAddress,
                Name = string.IsNullOrEmpty(dsBase.SiteAlias) ? dsBase.SiteName : dsBase.SiteAlias,
                Phone = dsBase.SitePhoneNumber,
                PostalCode = dsBase.SitePostalCode,
                StateOrProvinceCode = dsBase.SiteState
            };
            if (string.IsNullOrEmpty(fromaddress.Email))
            {
                fromaddress.Email = config.EmailAddress;
            }
            return fromaddress;
        }

        /// <summary>
        /// Case-insensitive comparison against the configured carrier abbreviation.
        /// </summary>
        public virtual bool IsAmazonShipment(string carrierAbbreviation)
        {
            return string.Compare(carrierAbbreviation, this.config.CarrierAbbreviation, true) == 0;
        }

        /// <summary>
        /// Inserts one AMZ_MWS_DATA row per stored label. A null format is recorded as "unknown",
        /// and TransactionDate is local time.
        /// </summary>
        protected virtual void StoreData(dsBaseClass.dsBaseClass dsBase, string labelFormat, byte[] label, string shipmentId)
        {
            try
            {
                using (var conn = new OleDbConnection(Connections.WeltaZo))
                {
                    conn.Open();
                    // Parameters bind by position, so the Add calls below must keep the order of
                    // the column list.
                    using (var cmd = new OleDbCommand("INSERT INTO AMZ_MWS_DATA(SiteName, OrderNumber, ShipmentNumber, PackageNumber,TransactionDate,ShipmentID, DataFormat, Data) VALUES (?,?,?,?,?,?,?,?)", conn))
                    {
                        cmd.Parameters.AddWithValue("@SiteName", dsBase.SiteName);
                        cmd.Parameters.AddWithValue("@OrderNumber", dsBase.OrderNumber);
                        cmd.Parameters.AddWithValue("@ShipmentNumber", dsBase.ShipmentNumber);
                        cmd.Parameters.AddWithValue("@PackageNumber", dsBase.PackageNumber);
                        cmd.Parameters.Add(new OleDbParameter("@TransactionDate", OleDbType.Date) { Value = DateTime.Now });
                        cmd.Parameters.AddWithValue("@ShipmentID", shipmentId);
                        cmd.Parameters.AddWithValue("@DataFormat", labelFormat ?? "unknown");
                        cmd.Parameters.AddWithValue("@Data", label);
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception e)
            {
                //Bad juju. Log, then try to void, if that fails log that as well.
                var log = new Logger();
                var voidFailed = false;
                var logFailed = false;
                try
                {
                    log.Log(string.Format("Failed to store Amazon ship results.\r\nSiteName:{0}\r\nOrderNumber:{1}\r\nShipmentNumber:{2}\r\nPackageNumber:{3}\r\nAmazonShipmentId:{4}\r\n{5}\r\n{6}", dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber, dsBase.PackageNumber, shipmentId, e.GetType(), e.Message), EventLogEntryType.Error);
                }
                catch
                {
                    logFailed = true;
                }

                try
                {
                    new MWSServiceClient().VoidPackage(shipmentId);
                    try
                    {
                        log.Log(string.Format("Amazon package has been automatically voided.\r\nSiteName:{0}\r\nOrderNumber:{1}\r\nShipmentNumber:{2}\r\nPackageNumber:{3}\r\nAmazonShipmentId:{4}\r\n{5}\r\n{6}", dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber, dsBase.PackageNumber, shipmentId, e.GetType(), e.Message), EventLogEntryType.Information);
                    }
                    catch
                    {
                        //attempted to void, and succeeded, dont need to worry about log failure
                    }
                }
                catch
                {
                    voidFailed = true;
                }

                // Every failure path rethrows with the original exception inside. The message
                // asking to record the id is used only when both logging and voiding failed; every
                // other outcome uses the manual-void message.
                if (logFailed && voidFailed)
                {
                    throw new Exception(string.Format("Failed to store Amazon ship results. Record the following Id for support. AmazonShipmentId:{0}", shipmentId), e);
                }
                throw new Exception(string.Format("Failed to store Amazon ship results. User must manually void AmazonShipmentId:{0}", shipmentId), e);
            }
        }

        /// <summary>
        /// Reads the Amazon order id from the dsBase property named by the config; an unrecognized
        /// name gives an empty string.
        /// </summary>
        protected virtual string GetAmazonOrderId(dsBaseClass.dsBaseClass dsBase)
        {
            switch (config.AmazonOrderIdReferenceField)
            {
                case "OrderNumber":
                    return dsBase.OrderNumber;
                case "InternalShipmentNumber":
                    return dsBase.InternalShipmentNumber;
                case "ReferenceP1":
                    return dsBase.ReferenceP1;
                case "ReferenceP2":
                    return dsBase.ReferenceP2;
                case "ReferenceP3":
                    return dsBase.ReferenceP3;
                case "ReferenceP4":
                    return dsBase.ReferenceP4;
                case "ReferenceP5":
                    return dsBase.ReferenceP5;
                case "ReferenceP6":
                    return dsBase.ReferenceP6;
                case "ReferenceP7":
                    return dsBase.ReferenceP7;
                case "ReferenceP8":
                    return dsBase.ReferenceP8;
                case "ReferenceS1":
                    return dsBase.ReferenceS1;
                case "ReferenceS2":
                    return dsBase.ReferenceS2;
                case "ReferenceS3":
                    return dsBase.ReferenceS3;
                case "ReferenceS4":
                    return dsBase.ReferenceS4;
            }
            return string.Empty;
        }
        /// <summary>
        /// Same lookup for the service group over the reference fields only; an unrecognized name
        /// gives an empty string, which AutomatedShip receives as the group.
        /// </summary>
        protected virtual string GetServiceGroup(dsBaseClass.dsBaseClass dsBase)
        {
            switch (config.GroupReferenceField)
            {
                case "ReferenceP1":
                    return dsBase.ReferenceP1;
                case "ReferenceP2":
                    return dsBase.ReferenceP2;
                case "ReferenceP3":
                    return dsBase.ReferenceP3;
                case "ReferenceP4":
                    return dsBase.ReferenceP4;
                case "ReferenceP5":
                    return dsBase.ReferenceP5;
                case "ReferenceP6":
                    return dsBase.ReferenceP6;
                case "ReferenceP7":
                    return dsBase.ReferenceP7;
                case "ReferenceP8":
                    return dsBase.ReferenceP8;
                case "ReferenceS1":
                    return dsBase.ReferenceS1;
                case "ReferenceS2":
                    return dsBase.ReferenceS2;
                case "ReferenceS3":
                    return dsBase.ReferenceS3;
                case "ReferenceS4":
                    return dsBase.ReferenceS4;
            }
            return string.Empty;
        }

        protected virtual void ProcessResults(dsBaseClass.dsBaseClass dsBase, MWSMerchantFulfillmentService.Model.Shipment result)
        {
            // Ship weight is taken from the actual weight. PubRate changes only when Amazon
            // returned a rate.
            dsBase.ShipWeight = dsBase.ActualWeight;
            dsBase.TrackingNumber = result.TrackingId;
            if (result.ShippingService != null && result.ShippingService.Rate != null)
            {
                dsBase.PubRate = result.ShippingService.Rate.Amount;
            }
            try
            {
                // Stores the first label format present, checking ZPL, then PNG, then PDF. Only a
                // PDF with label data switches the record to the generic label report.
                var mwsLabel = new MWSLabel(result.Label);
                if (mwsLabel.Zpl != null)
                {
                    this.StoreData(dsBase, "zpl", mwsLabel.Zpl, result.ShipmentId);
                }
                else if (mwsLabel.Png != null)
                {
                    this.StoreData(dsBase, "image/png", mwsLabel.Png, result.ShipmentId);
                }
                else if (mwsLabel.Pdf != null)
                {
                    this.StoreData(dsBase, "application/pdf", mwsLabel.Pdf, result.ShipmentId);
                    if (mwsLabel.HasLabelData)
                    {
                        dsBase.ReportName = "Amazon MWS Shipping Label";
                        dsBase.ReportType = "Generic";
                    }
                }
                else
                {
                    // With no recognized label, a row is still written so the ShipmentId remains
                    // available to VoidShipment.
                    this.StoreData(dsBase, null, null, result.ShipmentId);
                }
            }
            catch (Exception ex)
            {
                // This catch also receives exceptions thrown by StoreData inside the try. A failed
                // insert therefore leads to a second insert attempt without label data, and the
                // void and log steps in StoreData can run twice.
                var log = new Logger();
                log.Log("Unable to format and process Amazon MWS label content");
                log.Log(ex.Message);
                this.StoreData(dsBase, null, null, result.ShipmentId);
            }
        }

        protected virtual IEnumerable<int> ShippedPackageNumbers(dsBaseClass.dsBaseClass dsBase)
        {
            // Unlike VoidShipment, this compares status case-sensitively, so "ship" is not
            // included.
            return dsBase.PackageDataSet.PackageTable.AsEnumerable().Where(x => x.Status == "SHIP" || x.Status == "HOLD").Select(x => Convert.ToInt32(x.PackageNumber));
        }

        public byte[] GetLabelData(string siteName, string orderNumber, string shipmentNumber, int packageNumber)
        {
            const string query = @"select
                                Data
                            from
                                AMZ_MWS_DATA
                            where
                                SiteName = ? and
                                OrderNumber = ? and
                                ShipmentNumber = ? and
                                PackageNumber = ? and
                                DataFormat in ('image/png','zpl')
                            ";
            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var cmd = new OleDbCommand(query, conn))
                {
                    cmd.Parameters.AddWithValue("@SiteName", siteName);
                    cmd.Parameters.AddWithValue("@OrderNumber", orderNumber);
                    cmd.Parameters.AddWithValue("@ShipmentNumber", shipmentNumber);
                    cmd.Parameters.AddWithValue("@PackageNumber", packageNumber);
                    // ExecuteScalar gives null when no row matches, and casting null to byte[]
                    // also yields null, so both that case and a DBNull column return null.
                    var result = cmd.ExecuteScalar();
                    if (result != DBNull.Value)
                    {
                        return (byte[])result;
                    }
                    return null;
                }
            }
        }
    }
}
