/*
 * Turns host-supplied lookup line items into package commodity rows for the current package, while
 * every other shipment hook passes dsBase through unchanged or does nothing. On_Lookup builds each
 * row with MakeCommodityTableRow so that unset columns hold known defaults. It then overwrites the
 * columns the host sends and sets the three quantity columns according to whether a sales-order
 * quantity exists and what kind of station this is. Finally it adds the row and commits the
 * dataset.
 */
using WeltaZo.Plugins;
using WeltaZo.Plugins.DataIn;
using WeltaZo.Plugins.DataOut;
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Plugins.Settings;
using System;
using System.Linq;

namespace WeltaZo.Web.Components
{
    public class DefaultHostConnectorShipmentsPlugin : EmptyPlugin, IShipmentsPlugin2
    {
        public DefaultHostConnectorShipmentsPlugin()
        {}

        public void ResetPage()
        {}

        public void On_Lookup(dsBaseClass dsBase, LookupDataIn dataIn)
        {
            // Address-book and non-order shipments return before any row is added and before
            // AcceptChanges runs, so the commodity dataset is left as it was.
            if (dsBase.AddressBookShipment || dsBase.NonOrderShipment)
                return;

            // A null LineItems list counts as empty; no rows are added, but AcceptChanges below
            // still runs.
            foreach(var item in dataIn.LineItems ?? Enumerable.Empty<LineItem>())
            {
                // Most helper defaults are overwritten just below; PackageNumber and the license,
                // CO, agreement, SED and Schedule B defaults survive.
                var commodity = MakeCommodityTableRow( dsBase );
                commodity.OrderNumber = item.SalesOrderNumber;
                commodity.PartNumber = item.PartNumber;
                commodity.InvoiceLineNumber = item.InvoiceLineNumber.ToString();
                commodity.CommodityDescription = item.CommodityDesc;
                commodity.CommodityWeight = item.CommodityWeight;
                commodity.HarmonizedCode = item.HarmonizedCode;
                commodity.ECCN = item.ECCN;
                commodity.CommodityUnitOfMeasure = item.CommodityUOM;
                // If Convert.ToDecimal throws here, the loop stops partway, and the rows already
                // added are left uncommitted.
                commodity.CommodityValue = Convert.ToDecimal(item.CommodityValue);
                commodity.CommodityCurrencyType = item.CommodityCurrencyType;
                commodity.CountryOfManufacture = item.CommodityCountryOfManufacture;
                // Only remarks and marks fall back to empty strings on null; the other text
                // columns take the item's value as is.
                commodity.CommodityRemarks = item.CommodityRemarks ?? String.Empty;
                commodity.MarksAndNumbers = item.MarksAndNumbers ?? String.Empty;

                // Ordered 10 and shipping 4 gives RemainingQuantity 6; a CommodityQuantity above
                // the ordered amount gives a negative remainder.
                if (item.SalesOrderQuantity != 0)
                {
                    commodity.CommodityQuantity = item.CommodityQuantity;
                    commodity.SalesOrderQuantity = item.SalesOrderQuantity;
                    commodity.RemainingQuantity = (item.SalesOrderQuantity - item.CommodityQuantity);
                }
                else
                {
                    // Without an ordered amount, the item's CommodityQuantity stands in for it;
                    // the station settings are read once for each such item.
                    var ps = PackingSettingsHelper.GetSettings(dsBase.WorkstationName);
                    // On a packing station, an item of 5 becomes quantity 0, ordered 5, remaining
                    // 5; on any other station it becomes quantity 5, ordered 5, remaining 0.
                    if(ps.IsPackingStation)
                    {
                        commodity.CommodityQuantity = 0;
                        commodity.SalesOrderQuantity = item.CommodityQuantity;
                        commodity.RemainingQuantity = item.CommodityQuantity;
                    } 
                    else
                    {
                        // NormalStation
                        commodity.CommodityQuantity = item.CommodityQuantity;
                        commodity.SalesOrderQuantity = item.CommodityQuantity; //set for no validation error
                        commodity.RemainingQuantity = 0;
                    }
                }
                dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable.AddPackageCommoditiesTableRow(commodity);
            }
            // AcceptChanges commits row state across the whole dataset, including any earlier
            // pending edits; the rows' own Added column stays true.
            dsBase.PackageCommoditiesDataSet.AcceptChanges();
        }

