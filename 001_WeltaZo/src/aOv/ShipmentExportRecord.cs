using System.Xml.Serialization;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using aOc;
#endif
using WeltaZo.Integration.Shipping.DE.Destinations.SimpleDispatch.StandardFormat;
using WeltaZo.Core;
using WeltaZo.Integration;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.DataObjects.Management;

namespace aOv
{
    /// <summary>
    /// A flat record of 47 text columns. Position comes from the StandardType index, not from the order in
    /// which the properties are declared, so the indexes must stay unique and run from 0 to 46 with
    /// no gaps.
    /// </summary>
    internal class ShipmentExportRecord
    {
        private string column0;
        private string column1;
        private string column2;
        private string column3;
        private string column4;
        private string column5;
        private string column6;
        private string column7;
        private string column8;
        private string column9;
        private string column10;
        private string column11;
        private string column12;
        private string column13;
        private string column14;
        private string column15;
        private string column16;
        private string column17;
        private string column18;
        private string column19;
        private string column20;
        private string column21;
        private string column22;
        private string column23;
        private string column24;
        private string column25;
        private string column26;
        private string column27;
        private string column28;
        private string column29;
        private string column30;
        private string column31;
        private string column32;
        private string column33;
        private string column34;
        private string column35;
        private string column36;
        private string column37;
        private string column38;
        private string column39;
        private string column40;
        private string column41;
        private string column42;
        private string column43;
        private string column44;
        private string column45;
        private string column46;

        /// <summary>
        /// Each property is a plain pass-through to its backing field. A column with no value set
        /// stays null rather than becoming an empty string.
        /// </summary>
        [StandardType(0)] public string Column0 { get { return column0; } set { column0 = value; } }
        [StandardType(1)] public string Column1 { get { return column1; } set { column1 = value; } }
        [StandardType(2)] public string Column2 { get { return column2; } set { column2 = value; } }
        [StandardType(3)] public string Column3 { get { return column3; } set { column3 = value; } }
        [StandardType(4)] public string Column4 { get { return column4; } set { column4 = value; } }
        [StandardType(5)] public string Column5 { get { return column5; } set { column5 = value; } }
        [StandardType(6)] public string Column6 { get { return column6; } set { column6 = value; } }
        [StandardType(7)] public string Column7 { get { return column7; } set { column7 = value; } }
        [StandardType(8)] public string Column8 { get { return column8; } set { column8 = value; } }
        [StandardType(9)] public string Column9 { get { return column9; } set { column9 = value; } }
        [StandardType(10)] public string Column10 { get { return column10; } set { column10 = value; } }
        [StandardType(11)] public string Column11 { get { return column11; } set { column11 = value; } }
        [StandardType(12)] public string Column12 { get { return column12; } set { column12 = value; } }
        [StandardType(13)] public string Column13 { get { return column13; } set { column13 = value; } }
        [StandardType(14)] public string Column14 { get { return column14; } set { column14 = value; } }
        [StandardType(15)] public string Column15 { get { return column15; } set { column15 = value; } }
        [StandardType(16)] public string Column16 { get { return column16; } set { column16 = value; } }
        [StandardType(17)] public string Column17 { get { return column17; } set { column17 = value; } }
        [StandardType(18)] public string Column18 { get { return column18; } set { column18 = value; } }
        [StandardType(19)] public string Column19 { get { return column19; } set { column19 = value; } }
        [StandardType(20)] public string Column20 { get { return column20; } set { column20 = value; } }
        [StandardType(21)] public string Column21 { get { return column21; } set { column21 = value; } }
        [StandardType(22)] public string Column22 { get { return column22; } set { column22 = value; } }
        [StandardType(23)] public string Column23 { get { return column23; } set { column23 = value; } }
        [StandardType(24)] public string Column24 { get { return column24; } set { column24 = value; } }
        [StandardType(25)] public string Column25 { get { return column25; } set { column25 = value; } }
        [StandardType(26)] public string Column26 { get { return column26; } set { column26 = value; } }
        [StandardType(27)] public string Column27 { get { return column27; } set { column27 = value; } }
        [StandardType(28)] public string Column28 { get { return column28; } set { column28 = value; } }
        [StandardType(29)] public string Column29 { get { return column29; } set { column29 = value; } }
        [StandardType(30)] public string Column30 { get { return column30; } set { column30 = value; } }
        [StandardType(31)] public string Column31 { get { return column31; } set { column31 = value; } }
        [StandardType(32)] public string Column32 { get { return column32; } set { column32 = value; } }
        [StandardType(33)] public string Column33 { get { return column33; } set { column33 = value; } }
        [StandardType(34)] public string Column34 { get { return column34; } set { column34 = value; } }
        [StandardType(35)] public string Column35 { get { return column35; } set { column35 = value; } }
        [StandardType(36)] public string Column36 { get { return column36; } set { column36 = value; } }
        [StandardType(37)] public string Column37 { get { return column37; } set { column37 = value; } }
        [StandardType(38)] public string Column38 { get { return column38; } set { column38 = value; } }
        [StandardType(39)] public string Column39 { get { return column39; } set { column39 = value; } }
        [StandardType(40)] public string Column40 { get { return column40; } set { column40 = value; } }
        [StandardType(41)] public string Column41 { get { return column41; } set { column41 = value; } }
        [StandardType(42)] public string Column42 { get { return column42; } set { column42 = value; } }
        [StandardType(43)] public string Column43 { get { return column43; } set { column43 = value; } }
        [StandardType(44)] public string Column44 { get { return column44; } set { column44 = value; } }
        [StandardType(45)] public string Column45 { get { return column45; } set { column45 = value; } }
        /// <summary>
        /// This is the last column, index 46. Adding a column needs a new field, a new property and
        /// the next StandardType index, 47. Renumbering any existing index shifts where that column appears
        /// in the output.
        /// </summary>
        [StandardType(46)] public string Column46 { get { return column46; } set { column46 = value; } }
    }
}
