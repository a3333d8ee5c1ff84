/*
 * Handles four actions (ship, rate, print and void), each taking an XML request string and
 * returning an XML response string. Every public Do method first calls
 * ValidateRequestAndDeserialize, which yields either an error document or an empty string. It then
 * runs its own checks and returns early through ReturnActionNotCompletedResponse when one fails.
 * Rating and shipping service instances are created lazily and cached in two static concurrent
 * dictionaries, so all calls in the process share them. Print and void first find the stored
 * shipment by tracking number through a stored procedure. Every string a Do method returns is
 * produced by SerializeObjectToXml.
 */
namespace WeltaZo.Web.Extensions.RpgActionServices
{
    using WeltaZo.Integration.DataObjects.Rating;
    using WeltaZo.Integration.DataObjects.Shipping;
    using WeltaZo.Integration.Resources;
    using WeltaZo.Plugins;
    using WeltaZo.Plugins.Helpers;
    using WeltaZo.Web.Components;
    using WeltaZo.Web.Core;
    using WeltaZo.Web.Extensions.RpgActionServices.Requests.Print;
    using WeltaZo.Web.Extensions.RpgActionServices.Requests.Rate;
    using WeltaZo.Web.Extensions.RpgActionServices.Requests.Ship;
    using WeltaZo.Web.Extensions.RpgActionServices.Requests.Void;
    using WeltaZo.Web.Extensions.RpgActionServices.Responses.Error;
    using WeltaZo.Web.Extensions.RpgActionServices.Responses.Print;
    using WeltaZo.Web.Extensions.RpgActionServices.Responses.Rate;
    using WeltaZo.Web.Extensions.RpgActionServices.Responses.Ship;
    using WeltaZo.Web.Extensions.RpgActionServices.Responses.Void;
    using WeltaZo.Web.Support;
    using System;
    using System.Collections.Concurrent;
    using System.IO;
    using System.Linq;
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// Static entry points with no per-call state; the only shared state is the two service caches
    /// below, which is why everything here is static.
    /// </summary>
    public class RpgService
    {
        /// <summary>
        /// Caches the rating service under the fixed key "RpgRate", shared by DoShip and DoRate.
        /// GetOrAdd may build a throwaway Lazy on each call, but only the stored Lazy's Value is
        /// ever read, so ServiceLocator.GetRatingService runs once per key even under concurrent
        /// calls.
        /// </summary>
        private static readonly ConcurrentDictionary<string, Lazy<IRateService>> rateProxy = new ConcurrentDictionary<string, Lazy<IRateService>>();
        /// <summary>
        /// Caches shipping service instances under three separate keys ("RpgShip", "RpgPrint" and
        /// "RpgVoid"), so each action gets its own lazily created instance from the same locator
        /// method.
        /// </summary>
        private static readonly ConcurrentDictionary<string, Lazy<IShippingService>> shipProxy = new ConcurrentDictionary<string, Lazy<IShippingService>>();

        /// <summary>
        /// Selects which response type ReturnActionNotCompletedResponse builds; NotValid falls to
        /// its default branch, which produces an RpgErrorResponse that carries no transaction id.
        /// </summary>
        public enum ActionTypes
        {
            Ship,
            Rate,
            Print,
            Void,
            NotValid
        }

        private const string MessagesRequestNotValidated = "XML document is not validated";
        /// <summary>
        /// Returned through ErrorResponse when the body is null or empty, before any
        /// deserialization is attempted.
        /// </summary>
        private const string MessagesRequestIsEmpty = "Request body is empty";
        /// <summary>
        /// Used when a service call returns null or returns a result whose inner response object is
        /// null.
        /// </summary>
        private const string MessagesNullResponseFromServer = "No response from server";

