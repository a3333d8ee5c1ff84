using System;
using System.IO.Ports;
using System.Linq;

namespace WeltaZo.Workstation {
	public partial class PeripheralUserControl {

	private class ExpressCubeDims {

		/*
		 * Request commands
		 * http://www.expresscube.com/wp-content/uploads/2011/02/ExpressCube-Domestic-Serial-Interface-User-Manual-039624.pdf
		 * http://www.expresscube.com/wp-content/uploads/2011/02/ExpressCube-International-Serial-Interface-User-Manual-039625.pdf
		fieldIdentifier   fieldName                    type          defaultOutputOrder
		1                 sequence number              integer       0
		2                 temperature                  float         -
		3                 busy status                  integer       13
		4                 device identifier            string        -
		5                 primary dimension value      float         3
		6                 primary dimension uom        string        4
		7                 device identifier            string        -
		8                 secondary dimension value    float         5
		9                 secondary dimension uom      string        6
		10                device identifier            string        -
		11                tertiary dimension value     float         7
		12                tertiary dimension uom       string        8
		13                device identifier            string        -
		14                weight value                 float         9
		15                weight uom                   string        10
		16                carton index                 integer       31
		17                measurement uom si factor    float         -
		18                measurement uom name         string        -
		19                weight uom si factor         float         -
		20                weight uom name              string        -
		21                unit of measurement          string        -
		22                device firmware revision     string        -
		23                dimension method             string        -
		24                weighing method              string        -
		25                bar code reading             string        -
		26                device serial number         string        -
		27                time stamp                   string        -
		 */

		/*
		 * Data Formats
		 * Request command formatted response:
		 * PC,01,22,x,028.69,008.49,002.20,11389.32,
		 * PC = Carier Code
		 * 01 = Configuration
		 * 22 = Request Command
		 * x = is sequence-number which is expected
		 * 028.69 = primary dimension value
		 * 008.49 = secondary dimension
		 * 002.20 = tertiary dimension
		 * 11389.32 = weight value
		 * no uom indicators for the dims or weight.
		 *
		 * the long form of the response can be customized to what fields are returned
		 * fields are comma delimited and unit of weight or dimension is always returned in the string
		 *
		 * here is a long form dim & weight response:  "\r\n,x,25.39,18,#,in,17.68,18,#,in,9.92,18,#,in,5.54,19,#,lb,77,#,f,2,#,42,52,#,23,24,#,C,A19100R00196S2BXJ,s,2011-11-21T14:32:51\r\n"
		 * ,x,25.39,18,#,in,17.68,18,#,in,9.92,18,#,in,5.54,19,#,lb,
		 * ,  = no sequence number
		 * x
		 * 25.39 = primary dim value
		 * 18 = device identifier
		 * # = uom si factor
		 * In = primary dim unit of measure
		 * 17.68 = secondary dim value
		 * 18 = device identifier
		 * # = uom si factor
		 * in = secondary dim unit of measure
		 * 9.92 = tertiary dim value
		 * 18 = device identifier
		 * # = uom si factor
		 * in = tertiary dim unit of measure
		 * 5.54 = weight value
		 * 19 = device identifier
		 * # = uom si factor
		 * lb = weight unit of measure
		 */

		public ExpressCubeDims(string response) {

			ParseResponse(response);
		}

		public void ParseResponse(string response) {

			if (string.IsNullOrEmpty(response)) return;

			//response response can in two formats depending upon device setting or the request string
			//Short format (returned from 22 request command)
			// PC, 01, 22, 9, 000.17, 000.17, 000.17, 00002.32

			if (response.StartsWith("PC"))
				//Return from a Request Command API command (20, 21, 22 or 23), or Require/Metric mode (see next section)
				ParseShortFormat(response);
			else
				//long format
				ParseLongFormat(response);
		}

		public void ParseLongFormat(string response) {//spec http://www.expresscube.com/wp-content/uploads/2011/02/ExpressCube-Domestic-Serial-Interface-User-Manual-039624.pdf

			//split on commas
			string[] parts = response.Split(new char[] { ',' });
			if (parts.Length < 11) return; //no valid data?

			this.RawLength = GetDecimalValue(parts[5]);
			this.RawWidth = GetDecimalValue(parts[7]);
			this.RawHeight = GetDecimalValue(parts[9]);
			this.DimUOM = parts[6];
			this.HasData = true;

			this.LengthInInches = GetDimInInches(RawLength, DimUOM);
			this.WidthInInches = GetDimInInches(RawWidth, DimUOM);
			this.HeightInInches = GetDimInInches(RawHeight, DimUOM);

			if (parts.Length < 13) return; //dims only?

			this.RawWeight = GetDecimalValue(parts[11]);
			this.WeightUOM = parts[12];
			this.WeightInPounds = GetWeightInPounds(RawWeight, WeightUOM);
			this.HasWeight = true;
		}

