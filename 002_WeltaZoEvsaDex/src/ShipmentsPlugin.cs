/*
 * Connects EvsaDex order data to the shipping station's hook sequence. On_Lookup resolves the
 * site's EvsaDex setting, strips scan delimiters from the order number and fetches the order
 * through HostHelper. It rejects the order unless its status code is allowed, then fills the
 * shipment, carrier/service and signature fields on the dsBaseClass. CarrierAbbrev and
 * RequestedService stay on dsBase and are read back after shipping, when On_Ship_Output_Process
 * takes package 1's tracking number, reverses the service mapping and sends the results out.
 * Before_SWOG_Add reruns the same lookup on a child order, and most remaining hooks return dsBase
 * unchanged.
 */
using System;
using System.Configuration;
using System.Data.OleDb;
using System.Linq;
using WeltaZo.Plugins;
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Plugins.Extensions;

namespace WeltaZo.EvsaDex
{
    /// <summary>
    /// Shipping-station hook set for EvsaDex orders; non-order and address-book shipments pass
    /// through every hook that checks for them untouched.
    /// </summary>
    public class ShipmentsPlugin : IShipmentsPlugin
    {
        /// <summary>
        /// Runs the EvsaDex lookup, which fills fields on the same dsBase it returns. It can throw
        /// if the site is not configured or the order status is rejected.
        /// </summary>
        public virtual dsBaseClass On_Lookup(dsBaseClass dsBase)
        {
            if (dsBase.NonOrderShipment || dsBase.AddressBookShipment) return dsBase;
            On_EvsaDex_Lookup(dsBase);
            return dsBase;
        }

        public virtual void On_EvsaDex_Lookup(dsBaseClass dsBase)
        {
            // The setting is resolved before the order number is cleaned, so the order-number
            // mapping inside GetMessageSetting sees the scanned value with any delimiters still on
            // it.
            var settings = GetMessageSetting(dsBase);
            dsBase.OrderNumber = FormatOrderNumberForLookup(dsBase.OrderNumber);

            var hostOrder = HostHelper.LookupOrder(dsBase.OrderNumber, settings);

            // Validation comes before any mapping, so a rejected order throws before shipment
            // fields change. The three mappings then write the carrier, service and signature
            // fields that After_Ship reads back.
            On_Validate_Order(dsBase, hostOrder);
            On_Shipments_Mapping(dsBase, hostOrder);
            On_Service_Mapping(dsBase, hostOrder.Carrier, hostOrder.RequestedService);
            On_Signature_Required_Special_Service(dsBase, hostOrder);
        }

        /// <summary>
        /// Trims every leading and trailing delimiter character when the number begins or ends with
        /// one, e.g. "^^A123^" gives "A123". Delimiters inside the number are kept, and null
        /// becomes an empty string.
        /// </summary>
        protected virtual string FormatOrderNumberForLookup(string orderNumber)
        {
            if (!string.IsNullOrEmpty(orderNumber))
            {
                var delimiter = GetScanDelimiter();
                if (!string.IsNullOrEmpty(delimiter))
                {
                    if (orderNumber.StartsWith(delimiter) || orderNumber.EndsWith(delimiter))
                    {
                        return orderNumber.Trim(delimiter.ToCharArray());
                    }
                }
            }

            return orderNumber ?? string.Empty;
        }

        /// <summary>
        /// Overridable; returning null or empty turns delimiter trimming off.
        /// </summary>
        protected virtual string GetScanDelimiter()
        {
            return "^";
        }

        protected virtual void On_Shipments_Mapping(dsBaseClass dsBase, OrderHostResponse hostOrder)
        {
            HostHelper.MapShipmentFields(dsBase, hostOrder);
        }

        protected virtual void On_Signature_Required_Special_Service(dsBaseClass dsBase, OrderHostResponse hostOrder)
        {
            On_Signature_Required_Special_Service(dsBase, hostOrder.SignatureRequired);
        }

