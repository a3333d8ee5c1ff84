namespace WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.ComponentModel;

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/uploaddocument/v19")]
    public class CompletedPackageDetail
    {

        private string sequenceNumberField;

        private TrackingId[] trackingIdsField;

        private string groupNumberField;

        private OversizeClassType oversizeClassField;

        private bool oversizeClassFieldSpecified;

        private PackageRating packageRatingField;

        private SpecialServiceDescription[] specialServiceDescriptionsField;

        private PackageOperationalDetail operationalDetailField;

        private ShippingDocument labelField;

        private ShippingDocument[] packageDocumentsField;

        private CodReturnPackageDetail codReturnDetailField;

        private SignatureOptionType signatureOptionField;

        private bool signatureOptionFieldSpecified;

        private Weight dryIceWeightField;

        private CompletedHazardousPackageDetail hazardousPackageDetailField;

        [XmlElementAttribute(DataType = "positiveInteger", Order = 0)]
        public string SequenceNumber
        {
            get
            {
                return this.sequenceNumberField;
            }
            set
            {
                this.sequenceNumberField = value;
            }
        }

        [XmlElementAttribute("TrackingIds", Order = 1)]
        public TrackingId[] TrackingIds
        {
            get
            {
                return this.trackingIdsField;
            }
            set
            {
                this.trackingIdsField = value;
            }
        }

        [XmlElementAttribute(DataType = "nonNegativeInteger", Order = 2)]
        public string GroupNumber
        {
            get
            {
                return this.groupNumberField;
            }
            set
            {
                this.groupNumberField = value;
            }
        }

        [XmlElementAttribute(Order = 3)]
        public OversizeClassType OversizeClass
        {
            get
            {
                return this.oversizeClassField;
            }
            set
            {
                this.oversizeClassField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool OversizeClassSpecified
        {
            get
            {
                return this.oversizeClassFieldSpecified;
            }
            set
            {
                this.oversizeClassFieldSpecified = value;
            }
        }

        [XmlElementAttribute(Order = 4)]
        public PackageRating PackageRating
        {
            get
            {
                return this.packageRatingField;
            }
            set
            {
                this.packageRatingField = value;
            }
        }

        [XmlElementAttribute("SpecialServiceDescriptions", Order = 5)]
        public SpecialServiceDescription[] SpecialServiceDescriptions
        {
            get
            {
                return this.specialServiceDescriptionsField;
            }
            set
            {
                this.specialServiceDescriptionsField = value;
            }
        }

        [XmlElementAttribute(Order = 6)]
        public PackageOperationalDetail OperationalDetail
        {
            get
            {
                return this.operationalDetailField;
            }
            set
            {
                this.operationalDetailField = value;
            }
        }

        [XmlElementAttribute(Order = 7)]
        public ShippingDocument Label
        {
            get
            {
                return this.labelField;
            }
            set
            {
                this.labelField = value;
            }
        }

        [XmlElementAttribute("PackageDocuments", Order = 8)]
        public ShippingDocument[] PackageDocuments
        {
            get
            {
                return this.packageDocumentsField;
            }
            set
            {
                this.packageDocumentsField = value;
            }
        }

        [XmlElementAttribute(Order = 9)]
        public CodReturnPackageDetail CodReturnDetail
        {
            get
            {
                return this.codReturnDetailField;
            }
            set
            {
                this.codReturnDetailField = value;
            }
        }

        [XmlElementAttribute(Order = 10)]
        public SignatureOptionType SignatureOption
        {
            get
            {
                return this.signatureOptionField;
            }
            set
            {
                this.signatureOptionField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool SignatureOptionSpecified
        {
            get
            {
                return this.signatureOptionFieldSpecified;
            }
            set
            {
                this.signatureOptionFieldSpecified = value;
            }
        }

        [XmlElementAttribute(Order = 11)]
        public Weight DryIceWeight
        {
            get
            {
                return this.dryIceWeightField;
            }
            set
            {
                this.dryIceWeightField = value;
            }
        }

        [XmlElementAttribute(Order = 12)]
        public CompletedHazardousPackageDetail HazardousPackageDetail
        {
            get
            {
                return this.hazardousPackageDetailField;
            }
            set
            {
                this.hazardousPackageDetailField = value;
            }
        }
    }
}
