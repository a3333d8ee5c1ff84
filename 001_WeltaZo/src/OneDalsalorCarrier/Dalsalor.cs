/*
 * Plugs a carrier into the host's factory and rating hooks by building a new object on each call.
 * The first class hands out settings, connector, package shipping, return, workflow, rating and
 * tracking objects, and builds package labels whose encoding depends on the label type. The rating
 * module supplies package rate calculators and ship-weight calculators, which both rest on a
 * service selection keyed by site name, service code and account number. It also supplies a
 * special-service worker whose charge is always zero. No class here keeps fields, so no state is
 * shared between calls.
 */
using System;
using System.Collections.Generic;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.DataObjects.Tracking;
using at;
using LN;
using NE;
using Shipment = WeltaZo.Core.Shipment;

namespace OneDalsalorCarrier
{
    /// <summary>
    /// Factory overrides with no fields: every method constructs and returns a fresh object, so
    /// repeated calls never return the same instance.
    /// </summary>
    internal class __OneDalsalor : dq
    {
        #region CreateObjectMethods

        public override db dn()
        {
            return new _OneDalsalorFedExSettings();
        }

        public override df cS()
        {
            return new _OneDalsalorFedExConnector();
        }

        /// <summary>
        /// The returned object is bound to both the shipment and the package passed in, so it ships
        /// one package, not the whole shipment.
        /// </summary>
        public override gw dk(Shipment shipment, Package package)
        {
            return new _OneDalsalorFedExShipPackage(shipment, package);
        }

        public override cZ dj(Shipment shipment)
        {
            return new _OneDalsalorFedExShipmentReturn(shipment);
        }

        public override PackageLabel cY(Shipment shipment, Package package, LabelType labelType)
        {
            // The wrapper is disposed when this method returns, so the label content must be fully
            // produced by LabelForDalsalor before leaving the using block.
            using (var oneDalsalorFedExLabelTypeWrapper = new _OneDalsalorFedExLabelTypeWrapper())
            {
                LabelEncoding labelEncoding;
                // Picks the encoding from the requested label type, for example a ReturnLabel
                // request yields ZPL and a ShippingLabel request yields EPL.
                switch (labelType)
                {
                    case LabelType.ShippingLabel:
                        labelEncoding = LabelEncoding.LabelEpl;
                        break;
                    case LabelType.ReturnLabel:
                        labelEncoding = LabelEncoding.LabelZpl;
                        break;
                    // Any label type other than shipping or return, including values added to the
                    // enum later, falls back to GIF.
                    default:
                        labelEncoding = LabelEncoding.LabelGif;
                        break;
                }
                // The label bytes are keyed by site name, order number, shipment number and
                // package number, and the result's Package and PackageIdentifier both come from
                // the same package argument, so they always match.
                return new PackageLabel
                {
                    Encoding = labelEncoding,
                    Label = oneDalsalorFedExLabelTypeWrapper.LabelForDalsalor(shipment.SiteName, shipment.OrderNumber,
                        shipment.ShipmentNumber, package.PackageIdentifier.PackageNumber),
                    LabelType = labelType,
                    Package = package,
                    PackageIdentifier = package.PackageIdentifier
                };
            }
        }

        public override qg.rh cT(qg.qZ context)
        {
            return new _OneDalsalorFedExWorkflow(context);
        }

        public override hj dm()
        {
            return new _OneDalsalorFedExRateConnector();
        }

        public override jg dl()
        {
            return new _OneDalsalorFedExTrackConnector();
        }

        #endregion CreateObjectMethods
    }

    internal class _OneDalsalorFedExRateServiceShippingAddress : Fz.DefaultRatingModule
    {
        /// <summary>
        /// Builds the per-package rate calculator from the ship-to address, dimensions, weight,
        /// ship date and declared value, plus the residential and Saturday delivery flags.
        /// </summary>
        public override WeltaZo.Carriers.Rating.Calculators.IPackageRateCalculator Hl(string siteName,
            string carrierAbbreviation,
            string siteServiceCode,
            string siteAccountName,
            string siteAccountNumber,
            string shipToStreetAddress,
            string shipToCity,
            string shipToState,
            string shipToZip,
            string shipToCountry,
            CountryIsoType countryIsoType, decimal actualWeight,
            int length, int width, int height,
            DateTime shipDate,
            string freightClass,
            string freightCompany,
            decimal freightDiscount, decimal freightTotalWeight,
            decimal declaredValue, bool isResidential,
            bool isSaturdayDelivery)
        {
            // A new service selection, built from the same site, service code and account number
            // that the weight calculator method uses, is passed in, so rating and weight
            // calculation share the same selection keys.
            return new _DalsalorPackageRateRequest(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipToStreetAddress, shipToCity, shipToState, shipToZip, shipToCountry, shipToCountry
                , countryIsoType, actualWeight, length, width, height, shipDate, new _DalsalorRateServiceSelection(siteName, siteServiceCode, siteAccountNumber), declaredValue, isResidential, isSaturdayDelivery);
        }

        /// <summary>
        /// Each call returns a separate selection object built only from the three keys.
        /// </summary>
        public override WeltaZo.Carriers.Rating.Weights.IShipWeightCalculator Hk(string siteName, string siteServiceCode, string siteAccountNumber)
        {
            return new _DalsalorRateServiceSelection(siteName, siteServiceCode, siteAccountNumber);
        }

        public override WeltaZo.Carriers.Rating.Calculators.ISpecialServiceRateCalculator Hn(ServiceInfo serviceInfo, WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo specialServiceInfo, PackageRate rate, List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo> specialServiceInfoList)
        {
            return new _DalsalorPackageRateResponse(serviceInfo, specialServiceInfo, rate, specialServiceInfoList);
        }
    }

    internal class _DalsalorPackageRateResponse : WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceWorker
    {
        /// <summary>
        /// Adds no state of its own; all four arguments go straight to the base worker.
        /// </summary>
        public _DalsalorPackageRateResponse(ServiceInfo serviceInfo, WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo specialServiceInfo, PackageRate rate, List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo> specialServiceInfoList) : base(serviceInfo, specialServiceInfo, rate, specialServiceInfoList)
        {
        }

        public override WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceCharge Og()
        {
            // Returns a charge whose Sa and Sd amounts are both zero, whatever service, rate or
            // list the worker was built with.
            return new WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceCharge(RC.lk)
            {
                Sa = Decimal.Zero,
                Sd = Decimal.Zero
            };
        }
    }
}
