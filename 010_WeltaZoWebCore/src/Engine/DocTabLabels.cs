/*
 * Builds the text of a doc tab from a shipment and one of its packages. ToString fills a template
 * of #Name# placeholders with fields from the shipment and package and with amounts computed here.
 * ZebraDocTabLabel generates its template from a vertical offset chosen by DocTabFormat and also
 * exposes a shift amount for top formats. ZebraDocTabBottomLabel uses one fixed template.
 * Shipment-level charges are added only to the package judged the last shipped, and only once all
 * label packages are counted as shipped, so those charges land on a single tab.
 */
using System;
using System.Linq;
using System.Text;
using System.Globalization;

using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Plugins.Settings;

namespace WeltaZo.Web.Core.Engine
{
    public class DocTabLabel
    {
        protected readonly Shipment shipment;
        protected readonly Package package;
        /// <summary>
        /// The template starts empty, so a plain DocTabLabel renders as an empty string. Subclasses
        /// replace it in their constructors.
        /// </summary>
        protected string labelTemplate = string.Empty;

        public DocTabLabel(Shipment shipment, Package package)
        {
            this.shipment = shipment;
            this.package = package;
        }

        public override string ToString()
        {
            if (labelTemplate == null)
            {
                return string.Empty;
            }            
            // Every property getter runs on each call, even when its placeholder is absent from
            // the template. The "#.00" format drops the leading zero, so 0 renders as ".00", 12.5
            // as "12.50" and 1234.567 as "1234.57". Amounts and the date use the current culture.
            return labelTemplate
                .Replace("#OrderNumber#", shipment.ShipmentIdentifier.OrderNumber)             
                .Replace("#ShipToCustomerNumber#", shipment.ShipToAddress.CustomerName)
                .Replace("#Department#", ProductCode)
                .Replace("#ShipToReference#", shipment.ShipToAddress.ReferenceNumber)
                .Replace("#ServiceDescription#", ServiceDescription)
                .Replace("#TrackingNumber#", package.ShipResult.TrackingNumber)
                .Replace("#ShipDate#", package.ShipDateTime.Date.ToString("MMM dd, yyyy"))
                .Replace("#ShipWeight#", package.ShipResult.ShipWeight.ToString("#.00"))
                .Replace("#CodAmount#", PackageCodAmount.ToString("#.00"))
                .Replace("#DeclaredValue#", PackageDeclaredValue.ToString("#.00"))
                .Replace("#SubTotal#", package.ShipResult.ShipPubRate.ToString("#.00"))
                .Replace("#SpecialServiceCharge#", PackageSpecialServiceAmount.ToString("#.00"))
                .Replace("#HandlingCharge#", PackageHandlingChargeAmount.ToString("#.00"))
                .Replace("#FreightAmount#", PackageFreightAmount.ToString("#.00"));
        }

        public byte[] ToBytes()
        {
            var docTabLabelZPL = ToString();
            // ASCII encoding replaces any non-ASCII character, for example in a customer name,
            // with '?'.
            return Encoding.ASCII.GetBytes(docTabLabelZPL);
        }

        protected virtual string ServiceDescription
        {
            // With service code "01", billing "PPD" and a package COD service, the result is "01
            // PPD COD". Without COD, a trailing space remains: "01 PPD ".
            get { return string.Format("{0} {1} {2}", ServiceCode, BillingCode, PackageHasSpecialService("Collect On Delivery") ? "COD" : string.Empty); }
        }

