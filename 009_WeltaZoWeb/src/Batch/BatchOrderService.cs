/*
 * Turns one row of a batch order into calls to external rating, shipping, void and label services,
 * and returns the outcome as a numeric response code and a message. The public static entry points
 * read the site, printer and workstation from the current HTTP session, build typed requests from
 * the row's string fields, and share one lazily created service proxy per batch ID. BatchComplete
 * must run when a batch finishes, so that batch's proxies are dropped from the shared
 * dictionaries. Ship labels in ZPL are post-processed, optionally with a site-specific extended
 * layout taken from a per-site cache. Each service call is timed and can be appended to a
 * per-batch log file.
 */
namespace WeltaZo.Web.Batch
{
    using WeltaZo.Integration.DataObjects.Rating;
    using WeltaZo.Integration.DataObjects.Shipping;
    using WeltaZo.Plugins.DataIn;
    using WeltaZo.Plugins.Helpers;
    using WeltaZo.Web.Components;
    using WeltaZo.Web.Core.Engine;
    using WeltaZo.Web.ExtendedLabels;
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Web;

    /// <summary>
    /// Every public member is static and the constructor is private, so the class is only a holder
    /// for these operations and their shared proxy caches.
    /// </summary>
    internal class BatchOrderService
    {
        /// <summary>
        /// Default destination control text for export paperwork. SetExportInfo uses it when the
        /// row's own statement is null or empty, and trims it to 250 characters like any supplied
        /// value.
        /// </summary>
        private const string DEST_CTL_STMT = "These commodities, technology or software were exported from the United States in accordance " +
            "with the Export Administration Regulations.Diversion contrary to U.S law is prohibited.";

        /// <summary>
        /// Timing logs are written under a Log folder beneath the application's base directory, not
        /// the current working directory. LogAction writes there without creating the folder first.
        /// </summary>
        private static readonly string LOG_DIR = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");

        /// <summary>
        /// Rating proxies keyed by batch ID. Wrapping each in Lazy means only the instance stored
        /// in the dictionary ever calls the service locator, even when several threads race in
        /// GetOrAdd for the same batch.
        /// </summary>
        private static readonly ConcurrentDictionary<string, Lazy<IRateService>> rateProxy = new ConcurrentDictionary<string, Lazy<IRateService>>();
        /// <summary>
        /// Shipping proxies keyed by batch ID, plus one fixed key used by GetSpecialService.
        /// BatchComplete removes the per-batch entries, but nothing in this class removes the fixed
        /// key.
        /// </summary>
        private static readonly ConcurrentDictionary<string, Lazy<IShippingService>> shipProxy = new ConcurrentDictionary<string, Lazy<IShippingService>>();

        private BatchOrderService()
        {
        }

        /// <summary>
        /// Call this once a batch is finished. Later calls for the same ID would create fresh
        /// proxies through the locator. A null or empty ID is ignored, and removing a key that is
        /// absent does nothing.
        /// </summary>
        public static void BatchComplete(string id)
        {
            if (string.IsNullOrEmpty(id) == false)
            {
                rateProxy.TryRemove(id, out _);
                shipProxy.TryRemove(id, out _);
            }
        }

        /// <summary>
        /// Round-trips the row's ship-to fields through address validation. The validator works on
        /// the LookupDataIn object, and every field is copied back, so corrections overwrite the
        /// row in place.
        /// </summary>
        public static void ValidateAddress(BatchOrderRow batchOrderRow, out bool classified)
        {
            var lookup = new LookupDataIn()
            {
                SiteName = HttpContext.Current.Session["SiteName"] as string ?? string.Empty,
                ShipToAddress1 = batchOrderRow.ShipToAddress1,
                ShipToAddress2 = batchOrderRow.ShipToAddress2,
                ShipToAddress3 = batchOrderRow.ShipToAddress3,
                ShipToCity = batchOrderRow.ShipToCity,
                ShipToCompany = batchOrderRow.ShipToCompany,
                ShipToContact = batchOrderRow.ShipToContact,
                ShipToCountry = batchOrderRow.ShipToCountry,
                ShipToCustomer = batchOrderRow.ShipToCustomer,
                ShipToPhone = batchOrderRow.ShipToPhone,
                ShipToState = batchOrderRow.ShipToState,
                ShipToZip = batchOrderRow.ShipToZip
            };

            // After this call the lookup object holds the validator's corrected address. The row
            // still has the original values until the copy-back below.
            WeltaZo.Plugins.Services.AddressValidation.DoFdxAddressValidation(lookup);

            batchOrderRow.ShipToAddress1 = lookup.ShipToAddress1;
            batchOrderRow.ShipToAddress2 = lookup.ShipToAddress2;
            batchOrderRow.ShipToAddress3 = lookup.ShipToAddress3;
            batchOrderRow.ShipToCity = lookup.ShipToCity;
            batchOrderRow.ShipToCompany = lookup.ShipToCompany;
            batchOrderRow.ShipToContact = lookup.ShipToContact;
            batchOrderRow.ShipToCountry = lookup.ShipToCountry;
            batchOrderRow.ShipToCustomer = lookup.ShipToCustomer;
            batchOrderRow.ShipToPhone = lookup.ShipToPhone;
            batchOrderRow.ShipToState = lookup.ShipToState;
            batchOrderRow.ShipToZip = lookup.ShipToZip;
            // Residential becomes "Y" only when the validator returned true. Both false and no
            // answer become "N", so the flag alone cannot tell them apart.
            batchOrderRow.ShipToIsResidential = lookup.IsResidential.GetValueOrDefault() ? "Y" : "N";

            // The out parameter records whether the validator classified the address at all. For
            // example, IsResidential null gives ShipToIsResidential "N" with classified false,
            // while IsResidential false gives "N" with classified true.
            classified = lookup.IsResidential.HasValue;
        }

        /// <summary>
        /// Rates a single row without shipping it. A requested service that names a rate-shop group
        /// (compared case-insensitively) goes through DoRateShop. Anything else must resolve to a
        /// site service code, otherwise code 101 is returned without contacting the rating service.
        /// </summary>
        public static RateResult Rate(BatchOrderRow batchOrderRow)
        {
            var siteName = HttpContext.Current.Session["SiteName"] as string ?? string.Empty;
            var requestedService = batchOrderRow.RequestedService;

            // if requested service is rate shop group, use rate shop, else use regular rating
            var rateShopGroups = SiteCarrierHelper.ListRateShopGroups(siteName);
            // The null check covers a site with no rate-shop group list. In that case the request
            // is treated as a plain service code.
            if (rateShopGroups != null && rateShopGroups.Any(x => x.Equals(requestedService, StringComparison.OrdinalIgnoreCase)))
                return DoRateShop(siteName, batchOrderRow);

            var rs = ResolveRequestedService(siteName, batchOrderRow.RequestedService);
            if (rs == null)
            {
                return new RateResult()
                {
                    ResponseCode = 101,
                    ResponseMessage = $"Site Service Code {batchOrderRow.RequestedService} not found",
                };
            }

            return DoRate(siteName, rs, batchOrderRow);
        }

