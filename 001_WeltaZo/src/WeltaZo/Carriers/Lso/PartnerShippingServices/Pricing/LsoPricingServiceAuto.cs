using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Lso.PartnerShippingServices.Pricing
{
    [Serializable]
    [GeneratedCode("System.Xml", "4.6.1067.0")]
    [DebuggerStepThrough]
    [XmlType(Namespace = "https://services.lso.com/PricingService/v1_6")]
    [DesignerCategory("code")]
    public class EstimatePriceRequest : WebServiceRequest
    {
        public CustomerContext Customer;
        public ServiceType ServiceType;
        public string FromZipCode;
        public string ToZipCode;
        public Country ToCountry;
        public decimal Weight;
        public decimal DeclaredValue;
        public int Length;
        public int Width;
        public int Height;
        public bool Pickup;
        public bool ResidentialDelivery;
        public bool LsoSuppliesUsed;
        public DateTime ShipDate;
        public Signature SignatureRequirement;
        public bool Hippa;
        public bool UseSimplePricing;
    }

    [Serializable]
    [XmlType(Namespace = "https://services.lso.com/PricingService/v1_6")]
    [GeneratedCode("System.Xml", "4.6.1067.0")]
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    public class CustomerContext
    {
        public int AccountNumber;
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.6.1067.0")]
    [DebuggerStepThrough]
    [XmlType(Namespace = "https://services.lso.com/PricingService/v1_6")]
    [DesignerCategory("code")]
    public class EstimateMultiplePriceResponse
    {
        public EstimateMultipleResponseData[] ResponseData;
    }

    [Serializable]
    [DebuggerStepThrough]
    [GeneratedCode("System.Xml", "4.6.1067.0")]
    [XmlType(Namespace = "https://services.lso.com/PricingService/v1_6")]
    [DesignerCategory("code")]
    public class EstimateMultipleResponseData : EstimatePriceResponse
    {
        public bool PricedSuccessfully;
        public int ErrorCode;
        public string ErrorMsg;
    }

    [Serializable]
    [XmlType(Namespace = "https://services.lso.com/PricingService/v1_6")]
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    [GeneratedCode("System.Xml", "4.6.1067.0")]
    [XmlInclude(typeof(EstimateMultipleResponseData))]
    public class EstimatePriceResponse : WebServiceResponse
    {
        public decimal BasePrice;
        public decimal ServiceCharge;
        public decimal AdditionalInsuranceCharge;
        public decimal FuelSurcharge;
        public decimal SupplyUsageFee;
        public decimal PickupFee;
        public decimal ResidentialDeliveryFee;
        public decimal TotalCharge;
        [XmlElement(IsNullable = true)]
        public DateTime? ExpectedDeliveryDate;
        public string ExpectedLatestDeliveryTime;
        public decimal Discount;
        public decimal SignatureFee;
        public decimal RemoteDeliveryFee;
        public decimal HippaFee;
        public int Zone;
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.6.1067.0")]
    [XmlType(Namespace = "https://services.lso.com/PricingService/v1_6")]
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    [XmlInclude(typeof(EstimatePriceResponse))]
    [XmlInclude(typeof(EstimateMultipleResponseData))]
    public abstract class WebServiceResponse : ServiceResponse
    {
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.6.1067.0")]
    [DebuggerStepThrough]
    [XmlInclude(typeof(WebServiceResponse))]
    [XmlInclude(typeof(EstimatePriceResponse))]
    [XmlType(Namespace = "https://services.lso.com/PricingService/v1_6")]
    [XmlInclude(typeof(EstimateMultipleResponseData))]
    [DesignerCategory("code")]
    public abstract class ServiceResponse
    {
    }

    [Serializable]
    [XmlType(Namespace = "https://services.lso.com/PricingService/v1_6")]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "4.6.1067.0")]
    [DebuggerStepThrough]
    public class EstimatePriceRequestData
    {
        public CustomerContext Customer;
        public ServiceType ServiceType;
        public string FromZipCode;
        public string ToZipCode;
        public Country ToCountry;
        public decimal Weight;
        public decimal DeclaredValue;
        public int Length;
        public int Width;
        public int Height;
        public bool Pickup;
        public bool ResidentialDelivery;
        public bool LsoSuppliesUsed;
        public DateTime ShipDate;
        public Signature SignatureRequirement;
        public bool Hippa;
        public bool UseSimplePricing;
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.6.1067.0")]
    [DebuggerStepThrough]
    [XmlType(Namespace = "https://services.lso.com/PricingService/v1_6")]
    [DesignerCategory("code")]
    public class AuthenticationContext
    {
        public string Username;
        public string Password;
    }

    [Serializable]
    [DebuggerStepThrough]
    [XmlType(Namespace = "https://services.lso.com/PricingService/v1_6")]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "4.6.1067.0")]
    [XmlInclude(typeof(EstimatePriceRequest))]
    [XmlInclude(typeof(EstimateMultiplePriceRequest))]
    [XmlInclude(typeof(WebServiceRequest))]
    public abstract class ServiceRequest
    {
    }

    [Serializable]
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    [XmlType(Namespace = "https://services.lso.com/PricingService/v1_6")]
    [XmlInclude(typeof(EstimateMultiplePriceRequest))]
    [XmlInclude(typeof(EstimatePriceRequest))]
    [GeneratedCode("System.Xml", "4.6.1067.0")]
    public abstract class WebServiceRequest : ServiceRequest
    {
        public AuthenticationContext AuthenticationInfo;
    }

    [Serializable]
    [XmlType(Namespace = "https://services.lso.com/PricingService/v1_6")]
    [DebuggerStepThrough]
    [GeneratedCode("System.Xml", "4.6.1067.0")]
    [DesignerCategory("code")]
    public class EstimateMultiplePriceRequest : WebServiceRequest
    {
        public EstimatePriceRequestData[] RequestData;
    }
}
