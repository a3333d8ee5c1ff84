/*
 * Sends a dangerous-goods pre-notification for one shipment to the carrier's web service. The
 * constructor reads credentials from a named connection, picks the production endpoint only for
 * env "prod", builds a transport-secured client, optionally adds file logging and opens the
 * client. Notifiy first checks the database for hazmat packages and returns quietly when there are
 * none. Otherwise it loads package rows and hazmat rows, builds one package with chemical records
 * per row, fills the addresses from the order object and calls the service. A non-success status
 * or a SOAP fault is turned into an exception.
 */
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Plugins.Helpers;
using WeltaZo.Plugins.Services.DalsalorDangerousGoods.Notification;
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Linq;
using System.Net;
using System.ServiceModel;

// ReSharper disable once CheckNamespace
namespace WeltaZo.Plugins.Services.DalsalorDangerousGoods
{
    public class PreNotificationAgent
    {
        private static EndpointAddress ProductionEndpoint = new EndpointAddress("https://onlinetools.dalsalor.com/webservices/PreNotification");
        private static EndpointAddress TestEndpoint = new EndpointAddress("https://wwwcie.dalsalor.com/webservices/PreNotification");

        /// <summary>
        /// Opened once in the constructor and reused for every Notifiy call on this instance.
        /// </summary>
        private readonly PreNotificationPortTypeClient client;

        private readonly DalsalorApiInfo info;

        public PreNotificationAgent()
        {
            // Settings come from the named connection string; see DalsalorApiInfo for the keys.
            info = DalsalorApiInfo.FromConnectionString(Connections.NamedConnection("Dalsalor.Api.Pre"));

            // Adds TLS 1.1 and 1.2 to the protocols allowed for the whole process, keeping any
            // already set. This affects every ServicePointManager connection, not just this
            // client.
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            EndpointAddress endpoint;
            // The comparison ignores case, so "PROD" also selects production. Any other value,
            // including an empty one, selects the test endpoint.
            if (string.Compare(info.Environment, "prod", true) == 0)
            {
                endpoint = ProductionEndpoint;
            }
            else
            {
                endpoint = TestEndpoint;
            }

            var binding = new BasicHttpsBinding(BasicHttpsSecurityMode.Transport);
            // No HTTP credentials are used. Authentication travels in the security header object
            // that Notifiy passes with each call.
            binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;

            client = new PreNotificationPortTypeClient(binding, endpoint);

            // Added before Open below, because inspectors are applied when the channel opens.
            if (info.Log)
            {
                client.Endpoint.EndpointBehaviors.Add(
                    new LinearizeLoggingBehaviour(DailyLogFileHelper.Append, "DALSALOR PRE"));
            }

            client.Open();
        }