        protected virtual void On_Signature_Required_Special_Service(dsBaseClass dsBase, string hostOrderSignatureRequired)
        {
            HostHelper.MapSignatureRequiredSpecialService(dsBase, hostOrderSignatureRequired ?? string.Empty);
        }

        /// <summary>
        /// With a configured carrier mapping, the requested service becomes courier plus service,
        /// e.g. "DALSALOR" + "GND" gives "UPSGND"; On_Service_Unmapping later strips that courier prefix
        /// again. Without one, the carrier is looked up by site and service code and the service is
        /// kept as sent.
        /// </summary>
        protected virtual void On_Service_Mapping(dsBaseClass dsBase, string courier, string service)
        {
            var weltaZoCarrierAbbreviation = GetWeltaZoCarrierAbbrev(courier);

            if (string.IsNullOrEmpty(weltaZoCarrierAbbreviation) || string.IsNullOrEmpty(weltaZoCarrierAbbreviation.Trim()))
            {
                // QueryCarrierAbbreviation falls back to the courier value itself when the site
                // has no matching service row.
                dsBase.CarrierAbbrev = QueryCarrierAbbreviation(dsBase.SiteName, courier, service);
                dsBase.RequestedService = service;
            }
            else
            {
                dsBase.CarrierAbbrev = weltaZoCarrierAbbreviation;
                dsBase.RequestedService = courier.Trim() + service.Trim();
            }
        }

        /// <summary>
        /// Throws when the site has no EvsaDex setting. An order-number mapping, when one
        /// matches, overrides the source and shipper IDs on the returned setting.
        /// </summary>
        protected virtual EvsaDexMessageSetting GetMessageSetting(dsBaseClass dsBase)
        {
            var result = EvsaDexConfigurationsLoader.FindMessageSetting(dsBase.SiteName);

            if (result is null)
            {
                var message = $"Site name {dsBase.SiteName} has not been configured for EvsaDex processing.";
                throw new EvsaDexException(message, new Exception($"{message} EvsaDex.xml: Site not found."));
            }

            // A matching mapping overwrites SourceID and ShipperID on the object returned by the
            // loader.
            var mapValue = new OrderNumberMapper(EvsaDexConfigurationsLoader.GetOrderNumberMappings()).GetMapValue(dsBase.OrderNumber);

            if (mapValue != null)
            {
                result.SourceID = mapValue.SourceId;
                result.ShipperID = mapValue.ShipperId;
            }

            return result;
        }

        public virtual dsBaseClass Before_Lookup(dsBaseClass dsBase)
        {
            return dsBase;
        }

        public virtual dsBaseClass After_Lookup(dsBaseClass dsBase)
        {
            return dsBase;
        }

        public virtual dsBaseClass Before_Ship(dsBaseClass dsBase)
        {
            if (dsBase.NonOrderShipment || dsBase.AddressBookShipment) return dsBase;
            // On every package after the first, the signature special service is mapped again with
            // ReferenceS2 as the signature value; the first package keeps the mapping made during
            // lookup.
            if (!dsBase.IsFirstPackage)
            {
                On_Signature_Required_Special_Service(dsBase, dsBase.ReferenceS2);
            }

            return dsBase;
        }

        public virtual dsBaseClass After_Ship(dsBaseClass dsBase)
        {
            if (dsBase.NonOrderShipment || dsBase.AddressBookShipment) return dsBase;

            On_Ship_Output_Process(dsBase);
            return dsBase;
        }

        /// <summary>
        /// Order matters: the tracking number is placed on the output before Before_Ship_Output, so
        /// an override of that hook sees it, and OutputShipResults runs last with the finished
        /// data. It throws like lookup if the site's setting is missing.
        /// </summary>
        public virtual void On_Ship_Output_Process(dsBaseClass dsBase)
        {
            var message = GetMessageSetting(dsBase);
            var outputData = HostHelper.GetDataOutput(dsBase, message);

            SetOutputTrackingNumber(dsBase, outputData);

            Before_Ship_Output(dsBase, message, outputData);

            HostHelper.OutputShipResults(outputData);
        }

