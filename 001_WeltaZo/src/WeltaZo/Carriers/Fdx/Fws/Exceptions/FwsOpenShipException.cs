using System;
using WeltaZo.Integration.Exceptions;

namespace WeltaZo.Carriers.Fdx.Fws.Exceptions
{
	/// <summary>
	/// Exception type for the FWS Open Ship Transactions
	/// </summary>
	internal class FwsOpenShipException : FwsRuleException
	{
		#region Fields (1)

		private const string DefaultMessage = "FWS Open Ship transation failed.";

		#endregion Static Fields

		#region Constructors (2)

		/// <summary>
		/// Takes its notification type from the OpenShip proxy namespace, so a Ship notification
		/// cannot be passed here.
		/// </summary>
		public FwsOpenShipException(WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.Notification notification)
			: base(notification == null ? DefaultMessage : notification.Message)
		{ }

		public FwsOpenShipException(WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.Notification notification, System.Exception innerException)
			: base(notification == null ? DefaultMessage : notification.Message, innerException)
		{ }

		#endregion Constructors

	}
}
