/*
 * Links the shipping host service and the local shipment data set for one order. LookupOrder
 * fetches order details through an IPbsServiceAgent into an OrderHostResponse. MapShipmentFields
 * copies those details onto a dsBaseClass. MapSignatureRequiredSpecialService then adds a
 * signature special-service row, chosen from the carrier and the host's signature option. After
 * shipping, GetDataOutput gathers the results and message settings into OutputData, which
 * OutputShipResults posts as a completion; ShipDecline posts a void instead. The signature mapping
 * reads dsBase.CarrierAbbrev, so that field must already be set. Each host call opens its own
 * service agent and throws on a missing or failed reply.
 */
using WeltaZo.Plugins;
using WeltaZo.Plugins.Dal;
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Plugins.dsBaseClass.SpecialServicesDataSetTableAdapters;
using WeltaZo.Plugins.dsBaseClass.tstSpecialServicesTableAdapters;
using WeltaZo.Plugins.Extensions;
using WeltaZo.Plugins.Helpers;

using System;

using SpecialServicesDataSet = WeltaZo.Plugins.dsBaseClass.SpecialServicesDataSet;
using SpecialServicesTableAdapter = WeltaZo.Plugins.dsBaseClass.SpecialServicesDataSetTableAdapters.SpecialServicesTableAdapter;

namespace WeltaZo.EvsaDex
{
    /// <summary>
    /// Static members only; the private constructor keeps the class from being instantiated.
    /// </summary>
    public sealed class HostHelper
    {
        static HostHelper()
        {
        }

        private HostHelper()
        {
        }

        /// <summary>
        /// Asks the host for the order's shipping details and flattens them into an
        /// OrderHostResponse. message.MessageID goes through long.Parse, so a non-numeric ID throws
        /// FormatException before the host is called. A null reply throws "Order lookup failed",
        /// and a reply whose ShipResponse.Result is false throws with the host's message.
        /// </summary>
        public static OrderHostResponse LookupOrder(string orderNumber, EvsaDexMessageSetting message)
        {
            OrderHostResponse convertedResponse = new OrderHostResponse();
            // Each lookup gets an agent from ServiceAgentFinder and disposes it when the using
            // block ends.
            using (IPbsServiceAgent proxy = ServiceAgentFinder.FindServiceAgent())
            {
                ShipRequestData shippingInfoRequest = new ShipRequestData();
                shippingInfoRequest.DestinationID = message.DestinationID;
                shippingInfoRequest.MessageID = long.Parse(message.MessageID);
                shippingInfoRequest.OrderNumber = orderNumber;
                shippingInfoRequest.ShipperID = message.ShipperID;
                shippingInfoRequest.SourceID = message.SourceID;

                ShipResponseData shippingInfoResponse = proxy.GetShippingInfo(shippingInfoRequest);

                if (shippingInfoResponse == null)
                {
                    throw new Exception("Order lookup failed");
                }

                if (shippingInfoResponse.ShipResponse.Result == false)
                {
                    throw new Exception(shippingInfoResponse.ShipResponse.Message);
                }

                convertedResponse.RawResponse = shippingInfoResponse.ShipmentInfo.RawResponse;

                convertedResponse.Carrier = shippingInfoResponse.ShipmentInfo.Carrier;
                // Instructions are copied only when non-empty, so the property stays null
                // otherwise and MapShipmentFields adds no note for them.
                if (!string.IsNullOrEmpty(shippingInfoResponse.ShipmentInfo.CarrierShipInstructions))
                {
                    convertedResponse.CarrierShippingInstructions = shippingInfoResponse.ShipmentInfo.CarrierShipInstructions;
                }
                convertedResponse.DeaClass = shippingInfoResponse.ShipmentInfo.DeaClass;
                // DeliveryDate stays null when the host sends DateTime's default value, so "no
                // date" can be told apart from a real date.
                if (shippingInfoResponse.ShipmentInfo.DeliveryDate != default(DateTime))
                {
                    convertedResponse.DeliveryDate = shippingInfoResponse.ShipmentInfo.DeliveryDate;
                }
                convertedResponse.TotalPackages = shippingInfoResponse.ShipmentInfo.PackageCount;
                convertedResponse.RequestedService = shippingInfoResponse.ShipmentInfo.RequestedService;
                // Surrounding whitespace is trimmed from the signature value, which
                // MapShipmentFields stores in ReferenceS2. A null value here makes Trim throw
                // NullReferenceException.
                convertedResponse.SignatureRequired = shippingInfoResponse.ShipmentInfo.SignatureRequired.Trim();
                if (!string.IsNullOrEmpty(shippingInfoResponse.ShipmentInfo.SpecialShipInstructions))
                {
                    convertedResponse.SpecialShippingInstructions = shippingInfoResponse.ShipmentInfo.SpecialShipInstructions;
                }

                // The ship-to block is copied field by field. The host's ShipToEmail and
                // ShipToReferences become ShipToEmailAddress and ShipToReference here.
                convertedResponse.ShipToContact = shippingInfoResponse.ShipmentInfo.ShipToCustomer.ShipToContact;
                convertedResponse.ShipToAddress1 = shippingInfoResponse.ShipmentInfo.ShipToCustomer.ShipToAddress1;
                convertedResponse.ShipToAddress2 = shippingInfoResponse.ShipmentInfo.ShipToCustomer.ShipToAddress2;
                convertedResponse.ShipToCity = shippingInfoResponse.ShipmentInfo.ShipToCustomer.ShipToCity;
                convertedResponse.ShipToState = shippingInfoResponse.ShipmentInfo.ShipToCustomer.ShipToState;
                convertedResponse.ShipToZip = shippingInfoResponse.ShipmentInfo.ShipToCustomer.ShipToZip;
                convertedResponse.ShipToPhone = shippingInfoResponse.ShipmentInfo.ShipToCustomer.ShipToPhone;
                convertedResponse.ShipToEmailAddress = shippingInfoResponse.ShipmentInfo.ShipToCustomer.ShipToEmail;
                convertedResponse.ShipToReference = shippingInfoResponse.ShipmentInfo.ShipToCustomer.ShipToReferences;
            }

            return convertedResponse;
        }