        protected virtual string BillingCode
        {
            get
            {
                // "Billing Options" is checked first, and only the value of its first option is
                // mapped. The same letter maps differently in the two lists: "C" gives COL under
                // Billing Options but CBS under International Billing Options. An unmatched value
                // in the first list falls through to the second list, and "PPD" is the default
                // when nothing matches.
                if (shipment.SpecialServices != null && shipment.SpecialServices.Length > 0)
                {
                    var billingOption = shipment.SpecialServices.FirstOrDefault(x => x.SpecialServiceName.Equals("Billing Options", StringComparison.CurrentCultureIgnoreCase));
                    if ((billingOption != null) && (billingOption.SpecialServiceOptions != null) && billingOption.SpecialServiceOptions.Length > 0)
                    {
                        if (billingOption.SpecialServiceOptions[0].Value == "C") { return "COL"; }
                        if (billingOption.SpecialServiceOptions[0].Value == "R") { return "CON"; }
                        if (billingOption.SpecialServiceOptions[0].Value == "T") { return "BTP"; }
                    }

                    var intBillingOption = shipment.SpecialServices.FirstOrDefault(x => x.SpecialServiceName.Equals("International Billing Options", StringComparison.CurrentCultureIgnoreCase));
                    if ((intBillingOption != null) && (intBillingOption.SpecialServiceOptions != null) && intBillingOption.SpecialServiceOptions.Length > 0)
                    {
                        if (intBillingOption.SpecialServiceOptions[0].Value == "R") { return "COL"; }
                        if (intBillingOption.SpecialServiceOptions[0].Value == "C") { return "CBS"; }
                        if (intBillingOption.SpecialServiceOptions[0].Value == "F") { return "C&F"; }
                        if (intBillingOption.SpecialServiceOptions[0].Value == "P") { return "DDP"; }
                        if (intBillingOption.SpecialServiceOptions[0].Value == "B") { return "FOB"; }
                        if (intBillingOption.SpecialServiceOptions[0].Value == "D") { return "SDT"; }
                    }
                }
                return "PPD";
            }
        }

        protected virtual string ServiceCode
        {
            get {
                // Any RequestedService.Item that is not a SiteService yields an empty service
                // code.
                var shipService = shipment.RequestedService.Item as SiteService;
                if (shipService == null)
                {
                    return string.Empty;
                }
                return shipService.CarrierServiceCode;
            }
        }

        protected virtual string ProductCode
        {
            get
            {
                if (shipment.Reference == null)
                {
                    return string.Empty;
                }
                // A missing Reference or a null ProductCode both become an empty string, so the
                // placeholder is never filled with null.
                return shipment.Reference.ProductCode ?? string.Empty;
            }
        }

        protected virtual decimal PackageCodAmount
        {
            get
            {
                // Finds a package service named "Collect On Delivery" and reads the parameter
                // named exactly "Amount" from its first option. Any missing step returns zero.
                var codService = GetPackageSpecialService("Collect On Delivery", null);
                if (codService == null)  { return decimal.Zero; }
                if (codService.SpecialServiceOptions == null || codService.SpecialServiceOptions.Length == 0) { return decimal.Zero; }
                if (codService.SpecialServiceOptions[0].SpecialServiceParameters == null || codService.SpecialServiceOptions[0].SpecialServiceParameters.Length == 0) { return decimal.Zero; }
                var amount = codService.SpecialServiceOptions[0].SpecialServiceParameters.FirstOrDefault(x => x.Name == "Amount");
                if (amount == null) { return decimal.Zero; }
                return GetAmountOrZero(amount.Value);
            }
        }

        protected virtual decimal PackageDeclaredValue
        {
            get
            {
                // The package is checked first: "Insurance", or "Declared Value" only if no
                // "Insurance" service exists. If that service has no usable Amount, the shipment's
                // services are searched the same way, and zero is returned when neither has one.
                var packageInsuranceRequest = GetPackageSpecialService("Insurance", "Declared Value");
                if ((packageInsuranceRequest != null) && (packageInsuranceRequest.SpecialServiceOptions != null) && packageInsuranceRequest.SpecialServiceOptions.Length > 0
                    && (packageInsuranceRequest.SpecialServiceOptions[0].SpecialServiceParameters != null) && (packageInsuranceRequest.SpecialServiceOptions[0].SpecialServiceParameters.Length > 0))
                    {
                        var amount = packageInsuranceRequest.SpecialServiceOptions[0].SpecialServiceParameters.FirstOrDefault(x => x.Name == "Amount");
                        if (amount != null)
                        {
                            return GetAmountOrZero(amount.Value);
                        }
                    }

                var shipmentInsuranceRequest = GetShipmentSpecialService("Insurance", "Declared Value");
                if ((shipmentInsuranceRequest != null) && (shipmentInsuranceRequest.SpecialServiceOptions != null) && (shipmentInsuranceRequest.SpecialServiceOptions.Length > 0)
                    && (shipmentInsuranceRequest.SpecialServiceOptions[0].SpecialServiceParameters != null) && (shipmentInsuranceRequest.SpecialServiceOptions[0].SpecialServiceParameters.Length > 0))
                    {
                        var amount = shipmentInsuranceRequest.SpecialServiceOptions[0].SpecialServiceParameters.FirstOrDefault(x => x.Name == "Amount");
                        if (amount != null) {
                            return GetAmountOrZero(amount.Value);
                        }
                    }

                return decimal.Zero;
            }
        }

