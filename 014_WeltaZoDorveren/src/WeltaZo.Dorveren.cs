/*
 * Works out collect-on-delivery amounts per package, records COD and insurance special-service
 * rows on a shipment, and gets quick rates and handling charges through the shipping, rating and
 * handling-charge services. CodAmountHelper reads the user's flags and the order response, then
 * splits the order's COD amount across packages through Helpers.GetPackageAmount.
 * Helpers.AddCodToPackage looks up the carrier's COD special service and writes a row into
 * dsBase.SpecialServicesDataSet. CodHandlingChargeHelper prices a handling charge on a deep copy
 * of dsBaseClass, so the caller's object is left untouched. ExceptionHelper turns a failed
 * ManagementResponse into a FaultManagementException or a RuleManagementException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Globalization;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Plugins;
using WeltaZo.Plugins.Helpers;
using WeltaZo.Plugins.Settings;
using WeltaZo.Dorveren.Services;
using System.Reflection;

namespace WeltaZo.Dorveren
{
    #region Misk.
    /// <summary>
    /// Captures the user flags and order COD values when it is built. PackageAmount is recomputed
    /// on every read from the settable properties, so changing a property later changes the result.
    /// </summary>
    public class CodAmountHelper
    {
        public CodAmountHelper(dsBaseClass dsBase, OrderHostResponse response)
        {
            // The three user flags are compared case-insensitively, so "TWL", "twl" and "Twl" all
            // set IsTwl.
            var userInfo = UserInfo.GetUserInfo(dsBase.UserName);
            this.IsTwl = String.Compare(userInfo.SxeTwl, "Twl", true) == 0;
            this.IsOneTag = String.Compare(userInfo.OneCODTag, "yes", true) == 0;
            this.ChargeForCod = String.Compare(userInfo.ChgCodFlag, "yes", true) == 0;
            
            this.TotalPackages = dsBase.TotalPackages;
            this.CurrentPackage = dsBase.CurrentPackage;
            
            // Only a codcash of "yes" (any case) gives "M". Anything else, null included, gives
            // "N".
            this.CodTypeCode = String.Compare(response.codcash, "yes", true) == 0
                ? "M"
                : "N";

            // GetDecimalValue turns null, empty or unparsable response fields into zero, so a
            // missing amount means no COD rather than an exception.
            this.OrderCodAmount = Helpers.GetDecimalValue(response.codamt);
            this.OrderAddOnPercent = Helpers.GetDecimalValue(response.addonperc);
            this.AddOnPackageAmount = Helpers.GetDecimalValue(response.addonpkg);
        }

        /// <summary>
        /// Fixed at true here. Because it is virtual, a subclass can override it to skip electronic
        /// COD.
        /// </summary>
        public virtual Boolean UseElectronicCodIfExists
        {
            get { return true; }
        }

        /// <summary>
        /// Checks run in order: one-tag wins over TWL, and both skip the split. Example:
        /// OrderCodAmount 100, 3 packages, add-on 1.5 and percent 2 give 34.83 and 34.84 for
        /// packages 1 and 2. Package 3 is the last, so it gets 33.33 plus Round(33.33*2/100, 2) =
        /// 0.67, which is 34.00.
        /// </summary>
        public virtual decimal PackageAmount
        {
            get
            {
                if (this.IsOneTag)
                    return Decimal.Zero;

                if (this.IsTwl)
                    return this.OrderCodAmount + this.AddOnPackageAmount;

                var result = Helpers.GetPackageAmount(this.OrderCodAmount, this.CurrentPackage, this.TotalPackages);
                // Only the last package gets the percentage add-on. Every other package gets the
                // flat AddOnPackageAmount instead.
                if (this.CurrentPackage == this.TotalPackages)
                    return result + Decimal.Round((result * this.OrderAddOnPercent / 100), 2);

                return result + this.AddOnPackageAmount;
            }
        }
        
        public virtual Boolean IsTwl { get; set; }

        public virtual Boolean IsOneTag { get; set; }

        public virtual Boolean ChargeForCod { get; set; }

        public virtual String CodTypeCode { get; set; }

        public virtual decimal OrderCodAmount { get; set; }
        
        public virtual decimal OrderAddOnPercent { get; set; }

        public virtual decimal AddOnPackageAmount { get; set; }

        public virtual Int32 CurrentPackage { get; set; }

        public virtual Int32 TotalPackages { get; set; }
    }

    /// <summary>
    /// Works out the handling charge that would apply if the given amount were the whole shipment
    /// charge, rounded up to the cent. It returns zero when no handling-charge setting exists for
    /// the site, carrier and service.
    /// </summary>
    public sealed class CodHandlingChargeHelper
    {
        public static decimal GetHandlingChargeForAmount(dsBaseClass dsBase, decimal amount)
        {
            // The copy is mutated below. Without it, the fake rates and the extra shipment row
            // would end up in the caller's dsBase.
            var dsBaseCopy = Helpers.DeepCopy(dsBase);
            // Computed on the copy before the extra row is appended, so the synthetic row cannot
            // affect the shipped-package count.
            dsBaseCopy.AllPackagesShipped = Helpers.IsLastPackage(dsBaseCopy);
            dsBaseCopy.PubRate = amount;
            dsBaseCopy.NegRate = amount;
            dsBaseCopy.SSPubRate = Decimal.Zero;
            dsBaseCopy.SSNegRate = Decimal.Zero;
            // Builds a shipment row in which only the four total columns carry the amount. All
            // other entries stay null.
            var row = new Object[dsBaseCopy.ShipmentDataSet.ShipmentTable.Columns.Count];
            row[dsBaseCopy.ShipmentDataSet.ShipmentTable.Columns["GrandTotalPubRate"].Ordinal] = amount;
            row[dsBaseCopy.ShipmentDataSet.ShipmentTable.Columns["GrandTotalNegRate"].Ordinal] = amount;
            row[dsBaseCopy.ShipmentDataSet.ShipmentTable.Columns["TotalShipPubRate"].Ordinal] = amount;
            row[dsBaseCopy.ShipmentDataSet.ShipmentTable.Columns["TotalShipNegRate"].Ordinal] = amount;
            dsBaseCopy.ShipmentDataSet.ShipmentTable.Rows.Add(row);
            var setting = new HandlingChargeSettingManager().GetHandlingChargeSetting(dsBaseCopy.SiteName, dsBase.CarrierAbbrev, dsBaseCopy.RequestedService);
            if (setting != null)
                return Helpers.AmountAsTotalMoney(new HandlingChargeTotalizer().GetHandlingCharge(dsBaseCopy, setting, false));

            return Decimal.Zero;
        }
    }

    /// <summary>
    /// Accepts either a ManagementResponse or any object that exposes a ManagementResponse
    /// property, found by reflection. It throws when the object is null or when the response
    /// reports failure.
    /// </summary>
    public sealed class ExceptionHelper
    {
        public static void ValidateServiceResponse(Object response)
        {
            if (response == null)
                throw new Exception("No response from service.");

            if (response is ManagementResponse == true)
            {
                var rsp = response as ManagementResponse;
                if (!rsp.Result)
                    ExceptionHelper.MakeAndThrow(rsp);
            }

            // Reflection lets service response types that wrap a ManagementResponse be checked
            // without a common base type. Objects without such a property pass this step
            // unchecked.
            var managementResponse = response.GetType().GetProperty("ManagementResponse");
            if (managementResponse != null)
            {
                var rsp = managementResponse.GetValue(response, null) as ManagementResponse;
                if (rsp != null && !rsp.Result)
                    ExceptionHelper.MakeAndThrow(rsp);
            }
        }

        /// <summary>
        /// Fault messages take precedence: rule messages are reported only when no fault is
        /// present. If Result is false but neither kind of message exists, the method returns
        /// without throwing.
        /// </summary>
        public static void MakeAndThrow(ManagementResponse response)
        {
            if (response == null)
                throw new ArgumentNullException("ManagementResponse");

            var faults = response.Messages.Where(x => x.Type == MessageType.Fault);
            if (faults.Count() > 0)
                MakeAndThrow(faults, MessageType.Fault);

            var rules = response.Messages.Where(x => x.Type == MessageType.Rule);
            if (rules.Count() > 0)
                MakeAndThrow(rules, MessageType.Rule);
        }

        /// <summary>
        /// Joins every message into one text and throws the exception type that matches the message
        /// kind. For example, description "Bad zip" with number 12 becomes "Bad zip(Fault 12)"
        /// followed by a newline.
        /// </summary>
        private static void MakeAndThrow(IEnumerable<WeltaZo.Integration.DataObjects.Management.Message> messages, MessageType type)
        {
            var message = new StringBuilder();

            foreach (var m in messages)
            {
                message.AppendFormat("{0}({1} {2}){3}", m.Description, type.ToString(), m.Number, Environment.NewLine);
            }

            if (type == MessageType.Fault)
                throw new FaultManagementException(message.ToString());
            else
                throw new RuleManagementException(message.ToString());
        }
    }

    /// <summary>
    /// A separate type, so callers can catch faults apart from rule failures.
    /// </summary>
    public class FaultManagementException : ManagementException
    {
        public FaultManagementException(String message) : base(message, -1) { }
    }

    public class RuleManagementException : ManagementException
    {
        public RuleManagementException(String message) : base(message, -1) { }
    }
    #endregion 

    #region Quick Rate
    /// <summary>
    /// Holds the published and negotiated rate taken from the first rate the rating service
    /// returns.
    /// </summary>
    public class QuickRateResult
    {
        public decimal PubRate { get; set; }
        public decimal NegRate { get; set; }
    }
    #endregion

    public sealed class Helpers
    {
        /// <summary>
        /// Attached to ShippingNotes members and read back by EnumHelper.GetTitleValue to give the
        /// note title.
        /// </summary>
        [AttributeUsage(AttributeTargets.Field)]
        public class TitleAttribute : Attribute
        {
            private readonly String value;

            public TitleAttribute(String title)
            {
                this.value = title;
            }

            public String Value
            {
                get { return this.value; }
            }
        }

        [AttributeUsage(AttributeTargets.Field)]
        public class MessageAttribute : Attribute
        {
            private readonly String value;

            public MessageAttribute(String message)
            {
                this.value = message;
            }

            public String Value
            {
                get { return this.value; }
            }
        }

        public sealed class EnumHelper
        {
            private EnumHelper()
            {
            }

            /// <summary>
            /// Finds the enum field by its name and returns the first TitleAttribute on it. The
            /// result is an empty string when the member has no such attribute.
            /// </summary>
            public static String GetTitleValue(Enum value)
            {
                var attr = value.GetType()
                                .GetField(value.ToString())
                                .GetCustomAttributes(typeof(TitleAttribute), false) as TitleAttribute[];

                if (attr == null || attr.Length == 0)
                    return String.Empty;

                return attr[0].Value;
            }

            /// <summary>
            /// Same lookup as GetTitleValue, but for MessageAttribute, which supplies the note
            /// body.
            /// </summary>
            public static String GetMessageValue(Enum value)
            {
                var attr = value.GetType()
                                .GetField(value.ToString())
                                .GetCustomAttributes(typeof(MessageAttribute), false) as MessageAttribute[];

                if (attr == null || attr.Length == 0)
                    return String.Empty;

                return attr[0].Value;
            }
        }

        /// <summary>
        /// Each member carries both a title and a message, and MakeShippingNote turns them into a
        /// warning note.
        /// </summary>
        public enum ShippingNotes
        {
            [TitleAttribute("This package may contain hazardous materials")]
            [MessageAttribute("This package may contain hazardous materials. Set the Hazmat Special Service as appropriate.")]
            HazMat,

            [TitleAttribute("This order is in the entered / ordered stage")]
            [MessageAttribute("This order is in the entered / ordered stage.")]
            EnteredOrdered,

            [TitleAttribute("This order may have already been shipped")]
            [MessageAttribute("This order may have already been shipped.")]
            AlreadyShipped
        }

        #region Helpers
        /// <summary>
        /// True when the first special-services table has a domestic or international Billing
        /// Options row. It is also true when modified freight details with items use
        /// prepaid-and-bill or third-party terms.
        /// </summary>
        public static Boolean HasBillingOptions(dsBaseClass dsBase)
        {
            if (Helpers.HasRows(dsBase.SpecialServicesDataSet) &&
                dsBase.SpecialServicesDataSet.Tables[0].Select("SpecialServiceName='Billing Options' or SpecialServiceName='International Billing Options'").Length > 0)
                return true;

            if (dsBase.FreightDetails.IsModified && dsBase.FreightDetails.FreightItems != null && dsBase.FreightDetails.FreightItems.Count() > 0)
            {
                if (dsBase.FreightDetails.FreightTerms == FreightTerms.PrepaidAndBill)
                    return true;

                if (dsBase.FreightDetails.FreightTerms == FreightTerms.ThirdPartyTerms)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// A package counts as reprocessed when a shipment row for the current package number,
        /// compared as text, has the status Void. The status is trimmed and compared
        /// case-insensitively.
        /// </summary>
        public static Boolean PackageIsBeingReprocessed(dsBaseClass dsBase)
        {
            return Helpers.HasRows(dsBase.ShipmentDataSet) &&
                dsBase.ShipmentDataSet.ShipmentTable.Count(x => 
                    x.PackageNumber == dsBase.CurrentPackage.ToString() && 
                    x.Status.Trim().Equals("Void", StringComparison.InvariantCultureIgnoreCase)) > 0;
        }

        /// <summary>
        /// A single-package shipment is always last. Otherwise the total from the first shipment
        /// row is compared with the number of SHIP or CLOSE rows. For example, total 3 with 2
        /// shipped leaves one, which gives true. Without shipment rows, a multi-package shipment
        /// returns false.
        /// </summary>
        public static Boolean IsLastPackage(dsBaseClass dsBase)
        {
            if (dsBase.TotalPackages == 1)
                return true;

            if (Helpers.HasRows(dsBase.ShipmentDataSet))
            {
                var totalPackages = Int32.Parse(dsBase.ShipmentDataSet.Tables[0].Rows[0]["TotalPackages"].ToString());
                var shippedPackages = (Int32)dsBase.ShipmentDataSet.Tables[0].Compute("Count(PackageNumber)", "Status = 'SHIP' OR Status = 'CLOSE'");

                return (totalPackages - shippedPackages) == 1;
            }

            return false;
        }

        /// <summary>
        /// With no shipment rows nothing has shipped yet, so the package is treated as first.
        /// </summary>
        public static Boolean IsFirstPackage(dsBaseClass dsBase)
        {
            if (!Helpers.HasRows(dsBase.ShipmentDataSet))
                return true;

            var count = (Int32)dsBase.ShipmentDataSet.Tables[0].Compute("Count(PackageNumber)", "Status = 'SHIP' OR Status = 'CLOSE'");

            return count == 0;
        }

        /// <summary>
        /// Does nothing when the carrier service offers no COD special service.
        /// </summary>
        public static void AddCodToPackage(dsBaseClass dsBase, decimal amount, String codTypeCode, Boolean useElectronicIfExists)
        {
            var ss = Helpers.GetCodSpecialService(dsBase.SiteName, dsBase.CarrierAbbrev, dsBase.RequestedService, useElectronicIfExists);
            if (ss != null)
                AddCollectOnDelivery(dsBase, ss, amount, codTypeCode);
        }

        /// <summary>
        /// Electronic COD is used only when it is requested, exists and is active. Otherwise plain
        /// Collect On Delivery is returned whether or not it is active, or null when it does not
        /// exist.
        /// </summary>
        public static SpecialService GetCodSpecialService(String siteName, String carrierAbbreviation, String siteServiceCode, Boolean useElectronicIfExists)
        {
            if (useElectronicIfExists)
            {
                var electronicCod = Helpers.GetSpecialService(siteName, carrierAbbreviation, siteServiceCode, "Electronic Collect On Delivery");
                if (electronicCod != null && electronicCod.IsActive)
                    return electronicCod;
            }
            return Helpers.GetSpecialService(siteName, carrierAbbreviation, siteServiceCode, "Collect On Delivery");
        }

        /// <summary>
        /// A package-level COD is de-duplicated by name and current package, and a shipment-level
        /// COD by name alone. Any other special-service type adds nothing. IsCOD is set only when a
        /// row is actually added.
        /// </summary>
        private static void AddCollectOnDelivery(dsBaseClass dsBase, SpecialService specialService, decimal amount, String codTypeCode)
        {
            if (specialService.SpecialServiceType == SpecialServiceType.Package)
            {
                var exist = dsBase.SpecialServicesDataSet.SpecialServicesTable.FirstOrDefault(x => x.SpecialServiceName == specialService.SpecialServiceName && x.CurrentPackage == dsBase.CurrentPackage);
                if (exist == null)
                {
                    var item = dsBase.SpecialServicesDataSet.SpecialServicesTable.NewSpecialServicesTableRow();
                    item.SpecialServiceName = specialService.SpecialServiceName;
                    item.ShipmentPackageFlag = "P";
                    item.ShipmentNumber = dsBase.ShipmentNumber;
                    item.CurrentPackage = dsBase.CurrentPackage;
                    item.Amount = amount;
                    item.SpecialServiceTypeValue = codTypeCode;
                    dsBase.SpecialServicesDataSet.SpecialServicesTable.Rows.Add(item);
                    // AcceptChanges commits the whole special-services DataSet, not just the new
                    // row, so every pending row state is cleared.
                    dsBase.SpecialServicesDataSet.AcceptChanges();
                    dsBase.IsCOD = true;
                }
            }
            else if (specialService.SpecialServiceType == SpecialServiceType.Shipment)
            {
                var exist = dsBase.SpecialServicesDataSet.SpecialServicesTable.FirstOrDefault(x => x.SpecialServiceName == specialService.SpecialServiceName);
                if (exist == null)
                {
                    var item = dsBase.SpecialServicesDataSet.SpecialServicesTable.NewSpecialServicesTableRow();
                    item.SpecialServiceName = specialService.SpecialServiceName;
                    item.ShipmentPackageFlag = "S";
                    item.ShipmentNumber = dsBase.ShipmentNumber;
                    item.CurrentPackage = dsBase.CurrentPackage;
                    item.Amount = amount;
                    item.SpecialServiceTypeValue = codTypeCode;
                    dsBase.SpecialServicesDataSet.SpecialServicesTable.Rows.Add(item);
                    dsBase.SpecialServicesDataSet.AcceptChanges();
                    dsBase.IsCOD = true;
                }
            }
        }

        public static Boolean SiteServiceHasSpecialService(String siteName, String carrierAbbreviation, String siteServiceCode, String specialServiceName)
        {
            return Helpers.GetSpecialService(siteName, carrierAbbreviation, siteServiceCode, specialServiceName) != null;
        }

        /// <summary>
        /// Returns null unless the shipping service reports success and includes a special service.
        /// </summary>
        public static SpecialService GetSpecialService(String siteName, String carierAbbreviation, String siteServiceCode, String specialServiceName)
        {
            var request = new GetSpecialServiceRequest();
            request.SiteName = siteName;
            request.CarrierAbbreviation = carierAbbreviation;
            request.SiteServiceCode = siteServiceCode;
            request.SpecialServiceName = specialServiceName;

            var response = ServiceHelper.ShippingService.GetSpecialService(request);
            if (response.ShippingResponse != null && response.ShippingResponse.Result)
                if (response.SpecialService != null)
                    return response.SpecialService;

            return null;
        }

        /// <summary>
        /// Unlike COD, this adds a row every time and does not call AcceptChanges.
        /// GetDeclaredValueOrInsuranceAmount later reads the first Insurance row for the package.
        /// </summary>
        public static void AddInsurance(dsBaseClass dsBase, decimal amount)
        {
            var item = dsBase.SpecialServicesDataSet.SpecialServicesTable.NewSpecialServicesTableRow();
            item.SpecialServiceName = "Insurance";
            item.ShipmentPackageFlag = "P";
            item.ShipmentNumber = dsBase.ShipmentNumber;
            item.CurrentPackage = dsBase.CurrentPackage;
            item.Amount = amount;
            dsBase.SpecialServicesDataSet.SpecialServicesTable.Rows.Add(item);
        }

        /// <summary>
        /// Thin wrapper that chooses between the negotiated and published figure of one quick rate.
        /// </summary>
        public static decimal GetQuickRate(dsBaseClass dsBase, Boolean useNegRate)
        {
            var respone = Helpers.GetQuickRate(dsBase);
            
            if (useNegRate)
                return respone.NegRate;
            
            return respone.PubRate;
        }

        /// <summary>
        /// Rates a single package on a single service, using the ship-to address, dimensions,
        /// weight and declared or insured value. Service failure raises an exception carrying the
        /// last message's description. Only the first returned rate is used.
        /// </summary>
        public static QuickRateResult GetQuickRate(dsBaseClass dsBase)
        {
            var request = new RateRequest();
            request.ShipTo = new AddressInfo
            {
                City = dsBase.ShipToCity, 
                Country = dsBase.ShipToCountry,
                CountryIsoType = CountryIsoType.twoChar,
                IsResidential = Helpers.IsResidential(dsBase),
                IsSaturdayDelivery = Helpers.IsSaturday(dsBase),
                State = dsBase.ShipToState,
                Zip = dsBase.ShipToZip
            };

            request.ServiceInfo = new ServiceInfo[]
            { 
                new ServiceInfo
                {
                    AccountIdentifier = new AccountIdentifier
                    {
                        SiteName = dsBase.SiteName,
                        CarrierAbbreviation = dsBase.CarrierAbbrev,
                        SiteAccountName = dsBase.AccountName,
                        SiteAccountNumber = dsBase.AccountNumber
                    },
                    CarrierAbbreviation = dsBase.CarrierAbbrev,
                    RequestedService = dsBase.RequestedService,
                    SiteName = dsBase.SiteName
                }
            };

            request.PackageInfo = new PackageInfo[]
            {
                new PackageInfo
                {
                    ActualWeight = dsBase.ActualWeight,
                    DeclaredValue = Helpers.GetDeclaredValueOrInsuranceAmount(dsBase),
                    DimHeight = dsBase.Height,
                    DimLength = dsBase.Length,
                    DimWidth = dsBase.Width
                }
            };

            var response = ServiceHelper.RatingService.Rate(request);
            if (response == null || response.RatingResponse == null)
                throw new Exception("Rating Service did not return a response");

            if (!response.RatingResponse.Result)
            {
                if (response.RatingResponse.Messages == null)
                    throw new Exception("Rating Service did not return a response");

                throw new Exception(response.RatingResponse.Messages.Last().Description);
            }

            if (response.Rates == null || response.Rates.Count() == 0)
                throw new Exception("Rate not found");

            return new QuickRateResult() { PubRate = response.Rates[0].PubRate, NegRate = response.Rates[0].NegRate };
        }

        /// <summary>
        /// Residential when the flag is set or when any Residential Delivery row exists, whatever
        /// package that row belongs to.
        /// </summary>
        public static Boolean IsResidential(dsBaseClass dsBase)
        {
            if (dsBase.IsResidential)
                return true;

            return dsBase.SpecialServicesDataSet.SpecialServicesTable
                .FirstOrDefault(x => x.SpecialServiceName.Equals("Residential Delivery", StringComparison.InvariantCultureIgnoreCase)) != null;
        }

        /// <summary>
        /// True when any Saturday Delivery row exists, whatever package that row belongs to.
        /// </summary>
        public static Boolean IsSaturday(dsBaseClass dsBase)
        {
            return dsBase.SpecialServicesDataSet.SpecialServicesTable
                .FirstOrDefault(x => x.SpecialServiceName.Equals("Saturday Delivery", StringComparison.InvariantCultureIgnoreCase)) != null;
        }

        /// <summary>
        /// A positive declared value wins. Otherwise the current package's insurance amount is
        /// used, and zero when there is none.
        /// </summary>
        public static decimal GetDeclaredValueOrInsuranceAmount(dsBaseClass dsBase)
        {
            if (dsBase.DeclaredValue > Decimal.Zero)
                return dsBase.DeclaredValue;

            var insurance = dsBase.SpecialServicesDataSet.SpecialServicesTable
                .FirstOrDefault(x => x.CurrentPackage == dsBase.CurrentPackage && x.SpecialServiceName.Equals("Insurance", StringComparison.InvariantCultureIgnoreCase));

            if (insurance == null)
                return Decimal.Zero;

            return insurance.Amount;
        }

        /// <summary>
        /// Rounds up to the next cent: 12.341 becomes 12.35. For negatives, Ceiling moves toward
        /// zero, so -12.349 becomes -12.34.
        /// </summary>
        public static decimal AmountAsTotalMoney(decimal amount)
        {
            return (Decimal.Ceiling(amount * 100) / 100);
        }

        /// <summary>
        /// Splits the total evenly and carries the sub-cent remainder of each share into the next
        /// one, so the truncated shares add up to the total. Example: 100 over 3 gives 33.3333 per
        /// share. Package 1 is 33.3333+0.005 = 33.3383, so 33.33. Package 2 adds 0.0083, giving
        /// 33.34. Package 3 adds 0.0016, giving 33.33.
        /// </summary>
        public static decimal GetPackageAmount(decimal totalAmount, Int32 currentPackage, Int32 totalPackages)
        {
            if (currentPackage == 0 || totalPackages == 0 || totalAmount == Decimal.Zero)
                return Decimal.Zero;

            decimal result = 0;
            decimal prevPointFive = 0.005m;
            for (Int32 i = 1; i <= totalPackages; i++)
            {
                if (i > 1)
                    prevPointFive = result - Helpers.TruncateToMoney(result);

                result = Decimal.Round(totalAmount / totalPackages, 4) + prevPointFive;
                if (i == currentPackage)
                    return Helpers.TruncateToMoney(result);
            }

            // Reached only when currentPackage is greater than totalPackages (or negative), in
            // which case the whole amount is returned.
            return totalAmount;
        }

        /// <summary>
        /// Truncates toward zero to two decimals, so 33.3383 becomes 33.33 and -1.239 becomes
        /// -1.23.
        /// </summary>
        private static decimal TruncateToMoney(decimal value)
        {
            return (Int32)(value * 100) / 100m;
        }
        #endregion

        #region Misk.
        public static decimal GetDecimalValue(Object value)
        {
            return Helpers.GetDecimalValue(value, Decimal.Zero);
        }

        public static decimal GetDecimalValue(Object value, decimal defaultValue)
        {
            return Helpers.GetDecimalValue(value, defaultValue, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Parses with the invariant culture after removing all spaces, so "1 234.50" gives
        /// 1234.50. No sign is allowed, so "-5" yields defaultValue.
        /// </summary>
        public static decimal GetDecimalValue(Object value, decimal defaultValue, IFormatProvider format)
        {
            if (Helpers.IsNullOrEmpty(value))
                return defaultValue;

            decimal result;
            if (Decimal.TryParse(value.ToString().Trim().Replace(" ",""), NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands | NumberStyles.AllowCurrencySymbol, CultureInfo.InvariantCulture, out result))
                return result;

            return defaultValue;
        }

        /// <summary>
        /// No sign style is allowed here either, so "-1" is not numeric, while " 1,000.5 " is.
        /// </summary>
        public static Boolean IsNumeric(String value)
        {
            Double result;
            return Double.TryParse(
            value,
            NumberStyles.AllowLeadingWhite |
            NumberStyles.AllowTrailingWhite |
            NumberStyles.AllowDecimalPoint |
            NumberStyles.AllowThousands |
            NumberStyles.AllowCurrencySymbol,
            CultureInfo.InvariantCulture, out result);
        }

        /// <summary>
        /// Returns replace for null, DBNull or empty text; otherwise it returns the value's string
        /// form.
        /// </summary>
        public static String IsNullOrEmpty(Object value, String replace)
        {
            if (Helpers.IsNullOrEmpty(value))
                return replace;

            return value.ToString();
        }

        public static String IsNullOrEmpty(String value, String replace)
        {
            if (Helpers.IsNullOrEmpty((Object)value))
                return replace;

            return value;
        }

        /// <summary>
        /// Whitespace-only text is not treated as empty.
        /// </summary>
        public static Boolean IsNullOrEmpty(Object value)
        {
            if (value == null)
                return true;

            if (value == DBNull.Value)
                return true;

            if (value.ToString().Length == 0)
                return true;

            return false;
        }

        public static Boolean HasRows(DataSet ds)
        {
            return Helpers.HasRows(ds, 0);
        }

        /// <summary>
        /// False for a null DataSet, an index past the last table, or an empty table.
        /// </summary>
        public static Boolean HasRows(DataSet ds, Int32 tableIndex)
        {
            if (ds == null)
                return false;

            if (ds.Tables.Count < tableIndex +1)
                return false;

            return Helpers.HasRows(ds.Tables[tableIndex]);
        }

        public static Boolean HasRows(DataTable table)
        {
            if (table == null)
                return false;

            return (table.Rows.Count > 0);
        }

        /// <summary>
        /// Serializes the object to memory and reads it back, giving a copy that shares no
        /// references with the original. Every type in the object graph must be serializable, or
        /// Serialize throws.
        /// </summary>
        public static T DeepCopy<T>(T item)
        {
            BinaryFormatter formatter = new BinaryFormatter();
            using (MemoryStream stream = new MemoryStream())
            {
                formatter.Serialize(stream, item);
                stream.Seek(0, SeekOrigin.Begin);
                T result = (T)formatter.Deserialize(stream);
                stream.Close();
                return result;
            }
        }

        /// <summary>
        /// Every note built here is a Warning, with its title and message taken from the enum
        /// member's attributes.
        /// </summary>
        public static ShippingNote MakeShippingNote(ShippingNotes note)
        {
            return new ShippingNote()
            {
                ShippingNoteType = ShippingNoteType.Warning,
                Title = Helpers.EnumHelper.GetTitleValue(note),
                Message = Helpers.EnumHelper.GetMessageValue(note)
            };
        }
        #endregion
    }
}