        /// <summary>
        /// Copies a looked-up order onto the shipment data set. The reference fields carry extra
        /// host data: ReferenceS1 holds DeaClass, ReferenceS2 the signature value, and ReferenceS4
        /// the expected delivery date text, which GetDataOutput later sends back as
        /// EstimatedDeliveryDate. Notes are appended rather than replaced, so calling this twice on
        /// the same dsBase adds each instruction note twice.
        /// </summary>
        public static void MapShipmentFields(dsBaseClass dsBase, OrderHostResponse hostOrder)
        {
            dsBase.CarrierAbbrev = hostOrder.Carrier;
            if (!string.IsNullOrEmpty(hostOrder.CarrierShippingInstructions))
            {
                dsBase.ShippingNotes.Add(new ShippingNote { Message = hostOrder.CarrierShippingInstructions, ShippingNoteType = ShippingNoteType.ShippingInstruction, Title = "Carrier Shipping Instructions" });
            }

            dsBase.ReferenceS1 = hostOrder.DeaClass;
            dsBase.ReferenceS2 = hostOrder.SignatureRequired;
            // When the raw host response is absent, ReferenceS4 becomes an empty string rather
            // than null.
            dsBase.ReferenceS4 = hostOrder.RawResponse != null ? hostOrder.RawResponse.ExpectedDeliveryDate : string.Empty;
            dsBase.RequestedService = hostOrder.RequestedService;
            dsBase.ShipToAddress1 = hostOrder.ShipToAddress1;
            dsBase.ShipToAddress2 = hostOrder.ShipToAddress2;
            dsBase.ShipToCity = hostOrder.ShipToCity;
            dsBase.ShipToContact = hostOrder.ShipToContact;
            dsBase.ShipToEmailAddress = hostOrder.ShipToEmailAddress;
            dsBase.ShipToPhone = hostOrder.ShipToPhone;
            dsBase.ShipToReference = hostOrder.ShipToReference;
            dsBase.ShipToState = hostOrder.ShipToState;
            dsBase.ShipToZip = hostOrder.ShipToZip;
            if (!string.IsNullOrEmpty(hostOrder.SpecialShippingInstructions))
            {
                dsBase.ShippingNotes.Add(new ShippingNote { Message = hostOrder.SpecialShippingInstructions, ShippingNoteType = ShippingNoteType.ShippingInstruction, Title = "Special Shipping Instructions" });
            }

            dsBase.TotalPackages = hostOrder.TotalPackages;
        }

