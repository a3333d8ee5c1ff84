using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Ggi.Proxy.Abol
{
    /// <summary>
    /// The body is wrapped in an AbolRateResponse element, and the rate results sit inside it as a
    /// single array member.
    /// </summary>
    [DebuggerStepThrough, GeneratedCode("System.ServiceModel", "4.0.0.0"), EditorBrowsable(EditorBrowsableState.Advanced), MessageContract(IsWrapped=true, WrapperName="AbolRateResponse", WrapperNamespace="http://abolsoft.com/webservices/")]
    public class AbolRateResponse
    {
        /// <summary>
        /// With no XmlArray attribute, a null array is left out of the message rather than written
        /// as a nil element. Because IsNullable is false on the items, a null entry is not written
        /// as an xsi:nil item.
        /// </summary>
        [MessageBodyMember(Namespace="http://abolsoft.com/webservices/", Order=0), XmlArrayItem(IsNullable=false)]
        public Rate_Result[] AbolRateResult;

        /// <summary>
        /// Leaves AbolRateResult null, for a serializer to fill in or for the caller to set
        /// afterwards.
        /// </summary>
        public AbolRateResponse()
        {
        }

        public AbolRateResponse(Rate_Result[] AbolRateResult)
        {
            // Arrays are reference types, so later changes the caller makes to the passed array
            // also show in this message.
            this.AbolRateResult = AbolRateResult;
        }
    }
    /// <summary>
    /// WrapperName AbolShipperSignup is the element the service sees, so renaming the class does
    /// not change the message, but editing WrapperName does.
    /// </summary>
    [DebuggerStepThrough, EditorBrowsable(EditorBrowsableState.Advanced), GeneratedCode("System.ServiceModel", "4.0.0.0"), MessageContract(IsWrapped=true, WrapperName="AbolShipperSignup", WrapperNamespace="http://abolsoft.com/webservices/")]
    public class AbolShipperSignupRequest
    {
        /// <summary>
        /// With IsNullable true, a null AddShipper is written as an element marked xsi:nil="true"
        /// instead of being dropped, so the wrapper always carries an AddShipper child.
        /// </summary>
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://abolsoft.com/webservices/", Order=0)]
        public AddShipper_Request AddShipper;

        public AbolShipperSignupRequest()
        {
        }

        public AbolShipperSignupRequest(AddShipper_Request AddShipper)
        {
            this.AddShipper = AddShipper;
        }
    }
    [DebuggerStepThrough, GeneratedCode("System.ServiceModel", "4.0.0.0"), MessageContract(IsWrapped=true, WrapperName="AbolShipperSignupResponse", WrapperNamespace="http://abolsoft.com/webservices/"), EditorBrowsable(EditorBrowsableState.Advanced)]
    public class AbolShipperSignupResponse
    {
        /// <summary>
        /// A null AddShipperResponse from the service arrives as a nil element and deserializes to
        /// null here, so callers should check it before use.
        /// </summary>
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://abolsoft.com/webservices/", Order=0)]
        public AddShipper_Response AddShipperResponse;

        public AbolShipperSignupResponse()
        {
        }

        public AbolShipperSignupResponse(AddShipper_Response AddShipperResponse)
        {
            this.AddShipperResponse = AddShipperResponse;
        }
    }
    /// <summary>
    /// Carries the same AbolImportOrderRequest payload type as AbolOrderOMRequest, but the
    /// AbolOrder wrapper name addresses a different operation.
    /// </summary>
    [DebuggerStepThrough, GeneratedCode("System.ServiceModel", "4.0.0.0"), EditorBrowsable(EditorBrowsableState.Advanced), MessageContract(IsWrapped=true, WrapperName="AbolOrder", WrapperNamespace="http://abolsoft.com/webservices/")]
    public class AbolOrderRequest
    {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://abolsoft.com/webservices/", Order=0)]
        public AbolImportOrderRequest AbolImportOrder;

        public AbolOrderRequest()
        {
        }

        public AbolOrderRequest(AbolImportOrderRequest AbolImportOrder)
        {
            this.AbolImportOrder = AbolImportOrder;
        }
    }
    [DebuggerStepThrough, EditorBrowsable(EditorBrowsableState.Advanced), GeneratedCode("System.ServiceModel", "4.0.0.0"), MessageContract(IsWrapped=true, WrapperName="AbolShipment", WrapperNamespace="http://abolsoft.com/webservices/")]
    public class AbolShipmentRequest
    {
        /// <summary>
        /// The element on the wire is named AbolShip, after the field, inside the AbolShipment
        /// wrapper.
        /// </summary>
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://abolsoft.com/webservices/", Order=0)]
        public AbolApiShipmentRequest AbolShip;

        public AbolShipmentRequest()
        {
        }

        public AbolShipmentRequest(AbolApiShipmentRequest AbolShip)
        {
            this.AbolShip = AbolShip;
        }
    }
    [DebuggerStepThrough, GeneratedCode("System.ServiceModel", "4.0.0.0"), MessageContract(IsWrapped=true, WrapperName="AbolShipmentResponse", WrapperNamespace="http://abolsoft.com/webservices/"), EditorBrowsable(EditorBrowsableState.Advanced)]
    public class AbolShipmentResponse
    {
        /// <summary>
        /// A nil AbolShipResponse element from the service deserializes to a null field rather than
        /// an empty object.
        /// </summary>
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://abolsoft.com/webservices/", Order=0)]
        public AbolApiShipmentResponse AbolShipResponse;

        public AbolShipmentResponse()
        {
        }

        public AbolShipmentResponse(AbolApiShipmentResponse AbolShipResponse)
        {
            this.AbolShipResponse = AbolShipResponse;
        }
    }
    /// <summary>
    /// Track requests are wrapped in AbolTrackPackage, and the payload element takes the field name
    /// AbolTrack.
    /// </summary>
    [DebuggerStepThrough, EditorBrowsable(EditorBrowsableState.Advanced), GeneratedCode("System.ServiceModel", "4.0.0.0"), MessageContract(IsWrapped=true, WrapperName="AbolTrackPackage", WrapperNamespace="http://abolsoft.com/webservices/")]
    public class AbolTrackPackageRequest
    {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://abolsoft.com/webservices/", Order=0)]
        public AbolApiTrackRequest AbolTrack;

        public AbolTrackPackageRequest()
        {
        }

        public AbolTrackPackageRequest(AbolApiTrackRequest AbolTrack)
        {
            this.AbolTrack = AbolTrack;
        }
    }
    [DebuggerStepThrough, MessageContract(IsWrapped=true, WrapperName="AbolTrackPackageResponse", WrapperNamespace="http://abolsoft.com/webservices/"), EditorBrowsable(EditorBrowsableState.Advanced), GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public class AbolTrackPackageResponse
    {
        /// <summary>
        /// XML names are case-sensitive, so the field name AbolTrackResponse must match the
        /// response element exactly for deserialization to fill it.
        /// </summary>
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://abolsoft.com/webservices/", Order=0)]
        public AbolApiTrackResponse AbolTrackResponse;

        public AbolTrackPackageResponse()
        {
        }

        public AbolTrackPackageResponse(AbolApiTrackResponse AbolTrackResponse)
        {
            this.AbolTrackResponse = AbolTrackResponse;
        }
    }
    [DebuggerStepThrough, MessageContract(IsWrapped=true, WrapperName="AbolVoidPackageResponse", WrapperNamespace="http://abolsoft.com/webservices/"), GeneratedCode("System.ServiceModel", "4.0.0.0"), EditorBrowsable(EditorBrowsableState.Advanced)]
    public class AbolVoidPackageResponse
    {
        /// <summary>
        /// A null AbolVoidResponse is written or read as a nil element, because IsNullable is true.
        /// </summary>
        [MessageBodyMember(Namespace="http://abolsoft.com/webservices/", Order=0), XmlElement(IsNullable=true)]
        public AbolApiVoidResponse AbolVoidResponse;

        public AbolVoidPackageResponse()
        {
        }

        public AbolVoidPackageResponse(AbolApiVoidResponse AbolVoidResponse)
        {
            this.AbolVoidResponse = AbolVoidResponse;
        }
    }
    /// <summary>
    /// The wrapper is AbolCloseOut with a capital O, while the payload element is AbolCloseout with
    /// a lowercase o. Both spellings are matched exactly on the wire, so neither can be normalized.
    /// </summary>
    [DebuggerStepThrough, EditorBrowsable(EditorBrowsableState.Advanced), MessageContract(IsWrapped=true, WrapperName="AbolCloseOut", WrapperNamespace="http://abolsoft.com/webservices/"), GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public class AbolCloseOutRequest
    {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://abolsoft.com/webservices/", Order=0)]
        public AbolApiCloseOutRequest AbolCloseout;

        public AbolCloseOutRequest()
        {
        }

        public AbolCloseOutRequest(AbolApiCloseOutRequest AbolCloseout)
        {
            this.AbolCloseout = AbolCloseout;
        }
    }
    [DebuggerStepThrough, MessageContract(IsWrapped=true, WrapperName="AbolCloseOutResponse", WrapperNamespace="http://abolsoft.com/webservices/"), GeneratedCode("System.ServiceModel", "4.0.0.0"), EditorBrowsable(EditorBrowsableState.Advanced)]
    public class AbolCloseOutResponse
    {
        /// <summary>
        /// C# does not allow a member to share its enclosing type's name, so the field ends in 1,
        /// and Name maps it back to the AbolCloseoutResponse element.
        /// </summary>
        [MessageBodyMember(Name="AbolCloseoutResponse", Namespace="http://abolsoft.com/webservices/", Order=0), XmlElement(IsNullable=true)]
        public AbolApiCloseOutResponse AbolCloseoutResponse1;

        public AbolCloseOutResponse()
        {
        }

        public AbolCloseOutResponse(AbolApiCloseOutResponse AbolCloseoutResponse1)
        {
            this.AbolCloseoutResponse1 = AbolCloseoutResponse1;
        }
    }
    [DebuggerStepThrough, GeneratedCode("System.ServiceModel", "4.0.0.0"), EditorBrowsable(EditorBrowsableState.Advanced), MessageContract(IsWrapped=true, WrapperName="AbolSimpleShipment", WrapperNamespace="http://abolsoft.com/webservices/")]
    public class AbolSimpleShipmentRequest
    {
        /// <summary>
        /// The payload element is AbolSimpleShipment, the same text as its field name, inside the
        /// AbolSimpleShipment wrapper.
        /// </summary>
        [MessageBodyMember(Namespace="http://abolsoft.com/webservices/", Order=0), XmlElement(IsNullable=true)]
        public AbolApiSimpleShipment AbolSimpleShipment;

        public AbolSimpleShipmentRequest()
        {
        }

        public AbolSimpleShipmentRequest(AbolApiSimpleShipment AbolSimpleShipment)
        {
            this.AbolSimpleShipment = AbolSimpleShipment;
        }
    }
    [DebuggerStepThrough, MessageContract(IsWrapped=true, WrapperName="AbolSimpleShipmentResponse", WrapperNamespace="http://abolsoft.com/webservices/"), EditorBrowsable(EditorBrowsableState.Advanced), GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public class AbolSimpleShipmentResponse
    {
        /// <summary>
        /// As with the close-out response, Name restores the element name
        /// AbolSimpleShipmentResponse that the field cannot use because its class has that name.
        /// </summary>
        [XmlElement(IsNullable=true), MessageBodyMember(Name="AbolSimpleShipmentResponse", Namespace="http://abolsoft.com/webservices/", Order=0)]
        public AbolApiSimpleShipmentResponse AbolSimpleShipmentResponse1;

        public AbolSimpleShipmentResponse()
        {
        }

        public AbolSimpleShipmentResponse(AbolApiSimpleShipmentResponse AbolSimpleShipmentResponse1)
        {
            this.AbolSimpleShipmentResponse1 = AbolSimpleShipmentResponse1;
        }
    }
    [DebuggerStepThrough, MessageContract(IsWrapped=true, WrapperName="AbolSimpleRate", WrapperNamespace="http://abolsoft.com/webservices/"), GeneratedCode("System.ServiceModel", "4.0.0.0"), EditorBrowsable(EditorBrowsableState.Advanced)]
    public class AbolSimpleRateRequest1
    {
        /// <summary>
        /// Field, field type and wrapper element are all named AbolSimpleRate, so the payload
        /// appears as an AbolSimpleRate element nested inside an AbolSimpleRate wrapper.
        /// </summary>
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://abolsoft.com/webservices/", Order=0)]
        public AbolSimpleRate AbolSimpleRate;

        public AbolSimpleRateRequest1()
        {
        }

        public AbolSimpleRateRequest1(AbolSimpleRate AbolSimpleRate)
        {
            this.AbolSimpleRate = AbolSimpleRate;
        }
    }
    [DebuggerStepThrough, GeneratedCode("System.ServiceModel", "4.0.0.0"), EditorBrowsable(EditorBrowsableState.Advanced), MessageContract(IsWrapped=true, WrapperName="AbolSimpleRateResponse", WrapperNamespace="http://abolsoft.com/webservices/")]
    public class AbolSimpleRateResponse
    {
        /// <summary>
        /// Serialized as an AbolSimpleRateResponse element holding one SimpleRateResult child per
        /// entry. With XmlArray IsNullable true, a null array is written as a nil element, unlike
        /// AbolRateResult above. Null entries are not written as nil items.
        /// </summary>
        [XmlArrayItem("SimpleRateResult", IsNullable=false), MessageBodyMember(Name="AbolSimpleRateResponse", Namespace="http://abolsoft.com/webservices/", Order=0), XmlArray(IsNullable=true)]
        public Simple_RateResult[] AbolSimpleRateResponse1;

        public AbolSimpleRateResponse()
        {
        }

        public AbolSimpleRateResponse(Simple_RateResult[] AbolSimpleRateResponse1)
        {
            this.AbolSimpleRateResponse1 = AbolSimpleRateResponse1;
        }
    }
    /// <summary>
    /// Sends the same payload as AbolOrderRequest under the AbolOrderOM wrapper, so the choice
    /// between the two classes selects the operation, not the data.
    /// </summary>
    [DebuggerStepThrough, MessageContract(IsWrapped=true, WrapperName="AbolOrderOM", WrapperNamespace="http://abolsoft.com/webservices/"), EditorBrowsable(EditorBrowsableState.Advanced), GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public class AbolOrderOMRequest
    {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://abolsoft.com/webservices/", Order=0)]
        public AbolImportOrderRequest AbolImportOrder;

        public AbolOrderOMRequest()
        {
        }

        public AbolOrderOMRequest(AbolImportOrderRequest AbolImportOrder)
        {
            this.AbolImportOrder = AbolImportOrder;
        }
    }
    [DebuggerStepThrough, EditorBrowsable(EditorBrowsableState.Advanced), MessageContract(IsWrapped=true, WrapperName="AbolOrderOMResponse", WrapperNamespace="http://abolsoft.com/webservices/"), GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public class AbolOrderOMResponse
    {
        /// <summary>
        /// Unlike the other single members, this one has no XmlElement IsNullable setting. Under
        /// XmlSerializer, a null AbolOrderOMResult is therefore omitted rather than sent as a nil
        /// element.
        /// </summary>
        [MessageBodyMember(Namespace="http://abolsoft.com/webservices/", Order=0)]
        public AbolImportOrderResponse AbolOrderOMResult;

        public AbolOrderOMResponse()
        {
        }

        /// <summary>
        /// Stores the given AbolImportOrderResponse reference as the result, without copying it.
        /// </summary>
        public AbolOrderOMResponse(AbolImportOrderResponse AbolOrderOMResult)
        {
            this.AbolOrderOMResult = AbolOrderOMResult;
        }
    }
}
