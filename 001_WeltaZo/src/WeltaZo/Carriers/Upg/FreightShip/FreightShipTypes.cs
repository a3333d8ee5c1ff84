using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Upg.FreightShip
{
    /// <summary>
    /// Code en omschrijving
    /// </summary>
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [Serializable]
    [XmlType(Namespace="http://www.dalsalor.com/XMLSchema/XOLTWS/FreightShip/v1.0")]
    public class ImageCodeDescriptionType
    {
		/// <remarks/>
		public string Code;
		/// <remarks/>
		public string Description;
	}
    
	/// <summary>
    /// Type, afbeelding en formaat van een afbeelding of formulier
    /// </summary>
	[GeneratedCode("System.Xml", "4.6.1099.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [Serializable]
    [XmlType(Namespace="http://www.dalsalor.com/XMLSchema/XOLTWS/FreightShip/v1.0")]
    public class ImageFormsType
    {
		/// <remarks/>
		public ImageCodeDescriptionType Type;
        /// <remarks/>
        public string GraphicImage;

        /// <remarks/>
        public ImageCodeDescriptionType Format;
    }

    /// <summary>
    /// Afbeelding of formulier of beide
    /// </summary>
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [Serializable]
    [XmlType(Namespace="http://www.dalsalor.com/XMLSchema/XOLTWS/FreightShip/v1.0")]
    public class DocumentType
    {
        /// <remarks/>
        [XmlElement("Image")]
        public ImageFormsType[] Image;

        /// <remarks/>
        [XmlElement("Forms")]
        public ImageFormsType[] Forms;
	}

	/// <summary>
	/// Waarde met UnitOfMeasurement
	/// </summary>
	[GeneratedCode("System.Xml", "4.6.1099.0")]
	[DebuggerStepThrough]
    [DesignerCategory("code")]
    [Serializable]
    [XmlType(Namespace="http://www.dalsalor.com/XMLSchema/XOLTWS/FreightShip/v1.0")]
    public class FactorType
    {
        /// <remarks/>
        public string Value;

        /// <remarks/>
        public FreightShipUnitOfMeasurementType UnitOfMeasurement;
    }

    /// <summary>
    /// Code en omschrijving van de maateenheid
    /// </summary>
	[GeneratedCode("System.Xml", "4.6.1099.0")]
	[DebuggerStepThrough]
    [DesignerCategory("code")]
    [Serializable]
    [XmlType(Namespace="http://www.dalsalor.com/XMLSchema/XOLTWS/FreightShip/v1.0")]
    public class FreightShipUnitOfMeasurementType
    {
        /// <remarks/>
        public string Code;

        /// <remarks/>
        public string Description;
    }

    /// <summary>
    /// Tarieftype en factor
    /// </summary>
	[GeneratedCode("System.Xml", "4.6.1099.0")]
	[DebuggerStepThrough]
    [DesignerCategory("code")]
    [Serializable]
    [XmlType(Namespace="http://www.dalsalor.com/XMLSchema/XOLTWS/FreightShip/v1.0")]
    public class RateType
    {
        /// <remarks/>
        public ShipCodeDescriptionType Type;

        /// <remarks/>
        public FactorType Factor;
	}

	/// <summary>
	/// Code en omschrijving
	/// </summary>
	[GeneratedCode("System.Xml", "4.6.1099.0")]
	[DebuggerStepThrough]
    [DesignerCategory("code")]
    [Serializable]
    [XmlType(Namespace="http://www.dalsalor.com/XMLSchema/XOLTWS/FreightShip/v1.0")]
    public class ShipCodeDescriptionType
    {
        /// <remarks/>
        public string Code;

        /// <remarks/>
        public string Description;
    }

    /// <summary>
    /// Reden voor voorafgaande autorisatie
    /// </summary>
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [Serializable]
    [XmlType(Namespace="http://www.dalsalor.com/XMLSchema/XOLTWS/FreightShip/v1.0")]
    public class PreAuthReasonType
    {
        /// <remarks/>
        public string Code;

        /// <remarks/>
        public string Description;
    }

    /// <summary>
    /// Status luchtvracht en redenen voor voorafgaande autorisatie
    /// </summary>
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [Serializable]
    [XmlType(Namespace="http://www.dalsalor.com/XMLSchema/XOLTWS/FreightShip/v1.0")]
    public class AirFreightStatusType
    {
        /// <remarks/>
        public StatusType Status;

        /// <remarks/>
        [XmlElement("PreAuthorizationReason")]
        public PreAuthReasonType[] PreAuthorizationReason;
	}
    
    /// <summary>
    /// ShipmentResults parameters/onderdelen
    /// </summary>
	[GeneratedCode("System.Xml", "4.6.1099.0")]
	[DebuggerStepThrough]
    [DesignerCategory("code")]
    [Serializable]
    [XmlType(Namespace="http://www.dalsalor.com/XMLSchema/XOLTWS/FreightShip/v1.0")]
    public class ShipmentResultsType
    {
        /// <remarks/>
        public AirFreightStatusType AirFreightPickupRequest;

        /// <remarks/>
        public string ShipperNumber;
        
        /// <remarks/>
        public string CreationDate;

        /// <remarks/>
        public string CustomerServiceInformation;

        /// <remarks/>
        public string OriginServiceCenterCode;

        /// <remarks/>
        public string DestinationServiceCenterCode;

        /// <remarks/>
        public string LabelServiceCode;

        /// <remarks/>
        public string AirFreightModularID;

        /// <remarks/>
        public string PickupRequestConfirmationNumber;

        /// <remarks/>
        public string DeliveryDate;

        /// <remarks/>
        public string ShipmentNumber;

        /// <remarks/>
        public string BOLID;

        /// <remarks/>
        public string GuaranteedIndicator;

        /// <remarks/>
        public string MinimumChargeAppliedIndicator;

        /// <remarks/>
        [XmlElement("Rate")]
        public RateType[] Rate;

        /// <remarks/>
        public FreightDensityRateType FreightDensityRate;

        /// <remarks/>
        public TotalShipmentChargeType TotalShipmentCharge;

        /// <remarks/>
        public string MinimumBillableWeightAppliedIndicator;

        /// <remarks/>
        public WeightType BillableShipmentWeight;

        /// <remarks/>
        public ShipCodeDescriptionType RatingSchedule;

        /// <remarks/>
        public WeightType DimensionalWeight;

        /// <remarks/>
        public ShipCodeDescriptionType Service;

        /// <remarks/>
        public DocumentType Documents;

        /// <remarks/>
        public string HoldAtAirportPickupDate;

        /// <remarks/>
        public string NextAvailablePickupDate;

        /// <remarks/>
        public TimeInTransitResponseType TimeInTransit;
	}

    /// <summary>
    /// Waarde en &quot;UnitOfMeasurement&quot; onderdelen
    /// </summary>
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [Serializable]
    [XmlType(Namespace="http://www.dalsalor.com/XMLSchema/XOLTWS/FreightShip/v1.0")]
	public class WeightType : object
    {
		/// <remarks/>
		public FreightShipUnitOfMeasurementType UnitOfMeasurement;
        /// <remarks/>
        public string Value;
    }
    
    /// <summary>
    /// Code en omschrijving
    /// </summary>
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [Serializable]
    [XmlType(Namespace="http://www.dalsalor.com/XMLSchema/XOLTWS/Common/v1.0")]
    public class CodeDescriptionType
    {
        /// <remarks/>
        public string Code;

        /// <remarks/>
        public string Description;
    }
    
    /// <summary>
    /// Antwoordstatus, meldingen en transactiereferentie
    /// </summary>
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [Serializable]
    [XmlType(Namespace="http://www.dalsalor.com/XMLSchema/XOLTWS/Common/v1.0")]
    public class ResponseType
    {
        /// <remarks/>
        public CodeDescriptionType ResponseStatus;

        /// <remarks/>
        [XmlElement("Alert")]
        public CodeDescriptionType[] Alert;

        /// <remarks/>
        public TransactionReferenceType TransactionReference;
	}
    
    /// <summary>
    /// Transactie Referentie Onderdelen, zoals opgemerkt in &quot;CustomerContext&quot; en &quot;TransactionIdentifier&quot;
    /// </summary>
	[GeneratedCode("System.Xml", "4.6.1099.0")]
	[DebuggerStepThrough]
    [DesignerCategory("code")]
    [Serializable]
    [XmlType(Namespace="http://www.dalsalor.com/XMLSchema/XOLTWS/Common/v1.0")]
    public class TransactionReferenceType
    {
        /// <remarks/>
        public string CustomerContext;

        /// <remarks/>
        public string TransactionIdentifier;
    }
    
    /// <summary>
    /// Afmetingen
    /// </summary>
	[GeneratedCode("System.Xml", "4.6.1099.0")]
	[DebuggerStepThrough]
    [DesignerCategory("code")]
    [Serializable]
    [XmlType(Namespace="http://www.dalsalor.com/XMLSchema/XOLTWS/FreightShip/v1.0")]
    public class HandlingUnitsDimensionsType
    {
        /// <remarks/>
        public FreightShipUnitOfMeasurementType UnitOfMeasurement;

        /// <remarks/>
        public string Length;

        /// <remarks/>
        public string Width;

        /// <remarks/>
        public string Height;
	}

	/// <summary>
	/// Aantal, type en afmetingen van handling units
	/// </summary>
	[GeneratedCode("System.Xml", "4.6.1099.0")]
	[DebuggerStepThrough]
    [DesignerCategory("code")]
    [Serializable]
    [XmlType(Namespace="http://www.dalsalor.com/XMLSchema/XOLTWS/FreightShip/v1.0")]
    public class HandlingUnitsType
    {
        /// <remarks/>
        public string Quantity;

        /// <remarks/>
        public ShipCodeDescriptionType Type;

        /// <remarks/>
        public HandlingUnitsDimensionsType Dimensions;
	}

	/// <summary>
	/// Fiscale identificatie nummer onderdelen
	/// </summary>
	[GeneratedCode("System.Xml", "4.6.1099.0")]
	[DebuggerStepThrough]
    [DesignerCategory("code")]
    [Serializable]
    [XmlType(Namespace="http://www.dalsalor.com/XMLSchema/XOLTWS/FreightShip/v1.0")]
    public class TaxIDType
    {
        /// <remarks/>
        public TaxIDCodeDescType Type;

        /// <remarks/>
        public string Number;
	}

	/// <summary>
	/// Onderdelen van fiscale identificatie nummertype
	/// </summary>
	[GeneratedCode("System.Xml", "4.6.1099.0")]
	[DebuggerStepThrough]
    [DesignerCategory("code")]
    [Serializable]
    [XmlType(Namespace="http://www.dalsalor.com/XMLSchema/XOLTWS/FreightShip/v1.0")]
    public class TaxIDCodeDescType
    {
        /// <remarks/>
        public string Code;

        /// <remarks/>
        public string Description;
    }

    /// <summary>
    /// Code vergunningnummer
    /// </summary>
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [Serializable]
    [XmlType(Namespace="http://www.dalsalor.com/XMLSchema/XOLTWS/IF/v1.0")]
    public class LicenseType
    {
        /// <remarks/>
        public string Number;

        /// <remarks/>
        public string Date;

        /// <remarks/>
        public string ExceptionCode;
    }

    /// <summary>
    /// Tijdsperiode
    /// </summary>
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [Serializable]
    [XmlType(Namespace="http://www.dalsalor.com/XMLSchema/XOLTWS/IF/v1.0")]
    public class BlanketPeriodType
    {
        /// <remarks/>
        public string BeginDate;

        /// <remarks/>
        public string EndDate;
    }
    
    /// <summary>
    /// Bedrag en omschrijving van overige kosten
    /// </summary>
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [Serializable]
    [XmlType(Namespace="http://www.dalsalor.com/XMLSchema/XOLTWS/IF/v1.0")]
    public class OtherChargesType
    {
        /// <remarks/>
        public string MonetaryValue;

        /// <remarks/>
        public string Description;
    }

    /// <summary>
    /// Kostenbedrag
    /// </summary>
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [Serializable]
    [XmlType(Namespace="http://www.dalsalor.com/XMLSchema/XOLTWS/IF/v1.0")]
    public class IFChargesType
    {
        /// <remarks/>
        public string MonetaryValue;
    }

    /// <summary>
    /// DDTC (ITAR) informatie voor internationale verzending
    /// </summary>
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [Serializable]
    [XmlType(Namespace="http://www.dalsalor.com/XMLSchema/XOLTWS/IF/v1.0")]
    public class DDTCInformationType
    {
        /// <remarks/>
        public string ITARExemptionNumber;

        /// <remarks/>
        public string USMLCategoryCode;

        /// <remarks/>
        public string EligiblePartyIndicator;

        /// <remarks/>
        public string RegistrationNumber;

        /// <remarks/>
        public string Quantity;

        /// <remarks/>
        public UnitOfMeasurementType UnitOfMeasurement;

        /// <remarks/>
        public string SignificantMilitaryEquipmentIndicator;

        /// <remarks/>
        public string ACMNumber;
    }
    
    /// <summary>
    /// Code en omschrijving van de maateenheid
    /// </summary>
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [Serializable]
    [XmlType(Namespace="http://www.dalsalor.com/XMLSchema/XOLTWS/IF/v1.0")]
    public class UnitOfMeasurementType
    {
        /// <remarks/>
        public string Code;

        /// <remarks/>
        public string Description;
    }


    /// <summary>
    /// Vergunningsinfo voor de export aangifte (EEI)
    /// </summary>
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [Serializable]
    [XmlType(Namespace="http://www.dalsalor.com/XMLSchema/XOLTWS/IF/v1.0")]
    public class EEILicenseType
    {
        /// <remarks/>
        public string Number;

        /// <remarks/>
        public string Code;

        /// <remarks/>
        public string LicenseLineValue;

        /// <remarks/>
        public string ECCNNumber;
    }

    /// <summary>
    /// Information about an handling package that has contents
    /// </summary>
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [Serializable]
    [XmlType(Namespace="http://www.dalsalor.com/XMLSchema/XOLTWS/IF/v1.0")]
    public class PackageAssociatedType
    {
        /// <remarks/>
        public string PackageNumber;

        /// <remarks/>
        public string ProductAmount;
    }

    /// <summary>
    /// Details for the Electronic Export Information (EEI)
    /// </summary>
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [Serializable]
    [XmlType(Namespace="http://www.dalsalor.com/XMLSchema/XOLTWS/IF/v1.0")]
    public class ScheduleBType
    {
        /// <remarks/>
        public string Number;

        /// <remarks/>
        [XmlElement("Quantity")]
        public string[] Quantity;

        /// <remarks/>
        [XmlElement("UnitOfMeasurement")]
        public UnitOfMeasurementType[] UnitOfMeasurement;
    }
    
    /// <summary>
    /// Periode voor cost tijdsbestek
    /// </summary>
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [Serializable]
    [XmlType(Namespace="http://www.dalsalor.com/XMLSchema/XOLTWS/IF/v1.0")]
    public class NetCostDateType
    {
        /// <remarks/>
        public string BeginDate;

        /// <remarks/>
        public string EndDate;
    }

    /// <summary>
    /// Waarde vanuit type UnitOfMeasurement
    /// </summary>
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [Serializable]
    [XmlType(Namespace="http://www.dalsalor.com/XMLSchema/XOLTWS/IF/v1.0")]
    public class UnitType
    {
        /// <remarks/>
        public string Number;

        /// <remarks/>
        public UnitOfMeasurementType UnitOfMeasurement;

        /// <remarks/>
        public string Value;
    }

	/// <summary>
	/// Description of the commodity for the invoice
	/// </summary>
	[GeneratedCode("System.Xml", "4.6.1099.0")]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[Serializable]
	[XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/IF/v1.0")]
	public class ProductType
	{
		/// <remarks/>
		[XmlElement("Description")]
		public string[] Description;

		/// <remarks/>
		public UnitType Unit;

		/// <remarks/>
		public string CommodityCode;

        /// <remarks/>
        public string PartNumber;

		/// <remarks/>
		public string OriginCountryCode;

		/// <remarks/>
		public string JointProductionIndicator;

        /// <remarks/>
        public string NetCostCode;

        /// <remarks/>
        public NetCostDateType NetCostDateRange;

		/// <remarks/>
		public string PreferenceCriteria;

        /// <remarks/>
        public string ProducerInfo;

        /// <remarks/>
        public string MarksAndNumbers;

        /// <remarks/>
        public string NumberOfPackagesPerCommodity;

        /// <remarks/>
        public ProductWeightType ProductWeight;

        /// <remarks/>
        public string VehicleID;

        /// <remarks/>
        public ScheduleBType ScheduleB;

        /// <remarks/>
        public string ExportType;

        /// <remarks/>
        public string SEDTotalValue;

        /// <remarks/>
        [XmlArrayItem("FormType", IsNullable=false)]
        public string[] ExcludeFromForm;

		/// <remarks/>
		public string ProductCurrencyCode;

        /// <remarks/>
        [XmlArrayItem("PackageAssociated", IsNullable=false)]
        public PackageAssociatedType[] PackingListInfo;

        /// <remarks/>
        public EEIInformationType EEIInformation;
	}

    /// <summary>
    /// Info about the Sold to party
    /// </summary>
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [Serializable]
    [XmlType(Namespace="http://www.dalsalor.com/XMLSchema/XOLTWS/IF/v1.0")]
    public class SoldToType
    {
        /// <remarks/>
        public string Name;

        /// <remarks/>
        public string AttentionName;

        /// <remarks/>
        public string TaxIdentificationNumber;

        /// <remarks/>
        public PhoneType Phone;

        /// <remarks/>
        public string Option;

        /// <remarks/>
        public AddressType Address;

        /// <remarks/>
        public string EMailAddress;
	}

	/// <summary>
	/// Adres format
	/// </summary>
	[GeneratedCode("System.Xml", "4.6.1099.0")]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[Serializable]
	[XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/IF/v1.0")]
	public class AddressType : object
	{
		/// <remarks/>
		[XmlElement("AddressLine")]
		public string[] AddressLine;

		/// <remarks/>
		public string City;

		/// <remarks/>
		public string StateProvinceCode;

        /// <remarks/>
        public string Town;

        /// <remarks/>
        public string PostalCode;

		/// <remarks/>
		public string CountryCode;
	}

    /// <summary>
    /// Producer party info
    /// </summary>
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [Serializable]
    [XmlType(Namespace="http://www.dalsalor.com/XMLSchema/XOLTWS/IF/v1.0")]
    public class ProducerType
    {
		/// <remarks/>
		public string Option;

        /// <remarks/>
        public string CompanyName;

        /// <remarks/>
        public string TaxIdentificationNumber;

        /// <remarks/>
        public AddressType Address;

		/// <remarks/>
		public string AttentionName;

        /// <remarks/>
        public PhoneType Phone;

        /// <remarks/>
        public string EMailAddress;
	}

    /// <summary>
    /// Info over tussenpersoon
    /// </summary>
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [Serializable]
    [XmlType(Namespace="http://www.dalsalor.com/XMLSchema/XOLTWS/IF/v1.0")]
    public class IntermediateConsigneeType
    {
        /// <remarks/>
        public string CompanyName;

        /// <remarks/>
        public AddressType Address;
    }

    /// <summary>
    /// Code en onderdelen van omschrijving
    /// </summary>
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [Serializable]
    [XmlType(Namespace="http://www.dalsalor.com/XMLSchema/XOLTWS/IF/v1.0")]
    public class UltimateConsigneeTypeType
    {
        /// <remarks/>
        public string Code;

        /// <remarks/>
        public string Description;
	}

	/// <summary>
	/// Uiteindelijk info over de ontvangende partij
	/// </summary>
	[GeneratedCode("System.Xml", "4.6.1099.0")]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[Serializable]
	[XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/IF/v1.0")]
	public class UltimateConsigneeType
	{
		/// <remarks/>
		public string CompanyName;

		/// <remarks/>
		public AddressType Address;

		/// <remarks/>
		[XmlElement("UltimateConsigneeType")]
		public UltimateConsigneeTypeType UltimateConsigneeType1;
	}

	/// <summary>
	/// Info over de doorsturende agent
	/// </summary>
	[GeneratedCode("System.Xml", "4.6.1099.0")]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[Serializable]
	[XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/IF/v1.0")]
	public class ForwardAgentType : object
	{
		/// <remarks/>
		public string CompanyName;

		/// <remarks/>
		public string TaxIdentificationNumber;

		/// <remarks/>
		public AddressType Address;
	}

	/// <summary>
	/// Info wanneer de exporteur de aangifte indient
	/// </summary>
	[GeneratedCode("System.Xml", "4.6.1099.0")]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[Serializable]
	[XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/IF/v1.0")]
	public class ShipperFiledType
	{
		/// <remarks/>
		public string Code;

		/// <remarks/>
		public string Description;

		/// <remarks/>
		public string PreDepartureITNNumber;

		/// <remarks/>
		public string ExemptionLegend;
	}

    /// <summary>
    /// Info voor indiening door DALSALOR
    /// </summary>
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [Serializable]
    [XmlType(Namespace="http://www.dalsalor.com/XMLSchema/XOLTWS/IF/v1.0")]
    public class DALSALORFiledType
    {
        /// <remarks/>
        public POAType POA;
    }
    
	/// <summary>
	/// Info over  filing opties
	/// </summary>
	[GeneratedCode("System.Xml", "4.6.1099.0")]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[Serializable]
	[XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/IF/v1.0")]
	public class EEIFilingOptionType
	{
		/// <remarks/>
		public string Code;

		/// <remarks/>
		public string EMailAddress;

        /// <remarks/>
        public string Description;

        /// <remarks/>
        public DALSALORFiledType DALSALORFiled;

        /// <remarks/>
        public ShipperFiledType ShipperFiled;
	}

}
