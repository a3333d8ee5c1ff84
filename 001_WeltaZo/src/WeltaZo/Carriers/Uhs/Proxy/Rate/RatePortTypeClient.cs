// The generated client of the UHS (DALSALOR) rate service (IRatePortType), as its void and ship clients are.
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;


namespace WeltaZo.Carriers.Uhs.Proxy.Rate
{
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough]
    public class RatePortTypeClient : ClientBase<IRatePortType>, IRatePortType
    {
        public RatePortTypeClient()
        {
        }

        public RatePortTypeClient(string endpointConfigurationName) : base(endpointConfigurationName)
        {
        }

        public RatePortTypeClient(string endpointConfigurationName, string remoteAddress) : base(endpointConfigurationName, remoteAddress)
        {
        }

        public RatePortTypeClient(string endpointConfigurationName, EndpointAddress remoteAddress) : base(endpointConfigurationName, remoteAddress)
        {
        }

        public RatePortTypeClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        RateResponse1 IRatePortType.ProcessRate(RateRequest1 request)
        {
            return Channel.ProcessRate(request);
        }

        public RateResponse ProcessRate(DALSALORSecurity DALSALORSecurity, RateRequest RateRequest)
        {
            RateRequest1 inValue = new RateRequest1();
            inValue.DALSALORSecurity = DALSALORSecurity;
            inValue.RateRequest = RateRequest;
            RateResponse1 retVal = ((IRatePortType)(this)).ProcessRate(inValue);
            return retVal.RateResponse;
        }
    }
}
