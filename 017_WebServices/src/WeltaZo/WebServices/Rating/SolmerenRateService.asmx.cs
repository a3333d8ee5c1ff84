/*
 * Serves the Solmeren rating operations over ASMX: rating a set of services, rating every
 * available service, and listing service information. Each web method forwards to a
 * SolmerenRateServiceFacade. If the facade throws, the method returns a new response whose
 * RatingResponse is built from the exception by SolmerenRateServiceFacade.GetFaultResponse, so
 * errors reach the caller as data rather than as a SOAP fault.
 */
using System.Web;
using System.Web.Configuration;
using System.Web.Services;
using System.Xml.Serialization;

using WeltaZo.Integration.DataObjects.Rating.SolmerenRating;
using WeltaZo.Integration.Resources;
using WeltaZo.Services;

namespace WeltaZo.WebServices.Rating
{
	/// <summary>
	/// Rating services
	/// </summary>
	[WebService(Namespace = "http://WeltaZo.com/abcrating/")]
	[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
	public class SolmerenRateService : System.Web.Services.WebService, ISolmerenRating
	{
		/// <summary>
		/// Readonly and assigned only in the constructor, so one facade serves the whole lifetime
		/// of a service instance.
		/// </summary>
		protected readonly ISolmerenRating facade;

		public SolmerenRateService()
		{
			this.facade = new SolmerenRateServiceFacade();
		}

		#region Get Rate

		/// <summary>
		///  Get the rate for a collection of services
		/// </summary>
		[WebMethod]
		public SolmerenRateResponse Rate(SolmerenRateRequest request)
		{
			try
			{
				return facade.Rate(request);
			}
			catch (System.Exception ex)
			{
				// On the error path only RatingResponse is set, and every other member of the
				// returned object keeps its default value.
				return new SolmerenRateResponse()
				{
					RatingResponse = SolmerenRateServiceFacade.GetFaultResponse(ex)
				};
			}
		}

		/// <summary>
		/// Get the rate from all available services.
		/// </summary>
		[WebMethod]
		public SolmerenRateResponse RateAvailable(SolmerenRateAvailableRequest request)
		{
			try
			{
				return facade.RateAvailable(request);
			}
			catch (System.Exception ex)
			{
				return new SolmerenRateResponse()
				{
					RatingResponse = SolmerenRateServiceFacade.GetFaultResponse(ex)
				};
			}
		}

		/// <summary>
		/// List the Service Info.
		/// </summary>
		[WebMethod]
		public ListServiceInfoResponse ListServiceInfo(ListServiceInfoRequest request)
		{
			try
			{
				return facade.ListServiceInfo(request);
			}
			catch (System.Exception ex)
			{
				return new ListServiceInfoResponse()
				{
					RatingResponse = SolmerenRateServiceFacade.GetFaultResponse(ex)
				};
			}
		}

		#endregion
	}
}