		public void ParseShortFormat(string response) {//spec: http://www.expresscube.com/wp-content/uploads/2011/02/ExpressCube-Domestic-Serial-Interface-User-Manual-039624.pdf
			// PC,                   01,   22,        9,                  000.17,              000.17,              000.17,              00002.32

			//split on commas
			string[] parts = response.Split(new char[] { ',' });
			if (parts.Length < 12) return; //no valid data?

			this.RawLength = GetDecimalValue(parts[7]);
			this.RawWidth = GetDecimalValue(parts[9]);
			this.RawHeight = GetDecimalValue(parts[11]);
			this.DimUOM = "in";//shorthand format response dims are returned in inches always
			this.HasData = true;

			this.LengthInInches = GetDimInInches(RawLength, DimUOM);
			this.WidthInInches = GetDimInInches(RawWidth, DimUOM);
			this.HeightInInches = GetDimInInches(RawHeight, DimUOM);

			if (parts.Length < 14) return; //dims only?

			this.RawWeight = GetDecimalValue(parts[13]);
			this.WeightUOM = "lb";//shorthand format response weight is returned in pounds always
			this.WeightInPounds = GetWeightInPounds(RawWeight, WeightUOM);
			this.HasWeight = true;
		}

		private static decimal G_ToPounds_Factor = 0.00220462262185m;
		private static decimal OZ_ToPounds_Factor = 0.0625m;
		private static decimal KG_ToPounds_Factor = 2.20462262185m;
		private static decimal CM_ToInches_Factor = 0.3937007874m;
		private static decimal M_ToInches_Factor = 39.37007874m;
		private static decimal MM_ToInches_Factor = 0.03937007874m;

		#region Props

		public bool HasWeight { get; set; }
		public bool HasData { get; set; }

		public decimal RawWeight { get; set; }
		public decimal WeightInPounds { get; set; }
		public string WeightUOM { get; set; }

		public decimal RawLength { get; set; }
		public decimal RawWidth { get; set; }
		public decimal RawHeight { get; set; }

		public int LengthInInches { get; set; }
		public int WidthInInches { get; set; }
		public int HeightInInches { get; set; }
		public string DimUOM { get; set; }

		#endregion //Props

		#region class pvt

		private static decimal GetWeightInPounds(decimal weight, string uom) {

			if (!string.IsNullOrEmpty(uom)) {

				if (uom.Equals("KG", StringComparison.InvariantCultureIgnoreCase))
					return weight * KG_ToPounds_Factor;
				if (uom.Equals("G", StringComparison.InvariantCultureIgnoreCase))
					return weight * G_ToPounds_Factor;
				if (uom.Equals("OZ", StringComparison.InvariantCultureIgnoreCase))
					return weight * OZ_ToPounds_Factor;
			}

			return weight;
		}

		private static int GetDimInInches(decimal dim, string uom) {

			if (!string.IsNullOrEmpty(uom)) {

				if (uom.Equals("CM", StringComparison.InvariantCultureIgnoreCase))
					return ConvertToDimension(dim * CM_ToInches_Factor);
				if (uom.Equals("M", StringComparison.InvariantCultureIgnoreCase))
					return ConvertToDimension(dim * M_ToInches_Factor);
				if (uom.Equals("MM", StringComparison.InvariantCultureIgnoreCase))
					return ConvertToDimension(dim * MM_ToInches_Factor);
			}

			return ConvertToDimension(dim);
		}

		private static int ConvertToDimension(decimal value) {

			int result = (int)Math.Round(value, MidpointRounding.AwayFromZero);
			return result <= 0 ? 1 : result;
		}

		private static decimal GetDecimalValue(string value) {

			if (string.IsNullOrEmpty(value)) return decimal.Zero;
			decimal result = decimal.Zero;

			decimal.TryParse(value, out result);
			return result;
		}

		#endregion class pvt
	}//eof class
	}
}//eof namespace
