using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace WeltaZo.Carriers.Lso.PartnerShippingServices.Printing
{
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough]
    public class PrintingServiceSoapClient : ClientBase<IPrintingServiceSoap>, IPrintingServiceSoap
    {
        public PrintingServiceSoapClient()
        {
        }

        public PrintingServiceSoapClient(string endpointConfigurationName)
            : base(endpointConfigurationName)
        {
        }

        public PrintingServiceSoapClient(string endpointConfigurationName, string remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {
        }

        public PrintingServiceSoapClient(string endpointConfigurationName, EndpointAddress remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {
        }

        public PrintingServiceSoapClient(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        public PrintingServiceResponse PrintAirbill(PrintingServiceRequest request)
        {
            return Channel.PrintAirbill(request);
        }
    }
}
