// Generated XML types of the DHL XML services' shipment response and of the global data types that
// the shipment request shares with it (http://www.dhl.com/datatypes_global) and that no other file of
// this folder holds, written with only the members that the carrier code uses (XmlSerializer needs a
// value in each enum the replies' types name).
using System;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Dhl.Proxy.Ship.Response
{
    [XmlRoot(Namespace = "http://www.dhl.com", IsNullable = false)]
    [XmlType(AnonymousType = true, Namespace = "http://www.dhl.com")]
    public class ShipmentResponse
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public ShipmentResponseNote Note { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string AirwayBillNumber { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public decimal ShippingCharge { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public decimal ChargeableWeight { get; set; }
        [XmlArray(Form = XmlSchemaForm.Unqualified)]
        [XmlArrayItem("Piece", Form = XmlSchemaForm.Unqualified, IsNullable = false)]
        public ShipmentResponsePiece[] Pieces { get; set; }
        [XmlElement("LabelImage", Form = XmlSchemaForm.Unqualified)] public ShipmentResponseLabelImage[] LabelImage { get; set; }
    }

    [XmlType(Namespace = "http://www.dhl.com/datatypes_global")]
    public class ShipmentResponseNote
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string ActionNote { get; set; }
        [XmlElement("Condition", Form = XmlSchemaForm.Unqualified)] public Condition[] Condition { get; set; }
    }

    [XmlType(Namespace = "http://www.dhl.com/datatypes_global")]
    public class ShipmentResponsePiece
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string LicensePlate { get; set; }
    }

    [XmlType(Namespace = "http://www.dhl.com/datatypes_global")]
    public class ShipmentResponseLabelImage
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified, DataType = "base64Binary")] public byte[] OutputImage { get; set; }
    }

    [XmlType(Namespace = "http://www.dhl.com/datatypes_global")]
    public class ExportLineItemLicense
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string LicenseNumber { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified, DataType = "date")] public DateTime ExpiryDate { get; set; }
    }

    [XmlType(Namespace = "http://www.dhl.com/datatypes_global")]
    public enum YesNo { Y, N }

    [XmlType(Namespace = "http://www.dhl.com/datatypes_global")]
    public enum WeightUnit { L }

    [XmlType(Namespace = "http://www.dhl.com/datatypes_global")]
    public enum QuantityUnit { BOX, CM, CT, DOZ, EA, KG, L, LBS, M, M2, PCS, PRS, ROLL, SET, TU, YDS }

    [XmlType(Namespace = "http://www.dhl.com/datatypes_global")]
    public enum ItemReferenceType { AFE, PAN }

    [XmlType(Namespace = "http://www.dhl.com/datatypes_global")]
    public enum OtherChargeType { FRCST, INSCST, OTHCST }

    [XmlType(Namespace = "http://www.dhl.com/datatypes_global")]
    public enum CustomsPaperworkType { INV, PNV, COO }

    [XmlType(Namespace = "http://www.dhl.com/datatypes_global")]
    public enum ImportTaxManagedOutsideDhlExpress { Y, N }
}

namespace WeltaZo.Carriers.Dhl.Proxy.Ship.Response.Error
{
    /// <summary>
    /// The error reply to a shipment request; its Response is the error response type of the other
    /// DHL replies.
    /// </summary>
    [XmlRoot(Namespace = "http://www.dhl.com", IsNullable = false)]
    [XmlType(AnonymousType = true, Namespace = "http://www.dhl.com")]
    public class ShipmentValidateErrorResponse
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public ErrorResponse1 Response { get; set; }
    }
}
