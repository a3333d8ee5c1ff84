namespace bbW
{
	#region RrdCarrierModule

	/// ---
	/// <summary>
	/// The carrier module for the RR Donnelley carrier.
	/// </summary>
	/// ---
	internal class RrdCarrierModule : ShippingServices.CarrierModule
	{
		#region Methods (6) 

		// Public Methods (6) 

		/// <summary>
		///   Gets an instance used to query for services.
		/// </summary>
		public override ShippingServices.CloseProcessor GetCloseProcessor()
		{
			// A new instance is returned on every call, and none is cached.
			return new WeltaZo.Modules.RrdGeneric.RrdDispatchSystem();
		}

		/// <summary>
		///   Gets the instance for the RR Donnelley implementation.
		/// </summary>
		public override App.Shipping.Support.AccountManagerBase GetAccountRepository()
		{
			return new WeltaZo.Modules.RrdGeneric.RrdAccountModule();
		}


		/// ---
		/// <summary>
		///   Gets the instance for the RR Donnelley implementation.
		/// </summary>
		public override ShippingServices.CloseTransmitter GetCloseTransmitter()
		{
			// The CarrierName value is passed to the RrdCloseModule constructor.
			return new WeltaZo.Modules.RrdGeneric.RrdCloseModule(CarrierName);
		}


		/// ---
		/// <summary>
		/// Gets the carrier service used to process the
		/// shipment and package.
		/// </summary>
		/// ---
		/// <param name="shipment">
		/// The shipment to process.
		/// </param>
		/// ---
		/// <param name="package">
		/// The package to process.
		/// </param>
		/// ---
		/// <returns>
		///   The carrier service.
		/// </returns>
		public override ShippingServices.PackageShipper GetPackageShipper(WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package)
		{
			// Each shipment and package pair gets its own carrier service. The RrdCarrierService
			// constructor throws when the account has no RRD properties.
			return new RrdCarrierService(shipment, package);
		}


		/// ---
		/// <summary>
		/// Gets the validation rules for the RR Donnelley carrier.
		/// </summary>
		/// ---
		/// <param name="context">
		/// The context containing the information being validated.
		/// </param>
		/// ---
		/// <returns>
		///   The validation rules.
		/// </returns>
		public override qg.rh cT(qg.qZ context)
		{
			return new bfb.RrdValidationRules(context);
		}

		/// ---
		/// <summary>
		/// Creates a label.
		/// </summary>
		/// ---
		/// <param name="shipment">
		/// The shipment containing the information about the shipment.
		/// </param>
		/// ---
		/// <param name="package">
		/// The package containing information about the package.
		/// </param>
		/// ---
		/// <param name="labelType">
		/// The type of label to produce.
		/// </param>
		/// ---
		/// <returns>
		/// A label.
		/// </returns>
		/// ---
		public override WeltaZo.Integration.DataObjects.Shipping.PackageLabel GetPackageLabel(
			WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package,
			WeltaZo.Integration.DataObjects.Shipping.LabelType labelType)
		{
			// serv is not used after this line.
			var serv = shipment.ShipmentInfo.RequestedService.Item;
			// The RrdLabel constructor builds the whole label. ToString only picks the layout, and
			// it throws for label types other than ZPLII.
			var label = new RrdLabel(shipment, package, labelType);
			return CreatePackageLabel(package.PackageIdentifier, label.ToString());
		}
		#endregion Methods 
	}
	#endregion RrdCarrierModule
}