        public virtual void SetOutputTrackingNumber(dsBaseClass dsBase, OutputData outputData)
        {
            // Takes the first row numbered "1" whose status is not VOID in any letter case, so a
            // voided first package gives way to a later non-void row with the same number. With no
            // such row, or a null tracking number, the output value is left as HostHelper set it.
            var row = dsBase.ShipmentDataSet.ShipmentTable.FirstOrDefault(x => string.Compare(x.Status, "VOID", true) != 0 && x.PackageNumber == "1");

            if (row != null &&
                !row.IsTrackingNumberNull())
            {
                outputData.TrackingNumber = row.TrackingNumber;
            }
        }

        public virtual void Before_Ship_Output(dsBaseClass dsBase, EvsaDexMessageSetting message, OutputData outputData)
        {
            On_Service_Unmapping(dsBase, message, outputData);
        }

        /// <summary>
        /// Reverses On_Service_Mapping: e.g. service "UPSGND" with courier code "DALSALOR" reports
        /// method "GND". The method is left unset when the service does not start with the code;
        /// the prefix check is case-sensitive.
        /// </summary>
        protected virtual void On_Service_Unmapping(dsBaseClass dsBase, EvsaDexMessageSetting message, OutputData outputData)
        {
            var evsaDexCourierCode = GetEvsaDexCourierCode(dsBase.CarrierAbbrev);

            if (!string.IsNullOrEmpty(evsaDexCourierCode) && !string.IsNullOrEmpty(evsaDexCourierCode.Trim()))
            {
                // The carrier is reported whenever a courier code exists, even if the method then
                // cannot be derived.
                outputData.ActualCarrier = evsaDexCourierCode;

                if (dsBase.RequestedService.Trim().StartsWith(evsaDexCourierCode))
                {
                    outputData.ActualShippingMethod = dsBase.RequestedService.Trim().Remove(0, evsaDexCourierCode.Length);
                }
            }
        }

        /// <summary>
        /// These two lookups are the two directions of the carrier mapping that On_Service_Mapping
        /// and On_Service_Unmapping rely on.
        /// </summary>
        protected virtual string GetEvsaDexCourierCode(string weltaZoCarrierAbbrev)
        {
            return EvsaDexConfigurationsLoader.FindEvsaDexCourierCode(weltaZoCarrierAbbrev);
        }

        protected virtual string GetWeltaZoCarrierAbbrev(string evsaDexCourierCode)
        {
            return EvsaDexConfigurationsLoader.FindWeltaZoCarrierAbbrev(evsaDexCourierCode);
        }

        public virtual dsBaseClass On_Shipment_Totals(dsBaseClass dsBase)
        {
            return dsBase;
        }

        public virtual dsBaseClass After_Last_Package(dsBaseClass dsBase)
        {
            return dsBase;
        }

        public virtual dsBaseClass After_Peripherals(dsBaseClass dsBase)
        {
            return dsBase;
        }

        public virtual void On_VoidShipment(dsBaseClass dsBase)
        {
        }

        public virtual void On_VoidPackage(dsBaseClass dsBase)
        {
        }

        public virtual dsBaseClass GetShippingNotes(dsBaseClass dsBase)
        {
            return dsBase;
        }

        public virtual dsBaseClass GetDropDownListValues(dsBaseClass dsBase)
        {
            return dsBase;
        }

        public virtual dsBaseClass SetDropDownListValues(dsBaseClass dsBase)
        {
            return dsBase;
        }

        public virtual dsBaseClass Before_SWOG_Add(dsBaseClass dsBase)
        {
            if (dsBase.NonOrderShipment || dsBase.AddressBookShipment) return dsBase;

            // Looks up the child order as a separate temporary dsBaseClass holding only the site
            // and child order number. The full lookup, including its validation throw, therefore
            // runs without changing the parent, and only the child's ShipToReference is copied
            // back as ChildProductCode.
            var swog = new dsBaseClass
            {
                SiteName = dsBase.SiteName,
                OrderNumber = dsBase.ChildOrderNumber
            };
            swog = On_Lookup(swog);

            dsBase.ChildProductCode = swog.ShipToReference;
            return dsBase;
        }

