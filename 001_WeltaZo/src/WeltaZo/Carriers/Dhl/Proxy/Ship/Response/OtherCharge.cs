/*
 * Describes one extra charge as a caption, an amount and a charge kind. XmlSerializer maps each of
 * these to an unqualified child element, and the accessors only store and return their backing
 * fields.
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
    public class OtherCharge
    {
        /// <summary>
        /// Free-form caption text, stored as given. Null leaves the element out.
        /// </summary>
        private string otherChargeCaptionField;

        private decimal otherChargeValueField;

        private OtherChargeType otherChargeTypeField;

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string OtherChargeCaption
        {
            get
            {
                return otherChargeCaptionField;
            }
            set
            {
                otherChargeCaptionField = value;
            }
        }

        /// <summary>
        /// A decimal with no Specified companion, so it is always written. An instance whose amount
        /// was never assigned emits 0 instead of omitting the element.
        /// </summary>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public decimal OtherChargeValue
        {
            get
            {
                return otherChargeValueField;
            }
            set
            {
                otherChargeValueField = value;
            }
        }

        /// <summary>
        /// Nothing here checks the kind against the caption or the amount, so any combination is
        /// serialized exactly as set.
        /// </summary>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public OtherChargeType OtherChargeType
        {
            get
            {
                return otherChargeTypeField;
            }
            set
            {
                otherChargeTypeField = value;
            }
        }
    }
}
