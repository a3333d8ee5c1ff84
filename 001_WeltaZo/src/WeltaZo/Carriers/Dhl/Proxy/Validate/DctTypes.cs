// Generated XML types of the DHL XML services' quote request and response (DCTRequest, DCTResponse:
// http://www.dhl.com, their parts in the DCT request and response data types), written with only
// the members that the carrier code uses. The note conditions are the other DHL replies' Condition; a
// quote request's QtdShp is the reply's type, whose charges a request leaves out.
using System;
using System.Xml.Schema;
using System.Xml.Serialization;
using WeltaZo.Carriers.Dhl.Proxy.ValidateResponse;

namespace WeltaZo.Carriers.Dhl.Proxy.ValidateRequest
{
    [XmlRoot(Namespace = "http://www.dhl.com", IsNullable = false)]
    [XmlType(AnonymousType = true, Namespace = "http://www.dhl.com")]
    public class DCTRequest
    {
        [XmlElement("GetQuote", typeof(DCTRequestGetQuote), Form = XmlSchemaForm.Unqualified)]
        public object Item { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.dhl.com")]
    public class DCTRequestGetQuote
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public Request Request { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public DCTFrom From { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public BkgDetailsType BkgDetails { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public DCTTo To { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public DCTDutiable Dutiable { get; set; }
    }

    [XmlType(Namespace = "http://www.dhl.com/datatypes")]
    public class Request
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public ServiceHeader ServiceHeader { get; set; }
    }

    [XmlType(Namespace = "http://www.dhl.com/datatypes")]
    public class ServiceHeader
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public DateTime MessageTime { get; set; }
        [XmlIgnore] public bool MessageTimeSpecified { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string MessageReference { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string SiteID { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string Password { get; set; }
    }

    [XmlType(Namespace = "http://www.dhl.com/DCTRequestdatatypes")]
    public class DCTFrom
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string CountryCode { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string Postalcode { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string City { get; set; }
    }

    [XmlType(Namespace = "http://www.dhl.com/DCTRequestdatatypes")]
    public class DCTTo
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string CountryCode { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string Postalcode { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string City { get; set; }
    }

    [XmlType(Namespace = "http://www.dhl.com/DCTRequestdatatypes")]
    public class DCTDutiable
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string DeclaredCurrency { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public float DeclaredValue { get; set; }
        [XmlIgnore] public bool DeclaredValueSpecified { get; set; }
    }

    [XmlType(Namespace = "http://www.dhl.com/DCTRequestdatatypes")]
    public class BkgDetailsType
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PaymentCountryCode { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified, DataType = "date")] public DateTime Date { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified, DataType = "duration")] public string ReadyTime { get; set; }
        [XmlIgnore] public bool ReadyTimeSpecified { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public BkgDetailsTypeDimensionUnit DimensionUnit { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public BkgDetailsTypeWeightUnit WeightUnit { get; set; }
        [XmlArray(Form = XmlSchemaForm.Unqualified)]
        [XmlArrayItem("Piece", Form = XmlSchemaForm.Unqualified, IsNullable = false)]
        public PieceType[] Pieces { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public decimal ShipmentWeight { get; set; }
        [XmlIgnore] public bool ShipmentWeightSpecified { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PaymentAccountNumber { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public BkgDetailsTypeIsDutiable IsDutiable { get; set; }
        [XmlIgnore] public bool IsDutiableSpecified { get; set; }
        [XmlElement("QtdShp", Form = XmlSchemaForm.Unqualified)] public QtdShpType[] QtdShp { get; set; }
    }

    [XmlType(Namespace = "http://www.dhl.com/DCTRequestdatatypes")]
    public class PieceType
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PieceID { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public PieceTypePackageTypeCode PackageTypeCode { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public decimal Height { get; set; }
        [XmlIgnore] public bool HeightSpecified { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public decimal Depth { get; set; }
        [XmlIgnore] public bool DepthSpecified { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public decimal Width { get; set; }
        [XmlIgnore] public bool WidthSpecified { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public decimal Weight { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.dhl.com/DCTRequestdatatypes")]
    public enum PieceTypePackageTypeCode { BOX }

    [XmlType(AnonymousType = true, Namespace = "http://www.dhl.com/DCTRequestdatatypes")]
    public enum BkgDetailsTypeDimensionUnit { IN }

    [XmlType(AnonymousType = true, Namespace = "http://www.dhl.com/DCTRequestdatatypes")]
    public enum BkgDetailsTypeWeightUnit { LB }

    [XmlType(AnonymousType = true, Namespace = "http://www.dhl.com/DCTRequestdatatypes")]
    public enum BkgDetailsTypeIsDutiable { Y, N }
}

namespace WeltaZo.Carriers.Dhl.Proxy.ValidateResponse
{
    [XmlRoot(Namespace = "http://www.dhl.com", IsNullable = false)]
    [XmlType(AnonymousType = true, Namespace = "http://www.dhl.com")]
    public class DCTResponse
    {
        [XmlElement("GetQuoteResponse", typeof(DCTResponseGetQuoteResponse), Form = XmlSchemaForm.Unqualified)]
        public object Item { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.dhl.com")]
    public class DCTResponseGetQuoteResponse
    {
        [XmlElement("BkgDetails", Form = XmlSchemaForm.Unqualified)] public BkgDetailsType1[] BkgDetails { get; set; }
        [XmlArray(Form = XmlSchemaForm.Unqualified)]
        [XmlArrayItem("Condition", Form = XmlSchemaForm.Unqualified, IsNullable = false)]
        public Condition[] Note { get; set; }
    }

    [XmlType("BkgDetailsType", Namespace = "http://www.dhl.com/DCTResponsedatatypes")]
    public class BkgDetailsType1
    {
        [XmlElement("QtdShp", Form = XmlSchemaForm.Unqualified)] public QtdShpType[] QtdShp { get; set; }
    }

    [XmlType(Namespace = "http://www.dhl.com/DCTResponsedatatypes")]
    public class QtdShpType
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string GlobalProductCode { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public int TotalTransitDays { get; set; }
        [XmlIgnore] public bool TotalTransitDaysSpecified { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public decimal ShippingCharge { get; set; }
        [XmlIgnore] public bool ShippingChargeSpecified { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public decimal DimensionalWeight { get; set; }
        [XmlIgnore] public bool DimensionalWeightSpecified { get; set; }
        [XmlElement("QtdShpExChrg", Form = XmlSchemaForm.Unqualified)] public QtdShpExChrgType[] QtdShpExChrg { get; set; }
    }

    [XmlType(Namespace = "http://www.dhl.com/DCTResponsedatatypes")]
    public class QtdShpExChrgType
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string SpecialServiceType { get; set; }
    }
}