        /// <summary>
        /// Asks the rating service for the cheapest option in the row's rate-shop group, reusing
        /// the batch's rating proxy. Ship also calls it, and Ship relies on ResponseCode 0 together
        /// with a non-null Result to mean a usable rate was chosen.
        /// </summary>
        private static RateResult DoRateShop(string siteName, BatchOrderRow batchOrderRow)
        {
            var batchId = batchOrderRow.BatchID;
            var request = MakeRateShopRequest(siteName, batchOrderRow);
            // GetOrAdd plus Lazy.Value returns the proxy already cached for this batch, or creates
            // and caches one on first use.
            var proxy = rateProxy.GetOrAdd(batchId, _ => new Lazy<IRateService>(() => Integration.Resources.ServiceLocator.GetRatingService())).Value;

            // Timing uses the difference in DateTime.Now ticks around the call only, so building
            // the request is not included. The elapsed value is then shown in milliseconds in the
            // log line.
            var t0 = DateTime.Now.Ticks;
            var response = proxy.RateShop(request);
            var elapsed = new TimeSpan(DateTime.Now.Ticks - t0);
            // LogAction can throw, for example when the batch ID is not numeric or the log folder
            // cannot be written. The try block keeps such failures from changing the rating
            // result.
            try
            {
                LogAction(string.Format(CultureInfo.CurrentCulture, "{0:s}, {1}, {2}, {3:###0} ms", DateTime.Now, "RateShop", request.RateShopGroup, elapsed.TotalMilliseconds), batchId);
            }
            catch
            {
                // don't prevent shipping if timing log fails
            }

            // Outcomes map as follows: no response gives -1; a failed result gives the number and
            // description of the last message, or -1 when there are no messages; success with no
            // rate gives code 0 with "No rates available" and a null Result; otherwise code 0 with
            // the chosen rate.
            if (response == null || response.RatingResponse == null)
            {
                return new RateResult()
                {
                    ResponseCode = -1,
                    ResponseMessage = "Transaction failed. No response from the service",
                };
            }

            if (!response.RatingResponse.Result)
            {
                if (response.RatingResponse.Messages == null || response.RatingResponse.Messages.Length == 0)
                {
                    return new RateResult()
                    {
                        ResponseCode = -1,
                        ResponseMessage = "Transaction failed.",
                    };
                }

                return new RateResult()
                {
                    ResponseCode = response.RatingResponse.Messages.Last().Number,
                    ResponseMessage = response.RatingResponse.Messages.Last().Description,
                };
            }

            // Code 0 here does not mean a rate was found. Callers must also check Result, which
            // Ship does before it picks a service from the rate.
            if (response.RateShopRate == null)
            {
                return new RateResult()
                {
                    ResponseCode = 0,
                    ResponseMessage = "No rates available",
                };
            }

            return new RateResult()
            {
                ResponseCode = 0,
                ResponseMessage = string.Empty,
                Result = response.RateShopRate
            };
        }

        /// <summary>
        /// Rates one resolved site service, using the same error mapping as DoRateShop. When the
        /// service returns several rates, only the first element of Rates is returned.
        /// </summary>
        private static RateResult DoRate(string siteName, SiteService siteService, BatchOrderRow batchOrderRow)
        {
            var batchId = batchOrderRow.BatchID;
            var request = MakeRateRequest(siteName, siteService, batchOrderRow);
            var proxy = rateProxy.GetOrAdd(batchId, _ => new Lazy<IRateService>(() => Integration.Resources.ServiceLocator.GetRatingService())).Value;

            var t0 = DateTime.Now.Ticks;
            var response = proxy.Rate(request);
            var elapsed = new TimeSpan(DateTime.Now.Ticks - t0);
            try
            {
                LogAction(string.Format(CultureInfo.CurrentCulture, "{0:s}, {1}, {2}, {3:###0} ms", DateTime.Now, "Rate", siteService.SiteServiceCode, elapsed.TotalMilliseconds), batchId);
            }
            catch
            {
                // don't prevent shipping if timing log fails
            }

            if (response == null || response.RatingResponse == null)
            {
                return new RateResult()
                {
                    ResponseCode = -1,
                    ResponseMessage = "Transaction failed. No response from the service",
                };
            }

            if (!response.RatingResponse.Result)
            {
                if (response.RatingResponse.Messages == null || response.RatingResponse.Messages.Length == 0)
                {
                    return new RateResult()
                    {
                        ResponseCode = -1,
                        ResponseMessage = "Transaction failed.",
                    };
                }

                return new RateResult()
                {
                    ResponseCode = response.RatingResponse.Messages.Last().Number,
                    ResponseMessage = response.RatingResponse.Messages.Last().Description,
                };
            }

            // An empty rate array is treated like a missing one, giving code 0 with the "No rates
            // available" message and no Result.
            if (response.Rates == null || response.Rates.Length == 0)
            {
                return new RateResult()
                {
                    ResponseCode = 0,
                    ResponseMessage = "No rates available",
                };
            }

            return new RateResult()
            {
                ResponseCode = 0,
                ResponseMessage = string.Empty,
                Result = response.Rates[0]
            };
        }

        /// <summary>
        /// Ships a row. An assigned service code is preferred over the requested one when it
        /// resolves for the site. A rate-shop group is first rated, and the winning carrier,
        /// service and account are then shipped. Otherwise the service code is resolved and shipped
        /// directly, with code 101 when it is not found. The session must hold SiteName; the
        /// printer entries only affect whether PDF labels are requested.
        /// </summary>
        public static ShipResult Ship(BatchOrderRow batchOrderRow)
        {
            var siteName = HttpContext.Current.Session["SiteName"] as string ?? string.Empty;
            var printerType = HttpContext.Current.Session["PeripheralName"] as string ?? string.Empty;
            var printerPath = HttpContext.Current.Session["PeripheralPort"] as string ?? string.Empty;
            var requestedService = SelectRequestedService(siteName, batchOrderRow.AssignedServiceCode, batchOrderRow.RequestedService);

            // if requested service is rate shop group,
            // rate shop, pick anchor, then use that service and account
            var rateShopGroups = SiteCarrierHelper.ListRateShopGroups(siteName);
            // The group test uses the selected service, but DoRateShop builds its request from the
            // row's RequestedService field.
            if (rateShopGroups != null && rateShopGroups.Any(x => x.Equals(requestedService, StringComparison.OrdinalIgnoreCase)))
            {
                // Any failure from rating, including code 0 with no rate, falls through to the
                // ShipResult built below with the same code and message, so nothing is shipped.
                var rateResult = DoRateShop(siteName, batchOrderRow);
                if (rateResult.ResponseCode == 0 && rateResult.Result != null)
                {
                    var service = new SiteService()
                    {
                        CarrierAbbreviation = rateResult.Result.CarrierAbbreviation,
                        SiteServiceCode = rateResult.Result.SiteServiceCode,
                    };

                    // The rate carries a rating-namespace account identifier. Its fields are
                    // copied into the shipping-namespace type that MakeShipRequest expects, so the
                    // shipment bills the account the rate came from.
                    var account = new Integration.DataObjects.Shipping.AccountIdentifier()
                    {
                        SiteName = rateResult.Result.AccountIdentifier.SiteName,
                        CarrierAbbreviation = rateResult.Result.AccountIdentifier.CarrierAbbreviation,
                        SiteAccountName = rateResult.Result.AccountIdentifier.SiteAccountName,
                        SiteAccountNumber = rateResult.Result.AccountIdentifier.SiteAccountNumber,
                    };

                    return DoShip(siteName, service, batchOrderRow, printerType, printerPath, account);
                }

                return new ShipResult()
                {
                    ResponseCode = rateResult.ResponseCode,
                    ResponseMessage = rateResult.ResponseMessage,
                };
            }

            var rs = ResolveRequestedService(siteName, requestedService);
            if (rs == null)
            {
                return new ShipResult()
                {
                    ResponseCode = 101,
                    ResponseMessage = $"Site Service Code {requestedService} not found",
                };
            }

            return DoShip(siteName, rs, batchOrderRow, printerType, printerPath);
        }

        /// <summary>
        /// Overload used when no account from rate shopping applies. Passing null leaves the
        /// shipment's SiteAccount unset in MakeShipRequest.
        /// </summary>
        private static ShipResult DoShip(string siteName, SiteService siteService, BatchOrderRow batchOrderRow, string printerType, string printerPath)
        {
            return DoShip(siteName, siteService, batchOrderRow, printerType, printerPath, null);
        }