        /// <summary>
        /// Picks the signature special service for the carrier and signature option, then records
        /// it at shipment or package level. It reads CarrierAbbrev, RequestedService and SiteName
        /// from dsBase, so CarrierAbbrev must be set first, normally by MapShipmentFields. When
        /// GetSpecialServiceData returns null, dsBase is left unchanged.
        /// </summary>
        public static void MapSignatureRequiredSpecialService(dsBaseClass dsBase, string hostOrderSignatureRequired)
        {
            SpecialServiceData specialServiceData = GetSpecialServiceData(dsBase.CarrierAbbrev, hostOrderSignatureRequired);
            if (specialServiceData != null)
            {
                bool isShipmentAccessorial = ApplySignatureServicesToShipment(dsBase.SiteName, dsBase.CarrierAbbrev, dsBase.RequestedService, specialServiceData.SpecialServiceName);
                SetSignatureRequiredSpecialService(dsBase, isShipmentAccessorial, specialServiceData, hostOrderSignatureRequired);
            }
        }

        /// <summary>
        /// Adds one special-service row unless a row with the same service name and package number
        /// already exists, so repeated calls don't duplicate it. Shipment-level services are stored
        /// against package 1 with flag "S", and package-level ones against dsBase.CurrentPackage
        /// with flag "P". For example, with CurrentPackage 3, a package-level result is keyed
        /// (name, 3), while a shipment-level result still checks and writes (name, 1).
        /// AcceptChanges then marks the new row as unchanged.
        /// </summary>
        private static void SetSignatureRequiredSpecialService(dsBaseClass dsBase, bool isShipmentAccessorial, SpecialServiceData specialServiceData, string signatureType)
        {
            if (isShipmentAccessorial)
            {
                if (dsBase.SpecialServicesDataSet.SpecialServicesTable.FindBySpecialServiceNameCurrentPackage(specialServiceData.SpecialServiceName, 1) == null)
                {
                    SpecialServicesDataSet.SpecialServicesTableRow row = dsBase.SpecialServicesDataSet.SpecialServicesTable.NewSpecialServicesTableRow();
                    row.CurrentPackage = 1;
                    row.ShipmentNumber = dsBase.ShipmentNumber;
                    row.ShipmentPackageFlag = "S";
                    row.SpecialServiceName = specialServiceData.SpecialServiceName;
                    row.SpecialServiceTypeValue = specialServiceData.Type;
                    dsBase.SpecialServicesDataSet.SpecialServicesTable.AddSpecialServicesTableRow(row);
                    dsBase.SpecialServicesDataSet.SpecialServicesTable.AcceptChanges();
                }

                return;
            }

            if (dsBase.SpecialServicesDataSet.SpecialServicesTable.FindBySpecialServiceNameCurrentPackage(specialServiceData.SpecialServiceName, dsBase.CurrentPackage) == null)
            {
                var rowItem = dsBase.SpecialServicesDataSet.SpecialServicesTable.NewSpecialServicesTableRow();
                rowItem.CurrentPackage = dsBase.CurrentPackage;
                rowItem.ShipmentNumber = dsBase.ShipmentNumber;
                rowItem.ShipmentPackageFlag = "P";
                rowItem.SpecialServiceName = specialServiceData.SpecialServiceName;
                rowItem.SpecialServiceTypeValue = specialServiceData.Type;
                dsBase.SpecialServicesDataSet.SpecialServicesTable.AddSpecialServicesTableRow(rowItem);
                dsBase.SpecialServicesDataSet.SpecialServicesTable.AcceptChanges();
            }
        }

