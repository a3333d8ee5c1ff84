/*
 * Builds the ship request for one package. The constructor captures the credentials, account
 * settings, shipment and package, and WS assembles a ProcessShipmentRequest from them. WS fills in
 * the authentication, transaction, client and version details itself, then sets the master
 * tracking id and total weight when those inputs are present. It then passes the same request
 * through a fixed list of customizers, each built from the same site, service and accessorial
 * lookup. GetWeightUnits chooses pounds or kilograms from a reference field when aLi is true, and
 * otherwise from the site's country.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using cwp;
using crw;
using WeltaZo.Core;
using WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship;
using Pelreto.DalsalorLinkH;
using at;
using aR = App.Shipping.Support.ShipmentReferenceLookup;
using eW = App.Shipping.Support.ShipmentHelpers;
using cmx = cwp.FdxCredential;
using Shipment = WeltaZo.Core.Shipment;
using SiteService = WeltaZo.Integration.DataObjects.Shipping.SiteService;

namespace cxP
{
    internal class cqB
    {
        private readonly Shipment _shipment;
        private readonly Package _package;
        private readonly cto _service;
        private readonly cmx _fwsCredentials;
        private readonly FdxAccountProperties _accountProperties;
        private readonly aR _accessorials;
        private readonly string _masterTrackingNumber;
        private readonly decimal? _totalWeight;

        /// <summary>
        /// The service comes from the shipment's site name and its requested service item. The item
        /// is cast with as, so anything other than a SiteService reaches cto as null.
        /// </summary>
        public cqB(cmx fwsCredentials, FdxAccountProperties accountProperties, Shipment shipment, Package package, string masterTrackingNumber, decimal? totalWeight)
        {
            _fwsCredentials = fwsCredentials;
            _accountProperties = accountProperties;
            _service = new cto(shipment.SiteName, shipment.ShipmentInfo.RequestedService.Item as SiteService);
            _accessorials = new aR(shipment.ShipmentInfo, package);
            _shipment = shipment;
            _package = package;
            _masterTrackingNumber = masterTrackingNumber;
            _totalWeight = totalWeight;
        }

        /// <summary>
        /// Returns a new request on each call and caches nothing, so every call looks up the site
        /// again and constructs all customizers afresh.
        /// </summary>
        public ProcessShipmentRequest WS()
        {
            var request = new ProcessShipmentRequest { RequestedShipment = new RequestedShipment() };

            /// WebAuthenticationDetail element
            request.WebAuthenticationDetail = new WebAuthenticationDetail()
            {
                ParentCredential = new WebAuthenticationCredential { Key = _fwsCredentials.Key, Password = _fwsCredentials.Password },
                UserCredential = new WebAuthenticationCredential { Key = _accountProperties.FwsUserKey, Password = _accountProperties.FwsUserPwd }
            };
            request.TransactionDetail = new TransactionDetail() { CustomerTransactionId = _shipment.OrderNumber };
            request.ClientDetail = new ClientDetail { AccountNumber = _accountProperties.FwsAccountNumber, MeterNumber = _accountProperties.MeterNumber };
            request.Version = new VersionId();

            // tracking id
            if (!string.IsNullOrEmpty(_masterTrackingNumber))
            {
                request.RequestedShipment.MasterTrackingId = new TrackingId { TrackingNumber = _masterTrackingNumber, TrackingIdType = FdxServiceMap.Lookup(_service.Abbreviation).ShipTrackingIdType, TrackingIdTypeSpecified = true };
            }

            var site = dD.dK.eA(_shipment.SiteName);

            // total weight
            if (_totalWeight != null)
            {
                request.RequestedShipment.TotalWeight = new Weight { Units = this.GetWeightUnits(site.SiteAddress.CountryName), Value = _totalWeight.Value };
            }

            // A Total Shipment Weight accessorial, when found, replaces any weight set from the
            // constructor argument. With totalWeight 10 and an accessorial amount of 12, the
            // request carries 12.
            var totalShipmentWeight = _accessorials.FindByName("Total Shipment Weight");
            if (totalShipmentWeight != null)
            {
                request.RequestedShipment.TotalWeight = new Weight { Value = Convert.ToDecimal(totalShipmentWeight.Amount), Units = this.GetWeightUnits(site.SiteAddress.CountryName) };
            }

            // Every customizer gets the same site, credentials, service, shipment, package and
            // accessorial lookup, and they run in the order of this list.
            var accessorialList = new List<WeltaZo.Carriers.Fdx.Fws.V21.Customization.IShipmentRequestCustomizer>
            {
                new WZ(site, _fwsCredentials, _accountProperties, _service, _shipment, _package, _accessorials),
                new Xb(site, _fwsCredentials, _accountProperties, _service, _shipment, _package, _accessorials),
                new cxC(site, _fwsCredentials, _accountProperties, _service, _shipment, _package, _accessorials),
                new cqN(site, _fwsCredentials, _accountProperties, _service, _shipment, _package, _accessorials),
                new cxz(site, _fwsCredentials, _accountProperties, _service, _shipment, _package, _accessorials),
                new cxA(site, _fwsCredentials, _accountProperties, _service, _shipment, _package, _accessorials),
                new cxE(site, _fwsCredentials, _accountProperties, _service, _shipment, _package, _accessorials),
                new dalneNor.cqS(site, _fwsCredentials, _accountProperties, _service, _shipment, _package, _accessorials),
                new WeltaZo.FreightHelper(site, _fwsCredentials, _accountProperties, _service, _shipment, _package, _accessorials),
            };

            /// The RequestedShipment element
            foreach (var accessorial in accessorialList)
            {
                // All customizers edit the one request in turn, so where two set the same field,
                // the later one's value is what gets sent.
                accessorial.hp(request);
            }

            return request;
        }


        /// <summary>
        /// Precedence: when aLi is true, a ReferenceS4 value containing LB, then one containing KG;
        /// then KG for a site country that resolves to CA; otherwise LB. Contains is
        /// case-sensitive, so lb/in falls through to the country rule, and a value holding both LB
        /// and KG gives LB.
        /// </summary>
        private WeightUnits GetWeightUnits(string countryName)
        {
            if (aLi())
            {
                var weightUnit = eW.GetFieldValue(_shipment.ShipmentInfo, _package, "ReferenceS4");
                if (!string.IsNullOrEmpty(weightUnit))
                {
                    if (weightUnit.Contains("LB"))
                    {
                        return WeightUnits.LB;
                    }
                    if (weightUnit.Contains("KG"))
                    {
                        return WeightUnits.KG;
                    }
                }
            }

            if (RatingLookups.CountryLookup.ResolveCountry(countryName).IsoAlpha2.Equals("CA", StringComparison.InvariantCultureIgnoreCase))
            {
                return WeightUnits.KG;
            }

            return WeightUnits.LB;
        }

        /// <summary>
        /// True only when the first certification entry whose abbreviation equals FDX, ignoring
        /// case, exists and is enabled. The configuration is queried on every call.
        /// </summary>
        public static bool aLi()
        {
            var carrierInfo = WeltaZo.Integration.Resources.WeltaZoConfig.GetCertificationInfo().FirstOrDefault(c => c.Abbreviation.Equals("FDX", StringComparison.CurrentCultureIgnoreCase));

            if (carrierInfo != null && carrierInfo.Enabled)
            {
                return true;
            }

            return false;
        }
    }
}
