using System;
using WeltaZo.Integration.DataObjects.Shipping;

namespace WeltaZo.Web.Core.Engine
{
    /// <summary>
    /// Forwards every IShippingService operation to one wrapped service and returns its result
    /// unchanged. Any exception from an operation is passed to
    /// ServiceCommunicationExceptionConverter, and what that returns is thrown. Callers therefore
    /// get one error shape whatever the wrapped service throws. The controller also ends the life
    /// of the wrapped service when it is disposed or finalized.
    /// </summary>
    public class ShippingServiceController : IShippingService, IDisposable
    {
        /// <summary>
        /// This is set once in the constructor and never replaced, so every call on one controller
        /// goes to the same service instance.
        /// </summary>
        private IShippingService actualService;

        #region constructor

        /// <summary>
        /// the constructor of ShippingServiceController.
        /// </summary>
        /// <param name="actualService">The actual shipping service object realize the ShippingService interface defined in the integuration module.</param>
        public ShippingServiceController(IShippingService actualService)
        {
            // The argument is stored as given, with no null check. A null service only shows up on
            // the first forwarded call, and that failure then goes through the converter like any
            // other.
            this.actualService = actualService;
        }

        #endregion

        #region methods

        /// <summary>
        /// Adds packages to a pending shipment.
        /// </summary>
        /// <param name="request">An PackageRequest object contains all information of the package need to be added.</param>
        /// <returns>A ShippingResponse object describing status of the process.</returns>
        public ShippingResponse AddPackage(PackageRequest request)
        {
            try
            {
                // The wrapped service's response is returned as it is, with nothing read, checked
                // or changed. Status and error details inside the response come only from the
                // wrapped service.
                return actualService.AddPackage(request);
            }
            catch (Exception e)
            {
                // The converter gets the original exception and its result is thrown in its place.
                // The stack trace of the thrown exception therefore starts here, and any inner
                // details depend on the converter. If Convert itself throws, that exception
                // escapes instead.
                throw ServiceCommunicationExceptionConverter.Convert(e);
            }
        }

        /// <summary>
        /// Creates and places a shipment order to a carrier.
        /// </summary>
        /// <param name="request">A CreateShipmentRequest object contains shipment information.</param>
        /// <returns>A ShippingResponse object describing status of the process.</returns>
        public ShippingResponse CreateShipment(CreateShipmentRequest request)
        {
            try
            {
                // This forwards unchanged like the other operations. No ordering is enforced here
                // between creating, adding packages, shipping or voiding; any such rule belongs to
                // the wrapped service.
                return actualService.CreateShipment(request);
            }
            catch (Exception e)
            {
                // This catches every exception type, including ones the converter may not map to
                // anything specific. Every failure type is therefore reported through the
                // converter.
                throw ServiceCommunicationExceptionConverter.Convert(e);
            }
        }

        /// <summary>
        /// Sets Shipping Service.
        /// </summary>
        /// <param name="request">A SetShippingServiceRequest object contains information of how the transport is being handled.</param>
        /// <returns>A ShippingResponse object describing status of the process.</returns>
        public ShippingResponse SetShippingService(SetShippingServiceRequest request)
        {
            try
            {
                return actualService.SetShippingService(request);
            }
            catch (Exception e)
            {
                throw ServiceCommunicationExceptionConverter.Convert(e);
            }
        }

        /// <summary>
        /// Returns shipping rates collection object by parsed RateShopShipmentRequest.
        /// </summary>
        /// <param name="request">A RateShopShipmentRequest object contains what should be in RateShop.</param>
        /// <returns>A RateShopShipmentResponse object describing status of the process.</returns>
        public RateShopShipmentResponse RateShopShipment(RateShopShipmentRequest request)
        {
            try
            {
                return actualService.RateShopShipment(request);
            }
            catch (Exception e)
            {
                throw ServiceCommunicationExceptionConverter.Convert(e);
            }
        }

