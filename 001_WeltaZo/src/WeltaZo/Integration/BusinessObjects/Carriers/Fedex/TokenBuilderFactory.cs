/*
 * Chooses between the version 21 and version 20 implementations of the token builder and the
 * close, rate, ship and upload-document proxies. The choice depends on the version reported by
 * ConfigHelper.GetClientConfig. Each method asks for a fresh config, so a change to the settings
 * takes effect on the next call.
 */
namespace WeltaZo.Integration.BusinessObjects.Carriers.Fedex
{
    using System;

    internal sealed class TokenBuilderFactory
    {
        private TokenBuilderFactory()
        {
        }

        /// <summary>
        /// Builds the version-specific token builder for these account properties and calls its
        /// ApplyToken.
        /// </summary>
        public static void ApplyToken(WeltaZo.Integration.DataObjects.Management.FxfAccountProperties properties)
        {
            // GetClientConfig also decodes the configured token, so a missing or incomplete
            // FwsKeyV20 or FwsKeyV21 setting makes this call throw CarrierModuleException, even
            // though only Version is read. GetClientConfig only produces 20 or 21, so the test
            // picks V21 for version 21 and V20 for version 20.
            if (ConfigHelper.GetClientConfig().Version >= 21)
            {
                WeltaZo.Integration.WebServices.V21.Carriers.Fedex.V21TokenBuilder builder = new WeltaZo.Integration.WebServices.V21.Carriers.Fedex.V21TokenBuilder(properties);
                builder.ApplyToken();
            }
            else
            {
                WeltaZo.Integration.WebServices.V20.Carriers.Fedex.V20TokenBuilder builder = new WeltaZo.Integration.WebServices.V20.Carriers.Fedex.V20TokenBuilder(properties);
                builder.ApplyToken();
            }
        }

        /// <summary>
        /// Returns the close proxy for the configured version, typed as the shared base class.
        /// </summary>
        public static CloseProxyBase GetCloseProxy()
        {
            if (ConfigHelper.GetClientConfig().Version >= 21)
            {
                return new WeltaZo.Integration.WebServices.V21.Carriers.Fedex.CloseProxy();
            }
            return new WeltaZo.Integration.WebServices.V20.Carriers.Fedex.CloseProxy();    
        }

        public static RateProxyBase GetRateProxy()
        {
            if (ConfigHelper.GetClientConfig().Version >= 21)
            {
                return new WeltaZo.Integration.WebServices.V21.Carriers.Fedex.RateProxy();
            }
            return new WeltaZo.Integration.WebServices.V20.Carriers.Fedex.RateProxy();
        }
        /// <summary>
        /// The shipment and package are passed unchanged to whichever versioned ship proxy is
        /// chosen.
        /// </summary>
        public static ShipProxyBase GetShipProxy(WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package)
        {
            if (ConfigHelper.GetClientConfig().Version >= 21)
            {
                return new WeltaZo.Integration.WebServices.V21.Carriers.Fedex.ShipProxy(shipment, package);
            }
            return new WeltaZo.Integration.WebServices.V20.Carriers.Fedex.ShipProxy(shipment, package);
        }
        /// <summary>
        /// The shipment is passed unchanged to whichever versioned upload-document proxy is chosen.
        /// </summary>
        public static UploadDocumentProxyBase GetUploadDocumentProxy(WeltaZo.Core.Shipment shipment)
        {
            if (ConfigHelper.GetClientConfig().Version >= 21)
            {
                return new WeltaZo.Integration.WebServices.V21.Carriers.Fedex.UploadDocumentProxy(shipment);
            }
            return new WeltaZo.Integration.WebServices.V20.Carriers.Fedex.UploadDocumentProxy(shipment);
        }
    }
}
