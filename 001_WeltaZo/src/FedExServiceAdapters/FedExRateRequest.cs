/*
 * Builds the request XML for a shipment package from the FdxAccountProperties that bo returns,
 * passing its ServerVersion and MeterNumber to a RateRequestBuilder. A null result stops the
 * request with a ManagementException.
 */
using cyZ;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using App.Shipping.Support;

namespace FedExServiceAdapters
{
  internal class FedExRateRequest : ShipmentPackageBase
  {
    public FedExRateRequest( Shipment shipment, Package package ) : base( shipment, package )
    {
    }

    public override string GetRequestXml()
    {
      FdxAccountProperties version = this.bo<FdxAccountProperties>();
      // The check runs before the builder is created, so it never reads from a null object. The
      // exception carries the Required-parameter message, naming the missing path, and its message
      // number.
      if( version == null )
      {
        throw new ManagementException( MessageManager.GetMessage( MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.FdxAccountProperties" )
                                     , MessageManager.GetMessageNumber( MessageKeys.Exceptions.Parameters.Required ) );
      }

      RateRequestBuilder builder = new RateRequestBuilder( version.ServerVersion, version.MeterNumber );

      return builder.gT();
    }
  }
}
