/*
 * Defines five printer-specific doc-tab label layouts, each a DocTabLabel built from a shipment
 * and a package whose only own work is to set labelTemplate to a fixed block of printer commands.
 * Every layout places the same fourteen captioned fields in the same order, from invoice and date
 * through service description and tracking number, with #Name# tokens as placeholders. The classes
 * differ mainly in command syntax and in where the fields sit on the label, so a change to the
 * field set has to be repeated in all five templates.
 */
using System.Linq;
using System.Text;
using WeltaZo.Integration.DataObjects.Shipping;

namespace WeltaZo.Web.Core.Engine
{
    public class ZebraDocTabTopLabel : DocTabLabel
    {
        /// <summary>
        /// The base constructor runs first with shipment and package, and labelTemplate is set only
        /// afterwards, so the base constructor sees labelTemplate before this assignment.
        /// </summary>
        public ZebraDocTabTopLabel(Shipment shipment, Package package)
            : base(shipment, package)
        {
            // Assigns the shared static template; no per-instance copy is built.
            labelTemplate = template;
        }

        /// <summary>
        /// Static, so one copy serves every instance and is initialised before any constructor here
        /// runs. The verbatim literal keeps its line breaks and starts with an empty first line. In
        /// each ^FO pair the first number takes 030, 400 or 630 and the second steps by 25 from 0
        /// to 100, giving five rows of three fields with two in the last row.
        /// </summary>
        private static string template =
@"
^FO030,0^ADN,18,10^FDInv:  #OrderNumber#^FS
^FO400,0^ADN,18,10^FDDate: #ShipDate#^FS
^FO630,0^ADN,18,10^FDShip: #SubTotal#^FS
^FO030,25^ADN,18,10^FDCust: #ShipToCustomerNumber#^FS
^FO400,25^ADN,18,10^FDWgt:  #ShipWeight#^FS
^FO630,25^ADN,18,10^FDSpec: #SpecialServiceCharge#^FS
^FO030,50^ADN,18,10^FDDept: #Department#^FS
^FO400,50^ADN,18,10^FDCOD:  #CodAmount#^FS
^FO630,50^ADN,18,10^FDHnd:  #HandlingCharge#^FS
^FO030,75^ADN,18,10^FDRef:  #ShipToReference#^FS
^FO400,75^ADN,18,10^FDDV:   #DeclaredValue#^FS
^FO630,75^ADN,18,10^FDTot:  #FreightAmount#^FS
^FO030,100^ADN,18,10^FDSVCS: #ServiceDescription#^FS
^FO400,100^ADN,18,10^FDTRK: #TrackingNumber#^FS
";
    }

