/*
 * Holds the shipping data printed on a generic carrier label and hands out the label subclass that
 * fits a given template option. GenericCarrierLabel stores sender, recipient, service and
 * reference values behind properties that turn null into an empty string and mostly return
 * upper-cased text. Subclasses turn that state into printer command text through GetZplLabel,
 * GetEplLabel and GetDplLabel. A subclass is tied to a LabelTemplateOption by
 * GenericCarrierLabelAttribute, and GenericCarrierLabelFactory.Create finds it by reflection,
 * caches the type per option and returns a new instance for the caller to fill before asking for a
 * label.
 */
using System;
using System.Collections.Generic;
using WeltaZo.Integration.DataObjects.Management;
using System.Linq;
using System.Reflection;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Utilities.Business;

namespace LabelTemplates.GenericCarrier
{
    /// <summary>
    /// Callers set the properties before calling a Get*Label method, because each method reads them
    /// at call time; the helpers below shape the address block into a fixed six-line form.
    /// </summary>
    internal abstract class GenericCarrierLabel : cdt
    {
        public SiteService Site { get; set; }

        /// <summary>
        /// Each method returns a complete command string in one printer language, built from the
        /// current property values; a subclass with no layout for a language may throw, as ZplLabel
        /// does for DPL.
        /// </summary>
        public abstract String GetZplLabel();

        public abstract String GetEplLabel();

        public abstract String GetDplLabel();
        
        /// <summary>
        /// Upper-casing happens in each getter, so the field keeps the value as given and every
        /// read makes a new ToUpper call using the current culture; storing an empty string for
        /// null keeps the getter from throwing.
        /// </summary>
        string fromCompany = string.Empty;
        public string FromCompany { get { return fromCompany.ToUpper(); } set { fromCompany = value ?? string.Empty; } }

        string fromContact = string.Empty;
        public string FromContact { get { return fromContact.ToUpper(); } set { fromContact = value ?? string.Empty; } }
        
        string fromAddress2 = string.Empty;
        public string FromAddress2 { get { return fromAddress2.ToUpper(); } set { fromAddress2 = value ?? string.Empty; } }

        string fromCity = string.Empty;
        public string FromCity { get { return fromCity.ToUpper(); } set { fromCity = value ?? string.Empty; } }

        string fromState = string.Empty;
        public string FromState { get { return fromState.ToUpper(); } set { fromState = value ?? string.Empty; } }

        string fromPostalCode = string.Empty;
        public string FromPostalCode { get { return fromPostalCode.ToUpper(); } set { fromPostalCode = value ?? string.Empty; } }

        string fromAddress1 = string.Empty;
        public string FromAddress1 { get { return fromAddress1.ToUpper(); } set { fromAddress1 = value ?? string.Empty; } }

        string toContact = string.Empty;
        public string ToContact { get { return toContact.ToUpper(); } set { toContact = value ?? string.Empty; } }

        string toCompany = string.Empty;
        public string ToCompany { get { return toCompany.ToUpper(); } set { toCompany = value ?? string.Empty; } }

        string toAddress1 = string.Empty;
        public string ToAddress1 { get { return toAddress1.ToUpper(); } set { toAddress1 = value ?? string.Empty; } }

        string toAddress2 = string.Empty;
        public string ToAddress2 { get { return toAddress2.ToUpper(); } set { toAddress2 = value ?? string.Empty; } }

        string toAddress3 = string.Empty;
        public string ToAddress3 { get { return toAddress3.ToUpper(); } set { toAddress3 = value ?? string.Empty; } }

        string toCity = string.Empty;
        public string ToCity { get { return toCity.ToUpper(); } set { toCity = value ?? string.Empty; } }

        string toState = string.Empty;
        public string ToState { get { return toState.ToUpper(); } set { toState = value ?? string.Empty; } }

        string toPostalCode = string.Empty;
        public string ToPostalCode { get { return toPostalCode.ToUpper(); } set { toPostalCode = value ?? string.Empty; } }

        /// <summary>
        /// ToCountry is already upper-cased, so "usa" also matches the US tests, and "840" counts
        /// as US too. For a US destination the result is "420" plus the first five characters of
        /// the postal code, so "12345-6789" gives "42012345". A US destination with an empty postal
        /// code falls through to the empty string.
        /// </summary>
        public String PostalBarcode {
            get {
                if (ToCountry == "US" || ToCountry == "USA" || String.Compare(ToCountry, "United States", true) == 0 || ToCountry == "840") {
                    if (ToPostalCode.Length > 0)
                        return "420" + new string(ToPostalCode.Take(5).ToArray());
                }
                else {
                    // Every other destination, an empty country included, takes this path: jE of
                    // an at.jU built from ToCountry goes between ">;421" and ">6", followed by the
                    // trimmed postal code, with no check for an empty postal code.
                    var countryInfo = new at.jU(ToCountry);

                    return ">;421" + countryInfo.jE + ">6" + ToPostalCode.Trim();
                }

                return string.Empty;
            }
        }