        public virtual dsBaseClass After_SWOG_Add(dsBaseClass dsBase)
        {
            return dsBase;
        }

        public virtual dsBaseClass Before_International(dsBaseClass dsBase)
        {
            return dsBase;
        }

        public virtual dsBaseClass After_International(dsBaseClass dsBase)
        {
            return dsBase;
        }

        public virtual dsBaseClass Before_RateShop(dsBaseClass dsBase)
        {
            return dsBase;
        }

        public virtual dsBaseClass After_RateShop(dsBaseClass dsBase)
        {
            return dsBase;
        }

        public virtual void ResetPage()
        {
        }

        /// <summary>
        /// A missing RawResponse or StatusMsg counts as invalid and gives a message with no status
        /// code. A disallowed code is included, e.g. "Order A123 is not ready for shipping. Status
        /// code: 7".
        /// </summary>
        protected virtual void On_Validate_Order(dsBaseClass dsBase, OrderHostResponse hostOrder)
        {
            var status = hostOrder.RawResponse?.StatusMsg;
            var isValid = IsStatusValid(status);

            if (!isValid)
            {
                var code = status != null
                               ? $"Status code: {status.StatusCode}"
                               : string.Empty;
                var msg = "Order " + dsBase.OrderNumber + " is not ready for shipping. " + code;
                throw new PluginException(typeof(ShipmentsPlugin), msg);
            }
        }

        /// <summary>
        /// Status 0 is always accepted; codes in the comma-separated EvsaDexValidStatusCodes
        /// setting are added, e.g. "0,5,12" allows 0, 5 and 12.
        /// </summary>
        protected virtual bool IsStatusValid(ShipStatusMessage status)
        {
            if (status == null) return false;
            var validStatuses = new System.Collections.Generic.List<long> { 0 };

            var statusesStr = ConfigurationManager.AppSettings["EvsaDexValidStatusCodes"];

            if (!string.IsNullOrEmpty(statusesStr))
            {
                try
                {
                    // A list that fails to parse adds nothing and leaves only 0: in "0,,5",
                    // long.Parse fails on the empty entry, the exception is swallowed and 5 is not
                    // allowed. Spaces around numbers, as in "0, 5", still parse.
                    var statuses = statusesStr.Split(',').Select(x => long.Parse(x)).ToArray();
                    if (statuses != null) validStatuses.AddRange(statuses);
                }
                catch (Exception) { }
            }

            return validStatuses.Count == 0 ? true : validStatuses.Any(s => s.Equals(status.StatusCode));
        }

        /// <summary>
        /// Returns the carrier abbreviation of one service row matching the site name and site
        /// service code. The carrier argument is not part of the query; it is returned only when no
        /// row, a null value or an empty value comes back.
        /// </summary>
        private static string QueryCarrierAbbreviation(string site, string carrier, string requestedService)
        {
            string sql = @"select TOP 1
	CarrierAbbreviation 
from 
	rstSites (nolock) t1
	inner join rstSiteServices (nolock) t2 on t1.SiteID = t2.Site_ID 
	inner join rstSiteCarriers (nolock) t3 on t2.SiteCarrier_ID = t3.SiteCarrierID
	inner join rstCarriers (nolock) t4 on t3.Carrier_ID = t4.CarrierID
where 
	t1.SiteName = ? and 
	t2.SiteServiceCode = ?
";

            using (var con = new OleDbConnection(Connections.WeltaZo))
            {
                con.Open();

                using (var cmd = new OleDbCommand(sql, con))
                {
                    // OleDb binds ? placeholders by position, so these two must stay in the SQL's
                    // order; the parameter names are not used for matching.
                    cmd.Parameters.AddWithValue("@SiteName", site);
                    cmd.Parameters.AddWithValue("@SiteServiceCode", requestedService);
                    var result = cmd.ExecuteScalar();
                    if (result == null || result == DBNull.Value || result.ToString().Length == 0)
                    {
                        return carrier;
                    }

                    return result.ToString();
                }
            }
        }
    }
}