        /// <summary>
        /// Ships one package through the batch's shipping proxy. The order number must be present.
        /// On failure it checks whether a shipment was recorded anyway and voids it, so a retry
        /// does not leave a duplicate. On success it returns the first carrier label after label
        /// alterations, together with the ship result.
        /// </summary>
        private static ShipResult DoShip(string siteName, SiteService siteService, BatchOrderRow batchOrderRow, string printerType, string printerPath, Integration.DataObjects.Shipping.AccountIdentifier requestAccount)
        {
            var batchId = batchOrderRow.BatchID;

            // Only the session's peripheral name decides PDF output. The peripheral port read by
            // Ship is not used in building the request.
            var requestPdfLabels = RequestPdfLabels(printerType);

            var request = MakeShipRequest(siteName, siteService, batchOrderRow, requestPdfLabels, requestAccount);
            // The order number is checked after the request is built but before any proxy is
            // created or called, so a missing order number costs no service round-trip and returns
            // code 100.
            if (string.IsNullOrEmpty(request.Shipment.ShipmentIdentifier.OrderNumber))
            {
                return new ShipResult()
                {
                    ResponseCode = 100,
                    ResponseMessage = "Order number is required",
                };
            }

            var proxy = shipProxy.GetOrAdd(batchId, _ => new Lazy<IShippingService>(() => Integration.Resources.ServiceLocator.GetShippingService())).Value;

            var t0 = DateTime.Now.Ticks;
            var response = proxy.Ship(request);
            var elapsed = new TimeSpan(DateTime.Now.Ticks - t0);
            try
            {
                LogAction(string.Format(CultureInfo.CurrentCulture, "{0:s}, {1}, {2}, {3:###0} ms", DateTime.Now, "Ship", siteService.SiteServiceCode, elapsed.TotalMilliseconds), batchId);
            }
            catch
            {
                // don't prevent shipping if timing log fails
            }

            if (response == null || response.ShippingResponse == null)
            {
                return new ShipResult()
                {
                    ResponseCode = -1,
                    ResponseMessage = "Transaction failed. No response from the service",
                };
            }

            // A failed Ship response does not prove nothing was created. GetShipment is asked for
            // the same identifier, and only a shipment with status Shipped is voided. The void's
            // own outcome is ignored, and the original failure message is still returned.
            if (!response.ShippingResponse.Result)
            {
                // if not shipped try to void, in event we create zombie shipments by failing to know if we shipped it
                var getResponse = proxy.GetShipment(new GetShipmentRequest()
                {
                    ShipmentIdentifier = request.Shipment.ShipmentIdentifier,
                });
                if (getResponse != null &&
                    getResponse.ShippingResponse != null &&
                    getResponse.ShippingResponse.Result &&
                    getResponse.Shipment != null &&
                    getResponse.Shipment.ShipmentStatus == ShipmentStatus.Shipped)
                {
                    proxy.VoidShipment(new VoidShipmentRequest()
                    {
                        ShipmentIdentifier = request.Shipment.ShipmentIdentifier,
                    });
                }

                if (response.ShippingResponse.Messages == null || response.ShippingResponse.Messages.Length == 0)
                {
                    return new ShipResult()
                    {
                        ResponseCode = -1,
                        ResponseMessage = "Transaction failed.",
                    };
                }

                return new ShipResult()
                {
                    ResponseCode = response.ShippingResponse.Messages.Last().Number,
                    ResponseMessage = response.ShippingResponse.Messages.Last().Description,
                };
            }

            // Success is only reported when the result and its shipping service are present.
            // Otherwise the call returns -1 even though the service said the request succeeded.
            if (response.Shipment == null || response.Shipment.ShipResult == null || response.Shipment.ShipResult.ShippingService == null)
            {
                return new ShipResult()
                {
                    ResponseCode = -1,
                    ResponseMessage = "unexpected response retrieving the shipment",
                };
            }

            // CarrierLabel must hold at least one label here. The alterations change that label
            // object in place, so the same object is returned in Label below.
            ApplyLabelAlterations(response.CarrierLabel[0], batchOrderRow);

            return new ShipResult()
            {
                Label = response.CarrierLabel[0],
                Result = response.Shipment.ShipResult,
                ResponseCode = 0,
                ResponseMessage = string.Empty
            };
        }

        /// <summary>
        /// Voids the shipment identified by site, order number and shipment number. The shipment
        /// number falls back to the batch ID in the same way SelectShipmentInfo does when shipping,
        /// so a row without a shipment number still matches what Ship created.
        /// </summary>
        public static VoidResult Void(BatchOrderRow batchOrderRow)
        {
            var siteName = HttpContext.Current.Session["SiteName"] as string ?? string.Empty;
            var batchId = batchOrderRow.BatchID;

            var proxy = shipProxy.GetOrAdd(batchId, _ => new Lazy<IShippingService>(() => Integration.Resources.ServiceLocator.GetShippingService())).Value;

            // This must stay in step with the call in SelectShipmentInfo. If the two fallbacks
            // differ, Void and Label would look up a different shipment number from the one Ship
            // used.
            var shipmentNumber = SelectShipmentNumber(siteName, batchOrderRow.OrderNumber, batchOrderRow.ShipmentNumber, batchOrderRow.BatchID);

            var request = new VoidShipmentRequest()
            {
                ShipmentIdentifier = new ShipmentIdentifier()
                {
                    SiteName = siteName,
                    OrderNumber = batchOrderRow.OrderNumber,
                    ShipmentNumber = shipmentNumber,
                },
            };

            var t0 = DateTime.Now.Ticks;
            var response = proxy.VoidShipment(request);
            var elapsed = new TimeSpan(DateTime.Now.Ticks - t0);
            try
            {
                LogAction(string.Format(CultureInfo.CurrentCulture, "{0:s}, {1}, {2}, {3:###0} ms", DateTime.Now, "Void", request.ShipmentIdentifier.OrderNumber, elapsed.TotalMilliseconds), batchId);
            }
            catch
            {
                // don't prevent shipping if timing log fails
            }

            // The void response is a bare result object, not wrapped like the rating and shipping
            // responses, so the null, Result and Messages checks apply to it directly.
            if (response == null)
            {
                return new VoidResult()
                {
                    ResponseCode = -1,
                    ResponseMessage = "Transaction failed. No response from the service",
                };
            }

            if (!response.Result)
            {
                if (response.Messages == null || response.Messages.Length == 0)
                {
                    return new VoidResult()
                    {
                        ResponseCode = -1,
                        ResponseMessage = "Transaction failed.",
                    };
                }

                return new VoidResult()
                {
                    ResponseCode = response.Messages.Last().Number,
                    ResponseMessage = response.Messages.Last().Description,
                };
            }

            return new VoidResult()
            {
                ResponseCode = 0,
                ResponseMessage = string.Empty,
            };
        }

