/*
 * Wraps an IClosingService and implements the same interface by forwarding each call, with its
 * request unchanged, to the wrapped service and returning that service's response as is. Whatever
 * a call throws is caught and replaced by the ServiceCommunicationException that
 * ServiceCommunicationExceptionConverter.Convert builds from it, so callers handle a single
 * exception type. The same applies to Dispose and to the disposal the finalizer performs. The
 * wrapped instance is supplied once through the constructor and is disposed either by Dispose or
 * when this object is finalized.
 */
using WeltaZo.Integration.DataObjects.Shipping;
using System;

namespace WeltaZo.Web.Core.Engine
{
    public class ClosingServiceController : IClosingService
    {
        /// <summary>
        /// Set once by the constructor. Every member forwards to it, and this wrapper disposes it
        /// both in Dispose and in the finalizer.
        /// </summary>
        private IClosingService actualService = null;

        /// <summary>
        /// Accepts null without checking. Later calls then throw NullReferenceException inside
        /// their try blocks, and the converter rethrows it with that exception's own message.
        /// </summary>
        public ClosingServiceController(IClosingService actualService)
        {
            this.actualService = actualService;
        }

        public CloseAccountResponse CloseAccount(CloseAccountRequest request)
        {
            try
            {
                return actualService.CloseAccount(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        public CloseCarrierResponse CloseCarrier(CloseCarrierRequest request)
        {
            try
            {
                return actualService.CloseCarrier(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        /// <summary>
        /// CloseCarrierReference and CloseCarrierTrackingNumbers return the same
        /// CloseCarrierResponse type as CloseCarrier, and the wrapper passes each one through
        /// without inspecting it.
        /// </summary>
        public CloseCarrierResponse CloseCarrierReference(CloseCarrierReferenceRequest request)
        {
            try
            {
                return actualService.CloseCarrierReference(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        public CloseCarrierResponse CloseCarrierTrackingNumbers(CloseCarrierTrackingNumbersRequest request)
        {
            try
            {
                return actualService.CloseCarrierTrackingNumbers(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        public ShippingResponse CreateCloseEdi(CreateCloseEdiRequest request)
        {
            try
            {
                return actualService.CreateCloseEdi(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        public GetCloseDocumentsResponse GetCloseDocuments(GetCloseDocumentsRequest request)
        {
            try
            {
                return actualService.GetCloseDocuments(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        public CloseSummaryResponse GetCloseSummary(CloseSummaryRequest request)
        {
            try
            {
                return actualService.GetCloseSummary(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        public ListCloseNumbersResponse ListCloseNumbers(ListCloseNumbersRequest request)
        {
            try
            {
                return actualService.ListCloseNumbers(request);
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        /// <summary>
        /// A failure while disposing is converted like a failed call, so callers see
        /// ServiceCommunicationException here too.
        /// </summary>
        public void Dispose()
        {
            try
            {
                actualService.Dispose();
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

        /// <summary>
        /// Disposes the wrapped service when this object is collected. The using block skips the
        /// Dispose call when the field is null, and an exception from it is converted and rethrown
        /// on the finalizer thread.
        /// </summary>
        ~ClosingServiceController()
        {
            try
            {
                using (actualService)
                {
                }
            }
            catch (Exception ex)
            {
                throw ServiceCommunicationExceptionConverter.Convert(ex);
            }
        }

    }
}