        protected virtual decimal PackageFreightAmount
        {
            get
            {
                // For example, with package rate 10, package handling 2 and package special
                // service 1, the total is 13. On the last shipped package, with shipment handling
                // 5 and shipment special service 3, it becomes 21.
                if (AllPackagesShipped && IsLastShippedPackage)
                {
                    return shipment.ShipResult.ShipmentHandlingCharge
                        + shipment.ShipResult.ShipmentSpecialServicePubRate
                        + package.ShipResult.ShipPubRate
                        + package.ShipResult.PackageHandlingCharge
                        + package.ShipResult.PackageSpecialServicePubRate;
                }

                return package.ShipResult.ShipPubRate
                    + package.ShipResult.PackageHandlingCharge
                    + package.ShipResult.PackageSpecialServicePubRate;
            }
        }

        protected virtual decimal PackageHandlingChargeAmount
        {
            get
            {
                if (AllPackagesShipped && IsLastShippedPackage)
                {
                    // Adds shipment handling only on the last shipped package, the same condition
                    // PackageFreightAmount uses.
                    return package.ShipResult.PackageHandlingCharge + shipment.ShipResult.ShipmentHandlingCharge;
                }
                return package.ShipResult.PackageHandlingCharge;
            }
        }

        protected virtual decimal PackageSpecialServiceAmount
        {
            get
            {
                if (AllPackagesShipped && IsLastShippedPackage)
                {
                    // Adds the shipment special-service charge only on the last shipped package,
                    // matching PackageFreightAmount.
                    return package.ShipResult.PackageSpecialServicePubRate + shipment.ShipResult.ShipmentSpecialServicePubRate;
                }
                return package.ShipResult.PackageSpecialServicePubRate;
            }
        }

        protected virtual bool PackageHasSpecialService(string name)
        {
            if (package.SpecialServices == null)
            {
                return false;
            }
            // Returns false when the package has no services list, and true when the named service
            // exists.
            return (GetPackageSpecialService(name, null) != null);
        }

        protected virtual SpecialService GetPackageSpecialService(string option1, string option2)
        {
            if (package.SpecialServices == null)
            {
                return null;
            }

            // The first name match in list order wins, compared case-insensitively in the current
            // culture. The second name is tried only when the first is absent.
            var ret = package.SpecialServices.FirstOrDefault(x => x.SpecialServiceName.Equals(option1, StringComparison.CurrentCultureIgnoreCase));
            if (ret != null)
            {
                return ret;
            }

            if (string.IsNullOrEmpty(option2))
            {
                return null;
            }
            return package.SpecialServices.FirstOrDefault(x => x.SpecialServiceName.Equals(option2, StringComparison.CurrentCultureIgnoreCase));
        }

        protected virtual SpecialService GetShipmentSpecialService(string option1, string option2)
        {
            if (shipment.SpecialServices == null)
            {
                return null;
            }
            // Same lookup as GetPackageSpecialService, run against the shipment-level services.
            var ret = shipment.SpecialServices.FirstOrDefault(x => x.SpecialServiceName.Equals(option1, StringComparison.CurrentCultureIgnoreCase));
            if (ret != null)
            {
                return ret;
            }

            if (string.IsNullOrEmpty(option2))
            {
                return null;
            }
            return shipment.SpecialServices.FirstOrDefault(x => x.SpecialServiceName.Equals(option2, StringComparison.CurrentCultureIgnoreCase));
        }