        /// <summary>
        /// Decides whether the signature service applies to the whole shipment (true) or to each
        /// package (false). Carriers listed here are answered from a fixed table without touching
        /// the database. Any other carrier falls to the database query, including a null
        /// abbreviation, which is treated as empty. Matching is on the upper-cased abbreviation, so
        /// "fdx" counts as "FDX".
        /// </summary>
        private static bool ApplySignatureServicesToShipment(string siteName, string carrierAbbreviation, string requestedService, string signatureServiceName)
        {
            switch ((carrierAbbreviation ?? string.Empty).ToUpper())
            {
                case "CAL":
                    return true;
                case "DEL":
                    return true;
                case "FDX":
                    return true;
                case "FSD":
                    return true;
                case "RSD":
                    return true;
                case "SDS":
                    return true;
                case "END":
                    return false;
                case "GSO":
                    return false;
                case "LSO":
                    return false;
                case "POS":
                    return false;
                case "PWT":
                    return false;
                case "SDD":
                    return false;
                case "STP":
                    return false;
                case "DALSALOR":
                    return false;
                default:
                    return QuerySpecialServiceIsShipmentAccessorial(siteName, carrierAbbreviation, requestedService, signatureServiceName);
            }
        }

        /// <summary>
        /// Looks up the configured ShipmentPackageFlag for this site name, requested service code,
        /// special service name and carrier by joining the rst tables. Only a flag of "S", in any
        /// case, gives true. No row, DBNull, an empty flag or any other value gives false, which
        /// means package level.
        /// </summary>
        private static bool QuerySpecialServiceIsShipmentAccessorial(string siteName, string carrierAbbreviation, string requestedService, string signatureServiceName)
        {
            string sql = @"select top 1
	t4.ShipmentPackageFlag
from 
	rstCarriers (nolock) t1
	inner join rstCarrierServices (nolock) t2 on t1.CarrierID = t2.Carrier_ID 
	inner join rstSpecialServices (nolock) t3 on t1.CarrierID = t3.Carrier_ID 
	inner join rstCarrierServicesSpecialServices (nolock) t4 on t2.CarrierServiceID = t4.CarrierService_ID and t3.SpecialServiceID = t4.SpecialService_ID
	inner join rstSiteSpecialServices (nolock) t5 on t4.CarrierServiceSpecialServiceID = t5.CarrierServiceSpecialService_ID 
	inner join rstSiteServices (nolock) t6 on t5.SiteService_ID = t6.SiteServiceID
	inner join rstSiteCarriers (nolock) t7 on t6.SiteCarrier_ID = t7.SiteCarrierID and t1.CarrierID = t7.Carrier_ID
	inner join rstSites (nolock) t8 on t6.Site_ID = t8.SiteID and t7.Site_ID = t8.SiteID
where 
	t8.SiteName = ? and 
	t6.SiteServiceCode = ? and 
	t3.SpecialServiceName = ? and 
	t1.CarrierAbbreviation = ?
";

            // OleDb binds ? placeholders by position, not by name, so the four parameters must
            // stay in the same order as the conditions in the where clause; the @ names are only
            // labels.
            using (var connection = new System.Data.OleDb.OleDbConnection(WeltaZo.Plugins.Connections.WeltaZo))
            {
                connection.Open();

                using (var command = new System.Data.OleDb.OleDbCommand(sql, connection))
                {
                    command.Parameters.AddWithValue("@SiteName", siteName);
                    command.Parameters.AddWithValue("@SiteServiceCode", requestedService);
                    command.Parameters.AddWithValue("@SpecialServiceName", signatureServiceName);
                    command.Parameters.AddWithValue("@CarrierAbbreviation", carrierAbbreviation);

                    object scalar = command.ExecuteScalar();

                    if (scalar == null || scalar == DBNull.Value || scalar.ToString().Length == 0)
                    {
                        return false;
                    }

                    return scalar.ToString().Equals("S", System.StringComparison.OrdinalIgnoreCase);
                }
            }
        }