        /// <summary>
        /// Ship flow: validate and deserialize, check the package numbers, resolve the service
        /// (directly or through a rate shop group), build the shipment, add export info when
        /// needed, call Ship and convert the result. Each failed step returns a Success=false
        /// RpgShipResponse that echoes the TransactionId.
        /// </summary>
        public static string DoShip(string requestBody)
        {
            string responseResult;
            RpgShipRequest shipRequest;

            // Validate shipRequest
            responseResult = ValidateRequestAndDeserialize<RpgShipRequest>(requestBody, out shipRequest);
            // A non-empty result is already a serialized error document, so it is passed straight
            // back and shipRequest is not used.
            if (!string.IsNullOrEmpty(responseResult))
            {
                return responseResult;
            }

            // The three package checks run in this order on purpose. [2,3] fails here; [1,1,2]
            // fails the duplicate check; [1,3] fails the gap check. The gap check only compares
            // counts, so it relies on duplicates having been rejected first: [1,2,2,4] has 4
            // entries spanning 4 numbers and would otherwise pass.
            if (PackageNumbersSequenceInvalidStart(shipRequest))
            {
                return ReturnActionNotCompletedResponse(ActionTypes.Ship, "Package numbers sequence must include 1", shipRequest.TransactionId);
            }

            if (PackageNumbersHaveDuplicates(shipRequest))
            {
                return ReturnActionNotCompletedResponse(ActionTypes.Ship, "Duplicate package numbers", shipRequest.TransactionId);
            }

            if (PackageNumbersHaveGaps(shipRequest))
            {
                return ReturnActionNotCompletedResponse(ActionTypes.Ship, "Package number sequence is not valid", shipRequest.TransactionId);
            }

            // A null result means the code is not a site service. The request may then name a rate
            // shop group, in which case the rate shop picks the concrete service.
            var requestedService = ResolveRequestedService(shipRequest.SiteName, shipRequest.RequestedService);
            // When user is shipping with a rateshopgroup, resolve the service here.
            if (requestedService == null && SiteCarrierHelper.ListRateShopGroups(shipRequest.SiteName).Contains(shipRequest.RequestedService))
            {
                // The rate shop request carries every package and the ship-to address, so the
                // chosen service is the one the shop rates for the whole shipment.
                var CRSInfoRequest = MakeRateShopRequestForShip(shipRequest);
                var CRSInfoResult = rateProxy.GetOrAdd("RpgRate", new Lazy<IRateService>(() => ServiceLocator.GetRatingService())).Value.RateShop(CRSInfoRequest);

                if (CRSInfoResult != null && CRSInfoResult.RateShopRate != null)
                {
                    // The service code chosen by the rate shop is resolved again through the site
                    // service summary. If that lookup yields null, control reaches the
                    // invalid-service response below.
                    requestedService = ResolveRequestedService(shipRequest.SiteName, CRSInfoResult.RateShopRate.SiteServiceCode);
                }
                else
                {
                    return ReturnActionNotCompletedResponse(ActionTypes.Ship, "Rate shop didn't return available rate.", shipRequest.TransactionId);
                }
            }

            // Reached when the code is neither a site service nor a rate shop group, or when the
            // rate shop's choice could not be resolved.
            if (requestedService == null)
            {
                return ReturnActionNotCompletedResponse(ActionTypes.Ship, "Requested service is not a valid service or rateshop.", shipRequest.TransactionId);
            }

            // The creator is kept after CreateShipment because the export-info step below calls it
            // again against the shipment it built.
            var rpgShipmentCreator = new RpgShipmentCreator(shipRequest, requestedService);
            ShipRequest shippingServiceRequest = rpgShipmentCreator.CreateShipment();

            //Only Add Export Info on to the request if the destination is international.
            if (shipRequest.ShipTo.CountryCode != "US"
                || rpgShipmentCreator.DestinationApoFpoPTFAS(shipRequest.ShipTo.State, shipRequest.ShipTo.PostalCode))
            {
                // Validate Export Info
                if (!IsRequestExportInfoIsValid(shipRequest))
                {
                    return ReturnActionNotCompletedResponse(ActionTypes.Ship,
                        "Export Info and Items are required for International shipments.",
                        shipRequest.TransactionId);
                }
            
                // Export info is attached only for destinations outside the US or those flagged by
                // DestinationApoFpoPTFAS from state and postal code; the check above rejects such
                // shipments when they have no export info or no items.
                rpgShipmentCreator.SetExportInfo(shippingServiceRequest.Shipment, shipRequest);
            }

            // Uses the "RpgShip" cached instance; the shipping request already holds the resolved
            // service and any export info.
            var shipResult = shipProxy.GetOrAdd("RpgShip", new Lazy<IShippingService>(() => ServiceLocator.GetShippingService())).Value.Ship(shippingServiceRequest);

            if (shipResult == null || shipResult.ShippingResponse == null)
            {
                return ReturnActionNotCompletedResponse(ActionTypes.Ship, MessagesNullResponseFromServer, shipRequest.TransactionId);
            }

            // On success the full shipment details are converted; on failure only the description
            // of the last message returned by the service is reported.
            if (shipResult.ShippingResponse.Result)
            {
                return SerializeObjectToXml(ConvertShipResponse(shipResult, shipRequest));
            }
            else
            {
                return SerializeObjectToXml(
                    new RpgShipResponse
                    {
                        Success = shipResult.ShippingResponse.Result,
                        Message = (shipResult == null ? "" : shipResult.ShippingResponse.Messages.Last().Description),
                        TransactionId = shipRequest.TransactionId
                    }
                );
            }
        }