        protected decimal GetAmountOrZero(string value)
        {
            decimal amount;
            // Leading or trailing whitespace and signs are not allowed, so " 5" or "-5" yields
            // zero. "1,234.50" parses as 1234.50 under the invariant culture.
            const NumberStyles numbStyle = NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands | NumberStyles.AllowCurrencySymbol;
            
            if (!string.IsNullOrEmpty(value) && decimal.TryParse(value, numbStyle, CultureInfo.InvariantCulture, out amount))
            {
                return amount;
            }
            return decimal.Zero;
        }

        private bool AllPackagesShipped
        {
            // Counts packages in Success, Inprogress or Error state and compares the count with
            // PackageCountForLabels. For example, with 3 labels, 2 succeeded packages and 1 in
            // progress, the result is true.
            get { return (shipment.Packages.Count(x => ((x.Status == PackageStatus.Success) || (x.Status == PackageStatus.Inprogress) || (x.Status == PackageStatus.Error))) == shipment.PackageCountForLabels); }
        }

        private bool IsLastShippedPackage
        {
            get
            {
                // Sorting uses only the date part, so packages shipped on the same day tie. LINQ
                // ordering is stable, so a tie keeps list order and First picks the
                // earliest-listed of them.
                var lastShippedPackages = shipment.Packages
                    .Where(x => (x.Status == PackageStatus.Success) || (x.Status == PackageStatus.Inprogress) || (x.Status == PackageStatus.Error))
                    .OrderByDescending(x => x.ShipResult.ShipDateTime.Date);

                if ((lastShippedPackages != null) && (lastShippedPackages.Count() > 0))
                {
                    var lastShipped = lastShippedPackages.First();
                    // Zero ticks is the default DateTime, meaning no ship date is set. In that
                    // case, package 3 of 3 labels is treated as last.
                    if (lastShipped.ShipResult.ShipDateTime.Date.Ticks == 0)
                    {
                        //No ship date yet, so check based on package count
                        return (package.PackageIdentifier.PackageNumber == shipment.PackageCountForLabels);
                    } 
                    // Otherwise, this package is last only if its number equals that of the first
                    // package in the date ordering.
                    return (lastShipped.PackageIdentifier.PackageNumber == package.PackageIdentifier.PackageNumber);
                }
                return false;
            }
        }
    }

    public class ZebraDocTabLabel : DocTabLabel
    {
        public readonly int LabelShiftDownAmount;

        public ZebraDocTabLabel(Shipment shipment, Package package, DocTabFormat format) : base(shipment, package)
        {
            labelTemplate = GetTemplateWithOffset(format);
            LabelShiftDownAmount = GetLabelShiftDownAmount(format);            
        }

        /// <summary>
        /// Emits ZPL field commands in five rows: ^FO sets the x,y origin, ^ADN the font, ^FD the
        /// data and ^FS ends the field. Each row starts at the current top and the next is 25 dots
        /// lower, with columns at x 030, 400 and 630. The last row has only two fields. For
        /// TopFormat1 the rows sit at 5, 30, 55, 80 and 105; for BottomFormat1 they sit at 1270
        /// through 1370.
        /// </summary>
        protected string GetTemplateWithOffset(DocTabFormat format)
        {
            int top = GetTopOffsetForFormat(format);
            string ret = "";

            ret += "^FO030," + top + "^ADN,18,10^FDInv:  #OrderNumber#^FS" + Environment.NewLine;
            ret += "^FO400," + top + "^ADN,18,10^FDDate: #ShipDate#^FS" + Environment.NewLine;
            ret += "^FO630," + top + "^ADN,18,10^FDShip: #SubTotal#^FS" + Environment.NewLine;

            top += 25;
            ret += "^FO030," + top + "^ADN,18,10^FDCust: #ShipToCustomerNumber#^FS" + Environment.NewLine;
            ret += "^FO400," + top + "^ADN,18,10^FDWgt:  #ShipWeight#^FS" + Environment.NewLine;
            ret += "^FO630," + top + "^ADN,18,10^FDSpec: #SpecialServiceCharge#^FS" + Environment.NewLine;

            top += 25;
            ret += "^FO030," + top + "^ADN,18,10^FDDept: #Department#^FS" + Environment.NewLine;
            ret += "^FO400," + top + "^ADN,18,10^FDCOD:  #CodAmount#^FS" + Environment.NewLine;
            ret += "^FO630," + top + "^ADN,18,10^FDHnd:  #HandlingCharge#^FS" + Environment.NewLine;

            top += 25;
            ret += "^FO030," + top + "^ADN,18,10^FDRef:  #ShipToReference#^FS" + Environment.NewLine;
            ret += "^FO400," + top + "^ADN,18,10^FDDV:   #DeclaredValue#^FS" + Environment.NewLine;
            ret += "^FO630," + top + "^ADN,18,10^FDTot:  #FreightAmount#^FS" + Environment.NewLine;

            top += 25;
            ret += "^FO030," + top + "^ADN,18,10^FDSVCS: #ServiceDescription#^FS" + Environment.NewLine;
            ret += "^FO400," + top + "^ADN,18,10^FDTRK: #TrackingNumber#^FS" + Environment.NewLine;
            return ret;
        }

