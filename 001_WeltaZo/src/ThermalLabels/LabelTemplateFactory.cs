using System;
using System.Collections.Generic;
using System.Linq;
using WeltaZo.Integration.DataObjects.Management;

namespace ThermalLabels
{
    /// <summary>
    /// Finds the thermal label template that serves a label template option: the class of this
    /// assembly marked with that option.
    /// </summary>
    internal sealed class LabelTemplateFactory
    {
        private static readonly Dictionary<LabelTemplateOption, Type> templateTypes = new Dictionary<LabelTemplateOption, Type>();

        private LabelTemplateFactory()
        {
        }

        public static ThermalLabelTemplate Create(LabelTemplateOption option)
        {
            lock (templateTypes)
            {
                if (templateTypes.Count == 0)
                {
                    foreach (Type type in typeof(ThermalLabelTemplate).Assembly.GetTypes().Where(x => typeof(ThermalLabelTemplate).IsAssignableFrom(x) && !x.IsAbstract))
                    {
                        foreach (LabelTemplateAttribute attribute in type.GetCustomAttributes(typeof(LabelTemplateAttribute), false))
                        {
                            templateTypes[attribute.Option] = type;
                        }
                    }
                }
                Type templateType;
                if (!templateTypes.TryGetValue(option, out templateType))
                {
                    throw new WeltaZo.Integration.Exceptions.CarrierModuleException(string.Format("Label template not found for {0}", option));
                }
                return (ThermalLabelTemplate)Activator.CreateInstance(templateType);
            }
        }

        /// <summary>
        /// Marks a template class with the option it serves.
        /// </summary>
        [AttributeUsage(AttributeTargets.Class, Inherited = false)]
        internal sealed class LabelTemplateAttribute : Attribute
        {
            public LabelTemplateAttribute(LabelTemplateOption option)
            {
                Option = option;
            }

            public LabelTemplateOption Option { get; private set; }
        }

        /// <summary>
        /// A 4x6 thermal label: the shipment's fields, written out in a printer language by each
        /// template.
        /// </summary>
        internal abstract class ThermalLabelTemplate
        {
            public abstract string BuildZplLabel();

            public abstract string BuildEplLabel();

            /// <summary>A template with no layout in a third language has no such label.</summary>
            public virtual string BuildOtherLabel()
            {
                throw new WeltaZo.Integration.Exceptions.CarrierModuleException("Label Type not supported.");
            }

            /// <summary>The label's fields as data, one element a field.</summary>
            public string BuildXmlLabel()
            {
                return new System.Xml.Linq.XElement("Label", LabelFields().Select(x => new System.Xml.Linq.XElement(x.Key, x.Value))).ToString();
            }

            /// <summary>The label's fields as data, one property a field.</summary>
            public string BuildJsonLabel()
            {
                return Newtonsoft.Json.JsonConvert.SerializeObject(LabelFields().ToDictionary(x => x.Key, x => x.Value));
            }

            /// <summary>The label's fields as data: a line of their names, then a line of their values.</summary>
            public string BuildCsvLabel()
            {
                var fields = LabelFields().ToList();
                return string.Join(",", fields.Select(x => CsvValue(x.Key))) + Environment.NewLine + string.Join(",", fields.Select(x => CsvValue(x.Value)));
            }

            /// <summary>The text and amount fields in their order, as invariant text (empty for none).</summary>
            private IEnumerable<KeyValuePair<string, string>> LabelFields()
            {
                return typeof(ThermalLabelTemplate).GetProperties()
                    .Where(x => x.CanWrite && (x.PropertyType == typeof(string) || x.PropertyType == typeof(decimal)))
                    .Select(x => new KeyValuePair<string, string>(x.Name, Convert.ToString(x.GetValue(this), System.Globalization.CultureInfo.InvariantCulture) ?? string.Empty));
            }

            private static string CsvValue(string value)
            {
                return "\"" + value.Replace("\"", "\"\"") + "\"";
            }

            public string OrderNumber { get; set; }
            public string AccountNumber { get; set; }

            public string ShipperName { get; set; }
            public string ShipperContact { get; set; }
            public string ShipperAddress { get; set; }
            public string ShipperCity { get; set; }
            public string ShipperState { get; set; }
            public string ShipperZip { get; set; }
            public string ShipperPhone { get; set; }

            public string ConsigneeCompany { get; set; }
            public string ConsigneeName { get; set; }
            public string ConsigneeAttention { get; set; }
            public string ConsigneeAddress1 { get; set; }
            public string ConsigneeAddress2 { get; set; }
            public string ConsigneeAddress3 { get; set; }
            public string ConsigneeCity { get; set; }
            public string ConsigneeState { get; set; }
            public string ConsigneeZip { get; set; }
            public string ConsigneeCountry { get; set; }
            public string ConsigneePhone { get; set; }
            public string PurchaseOrder { get; set; }

            public string PieceNumber { get; set; }
            public string PieceCount { get; set; }
            public decimal ShipWeight { get; set; }
            public decimal ActualWeight { get; set; }
            public string RouteCode { get; set; }
            public WeltaZo.Integration.DataObjects.Shipping.SiteService ShippingService { get; set; }
            public string ProNumber { get; set; }
            public string ShipDate { get; set; }
            public string CarrierAbbreviation { get; set; }
            public string ServiceSite { get; set; }
            public string ServiceLevel { get; set; }
            public string ServiceDescription { get; set; }

            public string Reference1Label { get; set; }
            public string Reference1Value { get; set; }
            public string Reference2Label { get; set; }
            public string Reference2Value { get; set; }
            public string Reference3Label { get; set; }
            public string Reference3Value { get; set; }

            public string QrCodeData { get; set; }
            public string CodText { get; set; }
            public string SpecialServices1 { get; set; }
            public string SpecialServices2 { get; set; }
            public string ShippingInstructions { get; set; }
            public string RoutingInstructions { get; set; }

            /// <summary>The ship weight rounded up to whole units, e.g. 2.1 gives "3".</summary>
            public string Weight
            {
                get { return string.Format("{0:n0}", (int)Math.Ceiling(ShipWeight)); }
            }

            /// <summary>An empty country or the United States counts as domestic.</summary>
            public bool IsDomestic
            {
                get { return string.IsNullOrEmpty(ConsigneeCountry) || ConsigneeCountry.Equals("United States", StringComparison.InvariantCultureIgnoreCase); }
            }

            /// <summary>"420" and the first five characters of a domestic postal code; empty otherwise.</summary>
            public string RoutingBarcodeData
            {
                get { return IsDomestic && !string.IsNullOrEmpty(ConsigneeZip) ? "420" + new string(ConsigneeZip.Take(5).ToArray()) : string.Empty; }
            }

            /// <summary>The non-empty lines, padded at the end to six.</summary>
            protected string[] BuildAddressLines(params string[] lines)
            {
                return PadLines(6, lines);
            }

            /// <summary>The non-empty lines, padded at the end to as many as were given.</summary>
            protected string[] BuildCommentLines(params string[] lines)
            {
                return PadLines(lines == null ? 0 : lines.Length, lines);
            }

            private static string[] PadLines(int count, string[] lines)
            {
                var list = lines == null ? new List<string>() : lines.Where(x => !string.IsNullOrEmpty(x)).ToList();
                while (list.Count < count)
                {
                    list.Add(string.Empty);
                }
                return list.ToArray();
            }
        }
    }
}
