/*
 * Exposes four ASMX web methods for carrier extension accounts and messages. Each one hands its
 * request unchanged to a CarrierExtensionsServiceFacade and returns that facade's response as it
 * is. Nothing is caught here, so any exception from the facade reaches the ASMX runtime, which
 * returns it to the caller as a SOAP fault.
 */
using System.Web;
using System.Web.Services;
using System.Xml.Serialization;
using System.ComponentModel;

using WeltaZo.Services;
using WeltaZo.Integration;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.DataObjects.Management;

namespace WeltaZo.WebServices.Management
{
	/// <summary>
	/// Carrier extension account and message services
	/// </summary>
	[WebService(Namespace = "http://tempuri.org/")]
	[WebServiceBinding(ConformsTo = System.Web.Services.WsiProfiles.BasicProfile1_1)]
	[ToolboxItem(false)]
	public class CarrierExtensionsService : System.Web.Services.WebService, ICarrierExtensionsService
	{
		/// <summary>
		/// Typed as the interface this class implements, so each web method maps onto the facade
		/// call of the same name.
		/// </summary>
		private ICarrierExtensionsService facade;

		public CarrierExtensionsService()
		{
			this.facade = new CarrierExtensionsServiceFacade();
		}

		#region ICarrierExtensionsService Members

		[WebMethod]
		public ManagementResponse InitializeAccount(InitializeAccountRequest request)
		{
			return this.facade.InitializeAccount(request);
		}

		[WebMethod]
		public CheckAccountStatusResponse CheckAccountStatus(CheckAccountStatusRequest request)
		{
			return this.facade.CheckAccountStatus(request);
		}

		[WebMethod]
		public GetMessagesResponse GetMessages(GetMessagesRequest request)
		{
			return this.facade.GetMessages(request);
		}

		[WebMethod]
		public ManagementResponse ProcessMessage(ProcessMessageRequest request)
		{
			return this.facade.ProcessMessage(request);
		}

		#endregion
	}
}
