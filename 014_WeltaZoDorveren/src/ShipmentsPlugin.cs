/*
 * Connects a shipping station to a host order system through a set of plugin hooks. On lookup, the
 * code fetches an order, transfer or shipping request from the host using the typed number. It
 * fills in the shipment's addresses, references and declared value, then stores the host response
 * in ShipmentStateManager against the shipment. Later hooks read that stored response:
 * GetShippingNotes adds notes, Before_Ship adds COD amounts, and After_Ship reports the shipped
 * package or the whole shipment back to the host. The void hooks send a void for each package and
 * for each linked child-order row. An order-type prefix picked from a drop-down lives in the
 * static ShipmentStateManager.LookupOrderType; Before_Lookup prepends it, and After_Last_Package
 * and ResetPage clear it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using WeltaZo.Integration;
using WeltaZo.Plugins;
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Dorveren.Services;

namespace WeltaZo.Dorveren
{
    /// <summary>
    /// Shipping-station plugin hooks for Dorveren orders. Per-order host data lives in
    /// ShipmentStateManager between hooks: On_Lookup stores it, and Before_Ship, After_Ship and
    /// GetShippingNotes read it back and throw if it is missing.
    /// </summary>
    public class ShipmentsPlugin : IShipmentsPlugin
    {
        public ShipmentsPlugin()
        {
        }

        /// <summary>
        /// Returns the shipment unchanged. After_Lookup, After_Peripherals, After_RateShop,
        /// After_SWOG_Add, Before_International and Before_RateShop behave the same way.
        /// </summary>
        public virtual dsBaseClass After_International(dsBaseClass dsBase)
        {
            return dsBase;
        }

        /// <summary>
        /// Ends a shipment's host state so the next shipment starts clean. The order-type prefix is
        /// cleared first, so the next Before_Lookup prepends nothing. Any exception from removing
        /// the stored host response is discarded, so this hook always returns the shipment.
        /// </summary>
        public virtual dsBaseClass After_Last_Package(dsBaseClass dsBase)
        {
            ShipmentStateManager.LookupOrderType = string.Empty;

            try
            {
                ShipmentStateManager.Remove(dsBase);
            }
            catch
            {
            }

            return dsBase;
        }

        public virtual dsBaseClass After_Lookup(dsBaseClass dsBase)
        {
            return dsBase;
        }

        public virtual dsBaseClass After_Peripherals(dsBaseClass dsBase)
        {
            return dsBase;
        }

        public virtual dsBaseClass After_RateShop(dsBaseClass dsBase)
        {
            return dsBase;
        }

        public virtual dsBaseClass After_SWOG_Add(dsBaseClass dsBase)
        {
            return dsBase;
        }

        /// <summary>
        /// Reports a shipped package to the host. Child rows for the current package go first
        /// through ShipSwogs. Then the whole shipment is shipped when every package is done, or
        /// else just this package. All of these calls read the host response that On_Lookup stored,
        /// so they throw if it is gone.
        /// </summary>
        public virtual dsBaseClass After_Ship(dsBaseClass dsBase)
        {
            // Order numbers whose first character is "m" or "M" skip all host reporting, as do
            // address-book and non-order shipments.
            if (dsBase.AddressBookShipment || dsBase.NonOrderShipment || string.Compare(dsBase.OrderNumber.Substring(0, 1), "m", true) == 0)
            {
                return dsBase;
            }

            IDorverenUser user = this.GetUser(dsBase.UserName);
            var request = new HostRequest(user, DorverenHelper.GetRequestBuilder(user));

            // Present only if On_Lookup ran for this shipment and After_Last_Package has not yet
            // removed it.
            OrderHostResponse hostOrder = ShipmentStateManager.Item(dsBase);
            if (hostOrder == null)
            {
                throw new Exception("Unable to retrieve order. Cannot update host.");
            }

            IOrderIdentifier identifier = DorverenHelper.GetOrderIdentifier(user, dsBase.InternalShipmentNumber);

            this.IsShipmentBillOther(dsBase);

            this.ShipSwogs(dsBase);

            // AllPackagesShipped decides between the ShipOrder request (with whole-order amounts
            // and the order add-on) and the ShipPackage request (with the package add-on).
            if (DorverenHelper.AllPackagesShipped(user, dsBase))
            {
                this.ShipShipment(dsBase);
            }
            else
            {
                this.ShipPackage(dsBase);
            }

            // Zeroed only after the host calls above, so the handling charge is not part of what
            // was sent.
            dsBase.PackageHandlingCharge = 0m;

            // In Twl mode, when the number saved in ReferenceP2 starts with "c" and the host order
            // has more than one package, the station is told to reset after this ship.
            if (user.SxeTwl.Equals("Twl", StringComparison.InvariantCultureIgnoreCase))
            {
                if (dsBase.ReferenceP2.StartsWith("c", StringComparison.InvariantCultureIgnoreCase) && hostOrder.TotalPackages > 1)
                {
                    dsBase.Reset = true;
                }
            }

            return dsBase;
        }

        public virtual dsBaseClass Before_International(dsBaseClass dsBase)
        {
            return dsBase;
        }

        /// <summary>
        /// Prepends the drop-down's order-type prefix to the typed number. For example, prefix "T"
        /// and typed "12345" give "T12345", which the identifier parsing in On_Lookup and
        /// GetOrderFromHost then sees. With no prefix chosen, the number is unchanged.
        /// </summary>
        public virtual dsBaseClass Before_Lookup(dsBaseClass dsBase)
        {
            if (dsBase.AddressBookShipment || dsBase.NonOrderShipment)
            {
                return dsBase;
            }

            dsBase.OrderNumber = ShipmentStateManager.LookupOrderType + dsBase.OrderNumber;

            DorverenHelper.GetOrderIdentifier(this.GetUser(dsBase.UserName), dsBase.OrderNumber);

            return dsBase;
        }

        public virtual dsBaseClass Before_RateShop(dsBaseClass dsBase)
        {
            return dsBase;
        }

        /// <summary>
        /// Runs On_Lookup on a temporary shipment that carries only the site, the child order
        /// number and the user. The address, reference and shipment-number fields On_Lookup writes
        /// therefore land on that copy, not on dsBase.
        /// </summary>
        public virtual dsBaseClass Before_SWOG_Add(dsBaseClass dsBase)
        {
            if (dsBase.AddressBookShipment || dsBase.NonOrderShipment)
            {
                return dsBase;
            }

            var tempShipment = new dsBaseClass
            {
                SiteName = dsBase.SiteName,
                OrderNumber = dsBase.ChildOrderNumber,
                UserName = dsBase.UserName
            };

            this.On_Lookup(tempShipment);

            // In Twl mode, the child lookup's InternalShipmentNumber and ReferenceP2 are saved on
            // the row for (child order, child product, current package). The row is created first
            // if it is missing. ShipSwogs and both void hooks later rebuild the child identifier
            // from SwogRef1 and SwogRef2.
            if (this.GetUser(dsBase.UserName).SxeTwl.Equals("Twl", StringComparison.InvariantCultureIgnoreCase))
            {
                SwogDataSet.SwogTableRow row = dsBase.SwogDataSet.SwogTable.FindByOrderNumberProductCodePackageNumber(dsBase.ChildOrderNumber, dsBase.ChildProductCode, dsBase.CurrentPackage);
                if (row == null)
                {
                    row = dsBase.SwogDataSet.SwogTable.NewSwogTableRow();
                    row.SiteName = dsBase.SiteName;
                    row.MasterOrderNumber = dsBase.OrderNumber;
                    row.OrderNumber = dsBase.ChildOrderNumber;
                    row.ShipmentNumber = dsBase.ShipmentNumber;
                    row.ProductCode = dsBase.ChildProductCode;
                    row.PackageNumber = dsBase.CurrentPackage;
                    row.CreatedDateTime = dsBase.ShipDate;
                    dsBase.SwogDataSet.SwogTable.AddSwogTableRow(row);
                }

                row.SwogRef1 = tempShipment.InternalShipmentNumber;
                row.SwogRef2 = tempShipment.ReferenceP2;
                // Commits the added or edited row so its row state is Unchanged before the
                // shipment moves on.
                dsBase.SwogDataSet.SwogTable.AcceptChanges();
            }

            return dsBase;
        }

        /// <summary>
        /// Adds COD amounts to the package before it ships, but only when the host order's codfl is
        /// "yes". One-tag orders carry the whole-order COD amount on the last package only. Other
        /// orders carry the per-package amount on every package. After that, FDX shipments are
        /// totalized right away.
        /// </summary>
        public virtual dsBaseClass Before_Ship(dsBaseClass dsBase)
        {
            // Unlike After_Ship, order numbers of one character or less are also skipped, so
            // Substring(0, 1) below never runs on an empty number.
            if (dsBase.AddressBookShipment || dsBase.NonOrderShipment || dsBase.OrderNumber.Length <= 1 || string.Compare(dsBase.OrderNumber.Substring(0, 1), "m", true) == 0)
            {
                return dsBase;
            }

            OrderHostResponse hostOrder = ShipmentStateManager.Item(dsBase);
            if (hostOrder == null)
            {
                throw new Exception("Unable to retrieve host order information.");
            }

            if (hostOrder.codfl.Equals("yes", StringComparison.InvariantCultureIgnoreCase))
            {
                CodAmountHelper helper = this.LoadCODAmountHelper(dsBase, hostOrder);

                // The last-package test differs by mode. Twl relies on the host's IsLastPackage
                // flag, while other modes use the station's own Helpers.IsLastPackage on the
                // shipment.
                if (helper.IsTwl)
                {
                    if (helper.IsOneTag && hostOrder.IsLastPackage)
                    {
                        Helpers.AddCodToPackage(dsBase, helper.OrderCodAmount, helper.CodTypeCode, helper.UseElectronicCodIfExists);
                    }

                    if (!helper.IsOneTag)
                    {
                        Helpers.AddCodToPackage(dsBase, helper.PackageAmount, helper.CodTypeCode, helper.UseElectronicCodIfExists);
                    }
                }
                else
                {
                    if (helper.IsOneTag && Helpers.IsLastPackage(dsBase))
                    {
                        Helpers.AddCodToPackage(dsBase, helper.OrderCodAmount, helper.CodTypeCode, helper.UseElectronicCodIfExists);
                    }

                    if (!helper.IsOneTag)
                    {
                        Helpers.AddCodToPackage(dsBase, helper.PackageAmount, helper.CodTypeCode, helper.UseElectronicCodIfExists);
                    }
                }

                IDorverenUser user = this.GetUser(dsBase.UserName);
                // Does nothing for carriers other than FDX. Those get their COD total in
                // On_Shipment_Totals instead.
                this.BeforeShipTotalizeForCod(user, helper, dsBase);
            }
            
            return dsBase;
        }

        /// <summary>
        /// Virtual, so a derived plugin can supply its own CodAmountHelper built from the same
        /// shipment and host order.
        /// </summary>
        public virtual CodAmountHelper LoadCODAmountHelper(dsBaseClass dsBase, OrderHostResponse hostOrder)
        {
            return new CodAmountHelper(dsBase, hostOrder);
        }

        /// <summary>
        /// Fills the "DorverenOrderType" list (matched case-insensitively) with three choices whose
        /// values are "O", "T" and "S". It reselects the previously chosen prefix when one is
        /// stored. Other list ids pass through untouched.
        /// </summary>
        public virtual dsBaseClass GetDropDownListValues(dsBaseClass dsBase)
        {
            if (string.Compare(dsBase.DropDownListId, "DorverenOrderType", true) == 0)
            {
                dsBase.DropDownListItems = new List<DropDownListItem>(new DropDownListItem[] { new DropDownListItem("O - Order", "O"), new DropDownListItem("T - Warehouse Transfer", "T"), new DropDownListItem("S - Shippping Request", "S") });
                if (ShipmentStateManager.LookupOrderType.Length > 0)
                {
                    dsBase.DropDownListValue = ShipmentStateManager.LookupOrderType;
                }
            }

            return dsBase;
        }

        /// <summary>
        /// Appends host-driven notes to any notes already on the shipment, skipping recalls,
        /// address-book and non-order shipments. The list is created when null, and existing
        /// entries are kept. Notes are added in this order: shipping instructions, the description
        /// pair, the host warning, the HazMat note, then one stage note.
        /// </summary>
        public virtual dsBaseClass GetShippingNotes(dsBaseClass dsBase)
        {
            if (dsBase.AddressBookShipment || dsBase.NonOrderShipment || dsBase.IsRecall)
            {
                return dsBase;
            }

            if (dsBase.ShippingNotes == null)
            {
                dsBase.ShippingNotes = new List<ShippingNote>();
            }

            OrderHostResponse hostOrder = ShipmentStateManager.Item(dsBase);
            if (hostOrder == null)
            {
                throw new Exception("Unable to retrieve host order information.");
            }

            if (!Helpers.IsNullOrEmpty(hostOrder.shipinst))
            {
                dsBase.ShippingNotes.Add(new ShippingNote { ShippingNoteType = ShippingNoteType.Normal, Title = "Shipping Instructions", Message = hostOrder.shipinst });
            }

            // The description and second description appear only when the chosen order-type prefix
            // is "s" or "S", and only if a first description exists.
            if (string.Compare(ShipmentStateManager.LookupOrderType, "s", true) == 0 && !Helpers.IsNullOrEmpty(hostOrder.desc))
            {
                dsBase.ShippingNotes.Add(new ShippingNote { ShippingNoteType = ShippingNoteType.Normal, Title = hostOrder.desc, Message = hostOrder.desc2 });
            }

            if (!Helpers.IsNullOrEmpty(hostOrder.WarningMessage))
            {
                dsBase.ShippingNotes.Add(new ShippingNote { ShippingNoteType = ShippingNoteType.Warning, Title = hostOrder.WarningMessage, Message = hostOrder.WarningMessage });
            }

            if (string.Compare(hostOrder.hazmat, "yes", true) == 0)
            {
                dsBase.ShippingNotes.Add(Helpers.MakeShippingNote(Helpers.ShippingNotes.HazMat));
            }

            // Only stagecd "3" adds AlreadyShipped, and only "0" or "1" add EnteredOrdered. Any
            // other stage, including null, adds no stage note.
            if (hostOrder.stagecd == "3")
            {
                dsBase.ShippingNotes.Add(Helpers.MakeShippingNote(Helpers.ShippingNotes.AlreadyShipped));
            }

            if (hostOrder.stagecd == "1" || hostOrder.stagecd == "0")
            {
                dsBase.ShippingNotes.Add(Helpers.MakeShippingNote(Helpers.ShippingNotes.EnteredOrdered));
            }

            return dsBase;
        }

        /// <summary>
        /// Loads the host record for the typed number and maps it onto the shipment. It runs after
        /// Before_Lookup has added the prefix. Address-book, non-order, one-character and "m"
        /// numbers are skipped. Any earlier stored response for this shipment is removed before the
        /// host is asked again.
        /// </summary>
        public virtual dsBaseClass On_Lookup(dsBaseClass dsBase)
        {
            if (dsBase.AddressBookShipment || dsBase.NonOrderShipment || dsBase.OrderNumber.Length <= 1 || string.Compare(dsBase.OrderNumber.Substring(0, 1), "m", true) == 0)
            {
                return dsBase;
            }

            // Saved before anything overwrites them, because SetShipmentNumber below decides from
            // the numbers as they came in.
            string importedOrderNumber = dsBase.OrderNumber;
            string importedShipmentNumber = dsBase.ShipmentNumber;

            ShipmentStateManager.Remove(dsBase);

            IDorverenUser user = this.GetUser(dsBase.UserName);

            IOrderIdentifier identifier = DorverenHelper.GetOrderIdentifier(user, dsBase.OrderNumber);
            OrderHostResponse response = this.GetOrderFromHost(user.User, identifier);
            // A null response, which GetOrderFromHost returns for an unknown order type, throws
            // "Order number X not found. Host did not return a response.". A nonzero host error
            // number throws the mapped error message instead.
            this.ValidateResponse(response, string.Format("Order number {0} not found.", dsBase.OrderNumber));

            // When the host names a package number, the identifier is rebuilt from it. The
            // internal shipment number, shipment number and ReferenceP1 below then come from that
            // package rather than from the typed number.
            if (!string.IsNullOrEmpty(response.pkgno))
            {
                identifier = DorverenHelper.GetOrderIdentifier(user, response.pkgno);
            }

            dsBase.InternalShipmentNumber = identifier.FullOrderNumber;

            this.SetShipmentNumber(importedOrderNumber, importedShipmentNumber, dsBase, identifier);

            dsBase.ReferenceP1 = identifier.PackageIdentifier;

            // In Twl mode, ReferenceP2 keeps the number as looked up, because later totalize calls
            // use it as the host order number. OrderNumber becomes "order-suffix", so for example
            // order "1234" with suffix "01" gives "1234-01". This branch also overwrites the
            // ShipmentNumber set by SetShipmentNumber with the suffix.
            if (user.SxeTwl.Equals("Twl", StringComparison.InvariantCultureIgnoreCase))
            {
                dsBase.ReferenceP2 = dsBase.OrderNumber;
                dsBase.OrderNumber = identifier.OrderNumber + "-" + identifier.OrderSuffix;
                dsBase.ShipmentNumber = identifier.OrderSuffix;
                dsBase.TotalPackages = response.TotalPackages;
                dsBase.CurrentPackage = response.CurrentPackageNumber;
            }
            else
            {
                dsBase.OrderNumber = identifier.ShippingOrderNumber;
            }

            // Stored before the address setters run. Those setters modify this same response
            // object when they shift ship-to lines around.
            ShipmentStateManager.Add(dsBase, response);

            this.SetShipFromAddress(user, dsBase);
            this.SetShipToAddress(user, dsBase, response);

            // Upper-cased so later special-service and host requests see one spelling. A null
            // value becomes an empty string.
            dsBase.RequestedService = response.shipviaty == null ? string.Empty : response.shipviaty.ToUpper();

            if (user.DeclFlag == "1")
            {
                this.SetDeclaredValue(dsBase, response, identifier);
            }

            return dsBase;
        }

        /// <summary>
        /// Transfers (order type "T" or "t", since the char is compared ignoring case) take
        /// declcost. Every other type takes declret.
        /// </summary>
        public virtual void SetDeclaredValue(dsBaseClass dsBase, OrderHostResponse response, IOrderIdentifier identifier)
        {
            if (identifier.OrderType.ToString().Equals("T", StringComparison.InvariantCultureIgnoreCase))
            {
                dsBase.DeclaredValue = Helpers.GetDecimalValue(response.declcost);
                return;
            }

            dsBase.DeclaredValue = Helpers.GetDecimalValue(response.declret);
        }

        /// <summary>
        /// Runs the final COD totalization only for COD shipments, and only once all packages have
        /// shipped. Earlier packages return unchanged. OnShipmentTotalsTotalizeForCod itself does
        /// nothing for FDX, which is totalized in Before_Ship instead.
        /// </summary>
        public virtual dsBaseClass On_Shipment_Totals(dsBaseClass dsBase)
        {
            if (dsBase.AddressBookShipment || dsBase.NonOrderShipment || dsBase.OrderNumber.Length <= 1 || string.Compare(dsBase.OrderNumber.Substring(0, 1), "m", true) == 0)
            {
                return dsBase;
            }

            if (!dsBase.IsCOD)
            {
                return dsBase;
            }

            IDorverenUser user = this.GetUser(dsBase.UserName);

            if (!DorverenHelper.AllPackagesShipped(user, dsBase))
            {
                return dsBase;
            }

            if (dsBase.IsCOD)
            {
                this.OnShipmentTotalsTotalizeForCod(user, dsBase);
            }

            return dsBase;
        }

        protected virtual decimal GetQuickRateBeforeShipForCod(dsBaseClass dsBase)
        {
            var quickRate = Helpers.GetQuickRate(dsBase);
            return this.SelectQuickRateResult(quickRate);
        }

        /// <summary>
        /// Uses the negotiated rate from the quick rate. With no quick-rate result, freight counts
        /// as 0.
        /// </summary>
        protected virtual decimal SelectQuickRateResult(QuickRateResult result)
        {
            if (result == null)
            {
                return 0.0m;
            }
            else
            {
                return result.NegRate;
            }
        }
 
        /// <summary>
        /// Returns the published charge of the COD special service for the site, carrier and
        /// requested service. It returns 0 when no such service is found.
        /// </summary>
        public virtual decimal GetCodSpecialServiceCharge(dsBaseClass dsBase)
        {
            decimal codSpecialService;

            codSpecialService = 0.0m;
            var specServicecod = Helpers.GetCodSpecialService(dsBase.SiteName, dsBase.CarrierAbbrev, dsBase.RequestedService, false);
            if (specServicecod != null)
            {
                codSpecialService = specServicecod.PubCharge;
            }

            return codSpecialService;
        }

        public virtual bool BillFreightToThirdParty(dsBaseClass dsBase)
        {
            return this.IsShipmentBillOther(dsBase);
        }

        /// <summary>
        /// Works out the COD amount for a tag. Before the last package, it adds the amount already
        /// on the current package's COD service row (any name ending in "Collect On Delivery") to
        /// the COD charge and freight. For example, 100 + 12 + 20 = 132, or just 32 when there is
        /// no row. On the last package, the host totalizes instead, getting freight plus COD charge
        /// and the COD charge alone, and returns codamt.
        /// </summary>
        public virtual decimal GetCodTagAmount(IDorverenUser user, CodAmountHelper helper, dsBaseClass dsBase, decimal codCharge, decimal freightAmount)
        {
            if (!Helpers.IsLastPackage(dsBase))
            {
                var packageCollectServicesForCurrentPackage = dsBase.SpecialServicesDataSet.SpecialServicesTable.FirstOrDefault(x =>
                    x.SpecialServiceName.EndsWith("Collect On Delivery", StringComparison.InvariantCultureIgnoreCase) &&
                    x.CurrentPackage == dsBase.CurrentPackage);
                if (packageCollectServicesForCurrentPackage != null)
                {
                    return packageCollectServicesForCurrentPackage.Amount + codCharge + freightAmount;
                }

                return codCharge + freightAmount;
            }
            
            var request = new HostRequest(user, DorverenHelper.GetRequestBuilder(user));
            var identifier = DorverenHelper.GetOrderIdentifier(user, dsBase.InternalShipmentNumber);
            
            // Twl hosts are totalized against the looked-up number that On_Lookup saved in
            // ReferenceP2, not the order number parsed from InternalShipmentNumber.
            if (user.SxeTwl.Equals("Twl", StringComparison.InvariantCultureIgnoreCase))
            {
                identifier.OrderNumber = dsBase.ReferenceP2;
            }

            bool theBool = this.BillFreightToThirdParty(dsBase);
            decimal codChargePlusFreightAmount = freightAmount + codCharge;

            var response = request.Totalize(identifier, theBool, dsBase.RequestedService, codChargePlusFreightAmount, codCharge, string.Empty);
            // A non-numeric codamt from the host throws an ArgumentException, so nothing is
            // applied to the shipment.
            if (!Helpers.IsNumeric(response.codamt))
            {
                   throw new ArgumentException(string.Format("Unable to totalize COD amount. Host returned an invalid amount: {0}", response.codamt));
            }

            return Helpers.GetDecimalValue(response.codamt);
        }

        /// <summary>
        /// Handles FDX COD before shipping; every other carrier returns at once. For example, a COD
        /// fee of 12 and a quick rate of 20 make the handling charge computed on 32. If that
        /// handling charge is 3, freight becomes 23 before the tag amount is worked out and
        /// applied.
        /// </summary>
        public virtual void BeforeShipTotalizeForCod(IDorverenUser user, CodAmountHelper helper, dsBaseClass dsBase)
        {
            if (dsBase.CarrierAbbrev != "FDX")
            {
                return;
            }

            decimal codCharge = this.GetCodSpecialServiceCharge(dsBase);
            // Stored on the shipment because the Select* methods and
            // OnShipmentTotalsTotalizeForCod later read CodCharge.
            dsBase.CodCharge = codCharge;

            decimal freight = this.GetQuickRateBeforeShipForCod(dsBase);
            decimal handlingCharge = this.GetHandlingChargeForAmount(dsBase, freight, codCharge);
            freight += handlingCharge;

            decimal codAmount = this.GetCodTagAmount(user, helper, dsBase, codCharge, freight);
            this.ApplyCollectOnDelivery(dsBase, codAmount);
        }

        /// <summary>
        /// Handling is priced on freight plus the COD fee together, not on freight alone.
        /// </summary>
        public virtual decimal GetHandlingChargeForAmount(dsBaseClass dsBase, decimal freight, decimal codFee)
        {
            decimal totalCost = freight + codFee;
            return CodHandlingChargeHelper.GetHandlingChargeForAmount(dsBase, totalCost);
        }

        /// <summary>
        /// Handles COD totals for carriers other than FDX after all packages have shipped. It sends
        /// the package total and the stored COD charge to the host and applies the returned codamt.
        /// A non-numeric codamt throws before anything is applied.
        /// </summary>
        public virtual void OnShipmentTotalsTotalizeForCod(IDorverenUser user, dsBaseClass dsBase)
        {
            if (dsBase.CarrierAbbrev == "FDX")
            {
                return;
            }

            var request = new HostRequest(user, DorverenHelper.GetRequestBuilder(user));
            var identifier = DorverenHelper.GetOrderIdentifier(user, dsBase.InternalShipmentNumber);

            if (user.SxeTwl.Equals("Twl", StringComparison.InvariantCultureIgnoreCase))
            {
                identifier.OrderNumber = dsBase.ReferenceP2;
            }

            bool thirdParty = this.IsShipmentBillOther(dsBase);
            decimal packageAmount = this.GetTotalPackageAmount(dsBase);

            var response = request.Totalize(identifier, thirdParty, dsBase.RequestedService, packageAmount, dsBase.CodCharge, string.Empty);
            if (!Helpers.IsNumeric(response.codamt))
            {
                throw new ArgumentException(string.Format("Unable to totalize COD amount. Host returned an invalid amount: {0}", response.codamt));
            }

            this.ApplyCollectOnDelivery(dsBase, Helpers.GetDecimalValue(response.codamt));
        }

        /// <summary>
        /// Writes the amount onto the first current-package row named exactly "Electronic Collect
        /// On Delivery" or "Collect On Delivery", and onto the shipment's CodAmount. With no such
        /// row, neither is changed.
        /// </summary>
        public virtual void ApplyCollectOnDelivery(dsBaseClass dsBase, decimal codAmount)
        {
            var specialService = dsBase.SpecialServicesDataSet.SpecialServicesTable.FirstOrDefault(x => x.CurrentPackage == dsBase.CurrentPackage &&
                (x.SpecialServiceName == "Electronic Collect On Delivery" || x.SpecialServiceName == "Collect On Delivery"));
            if (specialService != null)
            {
                specialService.Amount = codAmount;
                dsBase.CodAmount = codAmount;
            }
        }

        /// <summary>
        /// Voids the current package on the host. Child rows for this package are voided first,
        /// each with its own identifier, then the parent package. Each void throws on a host error,
        /// so a failed child void stops the parent void.
        /// </summary>
        public virtual void On_VoidPackage(dsBaseClass dsBase)
        {
            if (dsBase.NonOrderShipment || string.Compare(dsBase.OrderNumber.Substring(0, 1), "m", true) == 0)
            {
                return;
            }

            var user = this.GetUser(dsBase.UserName);
            var request = new HostRequest(user, DorverenHelper.GetRequestBuilder(user));

            if (Helpers.HasRows(dsBase.SwogDataSet))
            {
                foreach (var swog in dsBase.SwogDataSet.SwogTable.Where(x => x.PackageNumber == dsBase.CurrentPackage))
                {
                    IOrderIdentifier identifier;

                    if (string.Compare(user.SxeTwl, "twl", true) == 0)
                    {
                        identifier = DorverenHelper.GetOrderIdentifier(user, swog.SwogRef1);
                        identifier.PackageIdentifier = swog.SwogRef2;
                    }
                    else
                    {
                        identifier = DorverenHelper.GetOrderIdentifier(user, swog.OrderNumber);
                    }

                    this.VoidPackage(request, identifier, this.GetPackageTrackingNumber(dsBase), string.Empty);
                }
            }
            
            IOrderIdentifier orderIdentifier = DorverenHelper.GetOrderIdentifier(user, string.IsNullOrEmpty(dsBase.InternalShipmentNumber) ? dsBase.OrderNumber : dsBase.InternalShipmentNumber);

            // In Twl mode without an internal shipment number, the identifier joins OrderNumber
            // and ReferenceP1. The separator is "-" when OrderNumber already has one, so "1234-01"
            // and "2" give "1234-01-2", while "1234" and "2" give "1234.2". The package identifier
            // is ReferenceP2 when it starts with "S", or else "order-suffix-ReferenceP1".
            if (user.SxeTwl.Equals("Twl", StringComparison.InvariantCultureIgnoreCase))
            {
                orderIdentifier = DorverenHelper.GetOrderIdentifier(user,
                    string.IsNullOrEmpty(dsBase.InternalShipmentNumber) ?
                        dsBase.OrderNumber + (dsBase.OrderNumber.Contains("-") ? "-" : ".") + dsBase.ReferenceP1 :
                        dsBase.InternalShipmentNumber);
                orderIdentifier.PackageIdentifier = (dsBase.ReferenceP2 ?? string.Empty).StartsWith("S", StringComparison.OrdinalIgnoreCase) ?
                    dsBase.ReferenceP2 :
                    string.Format("{0}-{1}-{2}", orderIdentifier.OrderNumber, orderIdentifier.OrderSuffix, dsBase.ReferenceP1);
            }

            this.VoidPackage(request, orderIdentifier, this.GetPackageTrackingNumber(dsBase), string.Empty);
        }

        /// <summary>
        /// Voids every package row whose trimmed status is "Ship" (any case), each with its own
        /// tracking number. It returns with no host calls when the shipment table is null or empty.
        /// The order identity always comes from dsBase, while ReferenceP1, ReferenceP2 and tracking
        /// come from each row.
        /// </summary>
        public virtual void On_VoidShipment(dsBaseClass dsBase)
        {
            if (dsBase.NonOrderShipment || string.Compare(dsBase.OrderNumber.Substring(0, 1), "m", true) == 0)
            {
                return;
            }

            var user = this.GetUser(dsBase.UserName);
            var request = new HostRequest(user, DorverenHelper.GetRequestBuilder(user));

            ShipmentDataSet.ShipmentTableDataTable shipment = dsBase.ShipmentDataSet.ShipmentTable;

            if (shipment == null || shipment.Count < 1)
            {
                return;
            }

            bool hasSwogs = Helpers.HasRows(dsBase.SwogDataSet);

            foreach (ShipmentDataSet.ShipmentTableRow package in shipment)
            {
                if (package.Status.Trim().Equals("Ship", StringComparison.InvariantCultureIgnoreCase))
                {
                    if (hasSwogs)
                    {
                        // Package numbers are parsed with int.Parse for every child row checked,
                        // so a non-numeric PackageNumber throws here.
                        foreach (var swog in dsBase.SwogDataSet.SwogTable.Where(x => x.PackageNumber == int.Parse(package.PackageNumber)))
                        {
                            IOrderIdentifier identifier;

                            if (string.Compare(user.SxeTwl, "twl", true) == 0)
                            {
                                identifier = DorverenHelper.GetOrderIdentifier(user, swog.SwogRef1);
                                identifier.PackageIdentifier = swog.SwogRef2;
                            }
                            else
                            {
                                identifier = DorverenHelper.GetOrderIdentifier(user, swog.OrderNumber);
                            }

                            this.VoidPackage(request, identifier, this.GetPackageTrackingNumber(package), string.Empty);
                        }
                    }

                    IOrderIdentifier orderIdentifier = DorverenHelper.GetOrderIdentifier(user, string.IsNullOrEmpty(dsBase.InternalShipmentNumber) ? dsBase.OrderNumber : dsBase.InternalShipmentNumber);

                    if (user.SxeTwl.Equals("Twl", StringComparison.InvariantCultureIgnoreCase))
                    {
                        orderIdentifier = DorverenHelper.GetOrderIdentifier(user,
                            string.IsNullOrEmpty(dsBase.InternalShipmentNumber) ?
                                dsBase.OrderNumber + (dsBase.OrderNumber.Contains("-") ? "-" : ".") + dsBase.ReferenceP1 :
                                dsBase.InternalShipmentNumber);
                        orderIdentifier.PackageIdentifier = (package.ReferenceP2 ?? string.Empty).StartsWith("S", StringComparison.OrdinalIgnoreCase) ?
                            package.ReferenceP2 :
                            string.Format("{0}-{1}-{2}", orderIdentifier.OrderNumber, orderIdentifier.OrderSuffix, package.ReferenceP1);
                    }

                    this.VoidPackage(request, orderIdentifier, this.GetPackageTrackingNumber(package), string.Empty);
                }
            }
          
        }

        /// <summary>
        /// Clears the chosen order-type prefix, just as After_Last_Package does.
        /// </summary>
        public virtual void ResetPage()
        {
            ShipmentStateManager.LookupOrderType = string.Empty;
        }

        /// <summary>
        /// Stores the chosen order type. Before_Lookup, GetShippingNotes and GetDropDownListValues
        /// read it later.
        /// </summary>
        public virtual dsBaseClass SetDropDownListValues(dsBaseClass dsBase)
        {
            if (string.Compare(dsBase.DropDownListId, "DorverenOrderType", true) == 0)
            {
                ShipmentStateManager.LookupOrderType = dsBase.DropDownListValue;
            }

            return dsBase;
        }
        
        public virtual IDorverenUser GetUser(string userName)
        {
            return UserInfo.GetUserInfo(userName);
        }

        protected void ValidateResponse(IHostResponse response)
        {
            this.ValidateResponse(response, string.Empty);
        }

        /// <summary>
        /// Throws an ArgumentException when the response is missing or carries a nonzero error
        /// number; error number 0 passes. The mapped message uses ErrorMessage when present, or
        /// else WarningMessage. With an empty failedMessage, the null case reads " Host did not
        /// return a response." with a leading space.
        /// </summary>
        protected void ValidateResponse(IHostResponse response, string failedMessage)
        {
            if (response == null)
            {
                throw new ArgumentException(string.Format("{0} Host did not return a response.", failedMessage));
            }

            if (response.ErrorNumber != 0)
            {
                if (!string.IsNullOrEmpty(response.ErrorMessage))
                {
                    throw new ArgumentException(DorverenErrorNumberMessages.GetMappedErrorMessage(response.ErrorNumber, response.ErrorMessage));
                }
                else
                {
                    throw new ArgumentException(DorverenErrorNumberMessages.GetMappedErrorMessage(response.ErrorNumber, response.WarningMessage));
                }
            }
        }

        /// <summary>
        /// Sends one void to the host. For Twl identifiers, a nonzero error becomes a
        /// HostVoidException flagged true. That exception, like any other thrown in the try, is
        /// caught and rewrapped with the prefix "Unable to perform host system void ". For other
        /// identifiers, host errors go through ValidateResponse and exceptions are rethrown
        /// unchanged.
        /// </summary>
        public virtual void VoidPackage(HostRequest request, IOrderIdentifier identifier, string trackingNumber, string custom)
        {
            try
            {
                IHostResponse response = request.VoidPackage(identifier, trackingNumber, custom);
                if (identifier is TwlOrderIdentifier)
                {
                    if (response.ErrorNumber != 0)
                    {
                        throw new HostVoidException(DorverenErrorNumberMessages.GetMappedErrorMessage(response.ErrorNumber, response.WarningMessage), true);
                    }
                }
                else
                {
                   this.ValidateResponse(response, "Void Package failed.");
                }
            }
            catch (Exception ex)
            {
                if (identifier is TwlOrderIdentifier)
                {
                    throw new HostVoidException("Unable to perform host system void " + ex.Message, true, ex);
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Picks the host call from the order-type character. "0", "C", "O" and "P" fetch an order,
        /// "T" fetches a transfer and "S" fetches a shipping request, with letters in either case.
        /// Any other type returns null, which On_Lookup reports as not found.
        /// </summary>
        protected virtual OrderHostResponse GetOrderFromHost(string userName, IOrderIdentifier identifier)
        {
            IDorverenUser user = this.GetUser(userName);
            var request = new HostRequest(user, DorverenHelper.GetRequestBuilder(user));
            switch (identifier.OrderType)
            {
                case '0':
                case 'C':
                case 'O':
                case 'P':
                case 'c':
                case 'o':
                case 'p':
                    return request.GetOrder(identifier);
                case 'T':
                case 't':
                    return request.GetTransfer(identifier);
                case 'S':
                case 's':
                    return request.GetShippingRequest(identifier);
                default:
                    return null;
            }
        }

        protected virtual decimal GetTotalPackageAmount(dsBaseClass dsBase)
        {
            return dsBase.PackageTotalAmount;
        }

        /// <summary>
        /// Reports the published rate when the package total equals the published total, or else
        /// the negotiated rate. For example, a total of 25 against a published 25 gives PubRate.
        /// </summary>
        protected virtual decimal GetBaseFreightPackageAmount(dsBaseClass dsBase)
        {
            if (dsBase.PackageTotalAmount == dsBase.PackageTotalPubAmount)
            {
                return dsBase.PubRate;
            }

            return dsBase.NegRate;
        }

        /// <summary>
        /// Reports each child row on the current package as its own shipped order. Each uses the
        /// whole package's weight, zero total and freight amounts, the parent's per-package add-on,
        /// and the parent's COD values. Twl rows are identified by SwogRef1 and SwogRef2, and other
        /// modes by the row's order number.
        /// </summary>
        protected virtual void ShipSwogs(dsBaseClass dsBase)
        {
            IDorverenUser user = this.GetUser(dsBase.UserName);
            var request = new HostRequest(user, DorverenHelper.GetRequestBuilder(user));
            OrderHostResponse hostOrder = ShipmentStateManager.Item(dsBase);

            bool thirdParty = this.IsShipmentBillOther(dsBase);

            foreach (var swog in dsBase.SwogDataSet.SwogTable.Where(x => x.PackageNumber == dsBase.CurrentPackage))
            {
                IOrderIdentifier identifier;

                if (string.Compare(user.SxeTwl, "twl", true) == 0)
                {
                    identifier = DorverenHelper.GetOrderIdentifier(user, swog.SwogRef1);
                    identifier.PackageIdentifier = swog.SwogRef2;
                }
                else
                {
                    identifier = DorverenHelper.GetOrderIdentifier(user, swog.OrderNumber);
                }

                bool selectedCodChargeValue = this.SelectChargeCodValue(user, dsBase, hostOrder);
                decimal selectedCodChargeFee = this.SelectCodChargeFee(user, dsBase, hostOrder);
                decimal selectedCodAmount = this.SelectCodAmount(user, dsBase, hostOrder);

                var response = request.ShipOrder(
                    identifier,
                    dsBase.ActualWeight,
                    0.0m,
                    0.0m,
                    Helpers.GetDecimalValue(hostOrder.addonpkg),
                    selectedCodChargeValue,
                    selectedCodAmount,
                    selectedCodChargeFee,
                    this.GetPackageTrackingNumber(dsBase),
                    dsBase.RequestedService,
                    dsBase.CurrentPackage,
                    thirdParty,
                    string.Empty);

                this.ValidateResponse(response);
            }
        }

        /// <summary>
        /// Reports the shipment once all packages have shipped, using the order add-on and the host
        /// response's Custom value. In Twl mode, ReferenceP2 is the package identifier, and
        /// third-party billing sends zero total and freight.
        /// </summary>
        protected virtual void ShipShipment(dsBaseClass dsBase)
        {
            IDorverenUser user = this.GetUser(dsBase.UserName);
            var request = new HostRequest(user, DorverenHelper.GetRequestBuilder(user));
            OrderHostResponse hostOrder = ShipmentStateManager.Item(dsBase);

            bool thirdParty = this.IsShipmentBillOther(dsBase);

            decimal totalAmount = this.GetTotalPackageAmount(dsBase);
            decimal freightAmount = this.GetBaseFreightPackageAmount(dsBase);

            IOrderIdentifier identifier = DorverenHelper.GetOrderIdentifier(user, dsBase.InternalShipmentNumber);

            if (string.Compare(user.SxeTwl, "twl", true) == 0)
            {
                identifier.PackageIdentifier = dsBase.ReferenceP2;

                if (thirdParty)
                {
                    totalAmount = 0.0m;
                    freightAmount = 0.0m;
                }
            }

            bool selectedCodChargeValue = this.SelectChargeCodValue(user, dsBase, hostOrder);
            decimal selectedCodChargeFee = this.SelectCodChargeFee(user, dsBase, hostOrder);
            decimal selectedCodAmount = this.SelectCodAmount(user, dsBase, hostOrder);

            var response = request.ShipOrder(
                identifier,
                dsBase.ActualWeight,
                totalAmount,
                freightAmount,
                Helpers.GetDecimalValue(hostOrder.addonorder),
                selectedCodChargeValue,
                selectedCodAmount,
                selectedCodChargeFee,
                this.GetPackageTrackingNumber(dsBase),
                dsBase.RequestedService,
                dsBase.CurrentPackage,
                thirdParty,
                hostOrder.Custom);

            this.ValidateResponse(response);
        }

        /// <summary>
        /// Mirrors ShipShipment but reports a single package. It calls the host's ShipPackage with
        /// the per-package add-on instead of the order add-on.
        /// </summary>
        protected virtual void ShipPackage(dsBaseClass dsBase)
        {
            IDorverenUser user = this.GetUser(dsBase.UserName);
            var request = new HostRequest(user, DorverenHelper.GetRequestBuilder(user));
            OrderHostResponse hostOrder = ShipmentStateManager.Item(dsBase);

            bool thirdParty = this.IsShipmentBillOther(dsBase);

            decimal totalAmount = this.GetTotalPackageAmount(dsBase);
            decimal freightAmount = this.GetBaseFreightPackageAmount(dsBase);

            IOrderIdentifier identifier = DorverenHelper.GetOrderIdentifier(user, dsBase.InternalShipmentNumber);

            if (string.Compare(user.SxeTwl, "twl", true) == 0)
            {
                identifier.PackageIdentifier = dsBase.ReferenceP2;

                if (thirdParty)
                {
                    totalAmount = 0.0m;
                    freightAmount = 0.0m;
                }
            }

            bool selectedCodChargeValue = this.SelectChargeCodValue(user, dsBase, hostOrder);
            decimal selectedCodChargeFee = this.SelectCodChargeFee(user, dsBase, hostOrder);
            decimal selectedCodAmount = this.SelectCodAmount(user, dsBase, hostOrder);

            var response = request.ShipPackage(
                identifier,
                dsBase.ActualWeight,
                totalAmount,
                freightAmount,
                Helpers.GetDecimalValue(hostOrder.addonpkg),
                selectedCodChargeValue,
                selectedCodAmount,
                selectedCodChargeFee,
                this.GetPackageTrackingNumber(dsBase),
                dsBase.RequestedService,
                dsBase.CurrentPackage,
                thirdParty,
                hostOrder.Custom);

            this.ValidateResponse(response);
        }

        /// <summary>
        /// The COD-charge flag is true only when the shipment is COD and the user's ChgCodFlag
        /// reads as an indicator set.
        /// </summary>
        protected virtual bool SelectChargeCodValue(IDorverenUser user, dsBaseClass dsBase, OrderHostResponse response)
        {
            return dsBase.IsCOD && WeltaZo.Plugins.Helpers.StringsAndNumbers.GetIndicator(user.ChgCodFlag);
        }

        /// <summary>
        /// Non-COD shipments send a 0 fee even if a COD charge was stored earlier.
        /// </summary>
        protected virtual decimal SelectCodChargeFee(IDorverenUser user, dsBaseClass dsBase, OrderHostResponse response)
        {
            if (dsBase.IsCOD)
            {
                return dsBase.CodCharge;
            }

            return 0.0m;
        }

        protected virtual decimal SelectCodAmount(IDorverenUser user, dsBaseClass dsBase, OrderHostResponse response)
        {
            if (dsBase.IsCOD)
            {
                return dsBase.CodAmount;
            }

            return 0.0m;
        }

        /// <summary>
        /// SetCityStateZip runs before SetShipToAddressLines, and both shift values inside the
        /// response. For example, with shipto2 "Suite 4", shipto3 "Springfield, IL" and an empty
        /// shipto4, the city line comes from shipto3, which is then blanked. So Address1 is "Suite
        /// 4" and Address2 is empty.
        /// </summary>
        protected virtual void SetShipToAddress(IDorverenUser user, dsBaseClass dsBase, OrderHostResponse response)
        {
            this.SetShipToDesignation(dsBase, response);

            this.SetCityStateZip(dsBase, response);

            this.SetShipToAddressLines(dsBase, response);

            this.SetShipToCountry(dsBase, response);

            this.SetShipToPhone(dsBase, response);

            this.SetShipToEmail(dsBase, response);

            this.SetShipToReference(dsBase, response);
        }

        protected virtual void SetShipToReference(dsBaseClass dsBase, OrderHostResponse response)
        {
            dsBase.ShipToReference = response.pono;
        }

        protected virtual void SetShipFromAddress(IDorverenUser user, dsBaseClass dsBase)
        {
            dsBase.FromCompany = user.FromCompany;
            dsBase.FromAddress1 = user.FromAddress1;
            dsBase.FromCity = user.FromCity;
            dsBase.FromState = user.FromState;
            dsBase.FromZip = user.FromZip;
        }

        protected virtual void SetShipToDesignation(dsBaseClass dsBase, OrderHostResponse response)
        {
            dsBase.ShipToCustomer = response.cust;
            dsBase.ShipToCompany = response.shipto1;
        }

        /// <summary>
        /// A blank shipto2 is filled from shipto3, and shipto3 is then emptied, so Address1 is
        /// never blank while a third line exists. Address3 is shipto5, or empty when null.
        /// </summary>
        protected virtual void SetShipToAddressLines(dsBaseClass dsBase, OrderHostResponse response)
        {
            if (response.shipto2 == null || response.shipto2.Trim().Length == 0)
            {
                response.shipto2 = response.shipto3;
                response.shipto3 = string.Empty;
            }

            dsBase.ShipToAddress1 = response.shipto2;
            dsBase.ShipToAddress2 = response.shipto3;
            dsBase.ShipToAddress3 = response.shipto5 ?? string.Empty;
        }

        /// <summary>
        /// Takes the city line from shipto4, or falls back to shipto3, blanking it once used.
        /// Exactly one comma splits city from state, so "Springfield, IL" gives Springfield and IL.
        /// Otherwise a two-character last word is the state, so "New York NY" gives city "New York"
        /// and state NY. Failing both, the whole line becomes the city and the state is left as it
        /// was.
        /// </summary>
        protected virtual void SetCityStateZip(dsBaseClass dsBase, OrderHostResponse response)
        {
            string cityStateAndZip = string.Empty;

            if (response.shipto4 != null && response.shipto4.Length > 0)
            {
                cityStateAndZip = response.shipto4;
            }
            else
            {
                cityStateAndZip = response.shipto3;
                response.shipto3 = string.Empty;
            }

            dsBase.ShipToCity = cityStateAndZip;

            string[] line = cityStateAndZip.Split(',');
            if (line.Length == 2)
            {
                dsBase.ShipToCity = line[0].Trim();
                dsBase.ShipToState = line[1].Trim();
            }
            else
            {  
                line = cityStateAndZip.Split(' ');
                if (line.Length >= 2 && line[line.Length - 1].Trim().Length == 2)
                {
                    dsBase.ShipToState = line[line.Length - 1].Trim();
                    dsBase.ShipToCity = cityStateAndZip.Substring(0, cityStateAndZip.Length - line[line.Length - 1].Length).Trim();
                }
            }

            dsBase.ShipToZip = response.zip;
        }

        /// <summary>
        /// The country is always set to "US", whatever the response holds.
        /// </summary>
        protected virtual void SetShipToCountry(dsBaseClass dsBase, OrderHostResponse response)
        {
            dsBase.ShipToCountry = "US";
        }

        /// <summary>
        /// Falls back to the site's phone number when the host gives none.
        /// </summary>
        protected virtual void SetShipToPhone(dsBaseClass dsBase, OrderHostResponse response)
        {
            if (!string.IsNullOrEmpty(response.phone))
            {
                dsBase.ShipToPhone = response.phone;
            }
            else
            {
                dsBase.ShipToPhone = dsBase.SitePhoneNumber;
            }
        }

        protected virtual void SetShipToEmail(dsBaseClass dsBase, OrderHostResponse response)
        {
            dsBase.ShipToEmailAddress = response.email;
        }

        /// <summary>
        /// Any billing options on the shipment count as billing a third party. That in turn zeroes
        /// Twl amounts in ShipShipment and ShipPackage.
        /// </summary>
        protected virtual bool IsShipmentBillOther(dsBaseClass dsBase)
        {
            return Helpers.HasBillingOptions(dsBase);
        }

        /// <summary>
        /// Keeps the shipment number as it came in, when it is non-empty and either the identifier
        /// is an SxeOrderIdentifier or the incoming order number starts with "s". Otherwise the
        /// order suffix is used, and for Twl identifiers the package identifier replaces it.
        /// </summary>
        protected virtual void SetShipmentNumber(string incomingOrderNumber, string incomingShipmentNumber, dsBaseClass dsBase, IOrderIdentifier identifier)
        {
            if ((identifier is SxeOrderIdentifier) || (!string.IsNullOrEmpty(incomingOrderNumber) && incomingOrderNumber.StartsWith("s", StringComparison.InvariantCultureIgnoreCase)))
            {
                if (!string.IsNullOrEmpty(incomingShipmentNumber))
                {
                    dsBase.ShipmentNumber = incomingShipmentNumber;
                    return;
                }
            }

            dsBase.ShipmentNumber = identifier.OrderSuffix;
            if (identifier is TwlOrderIdentifier)
            {
                dsBase.ShipmentNumber = identifier.PackageIdentifier;
            }
        }

        protected virtual string GetPackageTrackingNumber(dsBaseClass dsBase)
        {
            return this.GetPackageTrackingNumber(dsBase.OrderNumber, dsBase.ShipmentNumber, dsBase.CurrentPackage, dsBase.TrackingNumber);
        }

        protected virtual string GetPackageTrackingNumber(ShipmentDataSet.ShipmentTableRow package)
        {
            string trackingNumber = package.IsTrackingNumberNull() ? string.Empty : package.TrackingNumber;

            return this.GetPackageTrackingNumber(package.OrderNumber, package.ShipmentNumber, package.PackageNumber, trackingNumber);
        }

        protected virtual string GetPackageTrackingNumber(string orderNumber, string shipmentNumber, int packageNumber, string trackingNumber)
        {
            return this.GetPackageTrackingNumber(orderNumber, shipmentNumber, packageNumber.ToString(), trackingNumber);
        }

        /// <summary>
        /// Returns the trimmed tracking number when there is one. Otherwise it builds
        /// "order-shipment-package", so for example "1234", "01" and 2 give "1234-01-2", which is
        /// what void and ship requests receive.
        /// </summary>
        protected virtual string GetPackageTrackingNumber(string orderNumber, string shipmentNumber, string packageNumber, string trackingNumber)
        {
            string value = trackingNumber == null ? string.Empty : trackingNumber.Trim();
            if (value.Length > 0)
            {
                return value;
            }

            return string.Format("{0}-{1}-{2}", orderNumber, shipmentNumber, packageNumber);
        }

        /// <summary>
        /// Does nothing in this class. Being virtual, a derived plugin can override it.
        /// </summary>
        protected virtual void CustomizeCodProperties(dsBaseClass dsBase, HostResponse hostResponse, CodAmountHelper codHelper)
        {
        }
    }
}
