using System;
using System.Linq;
using WeltaZo.Integration.DataObjects.Management;

namespace WeltaZo.Integration.LabelTemplates
{
    /// <summary>
    /// Marks a label template class with the template option it serves.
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
    /// A label layout: the fields of one package's label, written out for a printer, a monochrome
    /// or a colour image.
    /// </summary>
    internal abstract class LabelTemplate
    {
        public abstract string GetLabelContentForPrint();

        public abstract string GetLabelContentForMonochrome();

        public abstract string GetLabelContentForColor();

        public string ShipFromAccountNumber { get; set; }
        public string ShipFromName { get; set; }
        public string ShipFromAddress1 { get; set; }
        public string ShipFromCity { get; set; }
        public string ShipFromState { get; set; }
        public string ShipFromZip { get; set; }
        public string ShipFromContactPhone { get; set; }

        public string ShipToLocationNumber { get; set; }
        public string ShipToName { get; set; }
        public string ShipToAddress1 { get; set; }
        public string ShipToAddress2 { get; set; }
        public string ShipToAddress3 { get; set; }
        public string ShipToCity { get; set; }
        public string ShipToState { get; set; }
        public string ShipToZip { get; set; }
        public string ShipToCountry { get; set; }
        public string ShipToContactPhone { get; set; }

        public string Weight { get; set; }
        public int BoxNumber { get; set; }
        public int TotalBox { get; set; }
        public string BoxBarcodeCode { get; set; }
        public string BoxCommodity { get; set; }
        public string CommodityDescription { get; set; }
        public string TrackingCode { get; set; }
        public string Service { get; set; }
        public SiteService SiteSettings { get; set; }
        public string SortText { get; set; }
        public string PostalBarcodeData { get; set; }
        public string DateText { get; set; }
        public string QrReference { get; set; }
        public bool IsInsideOut { get; set; }

        public string Remark1 { get; set; }
        public string Remark2 { get; set; }
        public string Remark3 { get; set; }
        public string Remark4 { get; set; }

        public string FooterLabel1 { get; set; }
        public string FooterValue1 { get; set; }
        public string FooterLabel2 { get; set; }
        public string FooterValue2 { get; set; }
        public string FooterLabel3 { get; set; }
        public string FooterValue3 { get; set; }

        /// <summary>
        /// The address lines in their places (a missing one empty), at least six of them.
        /// </summary>
        protected string[] GetLinesFromAddress(string[] lines)
        {
            return Lines(lines, 6);
        }

        /// <summary>
        /// The other lines in their places (a missing one empty), as many as given.
        /// </summary>
        protected string[] GetOtherLinesFromAddress(string[] lines)
        {
            return Lines(lines, lines == null ? 0 : lines.Length);
        }

        private static string[] Lines(string[] lines, int count)
        {
            var list = (lines ?? new string[0]).Select(x => x ?? string.Empty).ToList();
            while (list.Count < count)
            {
                list.Add(string.Empty);
            }
            return list.ToArray();
        }
    }
}
