namespace WeltaZo.Carriers.Lso.PartnerShippingServices.Account {
    using System.ServiceModel;
    
    
    /// <summary>
    /// The client of LSO's account service (the verification of a billing account).
    /// </summary>
    public class AccountServiceSoapClient : System.ServiceModel.ClientBase<IAccountServiceSoap>, IAccountServiceSoap {
        
        public AccountServiceSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public VerifyAccountResponse VerifyAccount(VerifyAccountRequest request) {
            return base.Channel.VerifyAccount(request);
        }
    }
}