        /// <summary>
        /// Rate flow has three routes. A known site service is rated with Rate, falling back to
        /// GetRate for a single package rate. A rate shop group is sent to RateShop. Any other code
        /// gets an error response.
        /// </summary>
        public static string DoRate(string requestBody)
        {
            string responseResult;
            RpgRateRequest rateRequest;

            // Validate rateRequest
            responseResult = ValidateRequestAndDeserialize<RpgRateRequest>(requestBody, out rateRequest);
            if (!string.IsNullOrEmpty(responseResult))
            {
                return responseResult;
            }

            // Validate if the requested service is a valid PackageRate
            var siteServiceSummary = SiteCarrierHelper.GetSiteServiceSummary(rateRequest.SiteName, rateRequest.RequestedService);
            // The summary is non-null only for a service configured on the site; rate shop group
            // names are handled further down.
            if (siteServiceSummary != null)
            {
                var rateRequestResult = MakePackageRateRequest(rateRequest, siteServiceSummary);
                var rateService = rateProxy.GetOrAdd("RpgRate", new Lazy<IRateService>(() => ServiceLocator.GetRatingService())).Value;
                // The same cached service instance is kept in a local because the fallback below
                // calls GetRate on it.
                var rateResult = rateService.Rate(rateRequestResult);

                if (rateResult == null || rateResult.RatingResponse == null)
                {
                    return ReturnActionNotCompletedResponse(ActionTypes.Rate, MessagesNullResponseFromServer, rateRequest.TransactionId);
                }

                // A service-reported failure returns its last message at once, so the GetRate
                // fallback runs only when Rate succeeded but returned no rates.
                if (!rateResult.RatingResponse.Result)
                {
                    return ReturnActionNotCompletedResponse(ActionTypes.Rate, rateResult.RatingResponse.Messages.Last().Description.ToString(), rateRequest.TransactionId);
                }

                // Only the first rate is reported, even if the service returns several.
                if (rateResult.RatingResponse.Result && rateResult.Rates != null && rateResult.Rates.Length > 0)
                {
                    return SerializeObjectToXml(ConvertRateResponse(rateResult.RatingResponse, rateResult.Rates[0], rateRequest));
                }

                // Try to obtain package rate if rate function fails
                var packageRateReqeust = ConvertRateRequestToPackageRateRequest(rateRequestResult);
                // The fallback reuses the first package and service of the request built above
                // (see ConvertRateRequestToPackageRateRequest).
                var packageRateResult = rateService.GetRate(packageRateReqeust);

                if (packageRateResult == null || packageRateResult.RatingResponse == null)
                {
                    return ReturnActionNotCompletedResponse(ActionTypes.Rate, MessagesNullResponseFromServer, rateRequest.TransactionId);
                }

                // A missing package rate is reported with the last message from the fallback
                // response.
                if (packageRateResult.PackageRate != null)
                {
                    return SerializeObjectToXml(ConvertRateResponse(packageRateResult.RatingResponse, packageRateResult.PackageRate, rateRequest));
                }
                else
                {
                    return ReturnActionNotCompletedResponse(ActionTypes.Rate, packageRateResult.RatingResponse.Messages.Last().Description.ToString(), rateRequest.TransactionId);
                }
            }

            // Rate shop groups are listed per site, so the same name can be valid for one site and
            // rejected for another.
            if (SiteCarrierHelper.ListRateShopGroups(rateRequest.SiteName).Contains(rateRequest.RequestedService))
            {
                var rateShopRequestResult = MakeRateShopRequest(rateRequest);
                var rateShopResult = rateProxy.GetOrAdd("RpgRate", new Lazy<IRateService>(() => ServiceLocator.GetRatingService())).Value.RateShop(rateShopRequestResult);

                if (rateShopResult != null && rateShopResult.RateShopRate != null)
                {
                    return SerializeObjectToXml(ConvertRateResponse(rateShopResult.RatingResponse, rateShopResult.RateShopRate, rateRequest));
                }
                
                // Any rate shop result without a chosen rate, including a null result, is reported
                // with the generic no-response message.
                return ReturnActionNotCompletedResponse(ActionTypes.Rate, MessagesNullResponseFromServer, rateRequest.TransactionId);
            }

            return ReturnActionNotCompletedResponse(ActionTypes.Rate, $"Requested Service {rateRequest.RequestedService} is not a valid rateshop", rateRequest.TransactionId);
        }

        /// <summary>
        /// Print flow: look up the shipment by tracking number, choose the workstation, find its
        /// label printer, fetch a thermal label for the package and send it to the printer port.
        /// </summary>
        public static string DoPrint(string requestBody)
        {
            string responseResult;
            RpgPrintRequest printRequest;

            // Validate printRequest
            responseResult = ValidateRequestAndDeserialize<RpgPrintRequest>(requestBody, out printRequest);
            if (!string.IsNullOrEmpty(responseResult))
            {
                return responseResult;
            }

            // Only the first row of the lookup is used for the site, order, shipment, package and
            // workstation values below.
            var table = GetDataFromTrackingNumber(printRequest.TrackingNumber);
            if (table == null || table.Rows.Count == 0)
            {
                return ReturnActionNotCompletedResponse(ActionTypes.Print, $"Shipment with tracking number {printRequest.TrackingNumber} not found", printRequest.TransactionId);
            }

            // For example, when the request leaves WorkstationName empty and the first row stores
            // "PACK02", that stored workstation's printer is used and named in the response.
            var workstationName = string.IsNullOrEmpty(printRequest.WorkstationName) ? table.Rows[0]["WorkstationName"].ToString() : printRequest.WorkstationName;
            var workstation = WorkstationPeripheralHelper.GetLabelPrinter(table.Rows[0]["SiteName"].ToString(), workstationName);
            
            // A printer record without a port counts as not found, because the label is sent to
            // that port.
            if (workstation == null || string.IsNullOrEmpty(workstation.Port))
            {
                return ReturnActionNotCompletedResponse(ActionTypes.Print, $"Printer not found at workstation {workstationName}", printRequest.TransactionId);
            }

            var shippingService = shipProxy.GetOrAdd("RpgPrint", new Lazy<IShippingService>(() => ServiceLocator.GetShippingService())).Value;

            // The label is always requested in thermal format. PackageNumber falls back to 1 when
            // GetOptionalNumber yields null for the stored value, so a shipment with no stored
            // package number prints its first package.
            var request = new GetPackageLabelRequest
            {
                LabelType = LabelType.Thermal,
                PackageIdentifier = new PackageIdentifier
                {
                    SiteName = table.Rows[0]["SiteName"].ToString(),
                    OrderNumber = table.Rows[0]["OrderNumber"].ToString(),
                    ShipmentNumber = table.Rows[0]["ShipmentNumber"].ToString(),
                    PackageNumber = StringsAndNumbers.GetOptionalNumber(table.Rows[0]["PackageNumber"].ToString()) ?? 1,
                }
            };
            // Uses the "RpgPrint" cached instance.
            var response = shippingService.GetPackageLabel(request);

            var dsPeripherals = new dsPeripherals();
            // Sends the returned label data to the workstation's label printer by name and port.
            dsPeripherals.PrintLabelToPrinter(workstation.LabelPrinterName, workstation.Port, response.PackageLabel.Label);

            // The success message names the workstation actually used, which may be the stored one
            // rather than the requested one.
            return SerializeObjectToXml(
                new RpgPrintResponse
                {
                    Success = true,
                    Message = $"Label printed from workstation {workstationName}",
                    TransactionId = printRequest.TransactionId,
                    TrackingNumber = printRequest.TrackingNumber,
                    WorkstationName = workstationName
                }
            );
        }