        /// <summary>
        /// Maps the host's signature text to a SignatureRequiredOption, then to a carrier-specific
        /// service name. With None, only EAC gets a service ("No Signature Required"). With
        /// AnyResident or AddresseeOnly, carriers that SimpleCarrierInfoHelper reports as generic
        /// get "Signature Required", and all others go to the per-carrier tables. For example, FDX
        /// gives "Signature Options Indirect Signature Required" for AnyResident and "Signature
        /// Options Direct Signature Required" for AddresseeOnly. Any other option returns null.
        /// Type is never set on the returned objects, so it keeps its default.
        /// </summary>
        private static SpecialServiceData GetSpecialServiceData(string carrierAbbreviation, string signatureRequired)
        {
            SignatureRequiredOption option = EvsaDexConfigurationsLoader.FindSignatureRequiredOption(signatureRequired);
            if (option == SignatureRequiredOption.None)
            {
                return GetNoneSignatureRequiredSpecialService(carrierAbbreviation);
            }

            if (option == SignatureRequiredOption.AnyResident)
            {
                if (SimpleCarrierInfoHelper.IsGenericCarrier(carrierAbbreviation) == true)
                {
                    return new SpecialServiceData { SpecialServiceName = "Signature Required" };
                }

                return GetAnyResidentSignatureRequiredSpecialService(carrierAbbreviation);
            }

            if (option == SignatureRequiredOption.AddresseeOnly)
            {
                if (SimpleCarrierInfoHelper.IsGenericCarrier(carrierAbbreviation) == true)
                {
                    return new SpecialServiceData { SpecialServiceName = "Signature Required" };
                }

                return GetAddresseeOnlySignatureRequiredSpecialService(carrierAbbreviation);
            }

            return null;
        }

        /// <summary>
        /// Addressee-only names per carrier, matched on the upper-cased abbreviation. Several
        /// carriers (DEL, EAC, LSO, SDD and others) map to "Direct Signature Required" here. An
        /// unlisted carrier returns null, so no signature service is added.
        /// </summary>
        private static SpecialServiceData GetAddresseeOnlySignatureRequiredSpecialService(string carrierAbbreviation)
        {
            switch ((carrierAbbreviation ?? string.Empty).ToUpper())
            {
                case "CAL":
                    return new SpecialServiceData { SpecialServiceName = "Signature Required" };
                case "DEL":
                    return new SpecialServiceData { SpecialServiceName = "Direct Signature Required" };
                case "DHL":
                    return new SpecialServiceData { SpecialServiceName = "Signature Required" };
                case "EAC":
                    return new SpecialServiceData { SpecialServiceName = "Direct Signature Required" };
                case "END":
                    return new SpecialServiceData { SpecialServiceName = "Signature Confirmation" };
                case "GSO":
                    return new SpecialServiceData { SpecialServiceName = "Signature Required" };
                case "FDX":
                    return new SpecialServiceData { SpecialServiceName = "Signature Options Direct Signature Required" };
                case "FSD":
                    return new SpecialServiceData { SpecialServiceName = "Direct Signature Required" };
                case "LSO":
                    return new SpecialServiceData { SpecialServiceName = "Direct Signature Required" };
                case "MOV":
                    return new SpecialServiceData { SpecialServiceName = "Signature Required" };
                case "PIT":
                    return new SpecialServiceData { SpecialServiceName = "Direct Signature Required" };
                case "PMD":
                    return new SpecialServiceData { SpecialServiceName = "Signature Required" };
                case "POS":
                    return new SpecialServiceData { SpecialServiceName = "Signature Confirmation" };
                case "PWT":
                    return new SpecialServiceData { SpecialServiceName = "Signature Confirmation" };
                case "RSD":
                    return new SpecialServiceData { SpecialServiceName = "Direct Signature Required" };
                case "SDD":
                    return new SpecialServiceData { SpecialServiceName = "Direct Signature Required" };
                case "SDS":
                    return new SpecialServiceData { SpecialServiceName = "Signature Required" };
                case "STP":
                    return new SpecialServiceData { SpecialServiceName = "Signature Required" };
                case "UHS":
                    return new SpecialServiceData { SpecialServiceName = "Delivery Confirmation Signature Required" };
                case "DALSALOR":
                    return new SpecialServiceData { SpecialServiceName = "Delivery Confirmation Signature Required" };
            }

            return null;
        }

