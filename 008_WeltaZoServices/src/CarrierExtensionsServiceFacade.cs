/*
 * Exposes the carrier extensions operations through a wrapper that builds its own
 * CarrierExtensionsService and hands each request straight to it, returning that service's
 * response unchanged. Deriving from MarshalByRefObject lets callers in another application domain
 * reach the instance through a proxy instead of a copy. Disposing releases the wrapped service
 * once, and the finalizer path leaves it alone.
 */
using WeltaZo.Integration.DataObjects.Management;
using System;

namespace WeltaZo.Services
{
    public class CarrierExtensionsServiceFacade : MarshalByRefObject, ICarrierExtensionsService, IDisposable
    {
        private bool disposed = false;
        /// <summary>
        /// Set only in the constructor, so every call on this instance reaches the same service
        /// object.
        /// </summary>
        private readonly ICarrierExtensionsService actualService;

        public CarrierExtensionsServiceFacade()
        {
            actualService = new CarrierExtensionsService();
        }

        //Implement each method from original service
        public ManagementResponse InitializeAccount(InitializeAccountRequest request)
        {
            return actualService.InitializeAccount(request);
        }

        public CheckAccountStatusResponse CheckAccountStatus(CheckAccountStatusRequest request)
        {
            return actualService.CheckAccountStatus(request);
        }

        public GetMessagesResponse GetMessages(GetMessagesRequest request)
        {
            return actualService.GetMessages(request);
        }

        public ManagementResponse ProcessMessage(ProcessMessageRequest request)
        {
            return actualService.ProcessMessage(request);
        }

        // Implement IDisposable pattern
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposing flag is true only when called from Dispose(), so the finalizer never
        /// touches actualService. The disposed flag is set on every path, which makes any later
        /// call a no-op.
        /// </summary>
        public void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    // Clean up any resources being used by the actual service
                    using (actualService) { }
                }
            }
            disposed = true;
        }

        ~CarrierExtensionsServiceFacade()
        {
            Dispose(false);
        }
    }
}
