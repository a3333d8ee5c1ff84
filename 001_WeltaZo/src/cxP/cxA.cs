/*
 * Fills in the SmartPostDetail of a ship request, and does nothing unless aa.ctM is true. hp first
 * raises every package line item's length, width and height to floor values through
 * EnforceMinimumDimensions. It then sets the hub id from WP.FwsHubID and the indicia from
 * FdxServiceMap, keyed by aa.Abbreviation. Last, it sets at most one ancillary endorsement, picked
 * from service names found through WN. All changes are made in place on the request passed in, and
 * nothing is returned.
 */
using CarrierService = crw.cto;
using FdxAccountProperties = WeltaZo.Integration.DataObjects.Management.FdxAccountProperties;
using Package = WeltaZo.Integration.DataObjects.Shipping.Package;
using Site = WeltaZo.Integration.Managers.Site;
using Shipment = WeltaZo.Core.Shipment;

using System.Collections.Generic;
using System.Linq;
using WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects;
using WeltaZo.Integration.DataObjects.Management;
using Account = cwp.FdxCredential;

namespace cxP
{
    internal class cxA : cqF
    {
        /// <summary>
        /// Passes all seven arguments unchanged to the cqF constructor; the class declares no
        /// fields of its own.
        /// </summary>
        public cxA(Site site, Account fwsCredentials, FdxAccountProperties accountProperties, CarrierService service, Shipment shipment, Package package, App.Shipping.Support.ShipmentReferenceLookup accessorials)
            : base(site, fwsCredentials, accountProperties, service, shipment, package, accessorials)
        {
        }

        public override void hp(ProcessShipmentRequest request)
        {
            // When aa.ctM is false the request is returned untouched, so neither the dimension
            // floors nor any SmartPostDetail are applied.
            if (!aa.ctM)
                return;

            EnforceMinimumDimensions(request.RequestedShipment.RequestedPackageLineItems);

            var validServices = FdxServiceMap.Lookup(aa.Abbreviation);

            request.RequestedShipment.SmartPostDetail = new SmartPostShipmentDetail
                                                        {
                                                            HubId = WP.FwsHubID
                                                        };
            if (validServices.ShipSmartPostIndicia != null)
            {
                request.RequestedShipment.SmartPostDetail.Indicia = validServices.ShipSmartPostIndicia.Value;
                request.RequestedShipment.SmartPostDetail.IndiciaSpecified = true;
            }

            // The indicia ends up as the map's ShipSmartPostIndicia when that has a value, or
            // PARCEL_SELECT when it is null. IndiciaSpecified is set in both cases so the value is
            // sent.
            request.RequestedShipment.SmartPostDetail.Indicia = FdxServiceMap.Lookup(aa.Abbreviation).ShipSmartPostIndicia.GetValueOrDefault(SmartPostIndiciaType.PARCEL_SELECT);
            request.RequestedShipment.SmartPostDetail.IndiciaSpecified = true;

            // Inside this branch each matching name overwrites AncillaryEndorsement, so the last
            // one checked wins, in the order Return, Forwarding, Change, Address, Carrier Leave.
            // For example, Return Service Requested plus Address Service Requested yields
            // ADDRESS_CORRECTION.
            if (WN.ContainsAnyName(new[]
                           {
                               "Address Service Requested",
                               "Change Service Requested",
                               "Carrier Leave If No Response",
                               "Forwarding Service Requested",
                               "Return Service Requested"
                           }))
            {
                if (WN.ContainsName("Return Service Requested"))
                {
                    request.RequestedShipment.SmartPostDetail.AncillaryEndorsement = SmartPostAncillaryEndorsementType.RETURN_SERVICE;
                    request.RequestedShipment.SmartPostDetail.AncillaryEndorsementSpecified = true;
                }

                if (WN.ContainsName("Forwarding Service Requested"))
                {
                    request.RequestedShipment.SmartPostDetail.AncillaryEndorsement = SmartPostAncillaryEndorsementType.FORWARDING_SERVICE;
                    request.RequestedShipment.SmartPostDetail.AncillaryEndorsementSpecified = true;
                }

                if (WN.ContainsName("Change Service Requested"))
                {
                    request.RequestedShipment.SmartPostDetail.AncillaryEndorsement = SmartPostAncillaryEndorsementType.CHANGE_SERVICE;
                    request.RequestedShipment.SmartPostDetail.AncillaryEndorsementSpecified = true;
                }

                if (WN.ContainsName("Address Service Requested"))
                {
                    request.RequestedShipment.SmartPostDetail.AncillaryEndorsement = SmartPostAncillaryEndorsementType.ADDRESS_CORRECTION;
                    request.RequestedShipment.SmartPostDetail.AncillaryEndorsementSpecified = true;
                }

                if (WN.ContainsName("Carrier Leave If No Response"))
                {
                    request.RequestedShipment.SmartPostDetail.AncillaryEndorsement = SmartPostAncillaryEndorsementType.CARRIER_LEAVE_IF_NO_RESPONSE;
                    request.RequestedShipment.SmartPostDetail.AncillaryEndorsementSpecified = true;
                }
            }
            else if (WN.ContainsName("Address Service Requested"))
            {
                request.RequestedShipment.SmartPostDetail.AncillaryEndorsement = SmartPostAncillaryEndorsementType.ADDRESS_CORRECTION;
                request.RequestedShipment.SmartPostDetail.AncillaryEndorsementSpecified = true;
            }
        }