        public void Notifiy(dsBaseClass.dsBaseClass dsBase)
        {
            if (dsBase == null)
            {
                throw new ArgumentNullException("dsBase");
            }

            // Checked first, so a shipment without hazmat rows costs one scalar query and never
            // reaches the service.
            if (!IsHazmat(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber))
            {
                return;
            }

            var security = new DALSALORSecurity()
            {
                ServiceAccessToken = new DALSALORSecurityServiceAccessToken()
                {
                    AccessLicenseNumber = info.AccessKey
                },
                UsernameToken = new DALSALORSecurityUsernameToken()
                {
                    Username = info.Username,
                    Password = info.Password
                }
            };


            // A shipper number from the connection string takes precedence. When it is empty, the
            // first package row's ShipperNumber is used.
            var shipperNumber = info.ShipperNumber;

            var pickupDate = string.Empty;
            var regulationSet = string.Empty;

            var packages = new List<PackageType>();

            using (var ds = GetHazmatShipmentInfo(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber))
            {
                foreach (System.Data.DataRow datarow in ds.Tables[0].Rows)
                {
                    if (string.IsNullOrEmpty(shipperNumber))
                    {
                        shipperNumber = datarow["ShipperNumber"].ToString();
                    }

                    if (string.IsNullOrEmpty(pickupDate))
                    {
                        // The query formats this as yyyymmdd (CONVERT style 112), and it is taken
                        // from the first package row.
                        pickupDate = datarow["PickupDate"].ToString();
                    }
                    
                    // Weight is always sent with unit code LBS, whatever the stored value means.
                    var package = new PackageType()
                    {
                        PackageWeight = new PackageWeightType()
                        {
                            Weight = datarow["ActualWeight"].ToString(),
                            UnitOfMeasurement = new CodeDescriptionType()
                            {
                                Code = "LBS",
                                Description = string.Empty
                            }
                        },
                        TrackingNumber = datarow["TrackingNumber"].ToString()
                    };


                    packages.Add(package);
                    var hazrecords = new List<ChemicalRecordType>();
                    // Selects this package's hazmat rows from the second table by tracking number.
                    // Single quotes are doubled so the value stays a valid literal in the
                    // DataTable filter. Each matching row overwrites TransportationMode, so the
                    // package keeps the last row's mode.
                    foreach (System.Data.DataRow hazRow in ds.Tables[1].Select("TrackingNumber='" + package.TrackingNumber.Replace("'", "''") + "'"))
                    {
                        package.TransportationMode = GetTransportationModeCode(hazRow["TransportationMode"].ToString());

                        // Empty flag columns are sent as null rather than empty strings. Empty
                        // PackagingTypeQuantity and Quantity default to "1".
                        hazrecords.Add(new ChemicalRecordType()
                        {
                            AdditionalDescription = null,
                            AllPackedInOneIndicator = hazRow["AllPackedInOneFlag"].ToString().Length > 0 ? hazRow["AllPackedInOneFlag"].ToString() : null,
                            ClassDivisionNumber = hazRow["ClassDivisionNumber"].ToString(),
                            CommodityRegulatedLevelCode = hazRow["RegulatoryQuantityCode"].ToString(),
                            EmergencyContact = hazRow["EmergencyPhoneContact"].ToString(),
                            EmergencyPhone = hazRow["EmergencyPhone"].ToString(),
                            HazardLabelRequired = hazRow["LabelsRequired"].ToString(),
                            IDNumber = hazRow["UNIDNumber"].ToString(),
                            OverPackedIndicator = hazRow["OverpackFlag"].ToString().Length > 0 ? hazRow["OverpackFlag"].ToString() : null,
                            PackagingGroupType = hazRow["PackingGroup"].ToString(),
                            PackagingInstructionCode = hazRow["PackingInstructions"].ToString(),
                            PackagingType = hazRow["PackagingType"].ToString(),
                            PackagingTypeQuantity = hazRow["PackagingTypeQuantity"].ToString().Length>0? hazRow["PackagingTypeQuantity"].ToString():"1",
                            ProperShippingName = hazRow["ProperShippingName"].ToString(),
                            Quantity = hazRow["Quantity"].ToString().Length>0 ? hazRow["Quantity"].ToString():"1",
                            QValue = FormatQValue(hazRow["AllPackedInOneFlag"].ToString(), hazRow["RegulationIndicator"].ToString(), hazRow["QValue"].ToString()),
                            ReportableQuantity = hazRow["ReportableQuantity"].ToString(),
                            SubRiskClass = hazRow["SubriskClass"].ToString(),
                            TechnicalName = hazRow["TechnicalName"].ToString(),
                            TransportCategory = null,
                            TunnelRestrictionCode = null,
                            UOM = hazRow["UnitOfMeasure"].ToString()
                        });

                        // regulationSet applies to the whole shipment, so the last non-empty
                        // indicator across all packages and rows wins. "CFR" in any case is sent
                        // as "49CFR".
                        if (hazRow["RegulationIndicator"].ToString().Length > 0)
                        {
                            regulationSet = hazRow["RegulationIndicator"].ToString();
                            if (string.Compare(regulationSet, "CFR", true) == 0)
                            {
                                regulationSet = "49CFR";
                            }
                        }
                    }

                    package.ChemicalRecord = hazrecords.ToArray();
                }
            }

            // Uses the tracking number of the shipped package numbered "1" that has one. If there
            // is none, it falls back to the order's own TrackingNumber.
            var referenceNumber = dsBase.ShipmentDataSet.ShipmentTable.Where(x => x.PackageNumber == "1" && x.Status == "SHIP" && !x.IsTrackingNumberNull()).Select(x => x.TrackingNumber).FirstOrDefault() ?? dsBase.TrackingNumber;

            // TransactionIdentifier combines the order and shipment numbers; for example, order
            // 1001 and shipment 2 give PRE_1001_2. The sender country is fixed to US, while the
            // recipient country is converted to its ISO alpha-2 code. The service code is the two
            // characters at positions 8 and 9 of the reference number: for "ABCDEFGH12XYZ" it is
            // "12". A reference shorter than 10 characters throws ArgumentOutOfRangeException.
            var request = new PreNotificationRequest()
            {
                Request = new RequestType() { TransactionReference = new TransactionReferenceType() { TransactionIdentifier = string.Format("PRE_{0}_{1}", dsBase.OrderNumber, dsBase.ShipmentNumber) } },
                Shipment = new ShipmentType()
                {
                    Package = packages.ToArray(),
                    ShipperNumber = shipperNumber,
                    ShipFromAddress = new AddressType()
                    {
                        AddressLine = new string[] { dsBase.SiteAddressLine1, dsBase.SiteAddressLine2, dsBase.SiteAddressLine3 },
                        City = dsBase.SiteCity,
                        StateProvinceCode = dsBase.SiteState,
                        PostalCode = FormatPostalCode(dsBase.SitePostalCode),
                        CountryCode = "US"
                    },
                    ShipToAddress = new AddressType()
                    {
                        AddressLine = new string[] { dsBase.ShipToAddress1, dsBase.ShipToAddress2, dsBase.ShipToAddress3 },
                        City = dsBase.ShipToCity,
                        StateProvinceCode = dsBase.ShipToState,
                        PostalCode = FormatPostalCode(dsBase.ShipToZip),
                        CountryCode = CountryHelper.GetCountryInfo(dsBase.ShipToCountry, true).IsoAlpha2
                    },
                    RegulationSet = regulationSet,
                    PickupDate = pickupDate,
                    ShipmentIdentificationNumber = referenceNumber,
                    Service = new CodeDescriptionType()
                    {
                        Code = referenceNumber.Substring(8, 2),
                        Description = string.Empty
                    }
                }
            };


            try
            {
                // Only FaultException is caught below. Communication errors and the exceptions
                // thrown inside this try propagate to the caller unchanged.
                var response = client.ProcessPreNotification(security, request);

                if (response == null)
                {
                    throw new Exception("No response from DALSALOR pre-notification service");
                }

                // Only status code "1" counts as success. A description supplied by the service
                // becomes a ServiceRuleException; anything else becomes a generic Exception.
                if (response.Response == null || response.Response.ResponseStatus == null || response.Response.ResponseStatus.Code != "1")
                {
                    if (response.Response != null && response.Response.ResponseStatus != null && !string.IsNullOrEmpty(response.Response.ResponseStatus.Description))
                    {
                        throw new ServiceRuleException(response.Response.ResponseStatus.Description + "(DALSALOR Pre-Notification)");
                    }
                    else
                    {
                        throw new Exception("Invalid response from DALSALOR Pre-Notification service");
                    }
                }
            }
            catch (FaultException fault)
            {
                // Reads the fault detail as an ErrorDetail array and wraps the first entry's
                // primary error description, tagged with the service name.
                throw new ServiceRuleException(fault.CreateMessageFault().GetDetail<ErrorDetail[]>()[0].PrimaryErrorCode.Description + "(DALSALOR Pre-Notification)");
            }
        }

