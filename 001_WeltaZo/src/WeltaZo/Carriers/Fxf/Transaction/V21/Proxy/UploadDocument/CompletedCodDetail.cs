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
    public class CompletedCodDetail
    {

        private Money collectionAmountField;

        private CodAdjustmentType adjustmentTypeField;

        private bool adjustmentTypeFieldSpecified;

        [XmlElementAttribute(Order = 0)]
        public Money CollectionAmount
        {
            get
            {
                return this.collectionAmountField;
            }
            set
            {
                this.collectionAmountField = value;
            }
        }

        [XmlElementAttribute(Order = 1)]
        public CodAdjustmentType AdjustmentType
        {
            get
            {
                return this.adjustmentTypeField;
            }
            set
            {
                this.adjustmentTypeField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool AdjustmentTypeSpecified
        {
            get
            {
                return this.adjustmentTypeFieldSpecified;
            }
            set
            {
                this.adjustmentTypeFieldSpecified = value;
            }
        }
    }
}
