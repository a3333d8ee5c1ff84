using System;
using App.Shipping.Support;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Licensing;

namespace WeltaZo.Services
{
    /// <summary>
    /// The account operations a carrier module offers beside shipping: setting up an account with
    /// the carrier, its setup state, and the carrier's messages for it. The module is the one of
    /// the account's carrier; a carrier that is not licensed for the site gets none (an expired
    /// licence still names its carriers, so that accounts stay manageable and the licence
    /// readable). A failure gives the response holding the fault.
    /// </summary>
    public class CarrierExtensionsService : ICarrierExtensionsService
    {
        public ManagementResponse InitializeAccount(InitializeAccountRequest request)
        {
            return Answer(() =>
            {
                GetCarrier(request.CarrierAccountIdentifier).InitializeAccount(request.CarrierAccountIdentifier, request.Reset ?? false);
                return ManagementResponseBuilder.GetSuccess();
            });
        }

        public CheckAccountStatusResponse CheckAccountStatus(CheckAccountStatusRequest request)
        {
            return Answer(() => new CheckAccountStatusResponse
            {
                AccountInitializationStatus = GetCarrier(request.CarrierAccountIdentifier).GetAccountInitializationStatus(request.CarrierAccountIdentifier),
                ManagementResponse = ManagementResponseBuilder.GetSuccess()
            });
        }

        public GetMessagesResponse GetMessages(GetMessagesRequest request)
        {
            return Answer(() => new GetMessagesResponse
            {
                Messages = GetCarrier(request.CarrierAccountIdentifier).GetAccountMessages(request.CarrierAccountIdentifier),
                ManagementResponse = ManagementResponseBuilder.GetSuccess()
            });
        }

        public ManagementResponse ProcessMessage(ProcessMessageRequest request)
        {
            return Answer(() =>
            {
                GetCarrier(request.CarrierAccountIdentifier).AcknowledgeAccountMessage(request.CarrierAccountIdentifier, request.MessageType, request.MessageKey);
                return ManagementResponseBuilder.GetSuccess();
            });
        }

        public void Dispose()
        {
        }

        private static ShippingServices.CarrierModuleService GetCarrier(CarrierAccountIdentifier account)
        {
            if (account == null)
            {
                throw ShipmentHelpers.CreateException(WeltaZo.Integration.Resources.MessageKeys.Exceptions.Parameters.Required, "CarrierAccountIdentifier");
            }
            LicenseManager.ValidateCarrier(account.SiteName, account.CarrierAbbreviation);
            return CarrierServiceFactory.CreateCarrier(account.SiteName, account.CarrierAbbreviation);
        }

        private static T Answer<T>(Func<T> job)
        {
            try
            {
                return job();
            }
            catch (Exception ex)
            {
                return ManagementResponseBuilder.CreateFaultResponse<T>(ex);
            }
        }
    }
}