        /// <summary>
        /// Any-resident counterpart of the addressee-only table, with the same carrier list and
        /// different names. For example, DEL maps to "Indirect Signature Required" and SDD to
        /// "Signature Required". Unlisted carriers return null.
        /// </summary>
        private static SpecialServiceData GetAnyResidentSignatureRequiredSpecialService(string carrierAbbreviation)
        {
            switch ((carrierAbbreviation ?? string.Empty).ToUpper())
            {
                case "CAL":
                    return new SpecialServiceData { SpecialServiceName = "Signature Required" };
                case "DEL":
                    return new SpecialServiceData { SpecialServiceName = "Indirect Signature Required" };
                case "DHL":
                    return new SpecialServiceData { SpecialServiceName = "Signature Required" };
                case "EAC":
                    return new SpecialServiceData { SpecialServiceName = "Signature Required" };
                case "END":
                    return new SpecialServiceData { SpecialServiceName = "Signature Confirmation" };
                case "FDX":
                    return new SpecialServiceData { SpecialServiceName = "Signature Options Indirect Signature Required" };
                case "FSD":
                    return new SpecialServiceData { SpecialServiceName = "Indirect Signature Required" };
                case "GSO":
                    return new SpecialServiceData { SpecialServiceName = "Signature Required" };
                case "LSO":
                    return new SpecialServiceData { SpecialServiceName = "Signature Required" };
                case "MOV":
                    return new SpecialServiceData { SpecialServiceName = "Signature Required" };
                case "PIT":
                    return new SpecialServiceData { SpecialServiceName = "Indirect Signature Required" };
                case "PMD":
                    return new SpecialServiceData { SpecialServiceName = "Signature Required" };
                case "POS":
                    return new SpecialServiceData { SpecialServiceName = "Signature Confirmation" };
                case "PWT":
                    return new SpecialServiceData { SpecialServiceName = "Signature Confirmation" };
                case "RSD":
                    return new SpecialServiceData { SpecialServiceName = "Indirect Signature Required" };
                case "SDD":
                    return new SpecialServiceData { SpecialServiceName = "Signature Required" };
                case "SDS":
                    return new SpecialServiceData { SpecialServiceName = "Signature Required" };
                case "STP":
                    return new SpecialServiceData { SpecialServiceName = "Signature Required" };
                case "UHS":
                    return new SpecialServiceData { SpecialServiceName = "Delivery Confirmation Signature Required" };
                case "DALSALOR":
                    return new SpecialServiceData { SpecialServiceName = "Delivery Confirmation Signature Required" };
            }

            return null;
        }

        /// <summary>
        /// Only EAC has an explicit no-signature service; every other carrier returns null and the
        /// shipment gets none.
        /// </summary>
        private static SpecialServiceData GetNoneSignatureRequiredSpecialService(string carrierAbbreviation)
        {
            switch ((carrierAbbreviation ?? string.Empty).ToUpper())
            {
                case "EAC":
                    return new SpecialServiceData { SpecialServiceName = "No Signature Required" };
            }

            return null;
        }

        public static OutputData GetDataOutput(dsBaseClass dsBase, EvsaDexMessageSetting message)
        {
            return new OutputData
            {
                ActualCarrier = dsBase.CarrierAbbrev,
                ActualShippingCost = Convert.ToDouble(dsBase.PackageTotalNegAmount),
                ActualShippingMethod = dsBase.RequestedService,
                DateShipped = DateTime.Parse(dsBase.ShipDate).ToString("yyyy-MM-dd"),
                DestinationID = message.DestinationID,
                EstimatedDeliveryDate = dsBase.ReferenceS4,
                MessageID = long.Parse(message.MessageID),
                OrderNumber = dsBase.OrderNumber,
                PackageWeight = Convert.ToDouble(dsBase.ShipWeight),
                PackageWeightUnits = dsBase.WeightUOM,
                ShipperID = message.ShipperID,
                SourceID = message.SourceID,
                TrackingNumber = dsBase.TrackingNumber
            };
        }