        /// <summary>
        /// A zero written exactly as "0" or "0.0" is sent as empty. Any other text, such as "0.00"
        /// or "1.5", is passed through as it is.
        /// </summary>
        private string FormatQValue(string allPackaedInOne, string regulationSet, string qValue)
        {
            if (qValue == "0" || qValue == "0.0")
            {
                return string.Empty;
            }

            return qValue;
        }

        private string FormatPostalCode(string incoming)
        {
            // The input is cleaned with StringWithAlphaNumericOnly and cut to its first 9
            // characters when longer. Null or empty input returns an empty string.
            if (!string.IsNullOrEmpty(incoming))
            {
                var cleaned = StringsAndNumbers.StringWithAlphaNumericOnly(incoming);
                if (cleaned.Length > 9)
                {
                    return cleaned.Substring(0, 9);
                }

                return cleaned;
            }

            return incoming ?? string.Empty;
        }

        private string GetTransportationModeCode(string mode)
        {
            // Only the first letter matters, ignoring case: C gives CAO, P gives PAX and G gives
            // GND. For example, "passenger" gives PAX. Null, empty or any other input gives an
            // empty string.
            if (!string.IsNullOrEmpty(mode))
            {
                if (mode.StartsWith("C", StringComparison.InvariantCultureIgnoreCase))
                {
                    return "CAO";
                }

                if (mode.StartsWith("P", StringComparison.InvariantCultureIgnoreCase))
                {
                    return "PAX";
                }

                if (mode.StartsWith("G", StringComparison.InvariantCultureIgnoreCase))
                {
                    return "GND";
                }
            }

            return "";
        }

        private bool IsHazmat(string siteName, string orderNumber, string shipmentNumber)
        {
            // Returns whether any package of the shipment has a hazmat row. The IF EXISTS form
            // makes the query return exactly one integer row, 1 or 0, which the cast below relies
            // on.
            var sql = @"
                if exists(
	select 1 
	from 
		rstSites (nolock)
		inner join rstOrders (nolock) on SiteID = Site_ID
		inner join rstShipments (nolock) on OrderID = Order_ID
		inner join rstPackages (nolock) on ShipmentID = Shipment_ID 
		inner join rstPackageHazmat (nolock) on PackageID = Package_ID 
	where	
		SiteName = ? and 
		OrderNumber = ? and
		ShipmentNumber = ?
	) begin 
	select 1 as Haz
end else begin 
	select 0 as Haz
end 
                ";

            using (var connection = new OleDbConnection(Connections.WeltaZo))
            {
                connection.Open();
                using (var cmd = new OleDbCommand(sql, connection))
                {
                    // OleDb binds by position to the ? markers and ignores these names, so the
                    // order of the AddWithValue calls must match the marker order.
                    cmd.Parameters.AddWithValue("@siteName", siteName);
                    cmd.Parameters.AddWithValue("@orderNumber", orderNumber);
                    cmd.Parameters.AddWithValue("@shipmentNumber", shipmentNumber);
                    return (int)cmd.ExecuteScalar() > 0;
                }
            }
        }

