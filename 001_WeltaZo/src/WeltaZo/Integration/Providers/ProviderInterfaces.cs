/*
 * Provider contracts centred on ICarrierProvider. It hands out the per-carrier workers for
 * shipping, voiding, close numbers, closing, close documents and accounts. It also serves labels,
 * account initialization and host messages. A close takes two steps: first get a number from
 * ICloseNumberProvider, then pass it to ICloseHandler.Close. Voids work either on a whole shipment
 * or on one package picked by its number.
 */
using System.Collections.Generic;

using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Processing;

using CoreShipment = WeltaZo.Core.Shipment;

namespace WeltaZo.Integration.Providers {
	internal interface IShipmentShipper {
		void Ship(ShipShipmentBehavior behavior);
	}

	internal interface ICloseNumberProvider {
		string GetCloseNumber(Account account);

		/// <summary>
		/// Like GetCloseNumber, but for one subset of the account chosen by subsetId.
		/// </summary>
		string GetSubsetCloseNumber(int subsetId, Account account);
	}

	internal interface ICloseHandler {
		void Close(Account account, string closeNumber);
	}

	internal interface ICloseDocumentProvider {
		IEnumerable<CloseCarrierDocument> GetCloseDocuments(GetCloseDocumentsRequest closeDocumentsRequest);
	}

	internal interface IAccountManager {
		Account GetAccount(string siteName, string carrierAbbreviation, string accountName, string accountNumber);

		void Save(Account account);

		void Refresh(Account account);

		void Delete(Account account);

		/// <summary>
		/// Returns settings typed as object, so callers must cast them to whatever type the
		/// implementation gives.
		/// </summary>
		object GetSettings(Account account);

		void Validate(Account account);
	}

	internal interface ICarrierProvider {
		IShipmentShipper GetShipmentShipper(CoreShipment shipment);

		/// <summary>
		/// IPackageShipper.Ship takes no arguments, so the shipment and package it works on come
		/// from this call.
		/// </summary>
		IPackageShipper GetPackageShipper(CoreShipment shipment, Package package);

		IShipmentVoider GetShipmentVoider();

		IPackageVoider GetPackageVoider();

		ICloseNumberProvider GetCloseNumberProvider();

		ICloseHandler GetCloseHandler();

		ICloseDocumentProvider GetCloseDocumentProvider();

		IAccountManager GetAccountManager();

		ProcessingStep CreateProcessingStep(ProcessingContext context);

		string Name { get; set; }

		string CarrierAbbreviation { get; set; }

		PackageLabel GetLabel(CoreShipment shipment, Package package, LabelType labelType);

		/// <summary>
		/// reset is passed with the account identifier. GetInitializationStatus reports the status
		/// for the same identifier.
		/// </summary>
		void InitializeAccount(AccountIdentifier account, bool reset);

		AccountInitializationStatus GetInitializationStatus(AccountIdentifier account);

		MessageProperties[] GetMessages(AccountIdentifier account);

		/// <summary>
		/// Identifies the message to acknowledge by its type and key under the given account.
		/// </summary>
		void AcknowledgeMessage(AccountIdentifier account, string messageType, string messageKey);
	}

	internal interface IRefreshable {
		void Refresh();
	}

	internal interface IPackageShipper {
		void Ship();
	}

	internal interface IPackageVoider {
		void Void(CoreShipment shipment, int packageNumber);
	}

	internal interface IShipmentVoider {
		void Void(CoreShipment shipment);
	}

	internal interface ITrackingNumberBuilder {
		string BuildTrackingNumber(string baseNumber);
	}

	internal interface ISettingsProvider {
		Dictionary<string, string> GetSettings();
	}
}