        /// <summary>
        /// Copies OutputData one field at a time into a CompleteRequestData and posts it through
        /// GetShipComplete. A null reply throws "Host Output Failed". A reply with Result false
        /// throws with its Message, which CompleteResponseData fills from the host's status text.
        /// </summary>
        public static void OutputShipResults(OutputData data)
        {
            using (IPbsServiceAgent proxy = ServiceAgentFinder.FindServiceAgent())
            {
                CompleteRequestData completeRequest = new CompleteRequestData();
                completeRequest.ActualCarrier = data.ActualCarrier;
                completeRequest.ActualShippingCost = data.ActualShippingCost;
                completeRequest.ActualShippingMethod = data.ActualShippingMethod;
                completeRequest.DateShipped = data.DateShipped;
                completeRequest.DestinationID = data.DestinationID;
                completeRequest.EstimatedDeliveryDate = data.EstimatedDeliveryDate;
                completeRequest.MessageID = data.MessageID;
                completeRequest.OrderNumber = data.OrderNumber;
                completeRequest.PackageWeight = data.PackageWeight;
                completeRequest.PackageWeightUnits = data.PackageWeightUnits;
                completeRequest.ShipperID = data.ShipperID;
                completeRequest.SourceID = data.SourceID;
                completeRequest.TrackingNumber = data.TrackingNumber;

                CompleteResponseData completeResponse = proxy.GetShipComplete(completeRequest);
                if (completeResponse == null)
                {
                    throw new Exception("Host Output Failed");
                }

                if (completeResponse.Result == false)
                {
                    throw new Exception(completeResponse.Message);
                }
            }
        }

        /// <summary>
        /// Posts a decline for the order with the fixed description "Void Package", using the same
        /// message settings as the lookup. MessageID is parsed with long.Parse, and a null or
        /// unsuccessful reply throws, as in the other host calls.
        /// </summary>
        public static void ShipDecline(string orderNumber, EvsaDexMessageSetting message)
        {
            using (IPbsServiceAgent proxy = ServiceAgentFinder.FindServiceAgent())
            {
                DeclineRequestData declineRequest = new DeclineRequestData();
                declineRequest.DestinationID = message.DestinationID;
                declineRequest.MessageID = long.Parse(message.MessageID);
                declineRequest.OrderNumber = orderNumber;
                declineRequest.ShipperID = message.ShipperID;
                declineRequest.SourceID = message.SourceID;
                declineRequest.VoidDescription = "Void Package";

                DeclineResponseData declineResponse = proxy.GetShipDecline(declineRequest);
                if (declineResponse == null)
                {
                    throw new Exception("Host Void Failed");
                }

                if (declineResponse.Result == false)
                {
                    throw new Exception(declineResponse.Message);
                }
            }
        }
    }

    /// <summary>
    /// Carrier-neutral holder for a looked-up order between LookupOrder and MapShipmentFields.
    /// RawResponse keeps the host's reply so that MapShipmentFields can read ExpectedDeliveryDate
    /// from it.
    /// </summary>
    public class OrderHostResponse
    {
        public string Carrier { get; set; }
        public string CarrierShippingInstructions { get; set; }
        public string DeaClass { get; set; }
        public Nullable<DateTime> DeliveryDate { get; set; }
        public int TotalPackages { get; set; }
        public string RequestedService { get; set; }
        public string SpecialShippingInstructions { get; set; }
        public string ShipToContact { get; set; }
        public string ShipToAddress1 { get; set; }
        public string ShipToAddress2 { get; set; }
        public string ShipToCity { get; set; }
        public string ShipToState { get; set; }
        public string ShipToZip { get; set; }
        public string ShipToPhone { get; set; }
        public string ShipToEmailAddress { get; set; }
        public string ShipToReference { get; set; }
        public string SignatureRequired { get; set; }
        public GetShipResponse RawResponse { get; set; }
    }
}