        private System.Data.DataSet GetHazmatShipmentInfo(string siteName, string orderNumber, string shipmentNumber)
        {
            // The first statement yields table 0 with one row per package; grouping collapses the
            // repeats caused by several hazmat rows per package. The second statement yields table
            // 1 with every hazmat row plus its tracking number. Both are limited to accounts
            // present in rstSiteAccountDALSALOR and are ordered by package number.
            var sql = @"SELECT	
	SiteName,
	OrderNumber,
	ShipmentNumber,
	PackageNumber,
	convert(varchar(8),ShipDateTime, 112) PickupDate,
	ShipperNumber,
	ServiceCode,
	ServiceTypeCode,
	ServiceName,
	ShipToReference,
	TrackingNumber,
	ActualWeight,
	case when VoidNumber is null then '' else 'Y' end as VoidInd
FROM	
	rstSites (nolock)
	inner join rstOrders (nolock) on SiteID = Site_ID
	inner join rstShipments (nolock) on OrderID = Order_ID
	inner join rstPackages (nolock) on ShipmentID = Shipment_ID 
	inner join rstCarrierServices (nolock) on CarrierService_ID = CarrierServiceID
	inner join rstCarriers (nolock) on CarrierID = Carrier_ID
	inner join rstSiteAccounts (nolock) on rstShipments.SiteAccount_ID = SiteAccountID 
	inner JOIN rstSiteAccountDALSALOR (nolock) on SiteAccountID = rstSiteAccountDALSALOR.SiteAccount_ID
	inner join rstPackageHazmat (nolock) on PackageID = Package_ID 
WHERE	
	SiteName = ? and 
	OrderNumber = ? and
	ShipmentNumber = ?
group by 
	SiteName,
	OrderNumber,
	ShipmentNumber,
	PackageNumber,
	convert(varchar(8),ShipDateTime, 112),
	ShipperNumber,
	ServiceCode,
	ServiceTypeCode,
	ServiceName,
	ShipToReference,
	TrackingNumber,
	ActualWeight,
	case when VoidNumber is null then '' else 'Y' end
order by 
	PackageNumber
;
select 
	TrackingNumber,
	rstPackageHazmat.*
FROM	
	rstSites (nolock)
	inner join rstOrders (nolock) on SiteID = Site_ID
	inner join rstShipments (nolock) on OrderID = Order_ID
	inner join rstPackages (nolock) on ShipmentID = Shipment_ID 
	inner join rstCarrierServices (nolock) on CarrierService_ID = CarrierServiceID
	inner join rstCarriers (nolock) on CarrierID = Carrier_ID
	inner join rstSiteAccounts (nolock) on rstShipments.SiteAccount_ID = SiteAccountID 
	inner JOIN rstSiteAccountDALSALOR (nolock) on SiteAccountID = rstSiteAccountDALSALOR.SiteAccount_ID
	inner join rstPackageHazmat (nolock) on PackageID = Package_ID 
WHERE	
		SiteName = ? and 
	OrderNumber = ? and
	ShipmentNumber = ?
order by 
	PackageNumber
                ";

            using (var connection = new OleDbConnection(Connections.WeltaZo))
            {
                connection.Open();
                using (var cmd = new OleDbCommand(sql, connection))
                {
                    // Six values fill the six positional markers, three for each statement, in the
                    // order they appear in the SQL.
                    cmd.Parameters.AddWithValue("@siteNameA", siteName);
                    cmd.Parameters.AddWithValue("@orderNumberA", orderNumber);
                    cmd.Parameters.AddWithValue("@shipmentNumberA", shipmentNumber);
                    cmd.Parameters.AddWithValue("@siteNameB", siteName);
                    cmd.Parameters.AddWithValue("@orderNumberB", orderNumber);
                    cmd.Parameters.AddWithValue("@shipmentNumberB", shipmentNumber);
                    using (var adapter = new OleDbDataAdapter(cmd))
                    {
                        var ds = new System.Data.DataSet();
                        // Fill creates one table per result set, in statement order, which is how
                        // Notifiy indexes them. The caller owns and disposes the returned DataSet.
                        adapter.Fill(ds);
                        return ds;
                    }
                }
            }
        }
    }
}
