namespace FedExServiceCatalog
{
	using ShipProxy = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship;
	using RateProxy = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate;

	/// <summary>
	/// One entry of the built-in service table: the V21 service map entry of a carrier service
	/// code (cxP.FwsServiceMapping), under the names the table is written with.
	/// </summary>
	internal sealed class ServiceOption : cxP.FwsServiceMapping
	{
		public string Code { get { return CarrierServiceCode; } set { CarrierServiceCode = value; } }
		public ShipProxy.CarrierCodeType ShipCarrier { get { return ShipCarrierCode; } set { ShipCarrierCode = value; } }
		public ShipProxy.PackagingType ShipPackaging { get { return ShipPackagingType; } set { ShipPackagingType = value; } }
		public ShipProxy.ServiceType ShipService { get { return ShipServiceType; } set { ShipServiceType = value; } }
		public ShipProxy.TrackingIdType TrackingIdType { get { return ShipTrackingIdType; } set { ShipTrackingIdType = value; } }
		public ShipProxy.SmartPostIndiciaType? ShipIndicia { get { return ShipSmartPostIndicia; } set { ShipSmartPostIndicia = value; } }
		public RateProxy.CarrierCodeType RateCarrier { get { return RateCarrierCode; } set { RateCarrierCode = value; } }
		public RateProxy.PackagingType RatePackaging { get { return RatePackagingType; } set { RatePackagingType = value; } }
		public RateProxy.ServiceType RateService { get { return RateServiceType; } set { RateServiceType = value; } }
		public RateProxy.SmartPostIndiciaType? RateIndicia { get { return RateSmartPostIndicia; } set { RateSmartPostIndicia = value; } }
	}
}
