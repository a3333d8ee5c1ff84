/*
 * Voids an Rsd shipment and marks its new packages voided. hk reads the stored shipment id and
 * route code, resolves the account's TransactionMode, passes both values to bbQ on an object built
 * from that mode, and calls bbS only when the returned State is voidable. Returned or delivered
 * states throw a ShippingException and leave packages unmarked.
 */
using at;
using bbc;
using Fz;
using System;
using System.Linq;

namespace WeltaZo.Carriers.Rsd.Shipping.Process
{
	internal class RsdVoidProcess : jh
	{
		public override void hk(WeltaZo.Core.Shipment shipment)
		{
			string shipId = this.GetShipmentId(shipment.ShipmentInfo);
			string routeCode = this.GetRouteCode(shipment.ShipmentInfo);

			// With no stored shipment id, bbQ and bbS are never called: packages are marked voided
			// first and then the instruction exception with code 900 is thrown, so the local void
			// stands even though hk fails.
			if (string.IsNullOrEmpty(shipId))
			{
				this.MarkPackagesVoided(shipment);

				throw new WeltaZo.Integration.Exceptions.WeltaZoInstructionException
					(
						"Roadie void request was not completed. If needed, contact the carrier to complete the transaction."
						, 900
						, new ArgumentException("Shipment ID")
					);
			}

			const string Returned = "returned";
			const string Delivered = "delivered";

			var anAccountInfo = dD.dK.eA(shipment.SiteName);

			var service = shipment.ShipmentInfo.RequestedService.Item as WeltaZo.Integration.DataObjects.Shipping.SiteService;

			var aSpecialService = IC.rU(anAccountInfo.bX, service.SiteServiceCode);

			var account = anAccountInfo.mm(aSpecialService.bK, shipment.ShipmentInfo.SiteAccount.SiteAccountName, shipment.ShipmentInfo.SiteAccount.SiteAccountNumber);

			var accountProperties = account.AccountProperties.Item as WeltaZo.Integration.DataObjects.Management.RsdAccountProperties;

			var core = new bbJ(accountProperties.TransactionMode);

			var response = core.bbQ(shipId, routeCode);

			// A null response does nothing at all: no packages are marked and no exception is
			// thrown.
			if (response != null)
			{
				if (this.IsVoidable(response.State))
				{
					core.bbS(shipId, routeCode);

					this.MarkPackagesVoided(shipment);
				}
				else
				{
					// Return appropriate error message

					if (string.Compare(response.State, Returned, true) == 0)
					{
						// These two state checks ignore case, unlike IsVoidable, so Returned or
						// DELIVERED also match; any other non-voidable state falls through to
						// marking the packages voided.
						throw new WeltaZo.Integration.Exceptions.ShippingException
						(
							WeltaZo.Integration.Resources.MessageManager.GetMessage(WeltaZo.Integration.Resources.MessageKeys.Exceptions.Shipping.DLVShipmentHasAlreadyBeenReturned, "Cannot void an order that has been returned")
							, WeltaZo.Integration.Resources.MessageManager.GetMessageNumber(WeltaZo.Integration.Resources.MessageKeys.Exceptions.Shipping.DLVShipmentHasAlreadyBeenReturned)
						);
					}
					else if (string.Compare(response.State, Delivered, true) == 0)
					{
						throw new WeltaZo.Integration.Exceptions.ShippingException
						(
							WeltaZo.Integration.Resources.MessageManager.GetMessage(WeltaZo.Integration.Resources.MessageKeys.Exceptions.Shipping.DLVShipmentHasAlreadyBeenDelivered, "Cannot void an order that has been delivered")
							, WeltaZo.Integration.Resources.MessageManager.GetMessageNumber(WeltaZo.Integration.Resources.MessageKeys.Exceptions.Shipping.DLVShipmentHasAlreadyBeenDelivered)
						);
					}

					// Mark as voided anyway because it is not recognized.
					this.MarkPackagesVoided(shipment);
				}
			}
		}

		/// <summary>
		/// Case-sensitive match on four lowercase states: scheduled, assigned, en_route and
		/// attempted return true, while null, empty or any other text, such as Scheduled, returns
		/// false.
		/// </summary>
		private bool IsVoidable(string shipmentState)
		{
			if (!string.IsNullOrEmpty(shipmentState))
			{
				if (shipmentState == "scheduled" || shipmentState == "assigned")
				{
					return true;
				}
				else if (shipmentState == "en_route" || shipmentState == "attempted")
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Only packages whose status is New are passed, by package number, to hk on a new hl;
		/// packages in any other status are left untouched.
		/// </summary>
		private void MarkPackagesVoided(WeltaZo.Core.Shipment shipment)
		{
			// Mark as voided
			var actual = new hl();

			foreach (var package in shipment.ShipmentInfo.Packages.Where(x => x.Status == WeltaZo.Integration.DataObjects.Shipping.PackageStatus.New))
			{
				actual.hk(shipment, package.PackageIdentifier.PackageNumber);
			}
		}

		/// <summary>
		/// Reads the tracking entry named Shipment Result and returns its aE value, or an empty
		/// string when the entry or value is missing, which hk treats as having no shipment id.
		/// </summary>
		private string GetShipmentId(WeltaZo.Integration.DataObjects.Shipping.Shipment shipment)
		{
			var helper = new aR(shipment);

			au tracking = helper.aU("Shipment Result");

			if (tracking != null)
			{
				return tracking.aE ?? string.Empty;
			}

			return string.Empty;
		}

		private string GetRouteCode(WeltaZo.Integration.DataObjects.Shipping.Shipment shipment)
		{
			if (shipment != null && shipment.ShipResult != null)
			{
				return shipment.ShipResult.RouteCode ?? string.Empty;
			}

			return string.Empty;
		}
	}
}
