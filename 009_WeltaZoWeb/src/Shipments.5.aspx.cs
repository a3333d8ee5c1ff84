/*
 * Helpers for the Shipments page that fill the working shipment object from its sources: rate-shop
 * results, queued order packages, batch import rows, special services and form fields.
 * ConsumeNextOrderPackage takes the first queued package into the current-package fields and picks
 * its freight class through SelectPackageFreightClass and FreightClassFromString.
 * SelectSpecialServicesForBoxCount copies the current package's package-level special services as
 * raw value arrays, and ApplySpecialServicesForBoxCount adds them back under whatever package
 * number is current when it runs. Taking the copy before the package number changes and applying
 * it afterwards therefore carries the services to the next duplicate box. Batch state is shared
 * through Session["BatchShipRequest"], and ship dates use the time zone id stored in
 * Session["SiteTimezone"].
 */
using WeltaZo.Plugins;
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Plugins.Helpers;
using WeltaZo.Web.Components;
using WeltaZo.Web.Core;
using WeltaZo.Web.Core.Extensions.BatchShipping;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace WeltaZo.Web
{
    public partial class Shipments : BasePage
    {
        /// <summary>
        /// Rebuilds the rate-shop details from the first table of the result set. An empty result
        /// returns early and leaves any earlier details as they were.
        /// </summary>
        private void MapRateShopResults(dsBaseClass dsBase, DataSet dsRateShop)
        {
            if (!AppHelper.HasRows(dsRateShop))
            {
                return;
            }
            dsBase.RateShopDetails.RateShopName = dsRateShop.Tables[0].Rows[0]["RateShopGroupName"].ToString();
            dsBase.RateShopDetails.RateShopped = true;
            // Uses the package table's count at the moment of the call, so the value drops as
            // ConsumeNextOrderPackage deletes rows.
            dsBase.RateShopDetails.PackageCount = dsBase.OrderPackagesDataSet.OrderPackagesTable.Count;
            // Clearing first keeps repeated calls from piling up items or keeping a stale optimal
            // pick.
            dsBase.RateShopDetails.ClearRateShopItems();
            dsBase.RateShopDetails.ClearOptimalSelection();
            for (int x = 0; x < dsRateShop.Tables[0].Rows.Count; x++)
            {
                RateShopItem item = new RateShopItem
                {
                    AccountName = dsRateShop.Tables[0].Rows[x]["AccountName"].ToString(),
                    AccountNumber = dsRateShop.Tables[0].Rows[x]["AccountNumber"].ToString(),
                    CarrierAbbreviation = dsRateShop.Tables[0].Rows[x]["CarrierAbbreviation"].ToString(),
                    NegRate = StringsAndNumbers.GetDecimalOrZero(dsRateShop.Tables[0].Rows[x]["NegRate"]),
                    PubRate = StringsAndNumbers.GetDecimalOrZero(dsRateShop.Tables[0].Rows[x]["PubRate"]),
                    ServiceDescription = dsRateShop.Tables[0].Rows[x]["ServiceDescription"].ToString(),
                    ServiceLevel = StringsAndNumbers.GetOptionalNumber(dsRateShop.Tables[0].Rows[x]["ServiceLevel"]),
                    ShipWeight = StringsAndNumbers.GetDecimalOrZero(dsRateShop.Tables[0].Rows[x]["ShipWeight"]),
                    SiteServiceCode = dsRateShop.Tables[0].Rows[x]["SiteServiceCode"].ToString(),
                    Zone = StringsAndNumbers.GetOptionalNumber(dsRateShop.Tables[0].Rows[x]["Zone"])
                };
                dsBase.RateShopDetails.AddRateShopItem(item);
                // The row order of the result decides the optimal selection: whatever row comes
                // first is stored as the optimal choice, alongside its place in the item list.
                if (x == 0)
                {
                    dsBase.RateShopDetails.SetOptimalSelection(item.ShallowCopy());
                }
            }
        }

        /// <summary>
        /// Returns false and changes nothing when no package is queued. Otherwise it copies the
        /// first package into the shipment's current-package fields and returns true.
        /// </summary>
        private bool ConsumeNextOrderPackage(bool deleteProcessed = true)
        {
            bool processed = false;
            // Committing pending changes here removes rows that were only marked Deleted. Reading
            // fields of such a row would throw, and Rows.Count would still count it.
            dsBase.OrderPackagesDataSet.OrderPackagesTable.AcceptChanges();
            if (dsBase.OrderPackagesDataSet.OrderPackagesTable.Rows.Count > 0)
            {
                var nextPackage = dsBase.OrderPackagesDataSet.OrderPackagesTable.First();
                dsBase.ActualWeight = nextPackage.Weight;
                dsBase.Length = nextPackage.Length;
                dsBase.Width = nextPackage.Width;
                dsBase.Height = nextPackage.Height;
                dsBase.IsUnboxed = nextPackage.Unboxed;
                // This runs after the weight and dimensions are assigned because it reads them
                // back from dsBase.
                dsBase.FreightClass = SelectPackageFreightClass(dsBase.ActualWeight, dsBase.Length, dsBase.Width, dsBase.Height, nextPackage.FreightClass);
                dsBase.Dimensions = DimensionInfo.ConvertToDimensionsString(dsBase.Length, dsBase.Width, dsBase.Height);
                dsBase.DeclaredValue = nextPackage.DeclaredValue;
                dsBase.ReferenceP1 = nextPackage.ReferenceP1;
                dsBase.ReferenceP2 = nextPackage.ReferenceP2;
                // With deleteProcessed false the row stays queued, so the next call loads the same
                // package again.
                if (deleteProcessed)
                {
                    nextPackage.Delete();
                }
                // Commits the delete so the row is gone for the next call and for any count taken
                // later.
                dsBase.OrderPackagesDataSet.OrderPackagesTable.AcceptChanges();
                processed = true;
            }
            return processed;
        }

        /// <summary>
        /// Preference order is the package's own class, then a class computed from density, then
        /// 100. For example, input "85" gives 85. Input "" with a calculated "70" gives 70. If
        /// neither string is a listed class, the result is 100.
        /// </summary>
        private decimal SelectPackageFreightClass(decimal actualWeight, int length, int width, int height, string input)
        {
            decimal? className = FreightClassFromString(input);
            if (className.HasValue)
            {
                return className.Value;
            }
            string calculated = FreightClassCalculator.FromDensity(actualWeight, length, width, height);
            className = FreightClassFromString(calculated);
            if (className.HasValue)
            {
                return className.Value;
            }
            return 100;
        }

        /// <summary>
        /// Only the 18 exact class strings below are recognised. Variants such as "85.0" or " 85"
        /// return null, and a null input is turned into an empty string so it falls to the default
        /// case.
        /// </summary>
        private decimal? FreightClassFromString(string freightClassString)
        {
            switch (freightClassString ?? string.Empty)
            {
                case "50":
                    return 50;

                case "55":
                    return 55;

                case "60":
                    return 60;

                case "65":
                    return 65;

                case "70":
                    return 70;

                case "77.5":
                    return 77.5m;

                case "85":
                    return 85;

                case "92.5":
                    return 92.5m;

                case "100":
                    return 100;

                case "110":
                    return 110;

                case "125":
                    return 125;

                case "150":
                    return 150;

                case "175":
                    return 175;

                case "200":
                    return 200;

                case "250":
                    return 250;

                case "300":
                    return 300;

                case "400":
                    return 400;

                case "500":
                    return 500;

                default:
                    return null;
            }
        }

        /// <summary>
        /// True only when the dataset and its table both exist and the table holds at least one
        /// row.
        /// </summary>
        private bool AfterPackageContentsNeeded(dsBaseClass dsBase)
        {
            if (dsBase.PackageCommoditiesDataSet != null && dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable != null &&
                dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable.Rows.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Does nothing when the session holds no batch request.
        /// </summary>
        private void SetBatchShipRequestAllPackagesShipped(bool allShipped)
        {
            if (Session["BatchShipRequest"] is BatchShipRequest request)
            {
                request.AllMasterPackagesShipped = allShipped;
            }
        }

        /// <summary>
        /// When the session holds no request, a new one built from the current shipment is
        /// returned, and this method does not store it in Session.
        /// </summary>
        private BatchShipRequest GetBatchShipRequest()
        {
            if (Session["BatchShipRequest"] is BatchShipRequest request)
            {
                return request;
            }
            return new BatchShipRequest(dsBase);
        }

        private void InvokeBatchShipping()
        {
            // ClientScript registers a block only once per type and key, so repeated calls in one
            // request add a single BatchShippingInit call that runs on document ready.
            ClientScript.RegisterClientScriptBlock(typeof(Page), "DoBatchShipping", "$(document).ready(function() { BatchShippingInit(); });", true);
        }

        /// <summary>
        /// Returns null, not an empty list, when the box count is 1 or less or when the current
        /// package has no package-level ("P") services.
        /// </summary>
        private IEnumerable<object[]> SelectSpecialServicesForBoxCount(dsBaseClass dsBase)
        {
            if (dsBase.DuplicateBoxCount > 1)
            {
                var matches = dsBase.SpecialServicesDataSet.SpecialServicesTable.Where(x => x.CurrentPackage == dsBase.CurrentPackage && x.ShipmentPackageFlag.Equals("P", StringComparison.InvariantCultureIgnoreCase));
                if (matches.Count() > 0)
                {
                    // ItemArray yields fresh value arrays, and ToList materialises them now, so
                    // later edits to the table do not change the template.
                    return matches.Select(x => x.ItemArray).ToList();
                }
            }
            return null;
        }

        /// <summary>
        /// Adds a template entry only if the current package has no "P" row with the same service
        /// name, compared case-insensitively. A second apply for the same package number therefore
        /// adds nothing. The template arrays are changed in place before each is added.
        /// </summary>
        private void ApplySpecialServicesForBoxCount(dsBaseClass dsBase, IEnumerable<object[]> template)
        {
            if (dsBase.DuplicateBoxCount > 1 && template != null && template.Count() > 0)
            {
                foreach (object[] item in template)
                {
                    if (dsBase.SpecialServicesDataSet.SpecialServicesTable.Where(x => x.CurrentPackage == dsBase.CurrentPackage &&
                    string.Compare(x.SpecialServiceName, item[dsBase.SpecialServicesDataSet.SpecialServicesTable.SpecialServiceNameColumn.Ordinal].ToString(), true) == 0 &&
                    x.ShipmentPackageFlag.Equals("P", StringComparison.InvariantCultureIgnoreCase)).Count() == 0)
                    {
                        // Moves the copied values onto the current package number before the row
                        // is created from them.
                        item[dsBase.SpecialServicesDataSet.SpecialServicesTable.CurrentPackageColumn.Ordinal] = dsBase.CurrentPackage;
                        if (SpecialServiceIsInsurance(item[dsBase.SpecialServicesDataSet.SpecialServicesTable.SpecialServiceNameColumn.Ordinal].ToString()) && dsBase.DeclaredValue > decimal.Zero)
                        {
                            // The declared value is scaled for this package by the helper. The
                            // copied amount is replaced only when the scaled value exceeds 100, so
                            // a result of 100 or less keeps the template's amount.
                            decimal scaledInsuranceValue = SpecialServiceHelper.GetPackageAmount(dsBase.DeclaredValue, dsBase.CurrentPackage, dsBase.TotalPackages);
                            if (scaledInsuranceValue > 100)
                            {
                                item[dsBase.SpecialServicesDataSet.SpecialServicesTable.AmountColumn.Ordinal] = scaledInsuranceValue;
                            }
                        }
                        if (SpecialServiceIsHazmat(item[dsBase.SpecialServicesDataSet.SpecialServicesTable.SpecialServiceNameColumn.Ordinal].ToString()))
                        {
                            dsBase.IsHazmat = true;
                        }
                        // Rows.Add with an object array creates a new row from the values in
                        // column order.
                        dsBase.SpecialServicesDataSet.SpecialServicesTable.Rows.Add(item);
                    }
                }
                dsBase.SpecialServicesDataSet.SpecialServicesTable.AcceptChanges();
            }
        }

        /// <summary>
        /// Case-insensitive exact match against four names; any other text, including partial
        /// matches, gives false.
        /// </summary>
        private bool SpecialServiceIsHazmat(string specialServiceName)
        {
            return (string.Compare(specialServiceName, "Hazardous Materials", true) == 0 || string.Compare(specialServiceName, "Accessible Dangerous Goods", true) == 0 || string.Compare(specialServiceName, "Inaccessible Dangerous Goods", true) == 0 || string.Compare(specialServiceName, "Dangerous Goods", true) == 0);
        }

        /// <summary>
        /// Case-insensitive exact match against three names.
        /// </summary>
        private bool SpecialServiceIsInsurance(string specialServiceName)
        {
            return (string.Compare("Insurance", specialServiceName, true) == 0 || string.Compare("Declared Value", specialServiceName, true) == 0 || string.Compare("Asset Protection", specialServiceName, true) == 0);
        }

        /// <summary>
        /// Loads the import by id and returns with nothing changed when it has no rows. Only the
        /// first row supplies the order, extension and ship-to fields, while the note counts all
        /// rows.
        /// </summary>
        private void BindBatchAddresses(dsBaseClass dsBase, string batchImportId)
        {
            Import.ImportDataTable dt = Core.Extensions.BatchShipping.Import.Manager.GetImportById(batchImportId);
            if (dt.Rows.Count == 0)
            {
                return;
            }
            Core.Extensions.BatchShipping.Import.ImportDataRow row = (Core.Extensions.BatchShipping.Import.ImportDataRow)dt.Rows[0];
            dsBase.OrderNumber = row.Description;
            // A new shipment number is generated only when the current one is blank.
            dsBase.ShipmentNumber = MakeShipmentNumberForBatchShipping(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber);
            // Replaces the whole Extensions object, so any extension values set earlier are
            // dropped.
            dsBase.Extensions = new ExtentionProperties
            {
                BatchRequest = new ExtentionProperties.Batch
                {
                    ImportId = row.ImportId,
                    Source = row.Source,
                    Format = row.FormatName,
                }
            };
            dsBase.ShipToAddress1 = row.AddressLine1;
            dsBase.ShipToAddress2 = row.AddressLine2;
            dsBase.ShipToAddress3 = row.AddressLine3;
            dsBase.ShipToCity = row.City;
            dsBase.ShipToCompany = row.Company;
            dsBase.ShipToContact = row.Contact;
            dsBase.ShipToCountry = row.Country;
            dsBase.ShipToCustomer = row.Customer;
            dsBase.ShipToEmailAddress = row.EmailAddress;
            dsBase.ShipToPhone = row.PhoneNumber;
            dsBase.ShipToZip = row.PostalCode;
            dsBase.ShipToReference = row.Reference;
            dsBase.ShipToState = row.State;
            dsBase.InternalShipmentNumber = row.InternalShipmentNumber;
            dsBase.ProductCode = row.ProductCode;
            dsBase.ReferenceS1 = row.ReferenceS1;
            dsBase.ReferenceS2 = row.ReferenceS2;
            dsBase.ReferenceS3 = row.ReferenceS3;
            dsBase.ReferenceS4 = row.ReferenceS4;
            // The format prints 1234 rows as "1,234 addresses".
            ShipNotes.Add(dsBase, "Batch Mode", string.Format("{0:#,##0} addresses", dt.Rows.Count), ShippingNoteType.Diagnostic);
            ReloadShippingNotes();
        }

        /// <summary>
        /// A non-blank number is kept as is. If the site or order is missing, the input is returned
        /// unchanged, with null becoming an empty string, so "  " stays "  ". Otherwise the helper
        /// supplies the next number for that site and order.
        /// </summary>
        private string MakeShipmentNumberForBatchShipping(string siteName, string orderNumber, string shipmentNumber)
        {
            if (!string.IsNullOrWhiteSpace(shipmentNumber))
            {
                return shipmentNumber;
            }
            if (string.IsNullOrEmpty(siteName) || string.IsNullOrEmpty(orderNumber))
            {
                return shipmentNumber ?? string.Empty;
            }
            return ShipmentNumberHelper.GetNext(siteName, orderNumber).ToString();
        }

        /// <summary>
        /// Empty or non-numeric text gives 1. Any parsed integer, including 0 or a negative, is
        /// returned as is, so "abc" gives 1 and "0" gives 0.
        /// </summary>
        private int GetBoxCount()
        {
            int expectedValue;
            if (int.TryParse(txtMultiBox.Text, out expectedValue))
            {
                return expectedValue;
            }
            return 1;
        }

        private void SetBoxCount(int? amount)
        {
            // A null amount shows as "1".
            txtMultiBox.Text = amount.GetValueOrDefault(1).ToString();
        }

        /// <summary>
        /// Checks every special service against the requested service and normalises its non-empty
        /// values. The first unavailable service throws, leaving earlier rows normalised but their
        /// changes not accepted.
        /// </summary>
        private void VerifyServiceSpecialServices(dsBaseClass dsBase)
        {
            if (dsBase.SpecialServicesDataSet == null || dsBase.SpecialServicesDataSet.Tables.Count == 0 ||
                dsBase.SpecialServicesDataSet.Tables[0].Rows.Count == 0)
            {
                return;
            }
            foreach (DataRow row in dsBase.SpecialServicesDataSet.Tables[0].Rows)
            {
                if (!SpecialServiceVerify.IsAvailable(dsBase.SiteName, dsBase.RequestedService, row["SpecialServiceName"].ToString()))
                {
                    throw new ArgumentException($"Special Service: {row["SpecialServiceName"]} is not available for service: {dsBase.RequestedService}");
                }
                // A DBNull value turns into an empty string, so null cells are skipped rather than
                // normalised.
                if (row["Value1"].ToString().Length > 0)
                {
                    row["Value1"] = InputHelper.Normalize(row["Value1"].ToString());
                }
                if (row["Value2"].ToString().Length > 0)
                {
                    row["Value2"] = InputHelper.Normalize(row["Value2"].ToString());
                }
                if (row["Value3"].ToString().Length > 0)
                {
                    row["Value3"] = InputHelper.Normalize(row["Value3"].ToString());
                }
            }
            dsBase.SpecialServicesDataSet.AcceptChanges();
        }

        /// <summary>
        /// A day after today becomes 14:00 at the site's base offset, which ignores daylight
        /// saving. That time is then converted to the server's local time; for example, 14:00 at
        /// -05:00 is 19:00 UTC and shows as 19:00:00 on a UTC server. Today or an earlier day keeps
        /// the given date with the server's current time.
        /// </summary>
        private string GetShipDate(string date)
        {
            try
            {
                var siteTimeZone = TimeZoneInfo.FindSystemTimeZoneById(Session["SiteTimezone"].ToString());
                var shipDate = DateTime.Parse(date);
                if (DateTime.Compare(DateTime.Today, shipDate) < 0)
                {
                    //Future Date
                    var futureDateTimeOffset = new DateTimeOffset(shipDate.Year, shipDate.Month, shipDate.Day, 14, 0, 0, siteTimeZone.BaseUtcOffset);
                    var utcFutureDateTime = futureDateTimeOffset.LocalDateTime;
                    return utcFutureDateTime.ToString("MM/dd/yyyy HH:mm:ss");
                }
                return string.Format("{0:MM/dd/yyyy} {1:HH:mm:ss}", shipDate, DateTime.Now);
            }
            catch (TimeZoneNotFoundException)
            {
                throw new ArgumentException("Unable to set timezone for ship date");
            }
            catch (InvalidTimeZoneException)
            {
                throw new ArgumentException("Unable to set timezone for ship date");
            }
            catch
            {
                throw new ArgumentException(string.Format("Ship date '{0}' is not valid (MM/dd/yyyy)", date));
            }
        }

        /// <summary>
        /// Returns null for an empty or unparsable string instead of throwing.
        /// </summary>
        private static DateTime? GetOptionalDate(string date)
        {
            if (!string.IsNullOrEmpty(date))
            {
                DateTime result;
                if (DateTime.TryParse(date, out result))
                {
                    return result;
                }
            }
            return null;
        }

        /// <summary>
        /// Zero and negatives become null, so 0 gives null and 5 gives 5.
        /// </summary>
        private static int? GetOptionalNumberOneOrGreater(int input)
        {
            if (input > 0)
            {
                return input;
            }
            return null;
        }

        /// <summary>
        /// Returns the COD amount that AppHelper works out for the whole shipment object.
        /// </summary>
        private decimal TotalizeCOD(dsBaseClass dsBase)
        {
            return AppHelper.GetCODAmount(dsBase);
        }

        /// <summary>
        /// AppHelper sets the handling charge directly on the shipment object; nothing is returned.
        /// </summary>
        private void TotalizeHandlingCharge(dsBaseClass dsBase)
        {
            AppHelper.SetHandlingCharge(dsBase);
        }

        /// <summary>
        /// Asks the data service, keyed by site, order and shipment number.
        /// </summary>
        private bool QueryIsFirstPackage(dsBaseClass dsBase)
        {
            return dataServices.QueryIsFirstPackage(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber);
        }

        /// <summary>
        /// Asks the data service with the same site, order and shipment key.
        /// </summary>
        private bool QueryAllPackagesShipped(dsBaseClass dsBase)
        {
            return dataServices.QueryAllPackagesShipped(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber);
        }
    }
}
