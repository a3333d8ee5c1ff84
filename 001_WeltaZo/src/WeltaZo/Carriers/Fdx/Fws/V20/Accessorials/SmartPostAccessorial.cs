/*
 * Fills in the SmartPost part of a ship request, and only for shipments marked as restricted. It
 * first raises every package's dimensions to minimum sizes. It then sets the hub and the indicia
 * from the credentials and the service's option settings. Last, it chooses one ancillary
 * endorsement from the selected accessorials.
 */
using WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using System.Collections.Generic;
using System.Linq;

namespace WeltaZo.Carriers.Fdx.Fws.V20.Accessorials
{
    internal class SmartPostAccessorial : AccessorialBase
    {
        public SmartPostAccessorial(ISiteContext site, FDXWebServicesCredentials fwsCredentials, FdxAccountProperties accountProperties, IFwsDataService service, Shipment shipment, Package package, Accessorials accessorials) :
                    base(site, fwsCredentials, accountProperties, service, shipment, package, accessorials)
        {
        }

        public override void ApplyShipRequestAccessorials(ProcessShipmentRequest request)
        {
            // For an unrestricted shipment it returns before anything happens, so neither the
            // dimensions nor the SmartPost detail are touched.
            if (!shipment.RestrictedShipment)
            {
                return;
            }

            /* Pad insufficient dimensions */
            PadPackageDimensions(request.RequestedShipment.RequestedPackageLineItems);

            // Documented values
            var accessorialSettings = this.service.GetSmartPostAccessorialOption(shipment.ServiceCode);
            // This new detail replaces any SmartPostDetail already on the request; HubId is taken
            // from the credentials' FwsHubID.
            request.RequestedShipment.SmartPostDetail = new SmartPostShipmentDetail
            {
                HubId = this.fwsCredentials.FwsHubID,
            };

            // Add option to SmartPost.
            if (accessorialSettings.FdxIndicia != null)
            {
                request.RequestedShipment.SmartPostDetail.Indicia = accessorialSettings.FdxIndicia.Value;
                request.RequestedShipment.SmartPostDetail.IndiciaSpecified = true;
            }
            // After this line Indicia is always set: to the service's FdxIndicia when it has a
            // value, otherwise to PARCEL_SELECT.
            request.RequestedShipment.SmartPostDetail.Indicia = this.service.GetSmartPostAccessorialOption(this.shipment.ServiceCode).FdxIndicia.GetValueOrDefault(SmartPostIndiciaType.PARCEL_SELECT);
            request.RequestedShipment.SmartPostDetail.IndiciaSpecified = true;

            // Each matching check below overwrites AncillaryEndorsement, so the last selected one
            // wins in this order: Return, Forwarding, Change, Address, Carrier Leave. For example,
            // Return plus Address sends ADDRESS_CORRECTION.
            if (accessorials.AccessorialsExists(new[]{
                    "Address Service Requested",
                    "Change Service Requested",
                    "Carrier Leave If No Response",
                    "Forwarding Service Requested",
                    "Return Service Requested",
                    }))
            {
                if (accessorials.AccessorialExists("Return Service Requested"))
                {
                    request.RequestedShipment.SmartPostDetail.AncillaryEndorsement = SmartPostAncillaryEndorsementType.RETURN_SERVICE;
                    request.RequestedShipment.SmartPostDetail.AncillaryEndorsementSpecified = true;
                }

                if (accessorials.AccessorialExists("Forwarding Service Requested"))
                {
                    request.RequestedShipment.SmartPostDetail.AncillaryEndorsement = SmartPostAncillaryEndorsementType.FORWARDING_SERVICE;
                    request.RequestedShipment.SmartPostDetail.AncillaryEndorsementSpecified = true;
                }

                if (accessorials.AccessorialExists("Change Service Requested"))
                {
                    request.RequestedShipment.SmartPostDetail.AncillaryEndorsement = SmartPostAncillaryEndorsementType.CHANGE_SERVICE;
                    request.RequestedShipment.SmartPostDetail.AncillaryEndorsementSpecified = true;
                }

                if (accessorials.AccessorialExists("Address Service Requested"))
                {
                    request.RequestedShipment.SmartPostDetail.AncillaryEndorsement = SmartPostAncillaryEndorsementType.ADDRESS_CORRECTION;
                    request.RequestedShipment.SmartPostDetail.AncillaryEndorsementSpecified = true;
                }

                if (accessorials.AccessorialExists("Carrier Leave If No Response"))
                {
                    request.RequestedShipment.SmartPostDetail.AncillaryEndorsement = SmartPostAncillaryEndorsementType.CARRIER_LEAVE_IF_NO_RESPONSE;
                    request.RequestedShipment.SmartPostDetail.AncillaryEndorsementSpecified = true;
                    return;
                }
            }
            else if (accessorials.AccessorialExists("Address Service Requested"))
            {
                request.RequestedShipment.SmartPostDetail.AncillaryEndorsement = SmartPostAncillaryEndorsementType.ADDRESS_CORRECTION;
                request.RequestedShipment.SmartPostDetail.AncillaryEndorsementSpecified = true;
            }

        }

        /// <summary>
        /// Raises each package's dimensions to at least 6 × 4 × 2, ranked by size rather than by
        /// axis, and writes them back to the axes they came from.
        /// </summary>
        private void PadPackageDimensions(RequestedPackageLineItem[] packageLineItems)
        {
            if (packageLineItems == null || packageLineItems.Length == 0)
            {
                return;
            }

            foreach (RequestedPackageLineItem packageLineItem in packageLineItems)
            {
                // Each value keeps its original position (0 length, 1 width, 2 height) as its key,
                // so it can be written back after sorting. decimal.Parse throws if a dimension is
                // null or not numeric. OrderByDescending is stable, so ties keep the
                // length-width-height order.
                var sortedDimensions = new List<KeyValuePair<int, decimal>>
                {
                    new KeyValuePair<int, decimal>(0, decimal.Parse(packageLineItem.Dimensions.Length)),
                    new KeyValuePair<int, decimal>(1, decimal.Parse(packageLineItem.Dimensions.Width)),
                    new KeyValuePair<int, decimal>(2, decimal.Parse(packageLineItem.Dimensions.Height))
                }.OrderByDescending(x => x.Value).ToList();

                // Worked example: L=3, W=10, H=1 sorts to W10, L3, H1. W stays 10, L is raised to
                // 4 and H to 2, giving L=4, W=10, H=2. With 3×3×3, the tie gives L=6, W=4, H=2.
                if (sortedDimensions[0].Value < 6)
                {
                    sortedDimensions[0] = new KeyValuePair<int, decimal>(sortedDimensions[0].Key, 6);
                }
                if (sortedDimensions[1].Value < 4)
                {
                    sortedDimensions[1] = new KeyValuePair<int, decimal>(sortedDimensions[1].Key, 4);
                }
                if (sortedDimensions[2].Value < 2)
                {
                    sortedDimensions[2] = new KeyValuePair<int, decimal>(sortedDimensions[2].Key, 2);
                }

                // Looking the values up by key puts each one back on its original axis; every
                // dimension is rewritten from the parsed decimal, including those that were not
                // padded.
                var dictionary = sortedDimensions.ToDictionary(x => x.Key, x => x.Value.ToString());
                packageLineItem.Dimensions.Length = dictionary[0];
                packageLineItem.Dimensions.Width = dictionary[1];
                packageLineItem.Dimensions.Height = dictionary[2];
            }
        }
    }
}
