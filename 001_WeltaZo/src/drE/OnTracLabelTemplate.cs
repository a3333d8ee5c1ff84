/*
 * Builds the label's ZPL printer program as one string with {Name} placeholders, which
 * OnTracLabelData.qb fills. The sender block, recipient address, barcodes and routing box always
 * appear. The reference, instructions, Saturday, signature and COD parts are added only when
 * BuildTemplate's flags ask for them. Optional lines are stacked from running vertical offsets, so
 * each line included pushes the next one down.
 */
namespace drE
{
	internal class OnTracLabelTemplate
	{
		private string GetHeader()
		{
			return "^XA^LH000,000";
		}

		private string GetFooter()
		{
			return "^XZ";
		}

		/// <summary>
		/// ^XA from GetHeader opens the format and ^XZ from GetFooter closes it. Everything between
		/// them must be appended in this order.
		/// </summary>
		public string BuildTemplate(bool isSaturday, bool signatureRequired, bool isCod, bool onTracReference, bool ref1, bool ref2, bool ref3, bool instructions)
		{
			string text = "";
			text += this.GetHeader();
			text += "^FO550,0040^BY3^BCN,200,N,N,N^FD>;{ServiceCode}^FS\r\n^FO040,0040^AQN,23,1^FD{FromCompany}^FS\r\n^FO040,0065^AQN,23,1^FD{FromAddress}^FS\r\n^FO040,0090^AQN,23,1^FD{FromCity}, {FromState} {FromPostalCode}^FS\r\n^FO040,0112^AQN,23,1^FD{ShipDate}^FS\r\n^FO040,0138^ADN,36,10^FD{AddressLine1}^FS\r\n^FO040,0173^ADN,36,10^FD{AddressLine2}^FS\r\n^FO040,0208^ADN,36,10^FD{AddressLine3}^FS\r\n^FO040,0243^ADN,36,10^FD{AddressLine4}^FS\r\n^FO040,0278^ADN,36,10^FD{AddressLine5}^FS\r\n^FO038,0315^A0N,50,27^FD{ToCity} {ToStateRegion} {ToPostalCode}^FS\r\n                        ";
			// ^FH makes the printer decode the "_" hex escapes that Pdf417Data places in {PDF}.
			text += "^FO020,0358^GB780,0,4^FS\r\n^FO045,395^BY3,5,10^B7N,5,5,10,,N^FH^FD{PDF}^FS";
			text += "^FO020,0550^GB780,0,4^FS";
			// Reference lines start at y 588. REF # takes 32 dots and each ref or instructions
			// line takes 19. For example, with the reference and ref2 only, ref2 prints at 620.
			int offset = 588;
			if (onTracReference)
			{
				text = text + "^FO040," + offset.ToString() + "^ADN,36,10^FDREF #: {Reference}^FS";
				offset += 32;
			}
			if (ref1)
			{
				text = text + "^FO040," + offset.ToString() + "^ADN,18,10^FD{LabelRef1Text} {LabelRef1Field}^FS";
				offset += 19;
			}
			if (ref2)
			{
				text = text + "^FO040," + offset.ToString() + "^ADN,18,10^FD{LabelRef2Text} {LabelRef2Field}^FS";
				offset += 19;
			}
			if (ref3)
			{
				text = text + "^FO040," + offset.ToString() + "^ADN,18,10^FD{LabelRef3Text} {LabelRef3Field}^FS";
				offset += 19;
			}
			if (instructions)
			{
				text = text + "^FO040," + offset.ToString() + "^ADN,18,10^FDInstructions: {Instructions}^FS";
			}
			text += "^FO020,722^GB780,0,10^FS^FO040,0740^GB{ServiceLength},60,60^FS^FR^FO050,0748^A0N,62,42^FD{ServiceDescription}^FS";
			// Signature and COD notices start at y 845. With both present, COD prints at 880.
			int noticeOffset = 845;
			if (isSaturday)
			{
				text += "^FO040,0800^GB150,40,40^FS^FR^FO050,0807^A0N,35,25^FDSATURDAY^FS^FO0215,0807^ADN,36,10^FDLBS: {Weight}^FS";
			}
			else
			{
				text += "^FO050,0807^ADN,36,10^FDLBS: {Weight}^FS";
			}
			if (signatureRequired)
			{
				text = text + "^FR^FO050," + noticeOffset.ToString() + "^A0N,35,25^FD{Signature}^FS";
				noticeOffset += 35;
			}
			if (isCod)
			{
				text = text + "^FR^FO050," + noticeOffset.ToString() + "^A0N,35,25^FD{COD}^FS";
			}
			text += "^FO525,748^A0N,40,36^FB270,1,0,C^FDOnTrac\\&\r\n^FS^FO525,780^A0N,20,25^FB270,1,0,C^FDontrac.com\\&\r\n^FS^FO525,800^A0N,20,25^FB270,1,0,C^FD800.334.5000\\&\r\n^FS^FO525,820^GB275,115,115\r\n^FS^FO500,830^A0N,122,100^FR^FB330,1,0,C^FD{RoutingCode}\\&^FS";
			text += "^FO020,950^GB780,0,10^FS\r\n^FO100,0985^BY3^BCN,200,Y,N,N^FD>:{TrackingNumber}^FS\r\n^FO600,1200^ABN,11,07^FDDSE V5.0 Z200dpi 05/11^FS\r\n";
			return text + this.GetFooter();
		}
	}
}
