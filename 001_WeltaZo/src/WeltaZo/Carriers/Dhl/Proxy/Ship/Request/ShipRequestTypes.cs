// Generated XML types of the DHL XML services' shipment request (ShipmentRequest,
// http://www.dhl.com, its parts in http://www.dhl.com/datatypes_global), written with only the
// members that the carrier code uses. The types it shares with the shipment response stand in
// Ship.Response.
using System;
using System.Xml.Schema;
using System.Xml.Serialization;
using WeltaZo.Carriers.Dhl.Proxy.Ship.Response;

namespace WeltaZo.Carriers.Dhl.Proxy.Ship.Request
{
    [XmlRoot(Namespace = "http://www.dhl.com", IsNullable = false)]
    [XmlType(AnonymousType = true, Namespace = "http://www.dhl.com")]
    public class ShipmentRequest
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public Request Request { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public RegionCode RegionCode { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string LanguageCode { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public Billing Billing { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public Consignee Consignee { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public Dutiable Dutiable { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public YesNo UseDHLInvoice { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public InvLanguageCode DHLInvoiceLanguageCode { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public InvoiceType DHLInvoiceType { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public ExportDeclaration ExportDeclaration { get; set; }
        [XmlElement("Reference", Form = XmlSchemaForm.Unqualified)] public Reference[] Reference { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public ShipmentDetails ShipmentDetails { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public Shipper Shipper { get; set; }
        [XmlElement("SpecialService", Form = XmlSchemaForm.Unqualified)] public SpecialService[] SpecialService { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public LabelImageFormat LabelImageFormat { get; set; }
        [XmlIgnore] public bool LabelImageFormatSpecified { get; set; }
    }

    [XmlType(Namespace = "http://www.dhl.com/datatypes_global")]
    public class Request
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public ServiceHeader ServiceHeader { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public MetaData MetaData { get; set; }
    }

    [XmlType(Namespace = "http://www.dhl.com/datatypes_global")]
    public class ServiceHeader
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public DateTime MessageTime { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string MessageReference { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string SiteID { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string Password { get; set; }
    }

    [XmlType(Namespace = "http://www.dhl.com/datatypes_global")]
    public class MetaData
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string SoftwareName { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string SoftwareVersion { get; set; }
    }

    [XmlType(Namespace = "http://www.dhl.com/datatypes_global")]
    public class Billing
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string ShipperAccountNumber { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public ShipmentPaymentType ShippingPaymentType { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string BillingAccountNumber { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string DutyAccountNumber { get; set; }
    }

    [XmlType(Namespace = "http://www.dhl.com/datatypes_global")]
    public class Contact
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PersonName { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PhoneNumber { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string FaxNumber { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string Email { get; set; }
    }

    [XmlType(Namespace = "http://www.dhl.com/datatypes_global")]
    public class RegistrationNumber
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string Number { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public NumberTypeCode NumberTypeCode { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string NumberIssuerCountryCode { get; set; }
    }

    [XmlType(Namespace = "http://www.dhl.com/datatypes_global")]
    public class Consignee
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string CompanyName { get; set; }
        [XmlArray(Form = XmlSchemaForm.Unqualified)]
        [XmlArrayItem("RegistrationNumber", Form = XmlSchemaForm.Unqualified, IsNullable = false)]
        public RegistrationNumber[] RegistrationNumbers { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string AddressLine1 { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string AddressLine2 { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string AddressLine3 { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string City { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string Division { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PostalCode { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string CountryCode { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string CountryName { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public Contact Contact { get; set; }
    }

    [XmlType(Namespace = "http://www.dhl.com/datatypes_global")]
    public class Shipper : Consignee
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string ShipperID { get; set; }
    }

    [XmlType(Namespace = "http://www.dhl.com/datatypes_global")]
    public class Filing
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public FilingType FilingType { get; set; }
        [XmlIgnore] public bool FilingTypeSpecified { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public FTSR FTSR { get; set; }
        [XmlIgnore] public bool FTSRSpecified { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string ITN { get; set; }
    }

    [XmlType(Namespace = "http://www.dhl.com/datatypes_global")]
    public class Dutiable
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public decimal DeclaredValue { get; set; }
        [XmlIgnore] public bool DeclaredValueSpecified { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string DeclaredCurrency { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public TermsOfTrade TermsOfTrade { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public Filing Filing { get; set; }
    }

    [XmlType(Namespace = "http://www.dhl.com/datatypes_global")]
    public class ExportDeclaration
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public YesNo IsPartiesRelation { get; set; }
        [XmlIgnore] public bool IsPartiesRelationSpecified { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public SEDNumber SedNumber { get; set; }
        [XmlIgnore] public bool SedNumberSpecified { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public SEDNumberType SedNumberType { get; set; }
        [XmlIgnore] public bool SedNumberTypeSpecified { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public ExportReasonCode ExportReasonCode { get; set; }
        [XmlIgnore] public bool ExportReasonCodeSpecified { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string InvoiceNumber { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified, DataType = "date")] public DateTime InvoiceDate { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PlaceOfIncoterm { get; set; }
        [XmlElement("ExportLineItem", Form = XmlSchemaForm.Unqualified)] public ExportLineItem[] ExportLineItem { get; set; }
    }

    [XmlType(Namespace = "http://www.dhl.com/datatypes_global")]
    public class Reference
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string ReferenceID { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string ReferenceType { get; set; }
    }

    [XmlType(Namespace = "http://www.dhl.com/datatypes_global")]
    public class Piece
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PieceID { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public PackageType PackageType { get; set; }
        [XmlIgnore] public bool PackageTypeSpecified { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public decimal Weight { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string Width { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string Height { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string Depth { get; set; }
    }

    [XmlType(Namespace = "http://www.dhl.com/datatypes_global")]
    public class ShipmentDetails
    {
        [XmlArray(Form = XmlSchemaForm.Unqualified)]
        [XmlArrayItem("Piece", Form = XmlSchemaForm.Unqualified, IsNullable = false)]
        public Piece[] Pieces { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public WeightUnit WeightUnit { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string GlobalProductCode { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified, DataType = "date")] public DateTime Date { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string Contents { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public DimensionUnit DimensionUnit { get; set; }
        [XmlIgnore] public bool DimensionUnitSpecified { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public YesNo IsDutiable { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string CurrencyCode { get; set; }
    }

    [XmlType(Namespace = "http://www.dhl.com/datatypes_global")]
    public class SpecialService
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string SpecialServiceType { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public decimal ChargeValue { get; set; }
        [XmlIgnore] public bool ChargeValueSpecified { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string CurrencyCode { get; set; }
    }

    [XmlType(Namespace = "http://www.dhl.com/datatypes_global")]
    public enum RegionCode { AM }

    [XmlType(Namespace = "http://www.dhl.com/datatypes_global")]
    public enum InvLanguageCode { en }

    [XmlType(Namespace = "http://www.dhl.com/datatypes_global")]
    public enum InvoiceType { CMI }

    [XmlType(Namespace = "http://www.dhl.com/datatypes_global")]
    public enum LabelImageFormat { PDF, ET, EP }

    [XmlType(Namespace = "http://www.dhl.com/datatypes_global")]
    public enum ShipmentPaymentType { S, R, T }

    [XmlType(Namespace = "http://www.dhl.com/datatypes_global")]
    public enum NumberTypeCode { EIN, EOR, VAT, FTZ }

    [XmlType(Namespace = "http://www.dhl.com/datatypes_global")]
    public enum TermsOfTrade { DDU, DDP }

    [XmlType(Namespace = "http://www.dhl.com/datatypes_global")]
    public enum FilingType { FTR, ITN }

    [XmlType(Namespace = "http://www.dhl.com/datatypes_global")]
    public enum FTSR
    {
        [XmlEnum("30.36")] Item3036,
        [XmlEnum("30.37(a)")] Item3037a,
    }

    [XmlType(Namespace = "http://www.dhl.com/datatypes_global")]
    public enum ExportReasonCode { P, R, C, S, G, W }

    [XmlType(Namespace = "http://www.dhl.com/datatypes_global")]
    public enum SEDNumber { ITN, XTN }

    [XmlType(Namespace = "http://www.dhl.com/datatypes_global")]
    public enum SEDNumberType { I, X }

    [XmlType(Namespace = "http://www.dhl.com/datatypes_global")]
    public enum PackageType { CP }

    [XmlType(Namespace = "http://www.dhl.com/datatypes_global")]
    public enum DimensionUnit { I }
}