        /// <summary>
        /// Adds signature waiver on given shipment.
        /// </summary>
        /// <param name="request">A SignatureWaiverRequest object contains all information of the signature package wants to add.</param>
        /// <returns>A ShippingResponse object describing status of the process.</returns>
        public ShippingResponse AddSwog(SwogRequest request)
        {
            try
            {
                // AddSwog and RemoveSwog take the same SwogRequest type, so the method called
                // alone decides the action.
                return actualService.AddSwog(request);
            }
            catch (Exception e)
            {
                throw ServiceCommunicationExceptionConverter.Convert(e);
            }
        }

        /// <summary>
        /// Removes this package from given shipment.
        /// </summary>
        /// <param name="request">A DeletePackageRequest object contains all information of the package wants to delete.</param>
        /// <returns>A ShippingResponse object describing status of the process.</returns>
        public ShippingResponse DeletePackage(DeletePackageRequest request)
        {
            try
            {
                return actualService.DeletePackage(request);
            }
            catch (Exception e)
            {
                throw ServiceCommunicationExceptionConverter.Convert(e);
            }
        }

        /// <summary>
        /// Deletes shipment from database.
        /// </summary>
        /// <param name="request">A DeleteShipmentRequest object contains all information of the shipment wants to delete.</param>
        /// <returns>A ShippingResponse object describing status of the process.</returns>
        public ShippingResponse DeleteShipment(DeleteShipmentRequest request)
        {
            try
            {
                return actualService.DeleteShipment(request);
            }
            catch (Exception e)
            {
                throw ServiceCommunicationExceptionConverter.Convert(e);
            }
        }

        /// <summary>
        /// Removes signature waiver on given shipment.
        /// </summary>
        /// <param name="request">A SignatureWaiverRequest object contains all information of the signature waiver which will be removed.</param>
        /// <returns>A ShippingResponse object describing status of the process.</returns>
        public ShippingResponse RemoveSwog(SwogRequest request)
        {
            try
            {
                return actualService.RemoveSwog(request);
            }
            catch (Exception e)
            {
                throw ServiceCommunicationExceptionConverter.Convert(e);
            }
        }

        /// <summary>
        /// Collects transport
        /// </summary>
        /// <param name="request">A ShipRequest object contains all information of the shipment which needs the transport to collect.</param>
        /// <returns>A ShipResponse object describing status of the process.</returns>
        public ShipResponse Ship(ShipRequest request)
        {
            try
            {
                // Ship and Inspect take the same ShipRequest type, but each is forwarded to its
                // own method on the wrapped service. The controller does not decide which one
                // runs.
                return actualService.Ship(request);
            }
            catch (Exception e)
            {
                throw ServiceCommunicationExceptionConverter.Convert(e);
            }
        }

        /// <summary>
        /// Validates transport.
        /// </summary>
        /// <param name="request">A ShipRequest object contains all information of the shipment which needs the transport to collect.</param>
        /// <returns>A InspectResponse object describing status of the process.</returns>
        public InspectResponse Inspect(ShipRequest request)
        {
            try
            {
                // This forwards the request without modifying it, so whatever Inspect does with
                // the request depends only on the wrapped service.
                return actualService.Inspect(request);
            }
            catch (Exception e)
            {
                throw ServiceCommunicationExceptionConverter.Convert(e);
            }
        }

        /// <summary>
        /// Ships packages.
        /// </summary>
        /// <param name="request">A ShipPackageRequest object contains all information of the package needs to be ship.</param>
        /// <returns>A ShipPackageResponse object describing status of the process.</returns>
        public ShipPackageResponse ShipPackage(ShipPackageRequest request)
        {
            try
            {
                return actualService.ShipPackage(request);
            }
            catch (Exception e)
            {
                throw ServiceCommunicationExceptionConverter.Convert(e);
            }
        }