        /// <summary>
        /// Fetches an existing package label again as ZPL and applies the same alterations as a
        /// fresh shipment. The returned ShipResult has a label but a null Result, since no shipping
        /// happens.
        /// </summary>
        public static ShipResult Label(BatchOrderRow batchOrderRow)
        {
            var siteName = HttpContext.Current.Session["SiteName"] as string ?? string.Empty;
            var batchId = batchOrderRow.BatchID;

            var proxy = shipProxy.GetOrAdd(batchId, _ => new Lazy<IShippingService>(() => Integration.Resources.ServiceLocator.GetShippingService())).Value;

            // Unlike the other operations, timing starts before the shipment number and request
            // are built, so that small amount of work is included in the logged time.
            var t0 = DateTime.Now.Ticks;

            var shipmentNumber = SelectShipmentNumber(siteName, batchOrderRow.OrderNumber, batchOrderRow.ShipmentNumber, batchOrderRow.BatchID);

            // ZPL is always requested here whatever the session printer is, so
            // ApplyLabelAlterations always acts on a successful reprint.
            var request = new GetPackageLabelRequest()
            {
                LabelType = LabelType.ZPL,
                PackageIdentifier = new PackageIdentifier()
                {
                    SiteName = siteName,
                    OrderNumber = batchOrderRow.OrderNumber,
                    ShipmentNumber = shipmentNumber,
                    PackageNumber = StringsAndNumbers.GetOptionalNumber(batchOrderRow.PackageNumber) ?? 1,
                },
            };
            var response = proxy.GetPackageLabel(request);
            var elapsed = new TimeSpan(DateTime.Now.Ticks - t0);
            try
            {
                LogAction(string.Format(CultureInfo.CurrentCulture, "{0:s}, {1}, {2}, {3:###0} ms", DateTime.Now, "Print", batchOrderRow.OrderNumber, elapsed.TotalMilliseconds), batchId);
            }
            catch
            {
                // don't prevent shipping if timing log fails
            }

            if (response == null || response.ShippingResponse == null)
            {
                return new ShipResult()
                {
                    ResponseCode = -1,
                    ResponseMessage = "Transaction failed. No response from the service",
                };
            }

            if (!response.ShippingResponse.Result)
            {
                if (response.ShippingResponse.Messages == null || response.ShippingResponse.Messages.Length == 0)
                {
                    return new ShipResult()
                    {
                        ResponseCode = -1,
                        ResponseMessage = "Transaction failed.",
                    };
                }

                return new ShipResult()
                {
                    ResponseCode = response.ShippingResponse.Messages.Last().Number,
                    ResponseMessage = response.ShippingResponse.Messages.Last().Description,
                };
            }

            if (response.PackageLabel == null)
            {
                return new ShipResult()
                {
                    ResponseCode = -1,
                    ResponseMessage = "unexpected response retrieving the shipment",
                };
            }

            var label = ConvertToCarrierLabel(response.PackageLabel);

            ApplyLabelAlterations(label, batchOrderRow);

            return new ShipResult()
            {
                Label = label,
                Result = null,
                ResponseCode = 0,
                ResponseMessage = string.Empty
            };
        }

        #region label alterations

        /// <summary>
        /// Only ZPL labels with content are changed. PDF, empty or missing labels are left as they
        /// are. The label-home and field-orientation command is inserted before the label's end.
        /// Print commands are removed. If the row matches an extended label for the session's site,
        /// its ASCII layout is added through ShiftDown with an offset of 406.
        /// </summary>
        private static void ApplyLabelAlterations(CarrierLabel carrierLabel, BatchOrderRow row)
        {
            if (carrierLabel == null)
                return;
            if (carrierLabel.Label == null || carrierLabel.Label.Length == 0)
                return;
            if (carrierLabel.LabelType != LabelType.ZPL)
                return;

            var siteName = HttpContext.Current.Session["SiteName"] as string ?? string.Empty;

            var label = carrierLabel.Label;

            // The insertion happens before RemovePrintCommands and before any extended layout is
            // added, so the shifted layout is applied to a label that already carries these
            // settings.
            label = LabelModifier.ZplWithImage.AlterBeforeEnd(label, "^LH0,0^FWN");
            label = LabelModifier.RemovePrintCommands(label);

            var extended = GetExtendedLabel(siteName, row);
            if (extended != null)
            {
                var text = ExtendedLabelLayouts.GetLayout(ExtendedLabelFinder.GetLabelByName(siteName, extended.Name));
                label = LabelModifier.ShiftDown(label, Encoding.ASCII.GetBytes(text), 406);
            }

            // Assigning back to the same CarrierLabel is how the result reaches callers, since
            // this method returns nothing.
            carrierLabel.Label = label;
        }

        #region Extended Labels

        /// <summary>
        /// Picks the first matching extended label for this row from the site's enabled labels. The
        /// list comes from CacheManager and is loaded through LoadListOfExtendedLabels only when
        /// the site key is not cached.
        /// </summary>
        private static ExtendedLabel GetExtendedLabel(string siteName, BatchOrderRow row)
        {
            return ExtendedLabelEvaluator.GetLabel(
                CacheManager.Get(new SiteListOfExtendedLabelsCacheKey(siteName), LoadListOfExtendedLabels),
                row);
        }

        /// <summary>
        /// Loader for the cache. Any key that is not a site extended-label key gives an empty list
        /// instead of throwing.
        /// </summary>
        private static IEnumerable<ExtendedLabel> LoadListOfExtendedLabels(CacheKey key)
        {
            if (!(key is SiteListOfExtendedLabelsCacheKey cacheKey))
                return Enumerable.Empty<ExtendedLabel>();

            return ExtendedLabelHelper.GetEnabledLabels(cacheKey.SiteName);
        }

        /// <summary>
        /// Clears the cached extended-label list for the session's site, so the next label
        /// alteration reloads the enabled labels.
        /// </summary>
        public static void ResetExtendedLabelsCache()
        {
            ResetExtendedLabelsCache(HttpContext.Current.Session["SiteName"] as string ?? string.Empty);
        }

        /// <summary>
        /// A null or empty site name does nothing, since no cache entry is keyed by it.
        /// </summary>
        public static void ResetExtendedLabelsCache(string siteName)
        {
            if (!string.IsNullOrEmpty(siteName))
                CacheManager.Remove<IEnumerable<ExtendedLabel>>(new SiteListOfExtendedLabelsCacheKey(siteName));
        }

        #endregion Extended Labels

        #region print a label

        /// <summary>
        /// Maps a fetched package label to the CarrierLabel shape that Ship returns. The package
        /// number and tracking number are read through Package, so that nested object and its
        /// identifier and ship result must be present for a non-null label.
        /// </summary>
        private static CarrierLabel ConvertToCarrierLabel(PackageLabel pl)
        {
            if (pl == null)
            {
                return new CarrierLabel();
            }

            return new CarrierLabel()
            {
                Encoding = pl.Encoding,
                Label = pl.Label,
                LabelType = pl.LabelType,
                PackageNumber = pl.Package.PackageIdentifier.PackageNumber,
                TrackingNumber = pl.Package.ShipResult.TrackingNumber,
            };
        }

        #endregion print a label

        #endregion label alterations

        /// <summary>
        /// Prefers the assigned service only when it resolves for the site, and then returns its
        /// canonical SiteServiceCode. An empty or unknown assigned code falls back to the requested
        /// code without checking it; Ship resolves that later.
        /// </summary>
        private static string SelectRequestedService(string siteName, string assigned, string requested)
        {
            if (string.IsNullOrEmpty(assigned) == false)
            {
                var assignedSiteService = ResolveRequestedService(siteName, assigned);
                if (assignedSiteService != null)
                {
                    return assignedSiteService.SiteServiceCode;
                }
            }

            return requested;
        }

        /// <summary>
        /// True only for the peripheral name "PDF" in any letter case. Null, empty or any other
        /// name requests non-PDF labels.
        /// </summary>
        private static bool RequestPdfLabels(string printerType)
        {
            if (!string.IsNullOrEmpty(printerType))
                if (printerType.Equals("PDF", StringComparison.OrdinalIgnoreCase))
                    return true;
            return false;
        }

