/*
 * Freight carrier module that hands the shipping framework its parts: an account repository, a
 * FreightOrderValidator per context, a close processor, and shippers and processors created by
 * cmb.cma. Package labels are read from FreightLabelStorage by package identifier.
 */
using System;
using System.Collections.Specialized;
using System.Web;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Services.OrderValidators;
using clh;
using qg;

namespace WeltaZo.Integration.Helpers
{
	internal class FreightShippingProvider : ShippingServices.CarrierModule
	{
		public FreightShippingProvider() : base()
		{
		}

		public override App.Shipping.Support.AccountManagerBase GetAccountRepository()
		{
			return new AccountMetadataCgi();
		}

		public override rh cT(qZ context)
		{
			return new FreightOrderValidator(context);
		}

		public override ShippingServices.CloseProcessor GetCloseProcessor()
		{
			return new CloseCgi();
		}

		public override ShippingServices.PackageShipper GetPackageShipper(WeltaZo.Core.Shipment shipment, Package package)
		{
			return cmb.cma.dk(shipment, package);
		}

		public override ShippingServices.ShipmentShipper GetShipmentShipper(WeltaZo.Core.Shipment shipment)
		{
			return cmb.cma.dj(shipment);
		}

		public override PackageLabel GetPackageLabel(WeltaZo.Core.Shipment shipment, Package package, LabelType labelType)
		{
			// Always requests Avery4x6, and the returned label carries LabelEncoding.CI whatever
			// format the caller passed.
			return FreightLabelStorage.GetPackageLabel(package.PackageIdentifier, LabelType.Avery4x6);
		}

		public override ShippingServices.PackageProcessor GetPackageProcessor()
		{
			return cmb.cma.dm();
		}

		public override ShippingServices.ShipmentProcessor GetShipmentProcessor()
		{
			return cmb.cma.dl();
		}

		public override void AcknowledgeAccountMessage(AccountIdentifier account, string messageType, string messageKey)
		{
			// A "Send" message whose messageKey query string has Type=VersionCapture (compared
			// ignoring case) passes the account's properties to cmb.cma.cmc. Any other "Send"
			// message, for example Type=Other, does nothing and never reaches the base class;
			// messages of every other type go to the base.
			if (string.Compare(messageType, "Send", true) == 0)
			{
				NameValueCollection nameValueCollection = HttpUtility.ParseQueryString(messageKey);
				if (!string.IsNullOrEmpty(nameValueCollection["Type"]) && nameValueCollection["Type"].Equals("VersionCapture", StringComparison.OrdinalIgnoreCase))
				{
					cmb.cma.cmc(AccountMetadataCgi.GetAccountProperties(account));
					return;
				}
			}
			else
			{
				base.AcknowledgeAccountMessage(account, messageType, messageKey);
			}
		}
	}
}