        /// <summary>
        /// Ships shipments.
        /// </summary>
        /// <param name="request">A ShipShipmentRequest object contains all information of the sip needs to be ship.</param>
        /// <returns>A ShipShipmentResponse object describing status of the process.</returns>
        public ShipShipmentResponse ShipShipment(ShipShipmentRequest request)
        {
            try
            {
                return actualService.ShipShipment(request);
            }
            catch (Exception e)
            {
                throw ServiceCommunicationExceptionConverter.Convert(e);
            }
        }

        /// <summary>
        /// Cancels a package from given shipment.
        /// </summary>
        /// <param name="request">A VoidPackageRequest object contains all information of a package wants to be voided.</param>
        /// <returns>A ShippingResponse object describing status of the process.</returns>
        public ShippingResponse VoidPackage(VoidPackageRequest request)
        {
            try
            {
                return actualService.VoidPackage(request);
            }
            catch (Exception e)
            {
                throw ServiceCommunicationExceptionConverter.Convert(e);
            }
        }

        /// <summary>
        /// Cancels given shipment.
        /// </summary>
        /// <param name="request">A VoidShipmentRequest object contains unique identity of shipment wants to be voided.</param>
        /// <returns>A ShippingResponse object describing status of the process.</returns>
        public ShippingResponse VoidShipment(VoidShipmentRequest request)
        {
            try
            {
                return actualService.VoidShipment(request);
            }
            catch (Exception e)
            {
                throw ServiceCommunicationExceptionConverter.Convert(e);
            }
        }

        /// <summary>
        /// Holds shipments while the box is suspended to ship.
        /// </summary>
        /// <param name="request">A HoldShipmentRequest object contains all information of shipment wants to be eld.</param>
        /// <returns>A ShippingResponse object describing status of the process.</returns>
        public ShippingResponse HoldShipment(HoldShipmentRequest request)
        {
            try
            {
                return actualService.HoldShipment(request);
            }
            catch (Exception e)
            {
                throw ServiceCommunicationExceptionConverter.Convert(e);
            }
        }

        /// <summary>
        /// Releases shipments.
        /// </summary>
        /// <param name="request">A ReleaseShipmentRequest object contains all information of shipments wants to be release.</param>
        /// <returns>A ShippingResponse object describing status of the process.</returns>
        public ShippingResponse ReleaseShipment(ReleaseShipmentRequest request)
        {
            try
            {
                return actualService.ReleaseShipment(request);
            }
            catch (Exception e)
            {
                throw ServiceCommunicationExceptionConverter.Convert(e);
            }
        }

        /// <summary>
        /// Returns a shipment by requested info.
        /// </summary>
        /// <param name="request">A GetShipmentRequest object contains information of how shipment is going to be queried.</param>
        /// <returns>A GetShipmentResponse object describing status of the process.</returns>
        public GetShipmentResponse GetShipment(GetShipmentRequest request)
        {
            try
            {
                return actualService.GetShipment(request);
            }
            catch (Exception e)
            {
                throw ServiceCommunicationExceptionConverter.Convert(e);
            }
        }

        /// <summary>
        /// This method retrieves shipment summary by Close Number.
        /// </summary>
        /// <param name="request">A ListShipmentSummariesByCloseRequest object contains close number defined by USPS.</param>      
        /// <returns>ListShipmentSummariesResponse.</returns>
        public ListShipmentSummariesResponse ListShipmentSummariesByCloseNumber(ListShipmentSummariesByCloseRequest request)
        {
            try
            {
                // The close number is passed through without being read or validated here.
                return actualService.ListShipmentSummariesByCloseNumber(request);
            }
            catch (Exception e)
            {
                throw ServiceCommunicationExceptionConverter.Convert(e);
            }
        }