        /// <summary>
        /// Builds a single-package, single-service rate request. Unparsable numbers become zero.
        /// The inhand date, when present, is sent as a second date and sets Saturday delivery when
        /// it falls on a Saturday.
        /// </summary>
        private static RateRequest MakeRateRequest(string siteName, SiteService siteService, BatchOrderRow batchOrderRow)
        {
            var dtShip = MakeDate(batchOrderRow.ShipDate);
            var dtInhand = MakeOptionalDate(batchOrderRow.InhandDate);

            // The three dimensions are sorted largest first so the longest side is always sent as
            // length. For example, length 10, width 30, height 20 becomes Length 30, Width 20,
            // Height 10.
            var dimensions = new int[] {
                    StringsAndNumbers.GetNumberOrZero(batchOrderRow.PackageLength),
                    StringsAndNumbers.GetNumberOrZero(batchOrderRow.PackageWidth),
                    StringsAndNumbers.GetNumberOrZero(batchOrderRow.PackageHeight)
                }
            .OrderByDescending(x => x);

            var request = new RateRequest()
            {
                PackageInfo = new[]
                {
                    new PackageInfo()
                    {
                        // The weight falls back to commodity quantity times commodity weight when
                        // no package weight is given; see SelectPackageWeight.
                        ActualWeight                      = SelectPackageWeight(batchOrderRow),
                        DimHeight                         = dimensions.ElementAt(2),
                        DimLength                         = dimensions.ElementAt(0),
                        DimWidth                          = dimensions.ElementAt(1),
                        DeclaredValue                     = StringsAndNumbers.GetDecimalOrZero(batchOrderRow.DeclaredValue),
                    },
                },
                ShipTo = new AddressInfo()
                {
                    City                          = batchOrderRow.ShipToCity,
                    Country                       = batchOrderRow.ShipToCountry,
                    CountryIsoType                = CountryIsoType.Alpha2Code,
                    IsResidential                 = StringsAndNumbers.GetIndicator(batchOrderRow.ShipToIsResidential),
                    IsSaturdayDelivery            = dtInhand.HasValue && dtInhand.Value.DayOfWeek == DayOfWeek.Saturday,
                    State                         = batchOrderRow.ShipToState,
                    StreetAddress                 = $"{batchOrderRow.ShipToAddress1} {batchOrderRow.ShipToAddress2}",
                    Zip                           = FormatZip(batchOrderRow.ShipToCountry, batchOrderRow.ShipToZip),
                },
                Dates = new RateShopDates()
                {
                    ShipDate = new RateShopDate()
                    {
                        Date = dtShip,
                    },
                },
                ServiceInfo = new[]
                {
                    new ServiceInfo()
                    {
                        SiteName                    = siteName,
                        CarrierAbbreviation         = siteService.CarrierAbbreviation,
                        RequestedService            = siteService.SiteServiceCode,
                    }
                },
            };

            // A billing account is attached to the rate only for shipper billing with a non-empty
            // account number. Third-party, recipient and credit-card billing are rated without an
            // account.
            var billingType = SelectBillingType(batchOrderRow.BillingType);
            if (billingType == SimpleShippingOptionBillingType.Shippers && string.IsNullOrEmpty(batchOrderRow.BillingAccount) == false)
            {
                request.ServiceInfo[0].AccountIdentifier = new Integration.DataObjects.Rating.AccountIdentifier()
                {
                    CarrierAbbreviation         = siteService.CarrierAbbreviation,
                    SiteAccountNumber           = batchOrderRow.BillingAccount,
                    SiteName                    = siteName,
                };
            }

            if (dtInhand.HasValue)
            {
                request.Dates.InhandDate = new RateShopDate()
                {
                    Date = dtInhand.Value,
                };
            }

            return request;
        }

        /// <summary>
        /// Builds the rate-shop request for the row's RequestedService as the group, ranked by
        /// cost. Unlike MakeRateRequest, the dimensions are passed in their original order without
        /// sorting, and no billing account is attached.
        /// </summary>
        private static RateShopRequest MakeRateShopRequest(string siteName, BatchOrderRow batchOrderRow)
        {
            var dtShip = MakeDate(batchOrderRow.ShipDate);
            var dtInhand = MakeOptionalDate(batchOrderRow.InhandDate);

            var request = new RateShopRequest()
            {
                PackageInfo = new[]
                {
                    new PackageInfo()
                    {
                        ActualWeight                      = SelectPackageWeight(batchOrderRow),
                        DimHeight                         = StringsAndNumbers.GetNumberOrZero(batchOrderRow.PackageHeight),
                        DimLength                         = StringsAndNumbers.GetNumberOrZero(batchOrderRow.PackageLength),
                        DimWidth                          = StringsAndNumbers.GetNumberOrZero(batchOrderRow.PackageWidth),
                        DeclaredValue                     = StringsAndNumbers.GetDecimalOrZero(batchOrderRow.DeclaredValue),
                    },
                },
                ShipTo = new AddressInfo()
                {
                    City = batchOrderRow.ShipToCity,
                    Country = batchOrderRow.ShipToCountry,
                    CountryIsoType = CountryIsoType.Alpha2Code,
                    IsResidential = StringsAndNumbers.GetIndicator(batchOrderRow.ShipToIsResidential),
                    IsSaturdayDelivery = dtInhand.HasValue && dtInhand.Value.DayOfWeek == DayOfWeek.Saturday,
                    State = batchOrderRow.ShipToState,
                    StreetAddress = $"{batchOrderRow.ShipToAddress1} {batchOrderRow.ShipToAddress2}",
                    Zip = FormatZip(batchOrderRow.ShipToCountry, batchOrderRow.ShipToZip),
                },
                RateShopDates = new RateShopDates()
                {
                    ShipDate = new RateShopDate()
                    {
                        Date = dtShip,
                    },
                },
                RateShopType = RateShopType.Cost,
                RateShopGroup = batchOrderRow.RequestedService,
                SiteName = siteName,
            };

            if (dtInhand.HasValue)
            {
                request.RateShopDates.InhandDate = new RateShopDate()
                {
                    Date = dtInhand.Value,
                };
            }

            return request;
        }

        /// <summary>
        /// Public so a shipping request can also be built outside the service calls in this class.
        /// It combines behaviour (labels always included, PDF on request, ship date), billing and
        /// delivery options, and the shipment from SelectShipmentInfo.
        /// </summary>
        public static ShipRequest MakeShipRequest(string siteName, SiteService siteService, BatchOrderRow batchOrderRow, bool requestPdfLabels, Integration.DataObjects.Shipping.AccountIdentifier requestAccount)
        {
            var dtShip = MakeDate(batchOrderRow.ShipDate);
            var dtInhand = MakeOptionalDate(batchOrderRow.InhandDate);

            var request = new ShipRequest()
            {
                ShipBehavior = new ShipShipmentBehavior()
                {
                    IncludeLabels = true,
                    LabelsAsPdf = requestPdfLabels,
                    ShipDateTime = new ShipShipmentBehaviorShipDateTime()
                    {
                        Date = dtShip,
                    },
                },
                SimpleShippingOptions = new SimpleShippingOptions()
                {
                    IsResidentialDelivery = StringsAndNumbers.GetIndicator(batchOrderRow.ShipToIsResidential),
                    DeclaredValue = StringsAndNumbers.GetDecimalOrZero(batchOrderRow.DeclaredValue),
                    IsSaturdayDelivery = dtInhand.HasValue && dtInhand.Value.DayOfWeek == DayOfWeek.Saturday,
                    SignatureOption = SeletSignatureOption(batchOrderRow.SignatureOption),
                    CustomerPreference = SelectCustomerPreferenceOption(batchOrderRow.PreferenceCode),
                    BillingAccountNumber = batchOrderRow.BillingAccount,
                    BillingAddressDetail = new BillingAddressDetail()
                    {
                        AddressLine1 = batchOrderRow.BillToAddressLine1,
                        AddressLine2 = batchOrderRow.BillToAddressLine2,
                        City = batchOrderRow.BillToCity,
                        CompanyName = batchOrderRow.BillToCompany,
                        PostalCode = batchOrderRow.BillToZip,
                        State = batchOrderRow.BillToState,
                    },
                    BillingCountry = batchOrderRow.BillToCountry,
                    BillingType = SelectBillingType(batchOrderRow.BillingType),
                },
                Shipment = SelectShipmentInfo(siteName, siteService, batchOrderRow)
            };

            // The rate-shop account overrides the shipment's site account only when it names a
            // carrier and either an account name or number. An empty account identifier leaves the
            // service to choose its default.
            if (requestAccount != null && string.IsNullOrEmpty(requestAccount.CarrierAbbreviation) == false)
                if ((string.IsNullOrEmpty(requestAccount.SiteAccountName) == false) ||
                    (string.IsNullOrEmpty(requestAccount.SiteAccountNumber) == false))
                {
                    request.Shipment.SiteAccount = new Integration.DataObjects.Shipping.AccountIdentifier()
                    {
                        CarrierAbbreviation = requestAccount.CarrierAbbreviation,
                        SiteAccountName = requestAccount.SiteAccountName,
                        SiteAccountNumber = requestAccount.SiteAccountNumber,
                        SiteName = requestAccount.SiteName,
                    };
                }

            return request;
        }

