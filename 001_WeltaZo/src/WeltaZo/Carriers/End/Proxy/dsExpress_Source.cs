/*
 * Defines the request message classes that XmlSerializer turns into XML and reads back, each in
 * the namespace set by its XmlType attribute. Each class keeps its values in private fields behind
 * properties whose XmlElement Order values fix the child element order. Every setter stores the
 * new value and then calls RaisePropertyChanged with the property's own name, so code reacting to
 * that call sees the value already in place. Ten of the twelve classes put RequesterID and
 * CertifiedIntermediary at orders 0 and 1 and follow them with their own data.
 * GetExtraServiceRatesRequest and PicNumberRequest use other layouts, and PicNumberRequest is the
 * only class that extends LabelNumberRequest rather than DataValidator.
 */
namespace WeltaZo.Carriers.End.Proxy {
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="www.envmgr.com/LabelService")]
    public partial class PicNumberRequest : LabelNumberRequest {
        
        /// <summary>
        /// PicNumberRequest adds twenty elements, orders 0 to 19, and XmlSerializer writes them
        /// after any elements contributed by LabelNumberRequest, because base-type members are
        /// serialized first. InsuredMail is a string, so a null value drops its element entirely,
        /// unlike the decimal and bool members below, which are always present.
        /// </summary>
        private string insuredMailField;
        
        /// <summary>
        /// Decimal fee fields start at 0 and have no companion Specified flag, so XmlSerializer
        /// always writes them. A request that never sets InsuredMailFee still sends
        /// &lt;InsuredMailFee&gt;0&lt;/InsuredMailFee&gt; rather than leaving the element out.
        /// </summary>
        private decimal insuredMailFeeField;
        
        private decimal restrictedDeliveryFeeField;
        
        /// <summary>
        /// ReturnReceipt is a string, while the regular, electronic and merchandise variants below
        /// are separate bools, each with its own fee. Nothing in the class links these members, so
        /// setting one never clears or changes another.
        /// </summary>
        private string returnReceiptField;
        
        private decimal returnReceiptFeeField;
        
        /// <summary>
        /// Bool option fields start as false and are written as "true" or "false" on every
        /// serialization, so an untouched flag reaches the receiver as an explicit false rather
        /// than as a missing element.
        /// </summary>
        private bool returnReceiptRegularField;
        
        private decimal returnReceiptRegularFeeField;
        
        private bool returnReceiptElectronicField;
        
        private decimal returnReceiptElectronicFeeField;
        
        private bool returnReceiptMerchandiseField;
        
        private decimal returnReceiptMerchandiseFeeField;
        
        /// <summary>
        /// ServiceLevel is free text. No check here limits it to a set of values, and a null value
        /// simply omits the element at order 11.
        /// </summary>
        private string serviceLevelField;
        
        /// <summary>
        /// SundayHolidayDelivery, SundayDelivery and HolidayDelivery are independent flags. The
        /// class lets a caller set any combination, for example all three true, and sends them
        /// exactly as set, at orders 12, 13 and 14.
        /// </summary>
        private bool sundayHolidayDeliveryField;
        
        private bool sundayDeliveryField;
        
        private bool holidayDeliveryField;
        
        private bool noDeliverySaturdayField;
        
        /// <summary>
        /// FacilityID is a string. Null omits the element, while an empty string is written as an
        /// empty &lt;FacilityID /&gt; element, so the two cases look different to the receiver.
        /// </summary>
        private string facilityIDField;
        
        private bool waiverOfSignatureField;
        
        /// <summary>
        /// The field name begins with a lower-case a to match the property AMDelivery. The XML
        /// element name is taken from the property, not the field, so renaming this field leaves
        /// the XML unchanged.
        /// </summary>
        private bool aMDeliveryField;
        
        private decimal aMDeliveryFeeField;
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string InsuredMail {
            // Getters return the stored field with no defaulting or conversion, so a string that
            // was never assigned reads back as null.
            get {
                return this.insuredMailField;
            }
            // Each setter assigns the field before calling RaisePropertyChanged, so anything
            // triggered by that call reads the new value. Swapping the two statements would expose
            // the old value during the call.
            set {
                // No equality test guards the call. Assigning the value a property already holds
                // still calls RaisePropertyChanged, and null is stored without any check.
                this.insuredMailField = value;
                // The string literal must match the property name exactly. Renaming the property
                // without updating this literal leaves the two out of step, and the compiler does
                // not report it.
                this.RaisePropertyChanged("InsuredMail");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public decimal InsuredMailFee {
            get {
                return this.insuredMailFeeField;
            }
            set {
                // Example: setting InsuredMailFee to 2.85m stores 2.85 and later serializes as
                // <InsuredMailFee>2.85</InsuredMailFee>. XmlSerializer formats decimals with the
                // invariant culture, so the separator is a dot whatever the machine's locale.
                this.insuredMailFeeField = value;
                this.RaisePropertyChanged("InsuredMailFee");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public decimal RestrictedDeliveryFee {
            get {
                return this.restrictedDeliveryFeeField;
            }
            set {
                this.restrictedDeliveryFeeField = value;
                this.RaisePropertyChanged("RestrictedDeliveryFee");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string ReturnReceipt {
            get {
                return this.returnReceiptField;
            }
            set {
                this.returnReceiptField = value;
                this.RaisePropertyChanged("ReturnReceipt");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public decimal ReturnReceiptFee {
            get {
                return this.returnReceiptFeeField;
            }
            set {
                this.returnReceiptFeeField = value;
                this.RaisePropertyChanged("ReturnReceiptFee");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public bool ReturnReceiptRegular {
            get {
                return this.returnReceiptRegularField;
            }
            set {
                // Setting ReturnReceiptRegular to true changes only this flag.
                // ReturnReceiptRegularFee keeps whatever value it had, 0 by default, and both are
                // written at orders 5 and 6.
                this.returnReceiptRegularField = value;
                this.RaisePropertyChanged("ReturnReceiptRegular");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public decimal ReturnReceiptRegularFee {
            get {
                return this.returnReceiptRegularFeeField;
            }
            set {
                this.returnReceiptRegularFeeField = value;
                this.RaisePropertyChanged("ReturnReceiptRegularFee");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public bool ReturnReceiptElectronic {
            get {
                return this.returnReceiptElectronicField;
            }
            set {
                this.returnReceiptElectronicField = value;
                this.RaisePropertyChanged("ReturnReceiptElectronic");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public decimal ReturnReceiptElectronicFee {
            get {
                return this.returnReceiptElectronicFeeField;
            }
            set {
                this.returnReceiptElectronicFeeField = value;
                this.RaisePropertyChanged("ReturnReceiptElectronicFee");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public bool ReturnReceiptMerchandise {
            get {
                return this.returnReceiptMerchandiseField;
            }
            set {
                this.returnReceiptMerchandiseField = value;
                this.RaisePropertyChanged("ReturnReceiptMerchandise");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public decimal ReturnReceiptMerchandiseFee {
            get {
                return this.returnReceiptMerchandiseFeeField;
            }
            set {
                this.returnReceiptMerchandiseFeeField = value;
                this.RaisePropertyChanged("ReturnReceiptMerchandiseFee");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string ServiceLevel {
            get {
                return this.serviceLevelField;
            }
            set {
                // ServiceLevel follows the same store-then-notify order as every other setter.
                // Passing null here later removes the element from the output rather than writing
                // an empty one.
                this.serviceLevelField = value;
                this.RaisePropertyChanged("ServiceLevel");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public bool SundayHolidayDelivery {
            get {
                return this.sundayHolidayDeliveryField;
            }
            set {
                this.sundayHolidayDeliveryField = value;
                this.RaisePropertyChanged("SundayHolidayDelivery");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public bool SundayDelivery {
            get {
                return this.sundayDeliveryField;
            }
            set {
                this.sundayDeliveryField = value;
                this.RaisePropertyChanged("SundayDelivery");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public bool HolidayDelivery {
            get {
                return this.holidayDeliveryField;
            }
            set {
                this.holidayDeliveryField = value;
                this.RaisePropertyChanged("HolidayDelivery");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public bool NoDeliverySaturday {
            get {
                return this.noDeliverySaturdayField;
            }
            set {
                // NoDeliverySaturday is written even when false, so the receiver always gets an
                // explicit value for it at order 15.
                this.noDeliverySaturdayField = value;
                this.RaisePropertyChanged("NoDeliverySaturday");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public string FacilityID {
            get {
                return this.facilityIDField;
            }
            set {
                this.facilityIDField = value;
                this.RaisePropertyChanged("FacilityID");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public bool WaiverOfSignature {
            get {
                return this.waiverOfSignatureField;
            }
            set {
                this.waiverOfSignatureField = value;
                this.RaisePropertyChanged("WaiverOfSignature");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public bool AMDelivery {
            get {
                return this.aMDeliveryField;
            }
            set {
                // AMDelivery and AMDeliveryFee are the last two elements, at orders 18 and 19, and
                // together they close the PicNumberRequest body after all base-type elements.
                this.aMDeliveryField = value;
                this.RaisePropertyChanged("AMDelivery");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public decimal AMDeliveryFee {
            get {
                return this.aMDeliveryFeeField;
            }
            set {
                this.aMDeliveryFeeField = value;
                this.RaisePropertyChanged("AMDeliveryFee");
            }
        }
    }

    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="www.envmgr.com/LabelService")]
    public partial class GetExtraServiceRatesRequest : DataValidator {
        
        /// <summary>
        /// GetExtraServiceRatesRequest breaks the common layout. RequestID comes first at order 0
        /// and DateAdvance at order 1, which pushes RequesterID and CertifiedIntermediary to orders
        /// 2 and 3. Code that builds or parses this message by hand must follow that order, not the
        /// one used by the other request classes.
        /// </summary>
        private string requestIDField;
        
        /// <summary>
        /// DateAdvance is an int that starts at 0 and, as a value type, is always written. This
        /// class defines neither its unit nor an allowed range, and accepts negative values as
        /// given.
        /// </summary>
        private int dateAdvanceField;
        
        private string requesterIDField;
        
        /// <summary>
        /// CertifiedIntermediary holds a reference to another serializable type. A null reference
        /// omits the element. When it is set, its own members are serialized as nested children in
        /// their declared order.
        /// </summary>
        private CertifiedIntermediary certifiedIntermediaryField;
        
        /// <summary>
        /// ResponseVersion carries no Order because it is mapped with XmlAttribute. It appears as
        /// an attribute on the request element itself rather than as a child, and no attribute is
        /// written while it is null.
        /// </summary>
        private string responseVersionField;
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string RequestID {
            get {
                return this.requestIDField;
            }
            set {
                this.requestIDField = value;
                this.RaisePropertyChanged("RequestID");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int DateAdvance {
            // The getter returns 0 until a value is assigned, because int fields start at zero and
            // the class defines no constructor that sets another default.
            get {
                return this.dateAdvanceField;
            }
            set {
                this.dateAdvanceField = value;
                this.RaisePropertyChanged("DateAdvance");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string RequesterID {
            get {
                return this.requesterIDField;
            }
            set {
                this.requesterIDField = value;
                this.RaisePropertyChanged("RequesterID");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public CertifiedIntermediary CertifiedIntermediary {
            get {
                return this.certifiedIntermediaryField;
            }
            set {
                this.certifiedIntermediaryField = value;
                this.RaisePropertyChanged("CertifiedIntermediary");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlAttributeAttribute()]
        public string ResponseVersion {
            get {
                return this.responseVersionField;
            }
            set {
                this.responseVersionField = value;
                this.RaisePropertyChanged("ResponseVersion");
            }
        }
    }

    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="www.envmgr.com/LabelService")]
    public partial class DeleteCarrierRequest : DataValidator {
        
        /// <summary>
        /// DeleteCarrierRequest sends RequesterID, CertifiedIntermediary and Carrier at orders 0 to
        /// 2. XmlSerializer requires that if any element member of a type has Order, all of them
        /// do. A new element property added without Order makes building the serializer for this
        /// type throw InvalidOperationException.
        /// </summary>
        private string requesterIDField;
        
        private CertifiedIntermediary certifiedIntermediaryField;
        
        /// <summary>
        /// Carrier is a plain string with no format check. Null omits the element, so a request can
        /// be sent with no Carrier element at all.
        /// </summary>
        private string carrierField;
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string RequesterID {
            get {
                return this.requesterIDField;
            }
            set {
                // As everywhere in this file, the field is written before the notification call
                // and the literal passed is the property's exact name.
                this.requesterIDField = value;
                this.RaisePropertyChanged("RequesterID");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public CertifiedIntermediary CertifiedIntermediary {
            get {
                return this.certifiedIntermediaryField;
            }
            set {
                this.certifiedIntermediaryField = value;
                this.RaisePropertyChanged("CertifiedIntermediary");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string Carrier {
            get {
                return this.carrierField;
            }
            set {
                this.carrierField = value;
                this.RaisePropertyChanged("Carrier");
            }
        }
    }

    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="www.envmgr.com/LabelService")]
    public partial class GetBrandingRequest : DataValidator {
        
        /// <summary>
        /// GetBrandingRequest carries only the two shared members. An instance with both left null
        /// serializes to a GetBrandingRequest element with no children.
        /// </summary>
        private string requesterIDField;
        
        private CertifiedIntermediary certifiedIntermediaryField;
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string RequesterID {
            get {
                return this.requesterIDField;
            }
            set {
                this.requesterIDField = value;
                this.RaisePropertyChanged("RequesterID");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public CertifiedIntermediary CertifiedIntermediary {
            // The getter returns the same reference that was stored, so changes made through it to
            // the CertifiedIntermediary object also appear in this request without calling the
            // setter.
            get {
                return this.certifiedIntermediaryField;
            }
            set {
                this.certifiedIntermediaryField = value;
                this.RaisePropertyChanged("CertifiedIntermediary");
            }
        }
    }

    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="www.envmgr.com/LabelService")]
    public partial class UpdateBrandingRequest : DataValidator {
        
        /// <summary>
        /// UpdateBrandingRequest adds a Branding object at order 2 and SetAsDefault at order 3 to
        /// the shared prefix. The Branding object is serialized as a nested element with its own
        /// members.
        /// </summary>
        private string requesterIDField;
        
        private CertifiedIntermediary certifiedIntermediaryField;
        
        private Branding brandingField;
        
        /// <summary>
        /// SetAsDefault is a bool and is always written, so an update built without touching it
        /// carries &lt;SetAsDefault&gt;false&lt;/SetAsDefault&gt; explicitly.
        /// </summary>
        private bool setAsDefaultField;
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string RequesterID {
            get {
                return this.requesterIDField;
            }
            set {
                this.requesterIDField = value;
                this.RaisePropertyChanged("RequesterID");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public CertifiedIntermediary CertifiedIntermediary {
            get {
                return this.certifiedIntermediaryField;
            }
            set {
                this.certifiedIntermediaryField = value;
                this.RaisePropertyChanged("CertifiedIntermediary");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public Branding Branding {
            get {
                return this.brandingField;
            }
            set {
                // Branding is stored by reference. Assigning null removes the Branding element
                // from the next serialization rather than sending an empty one.
                this.brandingField = value;
                this.RaisePropertyChanged("Branding");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool SetAsDefault {
            get {
                return this.setAsDefaultField;
            }
            set {
                this.setAsDefaultField = value;
                this.RaisePropertyChanged("SetAsDefault");
            }
        }
    }

    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="www.envmgr.com/LabelService")]
    public partial class UpdateNotificationSettingRequest : DataValidator {
        
        /// <summary>
        /// UpdateNotificationSettingRequest matches UpdateBrandingRequest member for member, with
        /// NotificationSetting in the slot Branding fills there. The two classes share no code, so
        /// a layout change to one does not carry over to the other.
        /// </summary>
        private string requesterIDField;
        
        private CertifiedIntermediary certifiedIntermediaryField;
        
        private NotificationSetting notificationSettingField;
        
        /// <summary>
        /// As in UpdateBrandingRequest, this flag sits at order 3 and defaults to an explicit false
        /// on the wire.
        /// </summary>
        private bool setAsDefaultField;
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string RequesterID {
            get {
                return this.requesterIDField;
            }
            set {
                this.requesterIDField = value;
                this.RaisePropertyChanged("RequesterID");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public CertifiedIntermediary CertifiedIntermediary {
            get {
                return this.certifiedIntermediaryField;
            }
            set {
                this.certifiedIntermediaryField = value;
                this.RaisePropertyChanged("CertifiedIntermediary");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public NotificationSetting NotificationSetting {
            get {
                return this.notificationSettingField;
            }
            set {
                this.notificationSettingField = value;
                this.RaisePropertyChanged("NotificationSetting");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool SetAsDefault {
            get {
                return this.setAsDefaultField;
            }
            set {
                this.setAsDefaultField = value;
                this.RaisePropertyChanged("SetAsDefault");
            }
        }
    }

    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="www.envmgr.com/LabelService")]
    public partial class GetNotificationSettingRequest : DataValidator {
        
        /// <summary>
        /// GetNotificationSettingRequest has the same two-member shape as GetBrandingRequest and
        /// serializes the same way. Only the outer type and the element name differ.
        /// </summary>
        private string requesterIDField;
        
        private CertifiedIntermediary certifiedIntermediaryField;
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string RequesterID {
            get {
                return this.requesterIDField;
            }
            set {
                this.requesterIDField = value;
                this.RaisePropertyChanged("RequesterID");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public CertifiedIntermediary CertifiedIntermediary {
            get {
                return this.certifiedIntermediaryField;
            }
            set {
                this.certifiedIntermediaryField = value;
                this.RaisePropertyChanged("CertifiedIntermediary");
            }
        }
    }

    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="www.envmgr.com/LabelService")]
    public partial class GetUrlRequest : DataValidator {
        
        private string requesterIDField;
        
        private CertifiedIntermediary certifiedIntermediaryField;
        
        /// <summary>
        /// URLType is the only element in this file marked IsNullable=true. A null value is written
        /// as &lt;URLType xsi:nil="true" /&gt; instead of being left out, so the receiver always
        /// sees the element.
        /// </summary>
        private string uRLTypeField;
        
        /// <summary>
        /// ApplicationContext has no IsNullable setting, so null omits it. Example: with
        /// RequesterID set and every other member null, the output holds RequesterID, then a nil
        /// URLType, and nothing for CertifiedIntermediary or ApplicationContext.
        /// </summary>
        private string applicationContextField;
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string RequesterID {
            get {
                return this.requesterIDField;
            }
            set {
                this.requesterIDField = value;
                this.RaisePropertyChanged("RequesterID");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public CertifiedIntermediary CertifiedIntermediary {
            get {
                return this.certifiedIntermediaryField;
            }
            set {
                this.certifiedIntermediaryField = value;
                this.RaisePropertyChanged("CertifiedIntermediary");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=2)]
        public string URLType {
            get {
                return this.uRLTypeField;
            }
            set {
                // Assigning an empty string instead of null changes the output from a nil element
                // to an empty <URLType></URLType> element, which a receiver can treat differently.
                this.uRLTypeField = value;
                this.RaisePropertyChanged("URLType");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string ApplicationContext {
            get {
                return this.applicationContextField;
            }
            set {
                this.applicationContextField = value;
                this.RaisePropertyChanged("ApplicationContext");
            }
        }
    }

    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="www.envmgr.com/LabelService")]
    public partial class DeleteBrandingRequest : DataValidator {
        
        /// <summary>
        /// DeleteBrandingRequest names its target with BrandingID at order 2 after the shared
        /// prefix. The ID is a string and is sent exactly as given, including null, which omits it.
        /// </summary>
        private string requesterIDField;
        
        private CertifiedIntermediary certifiedIntermediaryField;
        
        private string brandingIDField;
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string RequesterID {
            get {
                return this.requesterIDField;
            }
            set {
                this.requesterIDField = value;
                this.RaisePropertyChanged("RequesterID");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public CertifiedIntermediary CertifiedIntermediary {
            get {
                return this.certifiedIntermediaryField;
            }
            set {
                this.certifiedIntermediaryField = value;
                this.RaisePropertyChanged("CertifiedIntermediary");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string BrandingID {
            get {
                return this.brandingIDField;
            }
            set {
                this.brandingIDField = value;
                this.RaisePropertyChanged("BrandingID");
            }
        }
    }

    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="www.envmgr.com/LabelService")]
    public partial class DeleteNotificationSettingRequest : DataValidator {
        
        private string requesterIDField;
        
        private CertifiedIntermediary certifiedIntermediaryField;
        
        /// <summary>
        /// NotificationSettingID ends in a capital D here, while CreateShipmentNotificationRequest
        /// uses NotificationSettingId with a lower-case d. Element names follow property names
        /// exactly and XML names are case-sensitive, so these are two different element names.
        /// </summary>
        private string notificationSettingIDField;
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string RequesterID {
            get {
                return this.requesterIDField;
            }
            set {
                this.requesterIDField = value;
                this.RaisePropertyChanged("RequesterID");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public CertifiedIntermediary CertifiedIntermediary {
            get {
                return this.certifiedIntermediaryField;
            }
            set {
                this.certifiedIntermediaryField = value;
                this.RaisePropertyChanged("CertifiedIntermediary");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string NotificationSettingID {
            get {
                return this.notificationSettingIDField;
            }
            set {
                // Like the other ID setters, this accepts any string, so an empty or badly formed
                // ID is only caught, if at all, beyond this class.
                this.notificationSettingIDField = value;
                this.RaisePropertyChanged("NotificationSettingID");
            }
        }
    }

    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="www.envmgr.com/LabelService")]
    public partial class CreateShipmentNotificationRequest : DataValidator {
        
        /// <summary>
        /// CreateShipmentNotificationRequest is the largest class, with 34 elements at orders 0 to
        /// 33. It holds the shared prefix, shipment identifiers and settings at 2 to 8, the sender
        /// block at 9 to 19, the recipient block at 20 to 30, then OrderDetails, ShipDate and
        /// SendEmail.
        /// </summary>
        private string requesterIDField;
        
        private CertifiedIntermediary certifiedIntermediaryField;
        
        /// <summary>
        /// TrackingNumber and Carrier are plain strings at orders 2 and 3. No check here ties the
        /// tracking number's format to the carrier named.
        /// </summary>
        private string trackingNumberField;
        
        private string carrierField;
        
        /// <summary>
        /// WeightOz is a double, unlike the decimal fees in PicNumberRequest, and it is always
        /// written. For example, 12.5 serializes as 12.5, and an unset weight sends 0 rather than
        /// omitting the element.
        /// </summary>
        private double weightOzField;
        
        private string trackingTypeField;
        
        /// <summary>
        /// BrandingID and NotificationSettingId at orders 6 and 7 hold plain string identifiers. No
        /// Branding or NotificationSetting object is embedded in this request.
        /// </summary>
        private string brandingIDField;
        
        private string notificationSettingIdField;
        
        private string emailSenderNameField;
        
        private string fromNameField;
        
        private string fromCompanyField;
        
        /// <summary>
        /// The sender's street lines are named ReturnAddress1 to ReturnAddress3, while the
        /// recipient's are ToAddress1 to ToAddress3. Because element names come from property
        /// names, this mismatch appears in the XML and must be kept as is.
        /// </summary>
        private string returnAddress1Field;
        
        private string returnAddress2Field;
        
        private string returnAddress3Field;
        
        private string fromCityField;
        
        private string fromStateField;
        
        private string fromPostalCodeField;
        
        private string fromCountryField;
        
        private string fromPhoneField;
        
        private string fromEmailField;
        
        /// <summary>
        /// The recipient block mirrors the sender block field for field, from name through email,
        /// in the same relative order, 20 to 30 against 9 to 19.
        /// </summary>
        private string toNameField;
        
        private string toCompanyField;
        
        private string toAddress1Field;
        
        private string toAddress2Field;
        
        private string toAddress3Field;
        
        private string toCityField;
        
        private string toStateField;
        
        private string toPostalCodeField;
        
        private string toCountryField;
        
        private string toPhoneField;
        
        private string toEmailField;
        
        /// <summary>
        /// OrderDetails is a nested object at order 31. A null reference omits it, and when set,
        /// its members appear as children of the OrderDetails element.
        /// </summary>
        private OrderDetails orderDetailsField;
        
        /// <summary>
        /// ShipDate is a non-nullable DateTime, so it is always written. If it is never set, it
        /// holds DateTime.MinValue and that value is sent. XmlSerializer writes it as an
        /// xs:dateTime, and whether an offset or Z suffix appears depends on the value's Kind.
        /// </summary>
        private System.DateTime shipDateField;
        
        /// <summary>
        /// SendEmail is the final element at order 33. Like the other bools, it is sent as an
        /// explicit false unless the caller sets it.
        /// </summary>
        private bool sendEmailField;
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string RequesterID {
            get {
                return this.requesterIDField;
            }
            set {
                this.requesterIDField = value;
                this.RaisePropertyChanged("RequesterID");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public CertifiedIntermediary CertifiedIntermediary {
            get {
                return this.certifiedIntermediaryField;
            }
            set {
                this.certifiedIntermediaryField = value;
                this.RaisePropertyChanged("CertifiedIntermediary");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string TrackingNumber {
            // Each getter in this class returns its stored value as is. The class does not trim,
            // normalize or check any address or contact text.
            get {
                return this.trackingNumberField;
            }
            set {
                this.trackingNumberField = value;
                this.RaisePropertyChanged("TrackingNumber");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string Carrier {
            get {
                return this.carrierField;
            }
            set {
                this.carrierField = value;
                this.RaisePropertyChanged("Carrier");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public double WeightOz {
            get {
                return this.weightOzField;
            }
            set {
                this.weightOzField = value;
                this.RaisePropertyChanged("WeightOz");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string TrackingType {
            get {
                return this.trackingTypeField;
            }
            set {
                this.trackingTypeField = value;
                this.RaisePropertyChanged("TrackingType");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string BrandingID {
            get {
                return this.brandingIDField;
            }
            set {
                this.brandingIDField = value;
                this.RaisePropertyChanged("BrandingID");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string NotificationSettingId {
            get {
                return this.notificationSettingIdField;
            }
            set {
                this.notificationSettingIdField = value;
                this.RaisePropertyChanged("NotificationSettingId");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string EmailSenderName {
            get {
                return this.emailSenderNameField;
            }
            set {
                this.emailSenderNameField = value;
                this.RaisePropertyChanged("EmailSenderName");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string FromName {
            get {
                return this.fromNameField;
            }
            set {
                this.fromNameField = value;
                this.RaisePropertyChanged("FromName");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string FromCompany {
            get {
                return this.fromCompanyField;
            }
            set {
                this.fromCompanyField = value;
                this.RaisePropertyChanged("FromCompany");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string ReturnAddress1 {
            get {
                return this.returnAddress1Field;
            }
            set {
                this.returnAddress1Field = value;
                this.RaisePropertyChanged("ReturnAddress1");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public string ReturnAddress2 {
            get {
                return this.returnAddress2Field;
            }
            set {
                this.returnAddress2Field = value;
                this.RaisePropertyChanged("ReturnAddress2");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public string ReturnAddress3 {
            get {
                return this.returnAddress3Field;
            }
            set {
                this.returnAddress3Field = value;
                this.RaisePropertyChanged("ReturnAddress3");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public string FromCity {
            get {
                return this.fromCityField;
            }
            set {
                this.fromCityField = value;
                this.RaisePropertyChanged("FromCity");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public string FromState {
            get {
                return this.fromStateField;
            }
            set {
                this.fromStateField = value;
                this.RaisePropertyChanged("FromState");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public string FromPostalCode {
            get {
                return this.fromPostalCodeField;
            }
            set {
                this.fromPostalCodeField = value;
                this.RaisePropertyChanged("FromPostalCode");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public string FromCountry {
            get {
                return this.fromCountryField;
            }
            set {
                this.fromCountryField = value;
                this.RaisePropertyChanged("FromCountry");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public string FromPhone {
            get {
                return this.fromPhoneField;
            }
            set {
                this.fromPhoneField = value;
                this.RaisePropertyChanged("FromPhone");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public string FromEmail {
            get {
                return this.fromEmailField;
            }
            set {
                this.fromEmailField = value;
                this.RaisePropertyChanged("FromEmail");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=20)]
        public string ToName {
            get {
                return this.toNameField;
            }
            set {
                this.toNameField = value;
                this.RaisePropertyChanged("ToName");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=21)]
        public string ToCompany {
            get {
                return this.toCompanyField;
            }
            set {
                this.toCompanyField = value;
                this.RaisePropertyChanged("ToCompany");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=22)]
        public string ToAddress1 {
            get {
                return this.toAddress1Field;
            }
            set {
                this.toAddress1Field = value;
                this.RaisePropertyChanged("ToAddress1");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=23)]
        public string ToAddress2 {
            get {
                return this.toAddress2Field;
            }
            set {
                this.toAddress2Field = value;
                this.RaisePropertyChanged("ToAddress2");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=24)]
        public string ToAddress3 {
            get {
                return this.toAddress3Field;
            }
            set {
                this.toAddress3Field = value;
                this.RaisePropertyChanged("ToAddress3");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=25)]
        public string ToCity {
            get {
                return this.toCityField;
            }
            set {
                this.toCityField = value;
                this.RaisePropertyChanged("ToCity");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=26)]
        public string ToState {
            get {
                return this.toStateField;
            }
            set {
                this.toStateField = value;
                this.RaisePropertyChanged("ToState");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=27)]
        public string ToPostalCode {
            get {
                return this.toPostalCodeField;
            }
            set {
                this.toPostalCodeField = value;
                this.RaisePropertyChanged("ToPostalCode");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=28)]
        public string ToCountry {
            get {
                return this.toCountryField;
            }
            set {
                this.toCountryField = value;
                this.RaisePropertyChanged("ToCountry");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=29)]
        public string ToPhone {
            get {
                return this.toPhoneField;
            }
            set {
                this.toPhoneField = value;
                this.RaisePropertyChanged("ToPhone");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=30)]
        public string ToEmail {
            get {
                return this.toEmailField;
            }
            set {
                this.toEmailField = value;
                this.RaisePropertyChanged("ToEmail");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=31)]
        public OrderDetails OrderDetails {
            get {
                return this.orderDetailsField;
            }
            set {
                this.orderDetailsField = value;
                this.RaisePropertyChanged("OrderDetails");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=32)]
        public System.DateTime ShipDate {
            get {
                return this.shipDateField;
            }
            set {
                // Assigning ShipDate stores the DateTime exactly, including its Kind, which then
                // controls how the time-zone part is written during serialization.
                this.shipDateField = value;
                this.RaisePropertyChanged("ShipDate");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=33)]
        public bool SendEmail {
            get {
                return this.sendEmailField;
            }
            set {
                // The setter stores the flag before notifying, so anything reacting to the call
                // already sees the new value.
                this.sendEmailField = value;
                this.RaisePropertyChanged("SendEmail");
            }
        }
    }

    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="www.envmgr.com/LabelService")]
    public partial class CreateNotificationSettingRequest : DataValidator {
        
        /// <summary>
        /// CreateNotificationSettingRequest carries a NotificationSettingProperties object rather
        /// than a NotificationSetting, followed by Reference and SetAsDefault. That makes five
        /// elements, orders 0 to 4, one more than the update request.
        /// </summary>
        private string requesterIDField;
        
        private CertifiedIntermediary certifiedIntermediaryField;
        
        /// <summary>
        /// This nested object is serialized under an element named NotificationSettingProperties,
        /// taken from the property name, and is omitted when null.
        /// </summary>
        private NotificationSettingProperties notificationSettingPropertiesField;
        
        /// <summary>
        /// Reference is a free-form string at order 3. It is sent only when not null and is not
        /// checked here.
        /// </summary>
        private string referenceField;
        
        /// <summary>
        /// SetAsDefault sits at order 4 here, not 3 as in the update requests, because Reference
        /// comes before it.
        /// </summary>
        private bool setAsDefaultField;
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string RequesterID {
            get {
                return this.requesterIDField;
            }
            set {
                this.requesterIDField = value;
                this.RaisePropertyChanged("RequesterID");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public CertifiedIntermediary CertifiedIntermediary {
            get {
                return this.certifiedIntermediaryField;
            }
            set {
                this.certifiedIntermediaryField = value;
                this.RaisePropertyChanged("CertifiedIntermediary");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public NotificationSettingProperties NotificationSettingProperties {
            get {
                return this.notificationSettingPropertiesField;
            }
            set {
                // Storing the reference before notifying matches every other setter, so anything
                // reacting to the call reads the new properties object.
                this.notificationSettingPropertiesField = value;
                this.RaisePropertyChanged("NotificationSettingProperties");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string Reference {
            get {
                return this.referenceField;
            }
            set {
                this.referenceField = value;
                this.RaisePropertyChanged("Reference");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public bool SetAsDefault {
            get {
                return this.setAsDefaultField;
            }
            set {
                // This is the last setter in the file and behaves like the rest: it always stores
                // the value and always notifies, even when the value has not changed.
                this.setAsDefaultField = value;
                this.RaisePropertyChanged("SetAsDefault");
            }
        }
    }
}