    public class EltronDocTabBottomLabel : DocTabLabel
    {
        /// <summary>
        /// Character 34 is the double quote and 10 the line feed; they wrap each text value in
        /// quotes and end every command line.
        /// </summary>
        static string Quotes = char.ConvertFromUtf32(34);
        static string NewLine = char.ConvertFromUtf32(10);
        public EltronDocTabBottomLabel(Shipment shipment, Package package)
            : base(shipment, package)
        {
            // Each AppendFormat fills {0} and {1} with a double quote and {2} with a line feed, so
            // the first line becomes A010,1280,0,2,1,1,N,"Inv:  #OrderNumber#" followed by a line
            // feed. The first number takes 010, 370 or 620 and the second steps by 25 from 1280 to
            // 1380 across five rows.
            StringBuilder template = new StringBuilder();
            template.AppendFormat("A010,1280,0,2,1,1,N,{0}Inv:  #OrderNumber#{1}{2}", Quotes, Quotes, NewLine);
            template.AppendFormat("A370,1280,0,2,1,1,N,{0}Date: #ShipDate#{1}{2}", Quotes, Quotes, NewLine);
            template.AppendFormat("A620,1280,0,2,1,1,N,{0}Ship: #SubTotal#{1}{2}", Quotes, Quotes, NewLine);
            template.AppendFormat("A010,1305,0,2,1,1,N,{0}Cust: #ShipToCustomerNumber#{1}{2}", Quotes, Quotes, NewLine);
            template.AppendFormat("A370,1305,0,2,1,1,N,{0}Wgt: #ShipWeight#{1}{2}", Quotes, Quotes, NewLine);
            template.AppendFormat("A620,1305,0,2,1,1,N,{0}Spec: #SpecialServiceCharge#{1}{2}", Quotes, Quotes, NewLine);
            template.AppendFormat("A010,1330,0,2,1,1,N,{0}Dept: #Department#{1}{2}", Quotes, Quotes, NewLine);
            template.AppendFormat("A370,1330,0,2,1,1,N,{0}COD: #CodAmount#{1}{2}", Quotes, Quotes, NewLine);
            template.AppendFormat("A620,1330,0,2,1,1,N,{0}Hnd:  #HandlingCharge#{1}{2}", Quotes, Quotes, NewLine);
            template.AppendFormat("A010,1355,0,2,1,1,N,{0}Ref:  #ShipToReference#{1}{2}", Quotes, Quotes, NewLine);
            template.AppendFormat("A370,1355,0,2,1,1,N,{0}DV:  #DeclaredValue#{1}{2}", Quotes, Quotes, NewLine);
            template.AppendFormat("A620,1355,0,2,1,1,N,{0}Tot:  #FreightAmount#{1}{2}", Quotes, Quotes, NewLine);
            template.AppendFormat("A010,1380,0,2,1,1,N,{0}SVCS: #ServiceDescription#{1}{2}", Quotes, Quotes, NewLine);
            template.AppendFormat("A370,1380,0,2,1,1,N,{0}TRK: #TrackingNumber#{1}{2}", Quotes, Quotes, NewLine);
            labelTemplate = template.ToString();
        }

    }
    public class EltronDocTabTopLabel : DocTabLabel
    {
        /// <summary>
        /// The same two characters as in EltronDocTabBottomLabel, declared again because static
        /// fields belong to their own class.
        /// </summary>
        static string Quotes = char.ConvertFromUtf32(34);
        static string NewLine = char.ConvertFromUtf32(10);
        public EltronDocTabTopLabel(Shipment shipment, Package package)
            : base(shipment, package)
        {
            StringBuilder template = new StringBuilder();
            // The only difference from EltronDocTabBottomLabel is this leading ZT line; every
            // field line after it matches the bottom layout character for character.
            template.AppendFormat("ZT{0}", NewLine);
            template.AppendFormat("A010,1280,0,2,1,1,N,{0}Inv:  #OrderNumber#{1}{2}", Quotes, Quotes, NewLine);
            template.AppendFormat("A370,1280,0,2,1,1,N,{0}Date: #ShipDate#{1}{2}", Quotes, Quotes, NewLine);
            template.AppendFormat("A620,1280,0,2,1,1,N,{0}Ship: #SubTotal#{1}{2}", Quotes, Quotes, NewLine);
            template.AppendFormat("A010,1305,0,2,1,1,N,{0}Cust: #ShipToCustomerNumber#{1}{2}", Quotes, Quotes, NewLine);
            template.AppendFormat("A370,1305,0,2,1,1,N,{0}Wgt: #ShipWeight#{1}{2}", Quotes, Quotes, NewLine);
            template.AppendFormat("A620,1305,0,2,1,1,N,{0}Spec: #SpecialServiceCharge#{1}{2}", Quotes, Quotes, NewLine);
            template.AppendFormat("A010,1330,0,2,1,1,N,{0}Dept: #Department#{1}{2}", Quotes, Quotes, NewLine);
            template.AppendFormat("A370,1330,0,2,1,1,N,{0}COD: #CodAmount#{1}{2}", Quotes, Quotes, NewLine);
            template.AppendFormat("A620,1330,0,2,1,1,N,{0}Hnd:  #HandlingCharge#{1}{2}", Quotes, Quotes, NewLine);
            template.AppendFormat("A010,1355,0,2,1,1,N,{0}Ref:  #ShipToReference#{1}{2}", Quotes, Quotes, NewLine);
            template.AppendFormat("A370,1355,0,2,1,1,N,{0}DV:  #DeclaredValue#{1}{2}", Quotes, Quotes, NewLine);
            template.AppendFormat("A620,1355,0,2,1,1,N,{0}Tot:  #FreightAmount#{1}{2}", Quotes, Quotes, NewLine);
            template.AppendFormat("A010,1380,0,2,1,1,N,{0}SVCS: #ServiceDescription#{1}{2}", Quotes, Quotes, NewLine);
            template.AppendFormat("A370,1380,0,2,1,1,N,{0}TRK: #TrackingNumber#{1}{2}", Quotes, Quotes, NewLine);
            labelTemplate = template.ToString();
        }

    }
    public class DatamaxDocTabBottomLabel : DocTabLabel
    {
        public DatamaxDocTabBottomLabel(Shipment shipment, Package package)
            : base(shipment, package)
        {
            // Each line is one fixed command string holding its caption and placeholder, ended by
            // a carriage return rather than the line feed the Eltron layouts use.
            StringBuilder template = new StringBuilder();
            template.Append("102200000480010Inv:  #OrderNumber#\r");
            template.Append("102200000480180Date: #ShipDate#\r");
            template.Append("102200000480260Ship: #SubTotal#\r");
            template.Append("102200000360010Cust: #ShipToCustomerNumber#\r");
            template.Append("102200000360180Wgt:  #ShipWeight#\r");
            template.Append("102200000360260Spec: #SpecialServiceCharge#\r");
            template.Append("102200000240010Dept: #Department#\r");
            template.Append("102200000240180COD:  #CodAmount#\r");
            template.Append("102200000240260Hnd:  #HandlingCharge#\r");
            template.Append("102200000120010Ref:  #ShipToReference#\r");
            template.Append("102200000120180DV:   #DeclaredValue#\r");
            template.Append("102200000120260Tot:  #FreightAmount#\r");
            template.Append("102200000000010SVCS: #ServiceDescription#\r");
            template.Append("102200000000180TRK: #TrackingNumber#\r");
            labelTemplate = template.ToString();
        }
    }
    public class DatamaxDocTabTopLabel : DocTabLabel
    {
        public DatamaxDocTabTopLabel(Shipment shipment, Package package)
            : base(shipment, package)
        {
            // Same fourteen captions, placeholders and order as DatamaxDocTabBottomLabel; only the
            // leading digits of each line differ, and that is what separates the two layouts.
            StringBuilder template = new StringBuilder();
            template.Append("102200006540010Inv:  #OrderNumber#\r");
            template.Append("102200006540180Date: #ShipDate#\r");
            template.Append("102200006540260Ship: #SubTotal#\r");
            template.Append("102200006420010Cust: #ShipToCustomerNumber#\r");
            template.Append("102200006420180Wgt:  #ShipWeight#\r");
            template.Append("102200006420260Spec: #SpecialServiceCharge#\r");
            template.Append("102200006300010Dept: #Department#\r");
            template.Append("102200006300180COD:  #CodAmount#\r");
            template.Append("102200006300260Hnd:  #HandlingCharge#\r");
            template.Append("102200006180010Ref:  #ShipToReference#\r");
            template.Append("102200006180180DV:   #DeclaredValue#\r");
            template.Append("102200006180260Tot:  #FreightAmount#\r");
            template.Append("102200006060010SVCS: #ServiceDescription#\r");
            template.Append("102200006060180TRK: #TrackingNumber#\r");
            labelTemplate = template.ToString();
        }
    }
}