        /// <summary>
        /// Returns the row's shipment number, or the batch ID when that is empty; siteName and
        /// orderNumber do not affect the result. For example, shipment number "" with batch ID
        /// "1207" gives "1207".
        /// </summary>
        private static string SelectShipmentNumber(string siteName, string orderNumber, string shipmentNumber, string batchId)
        {
            return string.IsNullOrEmpty(shipmentNumber) ? batchId : shipmentNumber;
        }

        /// <summary>
        /// Builds the shipment: identifier, service, ship-to and ship-from addresses, one package
        /// numbered 1, and references with the batch ID as the internal shipment number. Dry ice
        /// and export details are added afterwards when the row calls for them.
        /// </summary>
        private static Integration.DataObjects.Shipping.Shipment SelectShipmentInfo(string siteName, SiteService siteService, BatchOrderRow batchOrderRow)
        {
            // Sorted largest first, as in MakeRateRequest, so rated and shipped dimensions match
            // for the same row.
            var dimensions = new int[] {
                    StringsAndNumbers.GetNumberOrZero(batchOrderRow.PackageLength),
                    StringsAndNumbers.GetNumberOrZero(batchOrderRow.PackageWidth),
                    StringsAndNumbers.GetNumberOrZero(batchOrderRow.PackageHeight)
                }
            .OrderByDescending(x => x);

            var shipmentNumber = SelectShipmentNumber(siteName, batchOrderRow.OrderNumber, batchOrderRow.ShipmentNumber, batchOrderRow.BatchID);

            var result = new Integration.DataObjects.Shipping.Shipment()
            {
                ShipmentIdentifier = new ShipmentIdentifier()
                {
                    SiteName = siteName,
                    OrderNumber = batchOrderRow.OrderNumber,
                    ShipmentNumber = shipmentNumber,
                },
                RequestedService = new RequestedService()
                {
                    Item = new SiteService()
                    {
                        CarrierAbbreviation = siteService.CarrierAbbreviation,
                        SiteServiceCode = siteService.SiteServiceCode,
                    },
                },
                ShipToAddress = new Address()
                {
                    AddressLine1 = batchOrderRow.ShipToAddress1,
                    AddressLine2 = batchOrderRow.ShipToAddress2,
                    AddressLine3 = batchOrderRow.ShipToAddress3,
                    AddressType = AddressType.Standard,
                    City = batchOrderRow.ShipToCity,
                    CompanyName = batchOrderRow.ShipToCompany,
                    ContactName = batchOrderRow.ShipToContact,
                    CountryName = batchOrderRow.ShipToCountry,
                    CustomerName = batchOrderRow.ShipToCustomer,
                    EmailAddress = batchOrderRow.ShipToEmail,
                    FaxNumber = null,
                    PhoneNumber = batchOrderRow.ShipToPhone,
                    PostalCode = FormatZip(batchOrderRow.ShipToCountry, batchOrderRow.ShipToZip),
                    ReferenceNumber = batchOrderRow.ShipToReference,
                    State = batchOrderRow.ShipToState,
                },
                ShipFromAddress = new Address()
                {
                    AddressLine1 = batchOrderRow.FromAddress1,
                    AddressLine2 = batchOrderRow.FromAddress2,
                    AddressLine3 = batchOrderRow.FromAddress3,
                    AddressType = AddressType.ShipFrom,
                    City = batchOrderRow.FromCity,
                    CompanyName = batchOrderRow.FromCompany,
                    ContactName = batchOrderRow.FromContact,
                    CountryName = "US",
                    CustomerName = "",
                    EmailAddress = batchOrderRow.FromEmail,
                    FaxNumber = null,
                    PhoneNumber = batchOrderRow.FromPhone,
                    PostalCode = FormatZip("US", batchOrderRow.FromZip),
                    ReferenceNumber = batchOrderRow.FromReference,
                    State = batchOrderRow.FromState,
                },
                ShippedAtWorkstation = HttpContext.Current.Session["WorkstationName"] as string ?? string.Empty,
                PackageCountForLabels = 1,
                Packages = new[]
                {
                    new Package()
                    {
                        PackageIdentifier = new PackageIdentifier()
                        {
                            SiteName = siteName,
                            OrderNumber = batchOrderRow.OrderNumber,
                            ShipmentNumber = shipmentNumber,
                            PackageNumber = 1,
                        },
                        ActualWeight      = SelectPackageWeight(batchOrderRow),
                        Height            = dimensions.ElementAt(2),
                        Length            = dimensions.ElementAt(0),
                        Width             = dimensions.ElementAt(1),
                        Reference = new PackageReference()
                        {
                            ReferenceP1     = batchOrderRow.ReferenceP1,
                            ReferenceP2     = batchOrderRow.ReferenceP2,
                        },
                    },
                },
                Reference = new ShipmentReference()
                {
                    InternalShipmentNumber = batchOrderRow.BatchID,
                    ReferenceS1 = batchOrderRow.ReferenceS1,
                    ReferenceS2 = batchOrderRow.ReferenceS2,
                    ReferenceS3 = batchOrderRow.ReferenceS3,
                    ReferenceS4 = batchOrderRow.ReferenceS4,
                    ProductCode = batchOrderRow.ProductCode,
                },
            };

            // Dry ice is requested when the row's indicator is set. The carrier's own
            // special-service definition is fetched for this service, and its first option is
            // filled with the unit and the weight from the row.
            if (StringsAndNumbers.GetIndicator(batchOrderRow.DryIce))
            {
                var dryIce = GetSpecialService(siteName, siteService.CarrierAbbreviation, siteService.SiteServiceCode, "Dry Ice");
                if (dryIce != null)
                {
                    // Any unit starting with "K" in either case, such as "kg" or "Kilos", selects
                    // kilograms. Everything else, including null, selects pounds. The next line
                    // applies the same test to set the matching KG or LB code.
                    dryIce.SpecialServiceOptions[0].Name = (batchOrderRow.DryIceWeightUOM ?? string.Empty).StartsWith("K", StringComparison.OrdinalIgnoreCase) ? "Kilograms" : "Pounds";
                    dryIce.SpecialServiceOptions[0].Value = (batchOrderRow.DryIceWeightUOM ?? string.Empty).StartsWith("K", StringComparison.OrdinalIgnoreCase) ? "KG" : "LB";
                    dryIce.SpecialServiceOptions[0].SpecialServiceParameters = new SpecialServiceParameter[] {
                            new SpecialServiceParameter() { Value = batchOrderRow.DryIceWeight,  Name = "Amount",  Description = "Weight" }
                        };
                }

                if (result.Packages[0].SpecialServices == null)
                {
                    result.Packages[0].SpecialServices = new[] { dryIce };
                }
                else
                {
                    // Arrays cannot grow, so existing special services are copied into a list, dry
                    // ice is added, and the list is turned back into an array.
                    var services = new List<SpecialService>(result.Packages[0].SpecialServices) { dryIce };
                    result.Packages[0].SpecialServices = services.ToArray();
                }
            }

            // Export paperwork is attached only when the ship-to state and zip parse to one of the
            // two postal categories checked in DestinationApoFpoPTFAS.
            if (DestinationApoFpoPTFAS(batchOrderRow.ShipToState, batchOrderRow.ShipToZip))
            {
                SetExportInfo(result, batchOrderRow);
            }

            return result;
        }