        /// <summary>
        /// This method retrieves shipment summary by selected date.
        /// </summary>
        /// <param name="request">A ListShipmentSummariesByDateRequest object contain what date to compare.</param>      
        /// <returns>ListShipmentSummariesResponse.</returns>
        public ListShipmentSummariesResponse ListShipmentSummariesByDate(ListShipmentSummariesByDateRequest request)
        {
            try
            {
                // The date in the request is passed through as is. Any comparison of dates happens
                // in the wrapped service.
                return actualService.ListShipmentSummariesByDate(request);
            }
            catch (Exception e)
            {
                throw ServiceCommunicationExceptionConverter.Convert(e);
            }
        }

        /// <summary>
        /// This method retrieves the requested shipments.
        /// </summary>
        /// <param name="request">A ListShipmentsRequest object contain what request to query.</param>      
        /// <returns>ListShipmentsResponse.</returns>
        public ListShipmentsResponse ListShipments(ListShipmentsRequest request)
        {
            try
            {
                return actualService.ListShipments(request);
            }
            catch (Exception e)
            {
                throw ServiceCommunicationExceptionConverter.Convert(e);
            }
        }

        /// <summary>
        /// This method retrieves shipment label images as byte arrays and if needed to save locally.
        /// </summary>
        /// <param name="request">A GetShipmentLabelsRequest objects contains all information to save the labels.</param>
        /// <returns>GetShipmentLabelsResponse.</returns>
        public GetShipmentLabelsResponse GetShipmentLabels(GetShipmentLabelsRequest request)
        {
            try
            {
                // Any saving of labels that the request asks for happens inside the wrapped
                // service. This wrapper neither writes files nor copies the byte arrays.
                return actualService.GetShipmentLabels(request);
            }
            catch (Exception e)
            {
                throw ServiceCommunicationExceptionConverter.Convert(e);
            }
        }

        /// <summary>
        /// This method generates package label.
        /// </summary>
        /// <param name="request">A GetPackageLabelRequest objects contains information of package to generate the label.</param>       
        /// <returns>GetPackageLabelResponse.</returns>
        public GetPackageLabelResponse GetPackageLabel(GetPackageLabelRequest request)
        {
            try
            {
                return actualService.GetPackageLabel(request);
            }

            catch (Exception e)
            {
                // This is the same conversion as in every other operation. The blank line above it
                // has no effect.
                throw ServiceCommunicationExceptionConverter.Convert(e);
            }
        }

        /// <summary>
        /// This method adds commodity to selected package.
        /// </summary>
        /// <param name="request">A PackageCommodityRequest objects contains information of commodity to be added to selected package.</param>       
        /// <returns>ShippingResponse.</returns>
        public ShippingResponse AddPackageCommodity(PackageCommodityRequest request)
        {
            try
            {
                // AddPackageCommodity and RemovePackageCommodity share the PackageCommodityRequest
                // type. The only thing that chooses adding over removing is which method is
                // called.
                return actualService.AddPackageCommodity(request);
            }
            catch (Exception e)
            {
                throw ServiceCommunicationExceptionConverter.Convert(e);
            }
        }

        /// <summary>
        /// This method adds shipment Export information as per ItnRequest.
        /// </summary>
        /// <param name="request">A ShipmentExportRequest objects contains information of export to apply on shipment.</param>       
        /// <returns>ShippingResponse.</returns>
        public ShippingResponse SetShipmentExport(ShipmentExportRequest request)
        {
            try
            {
                return actualService.SetShipmentExport(request);
            }
            catch (Exception e)
            {
                throw ServiceCommunicationExceptionConverter.Convert(e);
            }
        }

        /// <summary>
        /// This method remove commodity to selected package.
        /// </summary>
        /// <param name="request">A PackageCommodityRequest objects contains information of commodity to be removed from selected package.</param>       
        /// <returns>ShippingResponse.</returns>
        public ShippingResponse RemovePackageCommodity(PackageCommodityRequest request)
        {
            try
            {
                // This uses the same request type as AddPackageCommodity, so a request built for
                // adding can be passed here unchanged.
                return actualService.RemovePackageCommodity(request);
            }
            catch (Exception e)
            {
                throw ServiceCommunicationExceptionConverter.Convert(e);
            }
        }

