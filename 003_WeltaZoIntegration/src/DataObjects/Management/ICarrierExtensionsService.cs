using System;

namespace WeltaZo.Integration.DataObjects.Management {
    /// <summary>
    /// The carrier extension account and message operations, served by the web service, its SOAP client proxy and the in-process facade.
    /// </summary>
    public interface ICarrierExtensionsService : IDisposable {
        ManagementResponse InitializeAccount(InitializeAccountRequest request);
        CheckAccountStatusResponse CheckAccountStatus(CheckAccountStatusRequest request);
        GetMessagesResponse GetMessages(GetMessagesRequest request);
        ManagementResponse ProcessMessage(ProcessMessageRequest request);
    }
}
