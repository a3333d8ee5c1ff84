using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ComponentModel;
using System.ServiceModel;

namespace WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Rate
{
	/// <summary>
	/// Class RatePortTypeClient.
	/// </summary>
	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	[DebuggerStepThrough]
	public class RatePortTypeClient
		: ClientBase<IRatePortType>, IRatePortType
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="RatePortTypeClient" /> class.
		/// </summary>
		public RatePortTypeClient()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RatePortTypeClient" /> class.
		/// </summary>
		/// <param name="endpointConfigurationName">Name of the endpoint configuration.</param>
		public RatePortTypeClient(string endpointConfigurationName) :
			base(endpointConfigurationName)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RatePortTypeClient" /> class.
		/// </summary>
		/// <param name="endpointConfigurationName">Name of the endpoint configuration.</param>
		/// <param name="remoteAddress">The remote address.</param>
		public RatePortTypeClient(string endpointConfigurationName, string remoteAddress)
			:
				base(endpointConfigurationName, remoteAddress)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RatePortTypeClient" /> class.
		/// </summary>
		/// <param name="endpointConfigurationName">Name of the endpoint configuration.</param>
		/// <param name="remoteAddress">The remote address.</param>
		public RatePortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress)
			:
				base(endpointConfigurationName, remoteAddress)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RatePortTypeClient" /> class.
		/// </summary>
		/// <param name="binding">The binding.</param>
		/// <param name="remoteAddress">The remote address.</param>
		public RatePortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress)
			:
				base(binding, remoteAddress)
		{
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		getRatesResponse IRatePortType.getRates(getRatesRequest request)
		{
			return base.Channel.getRates(request);
		}
		
		public RateReply getRates(RateRequest RateRequest)
		{
			getRatesRequest inValue = new getRatesRequest();
			inValue.RateRequest = RateRequest;
			getRatesResponse retVal = ((IRatePortType)(this)).getRates(inValue);
			return retVal.RateReply;
		}
	}
}
