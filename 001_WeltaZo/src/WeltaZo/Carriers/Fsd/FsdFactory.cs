/*
 * Maps each carrier operation the framework asks for (account validation, shipment, manifest,
 * void, transaction report, tracking and label) to this carrier's implementation, passing the
 * shipment, package or context straight through. Only the label method has logic of its own.
 */
using System.Runtime.InteropServices.ComTypes;
using System.Text;

using WeltaZo.Integration;
using WeltaZo.Integration.Rate;
using WeltaZo.Integration.Shipment;
using WeltaZo.Integration.Track;
using WeltaZo.Integration.Void;
using WeltaZo.Integration.Pickup;

using WeltaZo.Core;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Utilities;

namespace WeltaZo.Carriers.Fsd
{
    internal class FsdFactory : CarrierFactory
    {
        public override ValidateAccountObject GetValidateAccountObject()
        {
            return new FsdValidateAccount();
        }

        public override ShipmentObject GetShipmentObject(Shipment shipment, Integration.DataObjects.Shipping.Package package)
        {
            return new FsdShipment(shipment, package);
        }

        public override ManifestObject GetManifestObject(Shipment shipment)
        {
            return new FsdManifest(shipment);
        }

        public override VoidObjectBase GetVoidObject()
        {
            return new FsdVoid();
        }

        public override TransactionReportObject GetTransactionReportObject()
        {
            return new FsdTransactionReport();
        }

        /// <summary>
        /// Tracking is handled by the nested FsdTracking.FsdTrack type, and the context is handed
        /// over as is.
        /// </summary>
        public override TrackObject GetTrackingObject(TrackingContext context)
        {
            return new FsdTracking.FsdTrack(context);
        }

        public override PackageLabel GetLabelObject(Shipment shipment, Integration.DataObjects.Shipping.Package package, LabelType labelType)
        {
            FsdLabel label = new FsdLabel(shipment, package, labelType);
            PackageLabel packageLabel;

            // PNG labels are produced by UtilityLabel from the site name, order number, shipment
            // number and package number, and are returned as Base64 text. The using block disposes
            // the utility once that text has been taken.
            if (labelType == LabelType.PNG)
            {
                using (UtilityLabel utilityLabel = new UtilityLabel())
                {
                    packageLabel = new PackageLabel
                    {
                        Encoding = LabelEncoding.Base64,
                        Label = utilityLabel.GetLabelPng(
                            shipment.SiteName,
                            shipment.OrderNumber,
                            shipment.ShipmentNumber,
                            package.PackageIdentifier.PackageNumber
                        ),
                        LabelType = LabelType.PNG,
                        Package = package,
                        PackageIdentifier = package.PackageIdentifier
                    };
                }
            }
            else
            {
                // Any other label type returns here: the carrier label is converted to a string
                // and wrapped by the base factory helper. The shared return below is therefore
                // reached only on the PNG path.
                return GetPackageLabelObject(package.PackageIdentifier, label.ConvertLabelToString());
            }

            return packageLabel;
        }
    }
}