        /// <summary>
        /// This method removes shipment Export information as per ItnRequest.
        /// </summary>
        /// <param name="request">A RemoveShipmentExportRequest objects contains information of export to be removed from shipment.</param>       
        /// <returns>ShippingResponse.</returns>
        public ShippingResponse RemoveShipmentExport(RemoveShipmentExportRequest request)
        {
            try
            {
                return actualService.RemoveShipmentExport(request);
            }
            catch (Exception e)
            {
                throw ServiceCommunicationExceptionConverter.Convert(e);
            }
        }

        /// <summary>
        /// Adds the PackageHazmat object into the DB.
        /// </summary>
        /// <param name="request">A PackageHazmatRequest object contains information about package hazmat.</param>
        /// <returns>A ShippingResponse object describing status of the process.</returns>
        public ShippingResponse AddPackageHazmat(PackageHazmatRequest request)
        {
            try
            {
                // AddPackageHazmat and RemovePackageHazmat share the PackageHazmatRequest type, so
                // the method called alone decides the action.
                return actualService.AddPackageHazmat(request);
            }
            catch (Exception e)
            {
                throw ServiceCommunicationExceptionConverter.Convert(e);
            }
        }

        /// <summary>
        /// Adds reference address to selected package.
        /// </summary>
        /// <param name="request">A ReferenceAddressRequest objects contains information of ReferenceAddress to be added to selected package.</param>       
        /// <returns>ShippingResponse.</returns>
        public ShippingResponse AddReferenceAddress(ReferenceAddressRequest request)
        {
            try
            {
                // AddReferenceAddress and RemoveReferenceAddress share the ReferenceAddressRequest
                // type, so the method called alone decides the action.
                return actualService.AddReferenceAddress(request);
            }
            catch (Exception e)
            {
                throw ServiceCommunicationExceptionConverter.Convert(e);
            }
        }

        /// <summary>
        /// This method adds special service to Shipment.
        /// </summary>
        /// <param name="request">A ShipmentSpecialServiceRequest objects contains information of special service to be added to selected shipment.</param>       
        /// <returns>ShippingResponse.</returns>
        public ShippingResponse AddShipmentSpecialService(ShipmentSpecialServiceRequest request)
        {
            try
            {
                // Adding and removing shipment special services share the
                // ShipmentSpecialServiceRequest type.
                return actualService.AddShipmentSpecialService(request);
            }
            catch (Exception e)
            {
                throw ServiceCommunicationExceptionConverter.Convert(e);
            }
        }

        /// <summary>
        /// This method adds special service to Package.
        /// </summary>
        /// <param name="request">A PackageSpecialServiceRequest objects contains information of special service to be added to selected package.</param>       
        /// <returns>ShippingResponse.</returns>
        public ShippingResponse AddPackageSpecialService(PackageSpecialServiceRequest request)
        {
            try
            {
                // Adding and removing package special services share the
                // PackageSpecialServiceRequest type.
                return actualService.AddPackageSpecialService(request);
            }
            catch (Exception e)
            {
                throw ServiceCommunicationExceptionConverter.Convert(e);
            }
        }

        /// <summary>
        /// Removes the PackageHazmat object from the DB.
        /// </summary>
        /// <param name="request">A PackageHazmatRequest object contains information about package hazmat.</param>
        /// <returns>A ShippingResponse object describing status of the process.</returns>
        public ShippingResponse RemovePackageHazmat(PackageHazmatRequest request)
        {
            try
            {
                return actualService.RemovePackageHazmat(request);
            }
            catch (Exception e)
            {
                throw ServiceCommunicationExceptionConverter.Convert(e);
            }
        }

