using System;
using System.Text;
using WeltaZo.Modules.RrdGeneric;

namespace bbW
{
	/// <summary>
	/// The RR Donnelley 4x6 ZPL label: sender, recipient, service, weight, ship date, tracking
	/// barcode and the order and reference lines; the international layouts add the CN22 customs
	/// declaration of the package.
	/// </summary>
	internal class RrdLabelBuilder
	{
		private string[] fromLines = new string[0];
		private string[] toLines = new string[0];

		public string ServiceDescription { get; set; }
		public string ServiceTypeCode { get; set; }
		public string Weight { get; set; }
		public DateTime ShipDate { get; set; }
		public string TrackingNumber { get; set; }
		public string OrderLabel { get; set; }
		public string OrderValue { get; set; }
		public string CustomerReferenceLabel { get; set; }
		public string CustomerReferenceValue { get; set; }
		public string Reference1Label { get; set; }
		public string Reference1Value { get; set; }
		public string Reference2Label { get; set; }
		public string Reference2Value { get; set; }
		public string Reference3Label { get; set; }
		public string Reference3Value { get; set; }
		public CustomsForm Customs { get; set; }

		public void SetFrom(params string[] lines)
		{
			fromLines = lines;
		}

		public void SetTo(params string[] lines)
		{
			toLines = lines;
		}

		/// <summary>The domestic layout.</summary>
		public string BuildDomesticLabel()
		{
			return Build(null);
		}

		/// <summary>USPS Priority Mail International: the customs declaration headed "CN22 PRIORITY MAIL INTERNATIONAL".</summary>
		public string BuildPriorityMailInternationalLabel()
		{
			return Build("CN22 PRIORITY MAIL INTERNATIONAL");
		}

		/// <summary>The other USPS international services: the customs declaration headed "CN22".</summary>
		public string BuildInternationalLabel()
		{
			return Build("CN22");
		}

		private string Build(string customsTitle)
		{
			var zpl = new StringBuilder("^XA^CI28");
			AppendLines(zpl, 20, 20, 25, fromLines);
			zpl.AppendFormat("^FO20,180^GB770,3,3^FS^FO20,200^A0N,30,30^FDSHIP TO:^FS");
			AppendLines(zpl, 60, 240, 32, toLines);
			zpl.AppendFormat("^FO20,450^GB770,3,3^FS^FO20,470^A0N,40,40^FD{0}^FS", ServiceDescription);
			zpl.AppendFormat("^FO20,520^A0N,25,25^FD{0}  {1} LB  {2:MM/dd/yyyy}^FS", ServiceTypeCode, Weight, ShipDate);
			zpl.AppendFormat("^FO60,560^BY3^BCN,150,N,N,N^FD{0}^FS^FO60,720^A0N,30,30^FD{0}^FS", TrackingNumber);
			zpl.AppendFormat("^FO20,770^A0N,25,25^FD{0} {1}^FS^FO20,800^A0N,25,25^FD{2} {3}^FS", OrderLabel, OrderValue, CustomerReferenceLabel, CustomerReferenceValue);
			zpl.AppendFormat("^FO20,830^A0N,25,25^FD{0} {1}^FS^FO20,860^A0N,25,25^FD{2} {3}^FS^FO20,890^A0N,25,25^FD{4} {5}^FS",
				Reference1Label, Reference1Value, Reference2Label, Reference2Value, Reference3Label, Reference3Value);
			if (customsTitle != null && Customs != null)
			{
				zpl.AppendFormat("^FO20,930^GB770,3,3^FS^FO20,945^A0N,25,25^FD{0} - {1}^FS", customsTitle, Customs.ItemCategory);
				int y = 975;
				foreach (var content in new[] { Customs.Content1, Customs.Content2, Customs.Content3, Customs.Content4, Customs.Content5 })
				{
					if (string.IsNullOrEmpty(content.Description)) continue;
					zpl.AppendFormat("^FO20,{0}^A0N,22,22^FD{1} {2} {3} {4} {5}^FS", y, content.Quantity, content.Description, content.WeightText, content.Value, content.CountryOfOrigin);
					y += 25;
				}
				zpl.AppendFormat("^FO20,{0}^A0N,22,22^FD{1}  TOTAL {2} {3}^FS", y, Customs.DescriptionOfContents, Customs.TotalWeight.Total, Customs.TotalValue);
			}
			return zpl.Append("^XZ").ToString();
		}

		private static void AppendLines(StringBuilder zpl, int x, int y, int height, string[] lines)
		{
			foreach (string line in lines)
			{
				if (string.IsNullOrEmpty(line)) continue;
				zpl.AppendFormat("^FO{0},{1}^A0N,{2},{2}^FD{3}^FS", x, y, height, line);
				y += height + 5;
			}
		}
	}
}
