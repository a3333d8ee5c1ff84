/*
 * Creates tracking numbers for RR Donnelley packages after the constructor has resolved the
 * requested service and the account's RRD properties. BuildProNumber sends USPS international
 * services to a database allocator keyed by ship date. Every other service gets an RRD-prefixed
 * number built from the service code, the padded shipper id and a per-site, per-account database
 * sequence, followed by a check digit from BuildFicoCheckSum.
 */
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources;

using WeltaZoException = WeltaZo.Integration.Exceptions.WeltaZoException;

namespace bbW
{
	///-------------------------------------------------------------------------------------------------
	///<summary>
	///	Carrier service for the RR Donnelley Postal Service.
	///</summary>
	///-------------------------------------------------------------------------------------------------
	internal class RrdCarrierService : App.Shipping.Support.ShipmentPackageBase
	{
		#region Instance Fields (2) 

		private readonly RrdService service;
		/// <summary>
		/// Supplies the shipper id placed in domestic tracking numbers, and the constructor rejects
		/// a null value.
		/// </summary>
		private readonly RrdAccountProperties accountProperties;

		#endregion Instance Fields 

		#region Constructors (1) 

		///-------------------------------------------------------------------------------------------------
		///<summary>
		///	Initializes a new instance of the <see cref="RrdCarrierService"/> class.
		///</summary>
		///-------------------------------------------------------------------------------------------------
		///<param name="shipment">
		///	A reference to an instance of
		///	WeltaZo.Core.Shipment.
		///</param>
		///<param name="package">
		///	A reference to an instance of 
		///	WeltaZo.Integration.DataObjects.Shipping.Package.
		///</param>
		///-------------------------------------------------------------------------------------------------
		public RrdCarrierService(WeltaZo.Core.Shipment shipment, Package package) : base(shipment, package)
		{
			// The requested service is read as a SiteService, and its site service code together
			// with the shipment's site name selects the RRD service.
			var siteService = shipment.ShipmentInfo.RequestedService.Item as WeltaZo.Integration.DataObjects.Shipping.SiteService;
			service = new RrdService(shipment.SiteName, siteService.SiteServiceCode);
			// A missing properties wrapper or item is rejected here, before the type check.
			if (VendorProperties.AccountProperties == null || VendorProperties.AccountProperties.Item == null)
			{
				throw new WeltaZoException(
					MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required,
											  "Account.AccountProperties.RrdAccountProperties"),
					MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
			}
			// An item of another account type casts to null and is rejected with the same
			// required-parameter message.
			accountProperties = VendorProperties.AccountProperties.Item as RrdAccountProperties;
			if (accountProperties == null)
			{
				throw new WeltaZoException(
					MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required,
											  "Account.AccountProperties.RrdAccountProperties"),
					MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
			}
		}

		#endregion Constructors 

		#region Methods (3) 

		// Public Methods (1) 

		/// ---
		/// <summary>
		/// Get a tracking number.
		/// </summary>
		/// ---
		/// <returns>
		/// A tracking number.
		/// </returns>
		/// ---
		public override string BuildProNumber()
		{
			// The abbreviations RRDEPS, RRDISAL and RRDIPA take the allocated number instead of
			// the RRD-prefixed format.
			if (service.IsUspsInternational)
			{
				return BuildIelfTrackingNumber();
			}

			using (var connection = new Bx.DatabaseClient(DataSources.WeltaZo))
			{
				var arguments = new WeltaZo.Data.StatementParameters();
				arguments.Add("siteName", VendorProperties.SiteName);
				arguments.Add("accountNumber", VendorProperties.AccountNumber);
				// The stored procedure increments and returns the next sequence for this site and
				// account, so each call consumes a number.
				var sequence = connection.ExecuteScalarProcedure("pelreto_Increment_Rrd_Sequence", arguments);
				// PadLeft only widens, so longer values are kept whole: shipper id "42" becomes
				// "00042" and sequence 15 becomes "0000015". With service code "12", the number is
				// "12000420000015".
				var number = service.ServiceCode + accountProperties.ShipperId.PadLeft(5, '0') + sequence.ToString().PadLeft(7, '0');
				// Continuing the example, the check digit is 5, which gives "RRD120004200000155".
				return "RRD" + number + BuildFicoCheckSum(number);
			}
		}

		// Protected Methods (2) 

		protected string BuildIelfTrackingNumber()
		{
			using (var connection = new Bx.DatabaseClient(DataSources.WeltaZo))
			{
				var arguments = new WeltaZo.Data.StatementParameters();
				arguments.Add("shipDate", Package.ShipDateTime.Date);
				// Only the date part of the package ship time is passed.
				var result = connection.ExecuteScalarProcedure("pelreto_Allocate_Pos_LM_Next", arguments);
				return result.ToString();
			}
		}

		protected string BuildFicoCheckSum(string data)
		{
			// The check digit is the last digit of the number, so "12000420000015" mod 10 gives 5.
			// A number that contains letters, or is too large for a long, fails to parse and gets
			// "0".
			if (long.TryParse(data, out var value))
			{
				return (value % 10).ToString();
			}
			return "0";
		}

		#endregion Methods 
	}
}