        /// <summary>
        /// Raises each line item's dimensions to minimums by rank rather than by axis. The largest
        /// side goes to at least 6, the middle to at least 4 and the smallest to at least 2, and
        /// each value then goes back to the axis it came from.
        /// </summary>
        private void EnforceMinimumDimensions(RequestedPackageLineItem[] packageLineItems)
        {
            if (packageLineItems == null || packageLineItems.Length == 0)
            {
                return;
            }

            foreach (RequestedPackageLineItem packageLineItem in packageLineItems)
            {
                // Each value is tagged with its axis index (0 length, 1 width, 2 height) before
                // sorting largest first. Dimensions must be present and each string must parse as
                // a decimal, or decimal.Parse throws. OrderByDescending keeps ties in axis order,
                // so three sides of 1 become length 6, width 4, height 2.
                List<KeyValuePair<int, decimal>> orderedDimensions = new List<KeyValuePair<int, decimal>>
                                                                {
                                                                    new KeyValuePair<int, decimal>(0, decimal.Parse(packageLineItem.Dimensions.Length)),
                                                                    new KeyValuePair<int, decimal>(1, decimal.Parse(packageLineItem.Dimensions.Width)),
                                                                    new KeyValuePair<int, decimal>(2, decimal.Parse(packageLineItem.Dimensions.Height))
                                                                }.OrderByDescending(x => x.Value).ToList();

                // Example: length 3, width 10, height 1 sorts to 10, 3, 1. The 10 stays, 3 becomes
                // 4 and 1 becomes 2, giving length 4, width 10, height 2.
                if (orderedDimensions[0].Value < 6)
                {
                    orderedDimensions[0] = new KeyValuePair<int, decimal>(orderedDimensions[0].Key, 6);
                }

                if (orderedDimensions[1].Value < 4)
                {
                    orderedDimensions[1] = new KeyValuePair<int, decimal>(orderedDimensions[1].Key, 4);
                }

                if (orderedDimensions[2].Value < 2)
                {
                    orderedDimensions[2] = new KeyValuePair<int, decimal>(orderedDimensions[2].Key, 2);
                }

                // Keying by the saved axis index undoes the sort. Every side, raised or not, is
                // written back as a decimal string formatted with the current culture.
                var postMaxedDimensions = orderedDimensions.ToDictionary(x => x.Key, x => x.Value.ToString());

                packageLineItem.Dimensions.Length = postMaxedDimensions[0];
                packageLineItem.Dimensions.Width = postMaxedDimensions[1];
                packageLineItem.Dimensions.Height = postMaxedDimensions[2];
            }
        }
    }
}