        string toCountry = string.Empty;
        public string ToCountry { get { return toCountry.ToUpper(); } set { toCountry = value ?? string.Empty; } }

        string toAttention = string.Empty;
        public string ToAttention { get { return toAttention.ToUpper(); } set { toAttention = value ?? string.Empty; } }
		
		string referenceNumber = string.Empty;
        public string ReferenceNumber { get { return referenceNumber.ToUpper(); } set { referenceNumber = value ?? string.Empty; } }

        string trackingNumber = string.Empty;
        /// <summary>
        /// These identifier-style values are stored exactly as set, null included, and are never
        /// upper-cased; only the getter substitutes an empty string.
        /// </summary>
        public string TrackingNumber { get { return trackingNumber ?? string.Empty; } set { trackingNumber = value; } }

        /// <summary>
        /// Rounds the weight up to a whole number and formats it with the current culture's group
        /// separators and no decimals. Under an English culture, 12.1 gives "13" and 1234.5 gives
        /// "1,235". A weight beyond the int range makes the decimal-to-int conversion throw
        /// OverflowException.
        /// </summary>
        public String WeightText { get { return string.Format("{0:n0}", (int)Math.Ceiling(weight)); } }

        decimal weight = 0;
        public Decimal Weight { get { return weight; } set { weight = value; } }

        decimal declaredValue = 0;
        public Decimal DeclaredValue { get { return declaredValue; } set { declaredValue = value; } }

        string serviceName = null;
        public string ServiceName { get { return serviceName ?? string.Empty; } set { serviceName = value; } }

        string carrierName = null;
        public string CarrierName { get { return carrierName ?? string.Empty; } set { carrierName = value; } }

        string accountNumber = string.Empty;
        public string AccountNumber { get { return accountNumber ?? string.Empty; } set { accountNumber = value; } }

        string shipDate = null;
        public string ShipDate { get { return shipDate ?? string.Empty; } set { shipDate = value; } }

        string packageId = string.Empty;
        public string PackageId { get { return packageId ?? string.Empty; } set { packageId = value; } }

        string carrierCode = string.Empty;
        public string CarrierCode { get { return carrierCode.ToUpper(); } set { carrierCode = value ?? string.Empty; } }

        string serviceCode = string.Empty;
        public string ServiceCode { get { return serviceCode.ToUpper(); } set { serviceCode = value ?? string.Empty; } }

        string serviceLevel = string.Empty;
        public string ServiceLevel { get { return serviceLevel.ToUpper(); } set { serviceLevel = value ?? string.Empty; } }

        string packageType = string.Empty;
        public string PackageType { get { return packageType.ToUpper(); } set { packageType = value ?? string.Empty; } }

        string zone = string.Empty;
        public string Zone { get { return zone.ToUpper(); } set { zone = value ?? string.Empty; } }

        string routingCode = string.Empty;
        public string RoutingCode { get { return routingCode.ToUpper(); } set { routingCode = value ?? string.Empty; } }

        string billingType = string.Empty;
        public string BillingType { get { return billingType.ToUpper(); } set { billingType = value ?? string.Empty; } }
        
        string sortCode = string.Empty;
        public String SortCode { get { return sortCode.ToUpper(); } set { sortCode = value ?? string.Empty; } }
        
        string hubCode = string.Empty;
        public String HubCode { get { return hubCode.ToUpper(); } set { hubCode = value ?? string.Empty; } }

        string qrCodeData = string.Empty;
        /// <summary>
        /// Returned as stored rather than upper-cased, so the QR code data keeps its case.
        /// </summary>
        public string QrCodeData { get { return qrCodeData; } set { qrCodeData = value ?? string.Empty; } }
        
#region Ref numbers

        /// <summary>
        /// The captions default to "REF 1:" through "REF 3:", and setting null brings the default
        /// back.
        /// </summary>
        string reference1Label = null;
        public string Reference1Label { get { return reference1Label ?? "REF 1:"; } set { reference1Label = value; } }

        string reference2Label = null;
        public string Reference2Label { get { return reference2Label ?? "REF 2:"; } set { reference2Label = value; } }

        string reference3Label = null;
        public string Reference3Label { get { return reference3Label ?? "REF 3:"; } set { reference3Label = value; } }