        /// <summary>
        /// Formats not listed here, including None and all bottom formats, give 0.
        /// </summary>
        public int GetLabelShiftDownAmount(DocTabFormat format)
        {
            switch (format)
            {
                case DocTabFormat.TopFormat1: 
                    return 130;
                case DocTabFormat.TopFormat2:
                    return 203;
                case DocTabFormat.TopFormat3:
                    return 406;
            }
            return 0;
        }

        protected int GetTopOffsetForFormat(DocTabFormat format)
        {
            // TopFormat1 and TopFormat2 share an offset of 5. Any value not listed also falls back
            // to 0.
            switch (format)
	        {
                case DocTabFormat.None:
                    return 0;
                case DocTabFormat.TopFormat1:
                case DocTabFormat.TopFormat2:
                    return 5;
                case DocTabFormat.TopFormat3:
                    return 130;
                case DocTabFormat.BottomFormat1:
                    return 1270;
                case DocTabFormat.BottomFormat2:
                    return 1323;
                case DocTabFormat.BottomFormat3:
                    return 1676;
                case DocTabFormat.BottomFormat4:
                    return 1729;
	        }
            return 0;
        }
    }

    public class ZebraDocTabBottomLabel : DocTabLabel
    {
        /// <summary>
        /// Fixed at the same rows as BottomFormat1, but the first two columns sit at x 015 and 370
        /// instead of 030 and 400. The verbatim string begins and ends with a line break.
        /// </summary>
        private static string template = @"
^FO015,1270^ADN,18,10^FDInv:  #OrderNumber#^FS
^FO370,1270^ADN,18,10^FDDate: #ShipDate#^FS
^FO630,1270^ADN,18,10^FDShip: #SubTotal#^FS
^FO015,1295^ADN,18,10^FDCust: #ShipToCustomerNumber#^FS
^FO370,1295^ADN,18,10^FDWgt:  #ShipWeight#^FS
^FO630,1295^ADN,18,10^FDSpec: #SpecialServiceCharge#^FS
^FO015,1320^ADN,18,10^FDDept: #Department#^FS
^FO370,1320^ADN,18,10^FDCOD:  #CodAmount#^FS
^FO630,1320^ADN,18,10^FDHnd:  #HandlingCharge#^FS
^FO015,1345^ADN,18,10^FDRef:  #ShipToReference#^FS
^FO370,1345^ADN,18,10^FDDV:   #DeclaredValue#^FS
^FO630,1345^ADN,18,10^FDTot:  #FreightAmount#^FS
^FO015,1370^ADN,18,10^FDSVCS: #ServiceDescription#^FS
^FO370,1370^ADN,18,10^FDTRK: #TrackingNumber#^FS
";

        public ZebraDocTabBottomLabel(Shipment shipment, Package package) : base(shipment, package)
        {
            labelTemplate = template;
        }
    }
}
