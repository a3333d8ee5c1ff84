/*
 * Loads one order's line items from an extension assembly that is already loaded in the process,
 * keeps them as BindableOrderItem objects, lets callers change the quantities assigned per
 * package, and saves the changed items back. The constructor checks the three order keys and then
 * calls SetUpOrder, which finds the assembly by module file name and fills AddedItems through
 * OrderItems. AddOrderItem and AssigneAllItem change the shared AddedItems list and mark changed
 * rows with Modified "true". SaveOrderedItems sends those rows through BindablesConverter, which
 * also writes commodity rows into the dsBase dataset, and then passes them to the controller.
 * Dispose drops the list and the assembly reference, so it must come after every other call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Reflection;
using WeltaZo.Plugins.Extensions;
using WeltaZo.Plugins.dsBaseClass;

namespace WeltaZo.Web.Extensions
{
    /// <summary>
    /// A helper class for common methods dealing with the PDSN extension.
    /// ---NOTE: Multi access for specific objects will require additional logic
    /// </summary>
    sealed class PdsnHelper : IDisposable
    {
        /// <summary>
        /// Set once Dispose(bool) has run; later calls then skip cleanup.
        /// </summary>
        private bool disposed;
        /// <summary>
        /// Order keys; the constructor makes them non-null. They are passed to both controller
        /// calls and are the only input to GetHashCode.
        /// </summary>
        private readonly string warehouse;
        private readonly string orderNumber;
        private readonly string orderSuffix;

        /// <summary>
        /// Bindable order items.
        /// </summary>
        public List<BindableOrderItem> AddedItems { get; set; }
        /// <summary>
        /// The pdsn assembly reference.
        /// </summary>
        public Assembly PdsnAssembly { get; set; }

        public string ObjectID { get; set; }
        /// <summary>
        /// Returns the name of the assembly class for instantiation.
        /// </summary>
        public string AssemblyTypeName
        {
            get
            {
                // Full type name given to Assembly.CreateInstance with ignoreCase set to true; the
                // created object is cast to IPdsnController.
                return "WeltaZo.Extensions.Pdsn.PdsnController";
            }
        }

        /// <summary>
        /// Perform initialization tasks.
        /// </summary>
        /// <param name="warehouse">Warehouse identifier.</param>
        /// <param name="orderNumber">Order number identifier.</param>
        /// <param name="orderSuffix">Order suffix identifier.</param>
        public PdsnHelper(string warehouse, string orderNumber, string orderSuffix)
        {
            // Only null is rejected; empty strings pass through to the controller.
            if (warehouse == null)
            {
                throw new ArgumentNullException("warehouse");
            }

            if (orderNumber == null)
            {
                throw new ArgumentNullException("orderNumber");
            }

            if (orderSuffix == null)
            {
                throw new ArgumentNullException("orderSuffix");
            }

            this.warehouse = warehouse;
            this.orderNumber = orderNumber;
            this.orderSuffix = orderSuffix;
            // Runs after the fields are set, because OrderItems passes them to the controller.
            SetUpOrder();
        }

        /// <summary>
        /// Setup the order.
        /// </summary>
        public void SetUpOrder()
        {
            // Both steps only fill empty properties, so calling SetUpOrder again keeps the current
            // list and any pending changes instead of reloading items.
            if (PdsnAssembly == null)
            {
                // Searches only assemblies already loaded into the current AppDomain and matches
                // the file name case-insensitively. The result is null if none matches, and
                // OrderItems needs a non-null assembly.
                PdsnAssembly = AppDomain.CurrentDomain.GetAssemblies()
                    .FirstOrDefault(x => x.ManifestModule.Name.Equals("WeltaZo.Extensions.Pdsn.dll", StringComparison.InvariantCultureIgnoreCase));
            }

            if (AddedItems == null)
            {
                AddedItems = OrderItems();
            }
        }

        /// <summary>
        /// Determines if a pdsn assembly was found.
        /// </summary>
        /// <returns>True if pdsn assembly was found.</returns>
        public bool HasPdsn()
        {
            if (PdsnAssembly == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Retrieves a list of bindable order items from pdsn.
        /// </summary>
        /// <returns>Bindable object.</returns>
        public List<BindableOrderItem> GetBindableOrderItems()
        {
            return AddedItems;
        }

        /// <summary>
        /// Retrieves the item order from pdsn,
        /// </summary>
        /// <returns>Bindable order item.</returns>
        private List<BindableOrderItem> OrderItems()
        {
            // Creates a new controller by reflection on each call. Each inner sequence is one
            // order line whose values sit in fixed positions.
            IEnumerable<IEnumerable<string>> orders = ((IPdsnController)PdsnAssembly.CreateInstance(AssemblyTypeName, true)).GetItemOrders(this.warehouse, this.orderNumber, this.orderSuffix);
            List<BindableOrderItem> bindableItems = new List<BindableOrderItem>();

            foreach (IEnumerable<string> value in orders)
            {
                BindableOrderItem item = new BindableOrderItem();

                // Positions 0 to 8 are read by index. A row with fewer than nine values makes
                // ElementAt throw, and positions 6 to 8 must parse as integers or int.Parse
                // throws.
                item.SiteName = value.ElementAt(0);
                item.OrderNumber = value.ElementAt(1);
                item.ShipmentNumber = value.ElementAt(2);
                item.ItemNumber = value.ElementAt(3);
                item.ItemName = value.ElementAt(4);
                item.ItemDescription = value.ElementAt(5);
                item.OrderQuantity = int.Parse(value.ElementAt(6));
                item.AssignedQuantity = int.Parse(value.ElementAt(7));
                item.QuantityBalance = int.Parse(value.ElementAt(8));

                // Both start as the quantity already assigned before this session. For example,
                // order 10 with balance 4 gives 6.
                item.BaseQuantity = item.OrderQuantity - item.QuantityBalance;
                item.SavedQuantity = item.OrderQuantity - item.QuantityBalance;

                bindableItems.Add(item);
            }

            return bindableItems;
        }

        /// <summary>
        /// Adds and order item to valid bindable item.
        /// </summary>
        /// <param name="dsBase">Ds base object.</param>
        /// <param name="itemNumber">Order item number.</param>
        /// <param name="qty">Quantity to assigned to bindable item.</param>
        public void AddOrderItem(dsBaseClass dsBase, string itemNumber, int qty)
        {
            // Settings are read again on each call, so a changed OverPack value applies at once.
            WeltaZo.Plugins.Settings.PdsnSetting setting = new WeltaZo.Plugins.Settings.PdsnSettingManager().GetPdsnSetting();
            // Matches case-insensitively. An unknown item number finds nothing and the method
            // returns without changes.
            BindableOrderItem bindable = AddedItems.Find(x => x.ItemNumber.Equals(itemNumber, StringComparison.InvariantCultureIgnoreCase));
            // IsItemAssigned matches case-sensitively, so an item number that differs only in case
            // is not found there and the update goes ahead.
            if (bindable != null && !IsItemAssigned(itemNumber))
            {
                // A removal on a later package of a multi-package shipment cannot take the
                // assigned quantity below BaseQuantity, the amount held by earlier packages.
                if (qty < 0 && dsBase.TotalPackages > 1 && dsBase.CurrentPackage > 1)
                {
                    // Example: base 6, assigned 8, qty -3 gives 5, which is at or below 6, so
                    // assigned is reset to 6 and the item is marked unmodified.
                    if ((qty + bindable.AssignedQuantity) <= bindable.BaseQuantity)
                    {
                        bindable.AssignedQuantity = bindable.BaseQuantity;
                        bindable.QuantityBalance = (bindable.OrderQuantity - bindable.BaseQuantity);
                        bindable.Modified = "false";
                    }

                    if ((qty + bindable.AssignedQuantity) > bindable.BaseQuantity)
                    {
                        bindable.AssignedQuantity = (bindable.AssignedQuantity + qty);
                        bindable.QuantityBalance = (bindable.OrderQuantity - bindable.AssignedQuantity);

                        bindable.PackageNumber = dsBase.CurrentPackage.ToString();
                        bindable.Modified = "true";
                    }
                }
                else
                {
                    // Removing from an item with nothing assigned does nothing.
                    if (bindable.AssignedQuantity <= 0 && qty < 0)
                    {
                        return;
                    }

                    // Removing more than is assigned resets the item to nothing assigned and the
                    // full balance, and returns before any package details are written.
                    if (qty < 0 && (bindable.AssignedQuantity + qty) < 0)
                    {
                        bindable.AssignedQuantity = 0;
                        bindable.QuantityBalance = bindable.OrderQuantity;
                        bindable.Modified = "false";
                        bindable.BaseQuantity = 0;
                        return;
                    }

                    // && binds tighter than ||, so the add goes ahead uncapped when OverPack is
                    // "true" or when the sum stays within the order. Example: with OverPack on,
                    // order 10, assigned 8 and qty 5 give 13.
                    if (setting != null && setting.OverPack.Equals("true", StringComparison.InvariantCultureIgnoreCase) || (bindable.AssignedQuantity + qty) <= (bindable.OrderQuantity))
                    {
                        bindable.AssignedQuantity = bindable.AssignedQuantity + qty;
                        bindable.BaseQuantity = bindable.BaseQuantity + qty;
                    }
                    else
                    {
                        // This branch is reached only when the sum exceeds the order, so both
                        // values are capped at the order quantity. Example: order 10, assigned 8
                        // and qty 5 give 10.
                        if ((bindable.AssignedQuantity + qty) > bindable.OrderQuantity)
                        {
                            bindable.AssignedQuantity = bindable.OrderQuantity;
                            bindable.BaseQuantity = bindable.OrderQuantity;
                        }
                        else
                        {
                            bindable.AssignedQuantity = bindable.AssignedQuantity + qty;
                            bindable.BaseQuantity = bindable.BaseQuantity + qty;
                        }
                    }

                    // Balance is worked out from BaseQuantity, not AssignedQuantity.
                    bindable.QuantityBalance = (bindable.OrderQuantity - bindable.BaseQuantity);

                    bindable.PackageNumber = dsBase.CurrentPackage.ToString();
                    // The package handling charge is used unless it is zero; then the shipment
                    // charge is used.
                    bindable.HandlingCharge = (dsBase.PackageHandlingCharge == 0) ? dsBase.ShipmentHandlingCharge : dsBase.PackageHandlingCharge;
                    // ShippingSequence holds the current package count.
                    bindable.ShippingSequence = dsBase.TotalPackages;
                    bindable.Length = dsBase.Length;
                    bindable.Width = dsBase.Width;
                    bindable.Height = dsBase.Height;
                    bindable.DMoU = dsBase.DimUOM;
                    bindable.Modified = "true";
                }
            }
        }

        /// <summary>
        /// Assigns all available order items to its approriate bindable item.
        /// </summary>
        /// <param name="dsBase">Ds base object.</param>
        /// <param name="itemNumber">Order item number.</param>
        /// <param name="type">Type to allow method to patch a certain order item.</param>
        public void AssigneAllItem(dsBaseClass dsBase, string itemNumber, string type)
        {
            // type is compared case-sensitively; any value other than "ALL" or "NONE" leaves the
            // item unchanged.
            BindableOrderItem bindable = AddedItems.Find(x => x.ItemNumber.Equals(itemNumber, StringComparison.InvariantCultureIgnoreCase));
            if (bindable != null)
            {
                if (type.Equals("ALL"))
                {
                    bindable.BaseQuantity = bindable.OrderQuantity;
                    // Assigned becomes only what earlier saves left open. Example: order 10 and
                    // saved 6 give assigned 4, base 10 and balance 0.
                    bindable.AssignedQuantity = bindable.OrderQuantity - bindable.SavedQuantity;
                    bindable.QuantityBalance = 0;
                    bindable.PackageNumber = dsBase.CurrentPackage.ToString();
                    bindable.HandlingCharge = (dsBase.PackageHandlingCharge == 0) ? dsBase.ShipmentHandlingCharge : dsBase.PackageHandlingCharge;
                    bindable.ShippingSequence = dsBase.TotalPackages;
                    bindable.Length = dsBase.Length;
                    bindable.Width = dsBase.Width;
                    bindable.Height = dsBase.Height;
                    bindable.DMoU = dsBase.DimUOM;
                    bindable.Modified = "true";
                }

                if (type.Equals("NONE"))
                {
                    // On a later package, the item goes back to the last saved quantity, and its
                    // package details and Modified flag are kept.
                    if (dsBase.TotalPackages > 1 && dsBase.CurrentPackage > 1)
                    {
                        bindable.AssignedQuantity = bindable.SavedQuantity;
                        bindable.BaseQuantity = bindable.SavedQuantity;
                        bindable.QuantityBalance = (bindable.OrderQuantity - bindable.AssignedQuantity);
                    }
                    else
                    {
                        // On the first or only package, the item is fully cleared and left
                        // unmodified, so BindablesConverter skips it.
                        bindable.BaseQuantity = 0;
                        bindable.AssignedQuantity = 0;
                        bindable.QuantityBalance = bindable.OrderQuantity;

                        bindable.PackageNumber = string.Empty;
                        bindable.HandlingCharge = Decimal.Zero;
                        bindable.ShippingSequence = 0;
                        bindable.Length = 0;
                        bindable.Width = 0;
                        bindable.Height = 0;
                        bindable.DMoU = string.Empty;
                        bindable.Modified = "false";
                    }
                }
            }
        }

        /// <summary>
        /// Saves the ordered items.
        /// </summary>
        /// <param name="dsBase">A dsBase object.</param>
        /// <returns>A multi-dimensional list containing bindable order items.</returns>
        public List<string[]> SaveOrderedItems(dsBaseClass dsBase)
        {
            WeltaZo.Plugins.Settings.PdsnSetting setting = new WeltaZo.Plugins.Settings.PdsnSettingManager().GetPdsnSetting();
            // When AssignAllItems is "true" and any item is under-assigned, the method returns
            // null without converting or calling the controller, so callers must handle null.
            if (setting != null && setting.AssignAllItems.Equals("true", StringComparison.InvariantCultureIgnoreCase) && !IsAllItemsAssigned())
            {
                return null;
            }

            // The conversion already updates SavedQuantity and clears Modified before the
            // controller is called.
            List<string[]> bonsList = BindablesConverter(dsBase);
            ((IPdsnController)PdsnAssembly.CreateInstance(AssemblyTypeName, true)).AssignOrderItem(warehouse, orderNumber, orderSuffix, bonsList.ToArray());
            return bonsList;
        }

        /// <summary>
        /// Determines if an order items has been assigned.
        /// </summary>
        /// <param name="ino">Order item number.</param>
        /// <returns>Trye if all bindable items has been assigned to order item; otherwise false.</returns>
        private bool IsItemAssigned(string ino)
        {
            WeltaZo.Plugins.Settings.PdsnSetting setting = new WeltaZo.Plugins.Settings.PdsnSettingManager().GetPdsnSetting();
            // Matches the item number case-sensitively.
            BindableOrderItem bindable = AddedItems.FirstOrDefault(q => q.ItemNumber.Equals(ino));

            if (bindable == null)
            {
                return false;
            }

            // With OverPack on, an item never counts as assigned, so AddOrderItem always accepts
            // more.
            if (setting != null && setting.OverPack.Equals("true", StringComparison.InvariantCultureIgnoreCase))
            {
                return false;
            }

            // Tests BaseQuantity, which includes quantities from earlier packages.
            if (bindable.BaseQuantity >= bindable.OrderQuantity)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Determines if the all items has been assigned.
        /// </summary>
        /// <returns>True if all items have been assigned; otherwise false.</returns>
        public bool IsAllItemsAssigned()
        {
            // Tests AssignedQuantity. An empty list counts as fully assigned.
            foreach (BindableOrderItem item in AddedItems)
            {
                if (item.AssignedQuantity < item.OrderQuantity)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Convert bindable obejct for saving purposes.
        /// </summary>
        /// <param name="dsBase">Ds base object.</param>
        /// <returns>A list of serialized array of string all assigned items.</returns>
        private List<string[]> BindablesConverter(dsBaseClass dsBase)
        {
            List<string[]> result = new List<string[]>();
            // The commodity table comes from dsBase. A new empty table is used only when it is
            // absent, so the loop still runs.
            PackageCommoditiesDataSet.PackageCommoditiesTableDataTable commodities = dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable;

            if (commodities == null)
            {
                commodities = new PackageCommoditiesDataSet.PackageCommoditiesTableDataTable();
            }

            foreach (BindableOrderItem item in AddedItems)
            {
                // Only items marked modified are converted.
                if (string.IsNullOrEmpty(item.Modified) == false && item.Modified.Equals("true", StringComparison.InvariantCultureIgnoreCase))
                {
                    PackageCommoditiesDataSet.PackageCommoditiesTableRow dsbCommodity = commodities.NewPackageCommoditiesTableRow();
                    // Twelve values in fixed order. The Modified value at index 9 is still "true"
                    // because it is captured before the reset below.
                    string[] s = new string[] {
                        item.ItemNumber, item.AssignedQuantity.ToString(), item.PackageNumber,
                        item.HandlingCharge.ToString(), item.ShippingSequence.ToString(), item.Length.ToString(),
                        item.Width.ToString(), item.Height.ToString(), item.Weight.ToString(), item.Modified,
                        item.DMoU, item.BaseQuantity.ToString()
                    };

                    // Every modified item is settled here, even when it belongs to another package
                    // and is not added to the result, so later saves skip it too.
                    item.SavedQuantity = item.BaseQuantity;
                    item.Modified = "false";

                    // int.Parse is applied to PackageNumber; each path that sets Modified to
                    // "true" also sets PackageNumber, so it holds a package number here.
                    if (dsBase.CurrentPackage == int.Parse(item.PackageNumber))
                    {
                        result.Add(s);

                        // Set up and bind Commodity Table.
                        dsbCommodity.OrderNumber = dsBase.OrderNumber;
                        // InvoiceLineNumber reuses the package number as text.
                        dsbCommodity.PackageNumber = dsBase.CurrentPackage;
                        dsbCommodity.InvoiceLineNumber = dsBase.CurrentPackage.ToString();
                        dsbCommodity.CommodityDescription = item.ItemDescription;
                        dsbCommodity.CommodityQuantity = item.AssignedQuantity;
                        dsbCommodity.PartNumber = item.ItemNumber;
                        dsbCommodity.CommodityWeight = Decimal.Zero;
                        dsbCommodity.CommodityValue = Decimal.Zero;
                        dsbCommodity.CommodityCurrencyType = "USD";
                        dsbCommodity.CommodityCOType = "0";
                        dsbCommodity.CommodityUnitOfMeasure = "PCs";
                        dsbCommodity.HarmonizedCode = string.Empty;
                        dsbCommodity.LicenseExceptionSymbol = string.Empty;
                        dsbCommodity.LicenseExportNumber = string.Empty;
                        dsbCommodity.LicenseExpirationDate = string.Empty;
                        dsbCommodity.CommodityRemarks = string.Empty;
                        dsbCommodity.CommodityCONumber = string.Empty;
                        dsbCommodity.MarksAndNumbers = string.Empty;
                        dsbCommodity.ECCN = string.Empty;
                        dsbCommodity.ScheduleB1Quantity = 0;
                        dsbCommodity.ScheduleB1UOM = string.Empty;
                        dsbCommodity.ScheduleB2Quantity = 0;
                        dsbCommodity.ScheduleB2UOM = string.Empty;
                        dsbCommodity.ScheduleBCode = string.Empty;
                        dsbCommodity.SEDLineAmount = Decimal.Zero;
                        dsbCommodity.SEDRequired = false;
                        dsbCommodity.NAFTAAgreement = false;
                        dsbCommodity.Added = true;
                        dsbCommodity.CountryOfManufacture = "UNITED STATES";

                        // Any existing row with the same order, package and part is replaced, so
                        // each item appears at most once per package.
                        PackageCommoditiesDataSet.PackageCommoditiesTableRow duplicate = commodities.FirstOrDefault(x =>
                        {
                            if (x.OrderNumber.Equals(dsBase.OrderNumber))
                            {
                                if (x.PackageNumber.Equals(dsBase.CurrentPackage))
                                {
                                    return x.PartNumber.Equals(item.ItemNumber);
                                }
                            }

                            return false;
                        });

                        if (duplicate != null)
                        {
                            commodities.RemovePackageCommoditiesTableRow(duplicate);
                        }

                        commodities.AddPackageCommoditiesTableRow(dsbCommodity);
                    }
                }
            }

            // Commits the added and removed rows, so the table holds no pending row states.
            commodities.AcceptChanges();
            return result;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Combines the three keys with the usual 17 and 23 multipliers; unchecked lets
                // overflow wrap instead of throwing.
                int hash = 17;
                hash = (hash * 23) + warehouse.GetHashCode();
                hash = (hash * 23) + orderNumber.GetHashCode();
                hash = (hash * 23) + orderSuffix.GetHashCode();
                return hash;
            }
        }

        public override bool Equals(object obj)
        {
            if (obj is PdsnHelper)
            {
                PdsnHelper x = obj as PdsnHelper;
                // Two helpers are equal when their hashes match, so helpers for the same
                // warehouse, order number and suffix are equal whatever their item state.
                return GetHashCode().Equals(x.GetHashCode());
            }

            return false;
        }

        #region IDisposable Members

        /// <summary>
        /// Perform dispose tasks.
        /// </summary>
        public void Dispose()
        {
            // The finalizer is suppressed because managed cleanup has already run.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases resources.
        /// </summary>
        /// <param name="disposing">Indicates if managed resources can be disposed.</param>
        private void Dispose(bool disposing)
        {
            // On the finalizer path (disposing false) nothing managed is touched; only the flag is
            // set.
            if (!this.disposed)
            {
                if (disposing)
                {
                    if (AddedItems != null)
                    {
                        AddedItems.Clear();
                        AddedItems = null;
                    }

                    PdsnAssembly = null;
                }
            }

            this.disposed = true;
        }

        #endregion IDisposable Members

        /// <summary>
        /// Runs only when Dispose was not called, and then only sets the disposed flag.
        /// </summary>
        ~PdsnHelper()
        {
            Dispose(false);
        }
    }
}