        /// <summary>
        /// This method removes reference address from selected package.
        /// </summary>
        /// <param name="request">A ReferenceAddressRequest objects contains information of ReferenceAddress to be removed from selected package.</param>       
        /// <returns>ShippingResponse.</returns>
        public ShippingResponse RemoveReferenceAddress(ReferenceAddressRequest request)
        {
            try
            {
                return actualService.RemoveReferenceAddress(request);
            }
            catch (Exception e)
            {
                throw ServiceCommunicationExceptionConverter.Convert(e);
            }
        }

        /// <summary>
        /// This method removes special service to Shipment.
        /// </summary>
        /// <param name="request">A ShipmentSpecialServiceRequest objects contains information of special service to be removed from selected shipment.</param>       
        /// <returns>ShippingResponse.</returns>
        public ShippingResponse RemoveShipmentSpecialService(ShipmentSpecialServiceRequest request)
        {
            try
            {
                return actualService.RemoveShipmentSpecialService(request);
            }
            catch (Exception e)
            {
                throw ServiceCommunicationExceptionConverter.Convert(e);
            }
        }

        /// <summary>
        /// This method removed special service to Package.
        /// </summary>
        /// <param name="request">A PackageSpecialServiceRequest objects contains information of special service to be removed from selected package.</param>       
        /// <returns>ShippingResponse.</returns>
        public ShippingResponse RemovePackageSpecialService(PackageSpecialServiceRequest request)
        {
            try
            {
                return actualService.RemovePackageSpecialService(request);
            }
            catch (Exception e)
            {
                throw ServiceCommunicationExceptionConverter.Convert(e);
            }
        }

        /// <summary>
        /// This method gets special service as per UcspRequest.
        /// </summary>
        /// <param name="request">A GetSpecialServiceRequest objects contains information of service tpye we want to retreive.</param>       
        /// <returns>GetSpecialServiceResponse.</returns>
        public GetSpecialServiceResponse GetSpecialService(GetSpecialServiceRequest request)
        {
            try
            {
                return actualService.GetSpecialService(request);
            }
            catch (Exception e)
            {
                throw ServiceCommunicationExceptionConverter.Convert(e);
            }
        }

        /// <summary>
        /// This method gets list of special services as per UcspRequest.
        /// </summary>
        /// <param name="request">A ListSpecialServicesRequest objects contains information of service tpye we want to retreive.</param>       
        /// <returns>ListSpecialServicesResponse.</returns>
        public ListSpecialServicesResponse ListSpecialServices(ListSpecialServicesRequest request)
        {
            try
            {
                return actualService.ListSpecialServices(request);
            }
            catch (Exception e)
            {
                throw ServiceCommunicationExceptionConverter.Convert(e);
            }
        }

        /// <summary>
        /// Dispose of all base resources associated with this business object.
        /// </summary>
        public void Dispose()
        {
            try
            {
                // The wrapped service is released here, so it ends when this controller is
                // disposed. Callers should not keep using the service passed to the constructor
                // after this call.
                actualService.Dispose();
            }
            catch (Exception e)
            {
                // A failure while releasing is converted like any operation failure, so code that
                // disposes the controller sees the same uniform error type as code that calls an
                // operation.
                throw ServiceCommunicationExceptionConverter.Convert(e);
            }
        }

        /// <summary>
        /// Destructs ShippingServiceContrller and releases all memories associated with its data member.
        /// </summary>
        ~ShippingServiceController()
        {
            // The finalizer releases the wrapped service again, on the finalizer thread. This also
            // happens after an explicit Dispose, because Dispose here does not stop the finalizer.
            // So the wrapped service's Dispose can run twice.
            try
            {
                // The using block with an empty body calls Dispose on the wrapped service as soon
                // as the block ends. If the field is null, the using statement skips Dispose, so a
                // controller built with null does not fail here on a null reference.
                using (actualService) {}
            }
            catch (Exception e)
            {
                // Anything the conversion produces is rethrown from the finalizer thread, not
                // passed to any caller.
                throw ServiceCommunicationExceptionConverter.Convert(e);
            }
        }

        #endregion
    }
}
