/*
 * Holds customs header values that serialize into a single object, one data member per property,
 * with each serialized name set explicitly in its DataMember attribute rather than taken from the
 * property name. Every property is a plain get and set over a private field with no validation or
 * conversion, so whatever a caller assigns is written as is. All members are strings except
 * SdrValue, which is a double. Since EmitDefaultValue keeps its default of true, an untouched
 * instance still writes every key: twelve nulls and one zero.
 */
using System.Runtime.Serialization;


namespace WeltaZo.Carriers.Pbi.Api.Ship.Request
{
    [DataContract]
    public class CustomsInfo
    {
        private string certificateNumber;
        [DataMember(Name = "certificateNumber")]
        public string CertificateNumber
        {
            get
            {
                return certificateNumber;
            }
            set
            {
                certificateNumber = value;
            }
        }
        private string comments;
        [DataMember(Name = "comments")]
        public string Comments
        {
            get
            {
                return comments;
            }
            set
            {
                comments = value;
            }
        }
        /// <summary>
        /// Stored as free text with no format or length check, so a wrong or lower-case code passes
        /// through unchanged.
        /// </summary>
        private string currencyCode;
        [DataMember(Name = "currencyCode")]
        public string CurrencyCode
        {
            get
            {
                return currencyCode;
            }
            set
            {
                currencyCode = value;
            }
        }
        private string eelpfc;
        /// <summary>
        /// The serialized name is the all-capitals EELPFC, unlike the camel-case names of the other
        /// members. Matching is case-sensitive, so changing the case in the attribute changes the
        /// key that is written and read.
        /// </summary>
        [DataMember(Name = "EELPFC")]
        public string EELPFC
        {
            get
            {
                return eelpfc;
            }
            set
            {
                eelpfc = value;
            }
        }
        private string fromCustomsReference;
        [DataMember(Name = "fromCustomsReference")]
        public string FromCustomsReference
        {
            get
            {
                return fromCustomsReference;
            }
            set
            {
                fromCustomsReference = value;
            }
        }
        private string importerCustomsReference;
        [DataMember(Name = "importerCustomsReference")]
        public string ImporterCustomsReference
        {
            get
            {
                return importerCustomsReference;
            }
            set
            {
                importerCustomsReference = value;
            }
        }
        /// <summary>
        /// Kept separate from ImporterCustomsReference, and nothing here ties the two together, so
        /// setting one neither fills nor checks the other.
        /// </summary>
        private string importerCustomsReferenceType;
        [DataMember(Name = "importerCustomsReferenceType")]
        public string ImporterCustomsReferenceType
        {
            get
            {
                return importerCustomsReferenceType;
            }
            set
            {
                importerCustomsReferenceType = value;
            }
        }
        private string insuredNumber;
        [DataMember(Name = "insuredNumber")]
        public string InsuredNumber
        {
            get
            {
                return insuredNumber;
            }
            set
            {
                insuredNumber = value;
            }
        }
        private string invoiceNumber;
        [DataMember(Name = "invoiceNumber")]
        public string InvoiceNumber
        {
            get
            {
                return invoiceNumber;
            }
            set
            {
                invoiceNumber = value;
            }
        }
        private string licenseNumber;
        [DataMember(Name = "licenseNumber")]
        public string LicenseNumber
        {
            get
            {
                return licenseNumber;
            }
            set
            {
                licenseNumber = value;
            }
        }
        private string reasonForExport;
        [DataMember(Name = "reasonForExport")]
        public string ReasonForExport
        {
            get
            {
                return reasonForExport;
            }
            set
            {
                reasonForExport = value;
            }
        }
        /// <summary>
        /// Independent of ReasonForExport; no check here requires this text when a reason is set,
        /// or the reverse.
        /// </summary>
        private string reasonForExportExplanation;
        [DataMember(Name = "reasonForExportExplanation")]
        public string ReasonForExportExplanation
        {
            get
            {
                return reasonForExportExplanation;
            }
            set
            {
                reasonForExportExplanation = value;
            }
        }
        /// <summary>
        /// A plain double rather than a nullable one, so an unset value cannot be told apart from
        /// an explicit 0, and both are serialized as 0.
        /// </summary>
        private double sdrValue;
        [DataMember(Name = "sdrValue")]
        public double SdrValue
        {
            get
            {
                return sdrValue;
            }
            set
            {
                sdrValue = value;
            }
        }
    }
}
