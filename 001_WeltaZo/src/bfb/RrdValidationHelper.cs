using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;

namespace bfb
{
	/// <summary>
	///   Provides helper functions used by
	///   RR Donnelley validation.
	/// </summary>
	/// ---
	internal sealed class RrdValidationHelper
	{
		#region Constructors (2) 

		/// ---
		/// <summary>
		/// Initializes a new instance of the <see cref="RrdValidationHelper"/> class.
		/// </summary>
		/// ---
		private RrdValidationHelper()
		{
		}

		/// ---
		/// <summary>
		/// Initializes the <see cref="RrdValidationHelper"/> class.
		/// </summary>
		/// ---
		static RrdValidationHelper()
		{
		}

		/// ---
		/// <summary>
		/// Gets the RR Donnelley account properties being used based on the context.
		/// </summary>
		/// <param name="context">
		/// The context containing the information needed to query.
		/// </param>
		public static RrdAccountProperties GetAccountProperties(qg.qZ context)
		{
			// A null context, shipment or site account gives null. Callers that read the result
			// need to handle that.
			if (context != null && context.gC != null && context.gC.SiteAccount != null)
			{
				// Get the account information.
				var acc = at.dD.dK.eA(context.gC.ShipmentIdentifier.SiteName)
					.GetAccount(context.gC.SiteAccount);

				// When the account has no stored properties, the RRD data supplies them.
				if (acc.AccountProperties == null || acc.AccountProperties.Item == null)
				{
					return WeltaZo.Modules.RrdGeneric.RrdData.Instance.GetAccountProperties(acc);
				}

				// The "as" cast gives null when the account stores properties of another carrier
				// type.
				return acc.AccountProperties.Item as RrdAccountProperties;
			}

			return null;
		}

		#endregion Constructors 
	}
}