        /// <summary>
        /// Turns a site service code into the carrier, carrier service and site service codes. It
        /// returns null when the site summary does not know the code, which callers report as code
        /// 101.
        /// </summary>
        private static SiteService ResolveRequestedService(string siteName, string requestedService)
        {
            var summary = SiteCarrierHelper.GetSiteServiceSummary(siteName, requestedService);
            if (summary == null)
                return null;

            return new SiteService()
            {
                CarrierAbbreviation = summary.CarrierAbbreviation,
                CarrierServiceCode = summary.CarrierServiceCode,
                SiteServiceCode = summary.SiteServiceCode,
            };
        }

        /// <summary>
        /// Fills export and commercial-invoice details for a shipment that goes to the United
        /// States as destination country and is valued in USD, with a pro forma invoice. Row values
        /// are filtered and trimmed to each field's length, with fixed defaults where the row is
        /// null or empty.
        /// </summary>
        private static void SetExportInfo(Integration.DataObjects.Shipping.Shipment shipment, BatchOrderRow batchOrderRow)
        {
            shipment.ShipmentExport = new ShipmentExport()
            {
                ReasonForExport = FormatExportElement(batchOrderRow.InternationalReasonForExport, "MERCHANDISE", "MERCHANDISE", 35),
                UltimateDestinationCountryName = "UNITED STATES",
                DescriptionOfGoods = FormatExportElement(batchOrderRow.InternationalDescriptionOfGoods, null, string.Empty, 50),
                AESExemptionLegend = FormatExportElement(batchOrderRow.AESExemptionOrNumber, "NOEEI 30.37(a)", "NOEEI 30.37(a)", 20),
                CurrencyType = "USD",
                CommercialInvoice = new ShipmentExportCommercialInvoice()
                {
                    InvoiceType = CommercialInvoiceType.ProForma,
                    DestControlStatement = FormatExportElement(batchOrderRow.DestinationControlStatement, DEST_CTL_STMT, DEST_CTL_STMT, 250),
                },
                CommodityOrigin = new ShipmentExportCommodityOrigin()
                {
                    CountryName = batchOrderRow.CommodityCountryOfOrigin,
                },
            };

            shipment.Packages[0].PackageCommodityList = new PackageCommodity[]
            {
                new PackageCommodity()
                {
                    // The part number comes from PartNumber, then ProductCode, else empty. Because
                    // SelectPartNumber never returns null, the "Part 1" default applies when both
                    // are blank (empty string path), not only when they are null.
                    PartNumber = FormatExportElement(SelectPartNumber(batchOrderRow), "Part 1", "Part 1", 35),
                    InvoiceLineNumber = 1,
                    CommodityDesc = FormatExportElement(batchOrderRow.CommodityDescription, string.Empty, string.Empty, 32),
                    CommodityQuantity = StringsAndNumbers.GetNumberOrZero(batchOrderRow.CommodityQuantity),
                    CommodityValue = StringsAndNumbers.GetDecimalOrZero(batchOrderRow.CommodityValue),
                    CommodityUOM = "EA",
                    CommodityWeight = StringsAndNumbers.GetDecimalOrZero(batchOrderRow.CommodityWeight),
                    CountryOfManufacture = FormatExportElement(batchOrderRow.CommodityCountryOfOrigin, null, string.Empty, 100),
                    HarmonizedCode = FormatExportElement(batchOrderRow.HSTarifCode, string.Empty, string.Empty, 12),
                }
            };
        }

