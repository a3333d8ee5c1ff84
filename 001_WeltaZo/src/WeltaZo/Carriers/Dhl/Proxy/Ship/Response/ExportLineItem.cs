/*
 * Describes one line of goods in an export declaration as XmlSerializer reads and writes it. It
 * covers numbering, quantity and unit, description, declared value, trade and licence codes, two
 * weights, country of manufacture, and nested lists of references and customs paperwork. Each
 * property only stores and returns its backing field, so no validation or conversion happens here.
 * IsDomestic and the import-tax element each have a companion Specified flag, which the serializer
 * checks when writing and sets when reading. Reference-typed properties left null are omitted,
 * while the decimal Value is always written. The nested objects are the sibling classes in this
 * namespace.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Dhl.Proxy.Ship.Response
{
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.dhl.com/datatypes_global")]
    [global::System.CodeDom.Compiler.GeneratedCode("xsd", "4.6.1055.0")]
    public class ExportLineItem
    {
        private string lineNumberField;

        private string quantityField;

        private QuantityUnit quantityUnitField;

        private string descriptionField;

        private decimal valueField;

        private YesNo isDomesticField;

        /// <summary>
        /// Backing store for IsDomesticSpecified. It starts false on a new instance, so IsDomestic
        /// stays out of the XML until this is set to true.
        /// </summary>
        private bool isDomesticFieldSpecified;

        private string commodityCodeField;

        private string scheduleBField;

        private string eCCNField;

        private ExportLineItemWeight weightField;

        private ExportLineItemGrossWeight grossWeightField;

        private ExportLineItemLicense licenseField;

        private string licenseSymbolField;

        private string manufactureCountryCodeField;

        private string manufactureCountryNameField;

        private ImportTaxManagedOutsideDhlExpress importTaxManagedOutsideDhlExpressField;

        /// <summary>
        /// Companion to the import-tax field above. Like isDomesticFieldSpecified, it defaults to
        /// false and so suppresses that element until it is set.
        /// </summary>
        private bool importTaxManagedOutsideDhlExpressFieldSpecified;

        private AdditionalInformationType additionalInformationField;

        private string importCommodityCodeField;

        private ItemReferences itemReferencesField;

        private CustomsPaperworks customsPaperworksField;

        /// <summary>
        /// The schema's positiveInteger type is carried here as a string, so code that needs the
        /// number must parse it itself, for example turning the text "3" into the third line.
        /// </summary>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "positiveInteger")]
        public string LineNumber
        {
            get
            {
                return lineNumberField;
            }
            set
            {
                lineNumberField = value;
            }
        }

        /// <summary>
        /// Uses the same string representation as LineNumber. Read it together with QuantityUnit to
        /// know what the count is measured in.
        /// </summary>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "positiveInteger")]
        public string Quantity
        {
            get
            {
                return quantityField;
            }
            set
            {
                quantityField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public QuantityUnit QuantityUnit
        {
            get
            {
                return quantityUnitField;
            }
            set
            {
                quantityUnitField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Description
        {
            get
            {
                return descriptionField;
            }
            set
            {
                descriptionField = value;
            }
        }

        /// <summary>
        /// As a decimal with no Specified companion, Value is always written. An instance whose
        /// value was never assigned therefore emits 0 rather than leaving the element out.
        /// </summary>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public decimal Value
        {
            get
            {
                return valueField;
            }
            set
            {
                valueField = value;
            }
        }

        /// <summary>
        /// Written only when IsDomesticSpecified is true. When reading, the serializer sets that
        /// flag if the element is present, so a false flag after reading means the element was
        /// absent.
        /// </summary>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public YesNo IsDomestic
        {
            get
            {
                return isDomesticField;
            }
            set
            {
                isDomesticField = value;
            }
        }

        /// <summary>
        /// XmlIgnore keeps the flag itself out of the XML. The serializer finds it by name, as the
        /// property name followed by Specified.
        /// </summary>
        [XmlIgnore]
        public bool IsDomesticSpecified
        {
            get
            {
                return isDomesticFieldSpecified;
            }
            set
            {
                isDomesticFieldSpecified = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CommodityCode
        {
            get
            {
                return commodityCodeField;
            }
            set
            {
                commodityCodeField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ScheduleB
        {
            get
            {
                return scheduleBField;
            }
            set
            {
                scheduleBField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ECCN
        {
            get
            {
                return eCCNField;
            }
            set
            {
                eCCNField = value;
            }
        }

        /// <summary>
        /// Weight and GrossWeight use two separate inline types of the same shape, so a value from
        /// one cannot be assigned to the other without copying its fields. A null value drops the
        /// element entirely.
        /// </summary>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ExportLineItemWeight Weight
        {
            get
            {
                return weightField;
            }
            set
            {
                weightField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ExportLineItemGrossWeight GrossWeight
        {
            get
            {
                return grossWeightField;
            }
            set
            {
                grossWeightField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ExportLineItemLicense License
        {
            get
            {
                return licenseField;
            }
            set
            {
                licenseField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string LicenseSymbol
        {
            get
            {
                return licenseSymbolField;
            }
            set
            {
                licenseSymbolField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ManufactureCountryCode
        {
            get
            {
                return manufactureCountryCodeField;
            }
            set
            {
                manufactureCountryCodeField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ManufactureCountryName
        {
            get
            {
                return manufactureCountryNameField;
            }
            set
            {
                manufactureCountryNameField = value;
            }
        }

        /// <summary>
        /// Like IsDomestic, this element is written only when its Specified companion below is
        /// true.
        /// </summary>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ImportTaxManagedOutsideDhlExpress ImportTaxManagedOutsideDhlExpress
        {
            get
            {
                return importTaxManagedOutsideDhlExpressField;
            }
            set
            {
                importTaxManagedOutsideDhlExpressField = value;
            }
        }

        /// <summary>
        /// Set this to true after assigning ImportTaxManagedOutsideDhlExpress; otherwise the
        /// assignment is silently left out of the serialized XML.
        /// </summary>
        [XmlIgnore]
        public bool ImportTaxManagedOutsideDhlExpressSpecified
        {
            get
            {
                return importTaxManagedOutsideDhlExpressFieldSpecified;
            }
            set
            {
                importTaxManagedOutsideDhlExpressFieldSpecified = value;
            }
        }

        /// <summary>
        /// Reuses the shared free-text list type, so its lines appear as repeated child elements
        /// nested inside this element.
        /// </summary>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public AdditionalInformationType AdditionalInformation
        {
            get
            {
                return additionalInformationField;
            }
            set
            {
                additionalInformationField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ImportCommodityCode
        {
            get
            {
                return importCommodityCodeField;
            }
            set
            {
                importCommodityCodeField = value;
            }
        }

        /// <summary>
        /// Holds the item's references under one wrapper element whose children are repeated
        /// ItemReference elements.
        /// </summary>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ItemReferences ItemReferences
        {
            get
            {
                return itemReferencesField;
            }
            set
            {
                itemReferencesField = value;
            }
        }

        /// <summary>
        /// A null value omits the wrapper element. Assigning an instance whose array is null still
        /// writes an empty CustomsPaperworks element.
        /// </summary>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CustomsPaperworks CustomsPaperworks
        {
            get
            {
                return customsPaperworksField;
            }
            set
            {
                customsPaperworksField = value;
            }
        }
    }
}