        /// <summary>
        /// Void flow: require a tracking number, look up the shipment, then void it by site, order
        /// and shipment number.
        /// </summary>
        public static string DoVoid(string requestBody)
        {
            string responseResult;
            RpgVoidRequest voidRequest;

            responseResult = ValidateRequestAndDeserialize<RpgVoidRequest>(requestBody, out voidRequest);
            if (!string.IsNullOrEmpty(responseResult))
            {
                return responseResult;
            }

            // Checked here, unlike in DoPrint, so an empty tracking number gets its own message
            // instead of a not-found response.
            if (string.IsNullOrEmpty(voidRequest.TrackingNumber))
            {
                return ReturnActionNotCompletedResponse(ActionTypes.Void, "Tracking number not provided", voidRequest.TransactionId);
            }

            var table = GetDataFromTrackingNumber(voidRequest.TrackingNumber);
            if (table == null || table.Rows.Count == 0)
            {
                return ReturnActionNotCompletedResponse(ActionTypes.Void, $"Shipment with tracking number {voidRequest.TrackingNumber} not found", voidRequest.TransactionId);
            }

            // The void targets the whole shipment found for the tracking number, not the single
            // package; no package number is sent.
            var request = new VoidShipmentRequest
            {
                ShipmentIdentifier = new ShipmentIdentifier
                {
                    SiteName = table.Rows[0]["SiteName"].ToString(),
                    OrderNumber = table.Rows[0]["OrderNumber"].ToString(),
                    ShipmentNumber = table.Rows[0]["ShipmentNumber"].ToString()
                }
            };

            // Uses the "RpgVoid" cached instance.
            var response = shipProxy.GetOrAdd("RpgVoid", new Lazy<IShippingService>(() => ServiceLocator.GetShippingService())).Value.VoidShipment(request);

            // Success mirrors the service result. The message is empty on success, and on failure
            // it is the last message's description, or empty when there are no messages.
            return SerializeObjectToXml(
                new RpgVoidResponse
                {
                    Success = response.Result, 
                    Message = response.Result ? string.Empty : (response.Messages != null && response.Messages.Last().Description != null ? response.Messages.Last().Description : ""),
                    TrackingNumber = voidRequest.TrackingNumber,
                    TransactionId = voidRequest.TransactionId
                }
            );
        }

        /// <summary>
        /// Builds a failure document without a transaction id; used for empty bodies, validation
        /// errors and deserialization exceptions, where no request id can be trusted to exist.
        /// </summary>
        public static string ErrorResponse(string message)
        {
            return SerializeObjectToXml(new RpgErrorResponse
            {
                Success = false, 
                Message = message
            });
        }

