/*
 * Publishes the generic carrier management operations as ASMX web methods: adding, editing,
 * deleting, listing and setting the status of carriers, and managing their services and special
 * services. Each method forwards its request to a ManagementServiceFacade and returns its
 * response. Any exception the facade throws is caught and turned into a fault response by
 * ManagementResponseBuilder, so callers get a normal response object instead of a SOAP fault. The
 * class and the facade share IGenericCarrierService, which is why the calls line up name for name.
 */
using System.Web;
using System.Web.Services;
using System.Xml.Serialization;

using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Resources;
using WeltaZo.Services;

namespace WeltaZo.WebServices.Management
{
	/// <summary>
	/// Summary description for Management Control Service
	/// </summary>
	[WebService(Namespace = "http://WeltaZo.com/Management/")]
	[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
	public class GenericCarrierManagementService : System.Web.Services.WebService, IGenericCarrierService
	{
		private IGenericCarrierService facade;

		/// <summary>
		/// ASMX creates a service instance per request, so each call works with its own newly built
		/// facade.
		/// </summary>
		public GenericCarrierManagementService()
		{
			this.facade = new ManagementServiceFacade();
		}

		#region Generic Carrier Methods

		[WebMethod]
		public ManagementResponse AddGenericCarrier(AddGenericCarrierRequest request)
		{
			// The try covers only the facade call, and catching System.Exception means a failure
			// of any type is reported through the returned response instead of propagating.
			try
			{
				return this.facade.AddGenericCarrier(request);
			}
			catch (System.Exception ex)
			{
				// GetFaultResponse builds the response from the caught exception. The same call
				// serves every method here whose declared return type is ManagementResponse.
				return ManagementResponseBuilder.GetFaultResponse(ex);
			}
		}

		[WebMethod]
		public ManagementResponse EditGenericCarrier(EditGenericCarrierRequest request)
		{
			try
			{
				return this.facade.EditGenericCarrier(request);
			}
			catch (System.Exception ex)
			{
				return ManagementResponseBuilder.GetFaultResponse(ex);
			}
		}

		[WebMethod]
		public ManagementResponse DeleteGenericCarrier(DeleteGenericCarrierRequest request)
		{
			try
			{
				return this.facade.DeleteGenericCarrier(request);
			}
			catch (System.Exception ex)
			{
				return ManagementResponseBuilder.GetFaultResponse(ex);
			}
		}

		[WebMethod]
		public ManagementResponse SetGenericCarrierStatus(SetGenericCarrierStatusRequest request)
		{
			try
			{
				return this.facade.SetGenericCarrierStatus(request);
			}
			catch (System.Exception ex)
			{
				return ManagementResponseBuilder.GetFaultResponse(ex);
			}
		}

		[WebMethod]
		public ListGenericCarriersResponse ListGenericCarriers(ListGenericCarriersRequest request)
		{
			try
			{
				return this.facade.ListGenericCarriers(request);
			}
			catch (System.Exception ex)
			{
				// ListGenericCarriers must return a ListGenericCarriersResponse, so the generic
				// CreateFaultResponse is used to build the fault as that type.
				return ManagementResponseBuilder.CreateFaultResponse<ListGenericCarriersResponse>(ex);
			}
		}

		[WebMethod]
		public ManagementResponse SetGenericCarrierSpecialServiceStatus(SetGenericCarrierSpecialServiceStatusRequest request)
		{
			try
			{
				return this.facade.SetGenericCarrierSpecialServiceStatus(request);
			}
			catch (System.Exception ex)
			{
				return ManagementResponseBuilder.GetFaultResponse(ex);
			}
		}

		#endregion

		#region Generic Carrier Special Service

		[WebMethod]
		public ManagementResponse AddGenericCarrierSpecialService(AddGenericCarrierSpecialServiceRequest request)
		{
			try
			{
				return this.facade.AddGenericCarrierSpecialService(request);
			}
			catch (System.Exception ex)
			{
				return ManagementResponseBuilder.GetFaultResponse(ex);
			}
		}

		[WebMethod]
		public ManagementResponse DeleteGenericCarrierSpecialService(DeleteGenericCarrierSpecialServiceRequest request)
		{
			try
			{
				return this.facade.DeleteGenericCarrierSpecialService(request);
			}
			catch (System.Exception ex)
			{
				return ManagementResponseBuilder.GetFaultResponse(ex);
			}
		}

		#endregion

		#region Generic Carrier Services

		[WebMethod]
		public ManagementResponse AddGenericCarrierService(AddGenericCarrierServiceRequest request)
		{
			try
			{
				return this.facade.AddGenericCarrierService(request);
			}
			catch (System.Exception ex)
			{
				return ManagementResponseBuilder.GetFaultResponse(ex);
			}
		}

		[WebMethod]
		public ManagementResponse DeleteGenericCarrierService(DeleteGenericCarrierServiceRequest request)
		{
			try
			{
				return this.facade.DeleteGenericCarrierService(request);
			}
			catch (System.Exception ex)
			{
				return ManagementResponseBuilder.GetFaultResponse(ex);
			}
		}

		[WebMethod]
		public ManagementResponse SetGenericCarrierServiceStatus(SetGenericCarrierServiceStatusRequest request)
		{
			try
			{
				return this.facade.SetGenericCarrierServiceStatus(request);
			}
			catch (System.Exception ex)
			{
				return ManagementResponseBuilder.GetFaultResponse(ex);
			}
		}

		[WebMethod]
		public ManagementResponse SetGenericCarrierServiceConfiguration(SetGenericCarrierServiceConfigurationRequest request)
		{
			try
			{
				return this.facade.SetGenericCarrierServiceConfiguration(request);
			}
			catch (System.Exception ex)
			{
				return ManagementResponseBuilder.GetFaultResponse(ex);
			}
		}

		#endregion
	}
}