        /// <summary>
        /// This hook and every public hook after it return dsBase untouched or have an empty body.
        /// </summary>
        public dsBaseClass Before_Lookup(dsBaseClass dsBase)
        {
            return dsBase;
        }

        public dsBaseClass After_Lookup(dsBaseClass dsBase)
        {
            return dsBase;
        }

        public dsBaseClass Before_Ship(dsBaseClass dsBase)
        {
            return dsBase;
        }

        public dsBaseClass After_Ship(dsBaseClass dsBase, PackageDataOut package)
        {
            return dsBase;
        }

        public dsBaseClass On_Shipment_Totals(dsBaseClass dsBase, PackageDataOut package, ShipmentDataOut shipment)
        {
            return dsBase;
        }

        public dsBaseClass After_Last_Package(dsBaseClass dsBase, PackageDataOut package, ShipmentDataOut shipment)
        {
            return dsBase;
        }

        public dsBaseClass After_Peripherals(dsBaseClass dsBase)
        {
            return dsBase;
        }

        public void On_VoidShipment(dsBaseClass dsBase, ShipmentDataOut shipment)
        {}

        public void On_VoidPackage(dsBaseClass dsBase, PackageDataOut package)
        {}

        public dsBaseClass GetShippingNotes(dsBaseClass dsBase)
        {
            return dsBase;
        }

        public dsBaseClass GetDropDownListValues(dsBaseClass dsBase)
        {
            return dsBase;
        }

        public dsBaseClass SetDropDownListValues(dsBaseClass dsBase)
        {
            return dsBase;
        }

        public dsBaseClass Before_SWOG_Add(dsBaseClass dsBase)
        {
            return dsBase;
        }

        public dsBaseClass After_SWOG_Add(dsBaseClass dsBase)
        {
            return dsBase;
        }

        public dsBaseClass Before_International(dsBaseClass dsBase)
        {
            return dsBase;
        }

        public dsBaseClass After_International(dsBaseClass dsBase)
        {
            return dsBase;
        }

        public dsBaseClass Before_RateShop(dsBaseClass dsBase)
        {
            return dsBase;
        }

        public dsBaseClass After_RateShop(dsBaseClass dsBase)
        {
            return dsBase;
        }

        /// <summary>
        /// Creates a row from the table schema without adding it, so the caller must add it;
        /// PackageNumber ties the row to whatever dsBase.CurrentPackage is at the time of the call.
        /// </summary>
        private static PackageCommoditiesDataSet.PackageCommoditiesTableRow MakeCommodityTableRow(dsBaseClass dsBase)
        {
            // Create and initialize Commodity Record
            var commodity = dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable.NewPackageCommoditiesTableRow();
            commodity.OrderNumber = dsBase.OrderNumber;
            commodity.PackageNumber = dsBase.CurrentPackage;
            commodity.PartNumber = String.Empty;
            commodity.InvoiceLineNumber = String.Empty;
            commodity.CommodityDescription = String.Empty;
            commodity.CommodityUnitOfMeasure = "EA";
            commodity.CommodityQuantity = 0;
            commodity.CommodityValue = 0;
            commodity.CommodityWeight = 0;
            commodity.CommodityCurrencyType = String.Empty;
            commodity.CountryOfManufacture = String.Empty;
            commodity.HarmonizedCode = String.Empty;
            commodity.ECCN = String.Empty;
            commodity.LicenseExceptionSymbol = String.Empty;
            commodity.LicenseExpirationDate = String.Empty;
            commodity.LicenseExportNumber = String.Empty;
            commodity.CommodityCOType = String.Empty;
            commodity.CommodityCONumber = String.Empty;
            commodity.EECAgreement = false;
            commodity.EFTAAgreement = false;
            commodity.NAFTAAgreement = false;
            commodity.SEDRequired = false;
            commodity.ScheduleB1Quantity = 0;
            commodity.ScheduleB1UOM = "X";
            commodity.ScheduleB2Quantity = 0;
            commodity.ScheduleB2UOM = "X";
            commodity.ScheduleBCode = String.Empty;
            commodity.Added = true;
            return commodity;
        }
    }
}
