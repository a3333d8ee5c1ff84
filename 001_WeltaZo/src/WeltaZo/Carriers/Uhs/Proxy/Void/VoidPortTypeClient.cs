using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;


namespace WeltaZo.Carriers.Uhs.Proxy.Void
{
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough]
    public class VoidPortTypeClient : ClientBase<IVoidPortType>, IVoidPortType
    {
        public VoidPortTypeClient()
        {
        }

        public VoidPortTypeClient(string endpointConfigurationName) : base(endpointConfigurationName)
        {
        }

        public VoidPortTypeClient(string endpointConfigurationName, string remoteAddress) : base(endpointConfigurationName, remoteAddress)
        {
        }

        public VoidPortTypeClient(string endpointConfigurationName, EndpointAddress remoteAddress) : base(endpointConfigurationName, remoteAddress)
        {
        }

        public VoidPortTypeClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        VoidShipmentResponse1 IVoidPortType.ProcessVoid(VoidShipmentRequest1 request)
        {
            return Channel.ProcessVoid(request);
        }

        public VoidShipmentResponse ProcessVoid(DALSALORSecurity DALSALORSecurity, VoidShipmentRequest VoidShipmentRequest)
        {
            VoidShipmentRequest1 inValue = new VoidShipmentRequest1();
            inValue.DALSALORSecurity = DALSALORSecurity;
            inValue.VoidShipmentRequest = VoidShipmentRequest;
            VoidShipmentResponse1 retVal = ((IVoidPortType)(this)).ProcessVoid(inValue);
            return retVal.VoidShipmentResponse;
        }
    }
}