        /// <summary>
        /// Builds a printable ZPL page that shows the last error message with the shipment's
        /// identifiers. It returns an empty string when there is no response, when the response
        /// succeeded, or when there are no messages to show.
        /// </summary>
        private string MakeErrorLabel(ShippingResponse response, ShipRequest request)
        {
            if (response == null || response.Result)
                return string.Empty;

            if (response.Messages == null || response.Messages.Length == 0)
                return string.Empty;

            var sb = new StringBuilder(
@"^XA
^FT193,108^A0N,91,129^FH\^FDERROR^FS
^FO12,140^GB780,2,2^FS
^FB780,5,0,L,0^FT22,350^A0N,33,33^FH\^FD{ErrorText}^FS
^FO12,354^GB780,2,2^FS
^FT33,410^A0N,28,28^FH\^FDBatch ID: {BatchID}^FS
^FT33,460^A0N,28,28^FH\^FDSite Name: {SiteName}^FS
^FT36,510^A0N,28,28^FH\^FDOrder Number: {OrderNumber}^FS
^FT36,560^A0N,28,28^FH\^FDShipment Number: {ShipmentNumber}^FS
^FT33,610^A0N,28,28^FH\^FDPackage Number: {PackageNumber}^FS
^FT33,1070^A0N,28,28^FH\^FDPrint Time: {PrintDateTime}^FS
^FO12,1076^GB780,2,2^FS
^FT183,1168^A0N,69,55^FH\^FDNot a package label^FS
^PQ1,0,1,Y^XZ
");

            // Each placeholder is replaced by literal text. The request's Reference and
            // ShipmentIdentifier must be present, as SelectShipmentInfo always sets them.
            sb.Replace("{ErrorText}", response.Messages.Last().Description);
            sb.Replace("{BatchID}", request.Shipment.Reference.InternalShipmentNumber);
            sb.Replace("{SiteName}", request.Shipment.ShipmentIdentifier.SiteName);
            sb.Replace("{OrderNumber}", request.Shipment.ShipmentIdentifier.OrderNumber);
            sb.Replace("{ShipmentNumber}", request.Shipment.ShipmentIdentifier.ShipmentNumber);
            sb.Replace("{PackageNumber}", "1");
            sb.Replace("{PrintDateTime}", DateTime.Now.ToString("dd-MMM-yyyy HH:mm:ss"));

            return sb.ToString();
        }

        /// <summary>
        /// Asks the shipping service for a named special service for one carrier and site service.
        /// It returns null when the lookup fails or returns no definition, and the caller then
        /// skips filling the options.
        /// </summary>
        private static SpecialService GetSpecialService(string siteName, string carrierAbbreviation, string siteServiceCode, string specialServiceName)
        {
            var request = new GetSpecialServiceRequest()
            {
                SiteName = siteName,
                CarrierAbbreviation = carrierAbbreviation,
                SiteServiceCode = siteServiceCode,
                SpecialServiceName = specialServiceName,
            };
            // This lookup uses one proxy under a fixed key that all batches share, instead of the
            // batch's own proxy, so it is created once and BatchComplete does not remove it.
            var response = shipProxy.GetOrAdd("SpecialService12", _ => new Lazy<IShippingService>(() => Integration.Resources.ServiceLocator.GetShippingService())).Value.GetSpecialService(request);
            if (!response.ShippingResponse.Result || response.SpecialService == null)
                return null;

            return response.SpecialService;
        }

        #region Static Utilities

        /// <summary>
        /// Whitespace-only values count as missing, so a blank part number falls through to the
        /// product code.
        /// </summary>
        private static string SelectPartNumber(BatchOrderRow row)
        {
            if (!string.IsNullOrWhiteSpace(row.PartNumber))
                return row.PartNumber;

            if (!string.IsNullOrWhiteSpace(row.ProductCode))
                return row.ProductCode;

            return string.Empty;
        }

        /// <summary>
        /// US zips shorter than five characters are left-padded with zeros, so "501" becomes
        /// "00501". Other countries, and longer zips such as ZIP+4, pass through unchanged, and
        /// null becomes an empty string.
        /// </summary>
        private static string FormatZip(string country, string zip)
        {
            if (!string.IsNullOrEmpty(zip) && CountryHelper.IsUnitedStates(country) && zip.Length < 5)
                return zip.PadLeft(5, '0');
            return zip ?? string.Empty;
        }

        /// <summary>
        /// Only the first letter matters, in any case. For example, "third party" gives ThirdParty,
        /// "Recip" gives Recipient, "card" gives CreditCard, and anything else, including blank,
        /// gives Shippers.
        /// </summary>
        private static SimpleShippingOptionBillingType SelectBillingType(string code)
        {
            if (string.IsNullOrWhiteSpace(code) == false)
            {
                if (code.StartsWith("T", StringComparison.OrdinalIgnoreCase)) return SimpleShippingOptionBillingType.ThirdParty;
                if (code.StartsWith("R", StringComparison.OrdinalIgnoreCase)) return SimpleShippingOptionBillingType.Recipient;
                if (code.StartsWith("C", StringComparison.OrdinalIgnoreCase)) return SimpleShippingOptionBillingType.CreditCard;
            }

            return SimpleShippingOptionBillingType.Shippers;
        }

        /// <summary>
        /// A non-blank code asks the service to apply that customer preference and to use default
        /// shipping options when the code is not found. A blank code sends no preference at all.
        /// </summary>
        private static CustomerPreferenceOption SelectCustomerPreferenceOption(string code)
        {
            if (string.IsNullOrWhiteSpace(code) == false)
                return new CustomerPreferenceOption()
                {
                    ApplyPreference = true,
                    PreferenceCode = code,
                    WhenNotFound = Integration.DataObjects.Shipping.NotFoundOption.DefaultShippingOptions,
                };
            return null;
        }

        /// <summary>
        /// The package weight wins when it is positive. Otherwise the weight is quantity times
        /// weight per item when both are positive, else zero. For example, package weight empty,
        /// quantity 3 and commodity weight 2.5 give 7.5.
        /// </summary>
        private static decimal SelectPackageWeight(BatchOrderRow row)
        {
            if (row != null)
            {
                var packageWeight = StringsAndNumbers.GetDecimalOrZero(row.PackageWeight);
                if (packageWeight > 0.0M)
                {
                    return packageWeight;
                }

                var qty = StringsAndNumbers.GetDecimalOrZero(row.CommodityQuantity);
                var comWeight = StringsAndNumbers.GetDecimalOrZero(row.CommodityWeight);
                if (qty > 0.0M && comWeight > 0.0M)
                {
                    return qty * comWeight;
                }
            }

            return 0.0M;
        }

        private static SignatureOption SeletSignatureOption(string sig)
        {
            if (string.IsNullOrWhiteSpace(sig) == false)
            {
                if (sig.StartsWith("A", StringComparison.OrdinalIgnoreCase)) return SignatureOption.Adult;
                if (sig.StartsWith("D", StringComparison.OrdinalIgnoreCase)) return SignatureOption.Direct;
                if (sig.StartsWith("I", StringComparison.OrdinalIgnoreCase)) return SignatureOption.Indirect;
            }
            return SignatureOption.NoSignatureRequired;
        }

        /// <summary>
        /// Ship dates must not be in the past. A parsed date of today or later is kept with its
        /// time part, while a missing, unparsable or past date becomes the current date and time.
        /// </summary>
        private static DateTime MakeDate(string date)
        {
            var result = MakeOptionalDate(date);
            if (result.HasValue && result.Value.Date >= DateTime.Today)
                return result.Value;

            return DateTime.Now;
        }

        /// <summary>
        /// Exact month-first and ISO-style formats are tried first with the current culture. If
        /// none matches, a general culture-based parse follows, so other formats may still be
        /// accepted. For example, "3/7/24" matches "M/d/yy". Empty or unparsable input gives null.
        /// </summary>
        private static DateTime? MakeOptionalDate(string date)
        {
            if (string.IsNullOrEmpty(date) == false)
            {
                var acceptableFormats = new string[]
                {
                    "MM/dd/yyyy",
                    "MM/dd/yy",
                    "M/dd/yyyy",
                    "M/dd/yy",
                    "M/d/yyyy",
                    "M/d/yy",
                    "MM/d/yyyy",
                    "MM/d/yy",
                    "yyyy-MM-dd",
                    "yyyy-MM-d",
                    "yyyy-M-dd",
                    "yyyy-M-d",
                };

                if (DateTime.TryParseExact(date, acceptableFormats, CultureInfo.CurrentCulture, DateTimeStyles.None, out var dt))
                    return dt;

                if (DateTime.TryParse(date, out dt))
                    return dt;
            }

            return null;
        }

        /// <summary>
        /// True only when the state and zip parse and fall into the Ftz or Pf category. Values that
        /// fail to parse never trigger export paperwork.
        /// </summary>
        private static bool DestinationApoFpoPTFAS(string shipToState, string shipToZip)
        {
            if (StandardPostalServiceStateZipCodeInfo.TryParse(shipToState, shipToZip, out var info))
            {
                if (info.StateCategory == StandardPostalServiceStateZipCodeInfo.Category.Ftz ||
                    info.StateCategory == StandardPostalServiceStateZipCodeInfo.Category.Pf)
                    return true;
            }

            return false;
        }

        /// <summary>
        ///  Conditionally formats an export element.
        /// </summary>
        /// <param name="value">Source value.</param>
        /// <param name="nullValue">Substitute when value is null.</param>
        /// <param name="emptyValue">Substitute when value is empty.</param>
        private static string FormatExportElement(string value, string nullValue, string emptyValue, int maxLength)
        {
            if (value == null)
                return nullValue;
            if (value.Length == 0)
                return emptyValue;
            return StringOfText(value, maxLength);
        }

        /// <summary>
        /// Formats a string value to contain only acceptable characters and no more than the specified length.
        /// </summary>
        /// <param name="input">The value to be formatted.</param>
        /// <param name="max">The maximum character count to return from the formatted source.</param>
        /// <returns>A formatted string.</returns>
        private static string StringOfText(string input, int max)
        {
            if (string.IsNullOrEmpty(input))
                return string.Empty;

            // Keeps ASCII letters, digits, whitespace and punctuation, then takes the first max of
            // them. Symbols such as '+' or '$' and non-ASCII letters are dropped. For example,
            // "Café #1" with max 4 gives "Caf " because 'é' is removed.
            var subset = input.Where(x => (char.IsWhiteSpace(x) || char.IsPunctuation(x) || char.IsLetterOrDigit(x)) && x < 128).Take(max).ToArray();
            return new string(subset);
        }

        /// <summary>
        /// Appends one timing line to a per-batch file only when the setting is on. The ID must
        /// convert to an integer, or the conversion throws, which every caller catches.
        /// </summary>
        private static void LogAction(string message, string id)
        {
            if ((BatchOrderShippingSettings.LogBatchOrderTimeTaken == false))
                return;

            // The ID is zero-padded to six digits in the file name, so batch "42" writes to
            // batch.000042.tt.log.
            var path = Path.Combine(LOG_DIR, string.Format(CultureInfo.CurrentCulture, "batch.{0:000000}.tt.log", Convert.ToInt32(id)));
            // Locking on the interned path string makes concurrent writers to the same batch file
            // in this process take turns. FileShare.ReadWrite lets the file be read while a line
            // is being appended.
            lock (string.Intern(path))
            {
                using (var file = new FileStream(path, FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
                {
                    using (var writer = new StreamWriter(file))
                    {
                        writer.WriteLine(message);
                    }
                }
            }
        }

        #endregion Static Utilities
    }
}
