using WeltaZo.Core;
using WeltaZo.Core.Main;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Configuration.Sites;
using MgdWrapper;
using WeltaZo.Core.Rating.Rates;
using WeltaZo;
using CourierModule.Validation;

namespace CourierModule
{
    /// <summary>Carrier module for the courier</summary>
    internal class CourierCarrierModule : CarrierModule
    {
        /// <summary>
        /// Returns a new instance of the RequestConstructor object used to generate the request messages
        /// </summary>
        /// <returns>RequestConstructor object</returns>
        public override WeltaZo.Core.IRequestConstructor NewRequestConstructor()
        {
            return new CarrierRc.RequestConstructor();
        }

        /// <summary>
        /// Returns a new instance of the ShipRequestMaker object used to generate the ship request
        /// </summary>
        public override IShipRequestMaker NewShipRequestMaker(Shipment shipment, Package package)
        {
            return new CourierShipRequestMaker(shipment, package);
        }

        /// <summary>
        /// Returns a new instance of the RateRequestMaker object used to generate the rate request
        /// </summary>
        public override IRateRequestMaker NewRateRequestMaker()
        {
            return new CourierRateRequestMaker(ConnectionSettings);
        }

        /// <summary>
        /// Generates the label for the given package
        /// </summary>
        public override PackageLabel NewLabel(Shipment shipment, Package package, LabelType labelType)
        {
            // The label is rendered at once, so an unsupported label type throws here before any
            // PackageLabel is created.
            CarrierLabel label = new CarrierLabel(shipment, package, labelType);

            return NewPackageLabel(package.PackageIdentifier, label.ToString());
        }

        /// <summary>
        /// Returns the validators used for the courier's packages
        /// </summary>
        public override Validator.Group NewValidator(ValidationContext context)
        {
            return new CourierValidator(context);
        }
    }

    internal class CourierRequestConstructor : RequestConstructorBase
    {
        public CourierRequestConstructor()
        {
        }
    }
}