        string reference1 = null;
        /// <summary>
        /// Without an explicit value, the first reference shows the upper-cased ReferenceNumber,
        /// while the second and third show nothing.
        /// </summary>
        public string Reference1 { get { return reference1 ?? ReferenceNumber; } set { reference1 = value; } }

        string reference2 = null;
        public string Reference2 { get { return reference2 ?? string.Empty; } set { reference2 = value; } }

        string reference3 = null;
        public string Reference3 { get { return reference3 ?? string.Empty; } set { reference3 = value; } }

        /// <summary>
        /// Drops null and empty entries, then prepends empty strings until there are six, so the
        /// filled lines sit at the bottom of the block. For example, {"ACME", "", "BOB", "1 MAIN",
        /// "", ""} becomes {"", "", "", "ACME", "BOB", "1 MAIN"}. More than six filled entries come
        /// back unpadded and longer than six, and a null array gives six nulls.
        /// </summary>
        protected string[] AlignLinesToBottom(params string[] input)
        {
            int lineCount = 6;
            List<string> list = input == null ? new List<string>(new string[lineCount]) : input.Where(x => !String.IsNullOrEmpty(x)).ToList();

            int count = lineCount - list.Count;

            if (count > 0) {
                for (int i = 0; i < count; i++) {
                    list.Insert(0, String.Empty);
                }
            }

            return list.ToArray();
        }
        
        /// <summary>
        /// Filters the same way as AlignLinesToBottom but pads at the end, so the filled lines
        /// start in the first slot.
        /// </summary>
        protected string[] AlignLinesToTop(params string[] values)
        {
            int lineCount = 6;
            List<string> list = values == null ? new List<string>(new string[lineCount]) : values.Where(x => !String.IsNullOrEmpty(x)).ToList();

            int count = lineCount - list.Count;

            if (count > 0) {
                for (int i = 0; i < count; i++) {
                    list.Add(String.Empty);
                }
            }

            return list.ToArray();
        }

        /// <summary>
        /// Reads the raw field, so only an empty value or "United States" in any case counts as
        /// domestic. "US", "USA" and "840", which PostalBarcode treats as US, return false here and
        /// get the international layout.
        /// </summary>
        protected Boolean IsDomestic {
            get {
                if (String.IsNullOrEmpty(toCountry))
                    return true;

                return toCountry.Equals("United States", StringComparison.InvariantCultureIgnoreCase);
            }
        }
#endregion
    }

    /// <summary>
    /// Inherited = true means a subclass of a marked class also reports the attribute and so
    /// matches the same option in the factory scan.
    /// </summary>
    [AttributeUsage(System.AttributeTargets.Class, Inherited = true)]
    internal class GenericCarrierLabelAttribute : System.Attribute
    {
        public GenericCarrierLabelAttribute(LabelTemplateOption option)
        {
            Option = option;
        }

        public LabelTemplateOption Option { get; private set; }
    }
    
    internal sealed class GenericCarrierLabelFactory
    {
        private static Dictionary<LabelTemplateOption, Type> labelTypes;   // caches the label type found for each option to improve performance

        static GenericCarrierLabelFactory()
        {
            labelTypes = new Dictionary<LabelTemplateOption, Type>();
        }

        private GenericCarrierLabelFactory() { }
       
        public static GenericCarrierLabel Create(LabelTemplateOption option)
        {
            if ((labelTypes == null) || (labelTypes.Count == 0))
            {
                labelTypes = new Dictionary<LabelTemplateOption, Type>();
            }

            if (!labelTypes.ContainsKey(option))
            {
                // Records each type in the assembly whose first GenericCarrierLabelAttribute names
                // the requested option; if two types name it, the second Add throws
                // ArgumentException. An option with no match is never cached, so each request for
                // it repeats this scan.
                foreach (Type type in typeof(GenericCarrierLabel).Assembly.GetTypes())
                {
                    object[] attributes = type.GetCustomAttributes(typeof(GenericCarrierLabelAttribute), true);

                    if (attributes != null && attributes.Length > 0)
                    {
                        GenericCarrierLabelAttribute attribute = attributes[0] as GenericCarrierLabelAttribute;

                        if (attribute != null && option == attribute.Option)
                        {
                            labelTypes.Add(option, type);
                        }
                    }
                }
            }
            if (!labelTypes.ContainsKey(option))
            {
                throw new Exception(string.Format("Generic Carrier Label not found for {0}", option));
            }

            // The found type needs a public parameterless constructor, and the cast throws
            // InvalidCastException if it does not derive from GenericCarrierLabel.
            return (GenericCarrierLabel)Activator.CreateInstance(labelTypes[option]);
        }
    }
}