        /// <summary>
        /// True when the smallest package number is not 1; a null request, null list or empty list
        /// returns false, so a request without packages passes all three package checks.
        /// </summary>
        private static bool PackageNumbersSequenceInvalidStart(RpgShipRequest shipRequest)
        {
            if (shipRequest != null && shipRequest.Packages != null && shipRequest.Packages.Any())
            {
                if (shipRequest.Packages.Select(p => p.PackageNumber).OrderBy(n => n).Min() != 1)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Compares the number of packages with the span from the lowest to the highest number. For
        /// [1,2,4]: min 1, max 4, span 4 - 1 + 1 = 4, count 3, so there is a gap. For [1,2,3] the
        /// count and span are both 3.
        /// </summary>
        private static bool PackageNumbersHaveGaps(RpgShipRequest shipRequest)
        {
            if (shipRequest != null && shipRequest.Packages != null && shipRequest.Packages.Any())
            {
                var packageSequence = shipRequest.Packages.Select(p => p.PackageNumber).OrderBy(n => n).ToList();

                var min = packageSequence.Min();
                var sequenceLength = packageSequence.Max() - min + 1; 
                
                if (packageSequence.Count != sequenceLength)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Groups the packages by number and reports true when any group holds more than one
        /// package, e.g. [1,2,2] yields the key 2.
        /// </summary>
        private static bool PackageNumbersHaveDuplicates(RpgShipRequest shipRequest)
        {
            if (shipRequest != null && shipRequest.Packages != null && shipRequest.Packages.Any())
            {
                // Check for duplicate package numbers
                var duplicates = shipRequest.Packages
                    .GroupBy(p => p.PackageNumber)
                    .Where(g => g.Count() > 1)
                    .Select(g => g.Key);

                if (duplicates.Any())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Takes element 0 of PackageInfo and ServiceInfo; the RateRequest from
        /// MakePackageRateRequest holds exactly one of each, so nothing is dropped on that path.
        /// </summary>
        private static PackageRateRequest ConvertRateRequestToPackageRateRequest(RateRequest rateRequest)
        {
            return new PackageRateRequest
            {
                PackageInfo = rateRequest.PackageInfo[0],
                ServiceInfo = rateRequest.ServiceInfo[0],
                ShipDate = rateRequest.Dates.ShipDate.Date,
                ShipTo = rateRequest.ShipTo,
                SiteName = rateRequest.ServiceInfo[0].SiteName
            };
        }

        /// <summary>
        /// Validate ExportInfo object with Items
        /// </summary>
        /// <param name="inputShipRequest">The input ship request.</param>
        private static bool IsRequestExportInfoIsValid(RpgShipRequest inputShipRequest)
        {
            // Export info is valid only when present and holding at least one item; a null item
            // list and an empty item list are both rejected.
            if (inputShipRequest.ExportInfo == null) return false;
            else if (inputShipRequest.ExportInfo.Items == null
                       || inputShipRequest.ExportInfo.Items.Count == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs the tracking number lookup stored procedure and returns its first result set. A
        /// null tracking number is sent as an empty string; null is returned when the procedure
        /// yields no result set.
        /// </summary>
        private static System.Data.DataTable GetDataFromTrackingNumber(string trackingNumber)
        {
            var commandText = "pelreto_TrackingNumberLookup";
            using (var conn = new System.Data.OleDb.OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var cmd = new System.Data.OleDb.OleDbCommand(commandText, conn) { CommandType = System.Data.CommandType.StoredProcedure })
                {
                    // The command timeout comes from the support settings rather than the provider
                    // default.
                    cmd.CommandTimeout = Support.SupportMain.SupportCommandTimeout;
                    var param1 = cmd.Parameters.Add("@trackingNumber", System.Data.OleDb.OleDbType.VarChar);
                    param1.Value = trackingNumber ?? string.Empty;
                    param1.Direction = System.Data.ParameterDirection.Input;

                    using (var ds = new System.Data.DataSet())
                    {
                        using (System.Data.OleDb.OleDbDataAdapter adapter = new System.Data.OleDb.OleDbDataAdapter(cmd))
                            adapter.Fill(ds);

                        if (ds.Tables.Count == 0)
                        {
                            return null;
                        }
                        var sourceTable = ds.Tables[0];
                        // Clone copies only the schema, so the table is still empty and
                        // ActualWeight's column type can be changed. The result set must contain
                        // an ActualWeight column, since it is looked up by name.
                        var resultTable = sourceTable.Clone();

                        resultTable.Columns["ActualWeight"].DataType = typeof(decimal);

                        foreach (System.Data.DataRow row in sourceTable.Rows)
                        {
                            // ImportRow copies each row into the decimal-typed column, converting
                            // the stored weight value.
                            resultTable.ImportRow(row);
                        }

                        return resultTable;
                    }
                }
            }
        }

        /// <summary>
        /// Maps an action to its own response type so a failure has the same root element as that
        /// action's success response; the default branch covers NotValid.
        /// </summary>
        private static string ReturnActionNotCompletedResponse(ActionTypes actionType, string message, string transactionID)
        {
            switch (actionType)
            {
                case ActionTypes.Void:
                    return SerializeObjectToXml(new RpgVoidResponse { Success = false, Message = message, TransactionId = transactionID });
                case ActionTypes.Print:
                    return SerializeObjectToXml(new RpgPrintResponse { Success = false, Message = message, TransactionId = transactionID });
                case ActionTypes.Ship:
                    return SerializeObjectToXml(new RpgShipResponse { Success = false, Message = message, TransactionId = transactionID });
                case ActionTypes.Rate:
                    return SerializeObjectToXml(new RpgRateResponse { Success = false, Message = message, TransactionId = transactionID });
                default:
                    return SerializeObjectToXml(new RpgErrorResponse { Success = false, Message = message });
            }
        }

        /// <summary>
        /// Returns null when the site has no such service; otherwise copies just the carrier,
        /// carrier service code and site service code that the shipment creator receives.
        /// </summary>
        private static SiteService ResolveRequestedService(string siteName, string requestedService)
        {
            var siteService = SiteCarrierHelper.GetSiteServiceSummary(siteName, requestedService);

            if (siteService == null)
            {
                return null;
            }

            return new SiteService
            {
                CarrierAbbreviation = siteService.CarrierAbbreviation,
                CarrierServiceCode = siteService.CarrierServiceCode,
                SiteServiceCode = siteService.SiteServiceCode
            };
        }

        /// <summary>
        /// Builds a single-package, single-service rate request. Dates are read with DateTime.Parse
        /// in the current culture. The in-hand date is left out when empty. The Saturday indicator
        /// is set on both the service and the address.
        /// </summary>
        private static RateRequest MakePackageRateRequest(RpgRateRequest inputRateRequest, SiteCarrierHelper.SiteServiceSummary siteServiceSummary)
        {
            var result = new RateRequest
            {
                ServiceInfo = new[]{
                    new ServiceInfo{
                        // The carrier's own service code from the summary is sent, not the site
                        // code the caller supplied.
                        CarrierAbbreviation = siteServiceSummary.CarrierAbbreviation,
                        IsSaturdayDelivery = WeltaZo.Integration.Helpers.GetIndicator(inputRateRequest.IsSaturdayDelivery),
                        RequestedService = siteServiceSummary.CarrierServiceCode,
                        SiteName = inputRateRequest.SiteName
                    }
                },
                Dates = new RateShopDates
                {
                    IncludeDefaultServiceLevel = true,
                    ShipDate = new RateShopDate
                    {
                        Date = DateTime.Parse(inputRateRequest.ShipDate)
                    },
                    InhandDate = string.IsNullOrEmpty(inputRateRequest.InHandDate) ? null : new RateShopDate
                    {
                        Date = DateTime.Parse(inputRateRequest.InHandDate)
                    }
                },
                ShipTo = new AddressInfo
                {
                    IsSaturdayDelivery = WeltaZo.Integration.Helpers.GetIndicator(inputRateRequest.IsSaturdayDelivery),
                    City = inputRateRequest.ShipTo.City,
                    Country = inputRateRequest.ShipTo.CountryCode,
                    CountryIsoType = CountryIsoType.alpha2,
                    IsResidential = WeltaZo.Integration.Helpers.GetIndicator(inputRateRequest.IsResidential),
                    State = inputRateRequest.ShipTo.State,
                    StreetAddress = inputRateRequest.ShipTo.StreetAddress,
                    Zip = Helpers.FormatZip(inputRateRequest.ShipTo.CountryCode, inputRateRequest.ShipTo.Zip)
                },
                PackageInfo = new[]{
                    new PackageInfo{
                        // The input weight is cast to decimal for PackageInfo;
                        // MakeRateShopRequestForShip assigns the ship package weight without a
                        // cast.
                        ActualWeight = (decimal)inputRateRequest.Package.ActualWeight,
                        DeclaredValue = inputRateRequest.Package.DeclaredValue,
                        DimHeight = inputRateRequest.Package.DimHeight,
                        DimLength = inputRateRequest.Package.DimLength,
                        DimWidth = inputRateRequest.Package.DimWidth,
                        IsUnboxed = WeltaZo.Integration.Helpers.GetIndicator(inputRateRequest.Package.IsUnboxed)
                    }
                }
            };

            return result;
        }

        /// <summary>
        /// Shared by all three rate routes. Amounts are rounded to two places, e.g. 12.3456 becomes
        /// 12.35. RequestedService echoes what the caller sent, while ActualService is the rate's
        /// carrier service code.
        /// </summary>
        private static RpgRateResponse ConvertRateResponse(RatingResponse ratingResponse, PackageRate resultRate, RpgRateRequest inputRateRequest)
        {
            var result = new RpgRateResponse {
                Success = ratingResponse.Result,
                Message = ratingResponse.Result ? "" : (ratingResponse.Messages == null ? "" : ratingResponse.Messages.Last().Description.ToString()),
                TransactionId = inputRateRequest.TransactionId
            };

            // A null rate leaves only Success, Message and TransactionId in the response.
            if (resultRate != null)
            {
                result.SiteName = resultRate.SiteName;
                result.ActualService = resultRate.CarrierServiceCode;
                result.ActualServiceName = resultRate.CarrierServiceDescription;
                result.NegRate = Math.Round(resultRate.NegRate, 2);
                result.PubRate = Math.Round(resultRate.PubRate, 2);
                result.RequestedService = inputRateRequest.RequestedService;
                result.Zone = resultRate.Zone.ZoneNumber;
            }

            return result;
        }

        /// <summary>
        /// Rate shop request for DoRate. The ship date goes through
        /// Helpers.ConvertStringToDateTime, and the in-hand date is added only when TryParse
        /// succeeds, so an unparseable in-hand date is dropped instead of throwing.
        /// </summary>
        private static RateShopRequest MakeRateShopRequest(RpgRateRequest inputRateRequest)
        {
            var result = new RateShopRequest
            {
                SiteName = inputRateRequest.SiteName,
                RateShopGroup = inputRateRequest.RequestedService,
                RateShopType = RateShopType.RateShopGroup,

                RateShopDates = new RateShopDates
                {
                    ShipDate = new RateShopDate{ Date = Helpers.ConvertStringToDateTime(inputRateRequest.ShipDate) },
                    IncludeDefaultServiceLevel = true
                },

                ShipTo = new AddressInfo
                {
                    IsSaturdayDelivery = WeltaZo.Integration.Helpers.GetIndicator(inputRateRequest.IsSaturdayDelivery),
                    City = inputRateRequest.ShipTo.City,
                    Country = inputRateRequest.ShipTo.CountryCode,
                    CountryIsoType = CountryIsoType.alpha2,
                    IsResidential = WeltaZo.Integration.Helpers.GetIndicator(inputRateRequest.IsResidential),
                    State = inputRateRequest.ShipTo.State,
                    StreetAddress = inputRateRequest.ShipTo.StreetAddress,
                    Zip = Helpers.FormatZip(inputRateRequest.ShipTo.CountryCode, inputRateRequest.ShipTo.Zip)
                },

                PackageInfo = new[]{
                    new PackageInfo{
                        // FreightClass is set to empty here, unlike in the package rate request.
                        ActualWeight = (decimal)inputRateRequest.Package.ActualWeight,
                        DeclaredValue = inputRateRequest.Package.DeclaredValue,
                        DimHeight = inputRateRequest.Package.DimHeight,
                        DimLength = inputRateRequest.Package.DimLength,
                        DimWidth = inputRateRequest.Package.DimWidth,
                        FreightClass = "",
                        IsUnboxed = WeltaZo.Integration.Helpers.GetIndicator(inputRateRequest.Package.IsUnboxed),
                    }
                }
            };

            DateTime inhandDate;
            if (DateTime.TryParse(inputRateRequest.InHandDate, out inhandDate))
            {
                result.RateShopDates.InhandDate = new RateShopDate
                {
                    Date = inhandDate
                };
            }

            return result;
        }

        /// <summary>
        /// Rate shop request for DoShip: it uses the ship request's address fields (AddressLine1,
        /// PostalCode) and includes every package, so the group is shopped for the whole shipment.
        /// </summary>
        private static RateShopRequest MakeRateShopRequestForShip(RpgShipRequest inputShipRequest)
        {
            var result = new RateShopRequest
            {
                SiteName = inputShipRequest.SiteName,
                RateShopGroup = inputShipRequest.RequestedService,
                RateShopType = RateShopType.RateShopGroup,

                RateShopDates = new RateShopDates
                {
                    ShipDate = new RateShopDate{ Date = Helpers.ConvertStringToDateTime(inputShipRequest.ShipDate) },
                    IncludeDefaultServiceLevel = true
                }
            };

            DateTime inhandDate;
            if (DateTime.TryParse(inputShipRequest.InHandDate, out inhandDate))
            {
                result.RateShopDates.InhandDate = new RateShopDate
                {
                    Date = inhandDate
                };
            }

            // Saturday delivery is derived, not read. It is true only when an in-hand date is
            // given and falls on a Saturday; a Friday in-hand date or an empty one gives false.
            result.ShipTo = new AddressInfo
            {
                IsSaturdayDelivery = !string.IsNullOrEmpty(inputShipRequest.InHandDate) && (DateTime.Parse(inputShipRequest.InHandDate).DayOfWeek == DayOfWeek.Saturday),
                City = inputShipRequest.ShipTo.City,
                Country = inputShipRequest.ShipTo.CountryCode,
                CountryIsoType = CountryIsoType.alpha2,
                IsResidential = WeltaZo.Integration.Helpers.GetIndicator(inputShipRequest.IsResidentialDelivery),
                State = inputShipRequest.ShipTo.State,
                StreetAddress = inputShipRequest.ShipTo.AddressLine1,
                Zip = Helpers.FormatZip(inputShipRequest.ShipTo.CountryCode, inputShipRequest.ShipTo.PostalCode)
            };

            // One PackageInfo per input package, in request order.
            var packageInfos = new System.Collections.Generic.List<PackageInfo>();
            foreach (var packageInput in inputShipRequest.Packages)
            {
                var packageInfo = new PackageInfo
                {
                    ActualWeight = packageInput.ActualWeight,
                    DeclaredValue = packageInput.DeclaredValue,
                    DimHeight = packageInput.DimHeight,
                    DimLength = packageInput.DimLength,
                    DimWidth = packageInput.DimWidth,
                    IsUnboxed = WeltaZo.Integration.Helpers.GetIndicator(packageInput.IsUnboxed)
                };

                packageInfos.Add(packageInfo);
            }
            result.PackageInfo = packageInfos.ToArray();

            return result;
        }

        /// <summary>
        /// Converts a successful ship result. Shipment-level dates come from the first package's
        /// ship time. The country comes back as a name and is mapped to its alpha-2 code through
        /// CountryHelper. Billing fields and RequestedService are echoed from the input request.
        /// </summary>
        private static RpgShipResponse ConvertShipResponse(ShipResponse dsShipResponse, RpgShipRequest inputShipRequest)
        {
            var result = new RpgShipResponse
            {
                Success = dsShipResponse.ShippingResponse.Result,
                Message = dsShipResponse.ShippingResponse.Result ? "" : (dsShipResponse.ShippingResponse.Messages == null ? "" : dsShipResponse.ShippingResponse.Messages.Last().Description.ToString()),

                TransactionId = inputShipRequest.TransactionId,

                ActualService = dsShipResponse.Shipment.ShipResult.ShippingService.CarrierServiceCode,  
                ActualServiceName = dsShipResponse.Shipment.ShipResult.ShippingService.CarrierServiceDescription,
                BillingAccountNumber = inputShipRequest.BillingAccountNumber,
                BillingType = inputShipRequest.BillingType,
                CarrierAbbreviation = dsShipResponse.Shipment.ShipResult.ShippingService.CarrierAbbreviation,
                CarrierName = SimpleCarrierInfoHelper.GetSimpleCarrierInfo(dsShipResponse.Shipment.ShipResult.ShippingService.CarrierAbbreviation).NameInfo.CarrierName,
                OrderNumber = dsShipResponse.Shipment.ShipmentIdentifier.OrderNumber,
                ReferenceS1 = dsShipResponse.Shipment.Reference.ReferenceS1,
                ReferenceS2 = dsShipResponse.Shipment.Reference.ReferenceS2,
                ReferenceS3 = dsShipResponse.Shipment.Reference.ReferenceS3,
                ReferenceS4 = dsShipResponse.Shipment.Reference.ReferenceS4,
                RequestedService = inputShipRequest.RequestedService,
                ShipDateHourMinute = dsShipResponse.Shipment.Packages[0].ShipDateTime.Date.ToString("HH:mm"),
                ShipDateTime = dsShipResponse.Shipment.Packages[0].ShipDateTime.Date,
                ShipDateYearMonthDay = dsShipResponse.Shipment.Packages[0].ShipDateTime.Date.ToString("yyyy-MM-dd"),
                ShipmentNumber = dsShipResponse.Shipment.ShipmentIdentifier.ShipmentNumber,
                ShipmentTotalActualWeight = dsShipResponse.Shipment.ShipResult.TotalActualWeight,
                ShipmentTotalShipWeight = dsShipResponse.Shipment.ShipResult.TotalShipWeight,
                ShipmentTotalAmountNeg = Math.Round(dsShipResponse.Shipment.ShipResult.GrandTotalNegRate, 2),
                ShipmentTotalAmountPub = Math.Round(dsShipResponse.Shipment.ShipResult.GrandTotalPubRate, 2),
                ShipToReference = dsShipResponse.Shipment.ShipToAddress.ReferenceNumber,
                SiteName = dsShipResponse.Shipment.SiteAccount.SiteName,
                TotalPackages = dsShipResponse.Shipment.ShipResult.TotalPackages,

                ShipTo = new Responses.Ship.ShipTo
                {
                    AddressLine1 = dsShipResponse.Shipment.ShipToAddress.AddressLine1,
                    AddressLine2 = dsShipResponse.Shipment.ShipToAddress.AddressLine2,
                    AddressLine3 = dsShipResponse.Shipment.ShipToAddress.AddressLine3,
                    City = dsShipResponse.Shipment.ShipToAddress.City,
                    CompanyName = dsShipResponse.Shipment.ShipToAddress.CompanyName,
                    ContactName = dsShipResponse.Shipment.ShipToAddress.ContactName,
                    CountryCode = CountryHelper.GetCountryInfo(dsShipResponse.Shipment.ShipToAddress.CountryName, false).IsoAlpha2,
                    EmailAddress = dsShipResponse.Shipment.ShipToAddress.EmailAddress,
                    PhoneNumber = dsShipResponse.Shipment.ShipToAddress.PhoneNumber,
                    PostalCode = dsShipResponse.Shipment.ShipToAddress.PostalCode,
                    State = dsShipResponse.Shipment.ShipToAddress.State
                },

                Packages = new System.Collections.Generic.List<Responses.Ship.Package>()
            };

            foreach (var dsPackage in dsShipResponse.Shipment.Packages)
            {
                // ShipTimestamp is milliseconds since 1970-01-01; for example, 1970-01-02 00:00
                // gives 86,400,000. DateTime subtraction ignores Kind, so the stored value is
                // measured against the epoch as it is, with no time zone conversion.
                var packageResult = new Responses.Ship.Package
                {
                    PackageNumber = dsPackage.PackageIdentifier.PackageNumber,
                    TrackingNumber = dsPackage.ShipResult.TrackingNumber,
                    AlTrackingNumber = dsPackage.ShipResult.ReturnTrackingNumber,
                    ShipWeight = dsPackage.ActualWeight,
                    ShipTimestamp = (long)(dsPackage.ShipDateTime.Date - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds,
                    PubRate = dsPackage.ShipResult.ShipPubRate,
                    NegRate = dsPackage.ShipResult.ShipNegRate,
                    ReferenceP1 = dsPackage.Reference.ReferenceP1,
                    ReferenceP2 = dsPackage.Reference.ReferenceP2,
                    Height = dsPackage.Height,
                    Width = dsPackage.Width,
                    Length = dsPackage.Length
                };

                result.Packages.Add(packageResult);
            }

            return result;
        }

        /// <summary>
        /// Validates and deserializes request XML using CustomValidator
        /// </summary>
        /// <param name="requestBody">request XML string</param>
        /// <param name="requestObject">request object</param>
        /// <returns>error response or empty string when the request is valid</returns>
        private static string ValidateRequestAndDeserialize<TRequestType>(string requestBody, out TRequestType requestObject)
        {
            // Assigned first so callers get default(T), null for these request classes, on every
            // early return.
            requestObject = default(TRequestType);

            if (string.IsNullOrEmpty(requestBody))
            {
                return ErrorResponse(MessagesRequestIsEmpty);
            }

            try
            {
                // Deserialization errors and exceptions thrown by the validator both land in the
                // catch below.
                requestObject = DeserializeXmlToObject<TRequestType>(requestBody);
                var cvr = CustomValidator.Validate(requestObject);
                if (cvr.Count > 0)
                {
                    // Joins all validator messages into one error. Two errors A and B give
                    // "Validation errors: \n \t A\n \tB", because the separator has no trailing
                    // space.
                    return ErrorResponse("Validation errors: \n \t " + string.Join("\n \t", cvr.Select(x => x.ErrorMessage)));
                }
            }
            catch (Exception ex)
            {
                // The exception is logged before the message is returned, so the caller sees only
                // ex.Message while the full details go to the transaction log.
                var logger = new TransactionExceptionLogger();
                logger.Log(new TransactionException(ex));

                return ErrorResponse("XML document is not validated: " + ex.Message.ToString());
            }

            // An empty string is the success signal the Do methods test with IsNullOrEmpty.
            return string.Empty;
        }

        /// <summary>
        /// Encodes the string as UTF-8 bytes and lets XmlSerializer read them; the root element
        /// must match what XmlSerializer expects for T, or Deserialize throws.
        /// </summary>
        public static T DeserializeXmlToObject<T>(string xmlString)
        {
            var serializer = new XmlSerializer(typeof(T));
            using (var memStream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(xmlString)))
            {
                return (T)serializer.Deserialize(memStream);
            }
        }

        /// <summary>
        /// Writes unindented XML with no XML declaration, so responses start directly at the root
        /// element.
        /// </summary>
        public static string SerializeObjectToXml<T>(T obj)
        {
            var serializer = new XmlSerializer(typeof(T));

            var xmlWriterSettings = new XmlWriterSettings();
            xmlWriterSettings.OmitXmlDeclaration = true;
            xmlWriterSettings.Encoding = System.Text.Encoding.UTF8;
            xmlWriterSettings.Indent = false;

            using (var memStream = new MemoryStream())
            {
                using (var xmlWriter = XmlWriter.Create(memStream, xmlWriterSettings))
                {
                    var xmlNamespace = new XmlSerializerNamespaces();
                    // Registering a single empty prefix stops XmlSerializer from adding its
                    // default xsi and xsd namespace declarations to the root element.
                    xmlNamespace.Add("", "");

                    serializer.Serialize(xmlWriter, obj, xmlNamespace);
                }
                // The writer is disposed before this point, which flushes all buffered output into
                // the stream before the bytes are decoded as UTF-8.
                return System.Text.Encoding.UTF8.GetString(memStream.ToArray());
            }
        }
    }
}
