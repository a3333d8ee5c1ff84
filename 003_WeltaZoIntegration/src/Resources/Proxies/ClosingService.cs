using System;
using System.Web.Services;
using System.Diagnostics;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using System.ComponentModel;
using WeltaZo.Integration.DataObjects.Shipping;


namespace WeltaZo.Integration.Resources.Proxies {

    [WebServiceBindingAttribute(Name="ClosingServiceSoap", Namespace="http://WeltaZo.com/shipping/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ClosingService : System.Web.Services.Protocols.SoapHttpClientProtocol, IClosingService {
        
        private System.Threading.SendOrPostCallback CloseCarrierReferenceOperationCompleted;
        
        private System.Threading.SendOrPostCallback CloseCarrierTrackingNumbersOperationCompleted;
        
        private System.Threading.SendOrPostCallback CloseCarrierOperationCompleted;
        
        private System.Threading.SendOrPostCallback CloseAccountOperationCompleted;
        
        private System.Threading.SendOrPostCallback ListCloseNumbersOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCloseSummaryOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateCloseEdiOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCloseDocumentsOperationCompleted;
        
        /// <remarks/>
        public ClosingService() {
            this.Url = "http://localhost/WeltaZo.WebServices/Shipping/ClosingService.asmx";
        }
        
        /// <remarks/>
        public event CloseCarrierReferenceCompletedEventHandler CloseCarrierReferenceCompleted;
        
        /// <remarks/>
        public event CloseCarrierTrackingNumbersCompletedEventHandler CloseCarrierTrackingNumbersCompleted;
        
        /// <remarks/>
        public event CloseCarrierCompletedEventHandler CloseCarrierCompleted;
        
        /// <remarks/>
        public event CloseAccountCompletedEventHandler CloseAccountCompleted;
        
        /// <remarks/>
        public event ListCloseNumbersCompletedEventHandler ListCloseNumbersCompleted;
        
        /// <remarks/>
        public event GetCloseSummaryCompletedEventHandler GetCloseSummaryCompleted;
        
        /// <remarks/>
        public event CreateCloseEdiCompletedEventHandler CreateCloseEdiCompleted;
        
        /// <remarks/>
        public event GetCloseDocumentsCompletedEventHandler GetCloseDocumentsCompleted;
        
        /// <remarks/>
        [SoapDocumentMethodAttribute("http://WeltaZo.com/shipping/CloseCarrier", RequestNamespace="http://WeltaZo.com/shipping/", ResponseNamespace="http://WeltaZo.com/shipping/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("closeCarrierResponse", Namespace="http://WeltaZo.com/Shipping.xsd")]
        public CloseCarrierResponse CloseCarrier([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")] CloseCarrierRequest closeCarrierRequest) {
            object[] results = this.Invoke("CloseCarrier", new object[] {
                        closeCarrierRequest});
            return ((CloseCarrierResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginCloseCarrier(CloseCarrierRequest closeCarrierRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CloseCarrier", new object[] {
                        closeCarrierRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public CloseCarrierResponse EndCloseCarrier(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((CloseCarrierResponse)(results[0]));
        }
        
        /// <remarks/>
        public void CloseCarrierAsync(CloseCarrierRequest closeCarrierRequest) {
            this.CloseCarrierAsync(closeCarrierRequest, null);
        }
        
        /// <remarks/>
        public void CloseCarrierAsync(CloseCarrierRequest closeCarrierRequest, object userState) {
            if ((this.CloseCarrierOperationCompleted == null)) {
                this.CloseCarrierOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCloseCarrierOperationCompleted);
            }
            this.InvokeAsync("CloseCarrier", new object[] {
                        closeCarrierRequest}, this.CloseCarrierOperationCompleted, userState);
        }
        
        private void OnCloseCarrierOperationCompleted(object arg) {
            if ((this.CloseCarrierCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CloseCarrierCompleted(this, new CloseCarrierCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [SoapDocumentMethodAttribute("http://WeltaZo.com/shipping/CloseCarrierReference", RequestNamespace="http://WeltaZo.com/shipping/", ResponseNamespace="http://WeltaZo.com/shipping/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("closeCarrierResponse", Namespace="http://WeltaZo.com/Shipping.xsd")]
        public CloseCarrierResponse CloseCarrierReference([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")] CloseCarrierReferenceRequest closeCarrierReferenceRequest) {
            object[] results = this.Invoke("CloseCarrierReference", new object[] {
                        closeCarrierReferenceRequest});
            return ((CloseCarrierResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginCloseCarrierReference(CloseCarrierReferenceRequest closeCarrierReferenceRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CloseCarrierReference", new object[] {
                        closeCarrierReferenceRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public CloseCarrierResponse EndCloseCarrierReference(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((CloseCarrierResponse)(results[0]));
        }
        
        /// <remarks/>
        public void CloseCarrierReferenceAsync(CloseCarrierReferenceRequest closeCarrierReferenceRequest) {
            this.CloseCarrierReferenceAsync(closeCarrierReferenceRequest, null);
        }
        
        /// <remarks/>
        public void CloseCarrierReferenceAsync(CloseCarrierReferenceRequest closeCarrierReferenceRequest, object userState) {
            if ((this.CloseCarrierReferenceOperationCompleted == null)) {
                this.CloseCarrierReferenceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCloseCarrierReferenceOperationCompleted);
            }
            this.InvokeAsync("CloseCarrierReference", new object[] {
                        closeCarrierReferenceRequest}, this.CloseCarrierReferenceOperationCompleted, userState);
        }
        
        private void OnCloseCarrierReferenceOperationCompleted(object arg) {
            if ((this.CloseCarrierReferenceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CloseCarrierReferenceCompleted(this, new CloseCarrierReferenceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [SoapDocumentMethodAttribute("http://WeltaZo.com/shipping/CloseCarrierTrackingNumbers", RequestNamespace="http://WeltaZo.com/shipping/", ResponseNamespace="http://WeltaZo.com/shipping/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("closeCarrierResponse", Namespace="http://WeltaZo.com/Shipping.xsd")]
        public CloseCarrierResponse CloseCarrierTrackingNumbers([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")] CloseCarrierTrackingNumbersRequest closeCarrierTrackingNumbersRequest) {
            object[] results = this.Invoke("CloseCarrierTrackingNumbers", new object[] {
                        closeCarrierTrackingNumbersRequest});
            return ((CloseCarrierResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginCloseCarrierTrackingNumbers(CloseCarrierTrackingNumbersRequest closeCarrierTrackingNumbersRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CloseCarrierTrackingNumbers", new object[] {
                        closeCarrierTrackingNumbersRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public CloseCarrierResponse EndCloseCarrierTrackingNumbers(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((CloseCarrierResponse)(results[0]));
        }
        
        /// <remarks/>
        public void CloseCarrierTrackingNumbersAsync(CloseCarrierTrackingNumbersRequest closeCarrierTrackingNumbersRequest) {
            this.CloseCarrierTrackingNumbersAsync(closeCarrierTrackingNumbersRequest, null);
        }
        
        /// <remarks/>
        public void CloseCarrierTrackingNumbersAsync(CloseCarrierTrackingNumbersRequest closeCarrierTrackingNumbersRequest, object userState) {
            if ((this.CloseCarrierTrackingNumbersOperationCompleted == null)) {
                this.CloseCarrierTrackingNumbersOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCloseCarrierTrackingNumbersOperationCompleted);
            }
            this.InvokeAsync("CloseCarrierTrackingNumbers", new object[] {
                        closeCarrierTrackingNumbersRequest}, this.CloseCarrierTrackingNumbersOperationCompleted, userState);
        }
        
        private void OnCloseCarrierTrackingNumbersOperationCompleted(object arg) {
            if ((this.CloseCarrierTrackingNumbersCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CloseCarrierTrackingNumbersCompleted(this, new CloseCarrierTrackingNumbersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [SoapDocumentMethodAttribute("http://WeltaZo.com/shipping/CloseAccount", RequestNamespace="http://WeltaZo.com/shipping/", ResponseNamespace="http://WeltaZo.com/shipping/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("closeAccountResponse", Namespace="http://WeltaZo.com/Shipping.xsd")]
        public CloseAccountResponse CloseAccount([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")] CloseAccountRequest closeAccountRequest) {
            object[] results = this.Invoke("CloseAccount", new object[] {
                        closeAccountRequest});
            return ((CloseAccountResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginCloseAccount(CloseAccountRequest closeAccountRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CloseAccount", new object[] {
                        closeAccountRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public CloseAccountResponse EndCloseAccount(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((CloseAccountResponse)(results[0]));
        }
        
        /// <remarks/>
        public void CloseAccountAsync(CloseAccountRequest closeAccountRequest) {
            this.CloseAccountAsync(closeAccountRequest, null);
        }
        
        /// <remarks/>
        public void CloseAccountAsync(CloseAccountRequest closeAccountRequest, object userState) {
            if ((this.CloseAccountOperationCompleted == null)) {
                this.CloseAccountOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCloseAccountOperationCompleted);
            }
            this.InvokeAsync("CloseAccount", new object[] {
                        closeAccountRequest}, this.CloseAccountOperationCompleted, userState);
        }
        
        private void OnCloseAccountOperationCompleted(object arg) {
            if ((this.CloseAccountCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CloseAccountCompleted(this, new CloseAccountCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [SoapDocumentMethodAttribute("http://WeltaZo.com/shipping/ListCloseNumbers", RequestNamespace="http://WeltaZo.com/shipping/", ResponseNamespace="http://WeltaZo.com/shipping/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("listCloseNumbersResponse", Namespace="http://WeltaZo.com/Shipping.xsd")]
        public ListCloseNumbersResponse ListCloseNumbers([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")] ListCloseNumbersRequest listCloseNumbersRequest) {
            object[] results = this.Invoke("ListCloseNumbers", new object[] {
                        listCloseNumbersRequest});
            return ((ListCloseNumbersResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginListCloseNumbers(ListCloseNumbersRequest listCloseNumbersRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ListCloseNumbers", new object[] {
                        listCloseNumbersRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public ListCloseNumbersResponse EndListCloseNumbers(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ListCloseNumbersResponse)(results[0]));
        }
        
        /// <remarks/>
        public void ListCloseNumbersAsync(ListCloseNumbersRequest listCloseNumbersRequest) {
            this.ListCloseNumbersAsync(listCloseNumbersRequest, null);
        }
        
        /// <remarks/>
        public void ListCloseNumbersAsync(ListCloseNumbersRequest listCloseNumbersRequest, object userState) {
            if ((this.ListCloseNumbersOperationCompleted == null)) {
                this.ListCloseNumbersOperationCompleted = new System.Threading.SendOrPostCallback(this.OnListCloseNumbersOperationCompleted);
            }
            this.InvokeAsync("ListCloseNumbers", new object[] {
                        listCloseNumbersRequest}, this.ListCloseNumbersOperationCompleted, userState);
        }
        
        private void OnListCloseNumbersOperationCompleted(object arg) {
            if ((this.ListCloseNumbersCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ListCloseNumbersCompleted(this, new ListCloseNumbersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [SoapDocumentMethodAttribute("http://WeltaZo.com/shipping/GetCloseSummary", RequestNamespace="http://WeltaZo.com/shipping/", ResponseNamespace="http://WeltaZo.com/shipping/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("closeSummaryResponse", Namespace="http://WeltaZo.com/Shipping.xsd")]
        public CloseSummaryResponse GetCloseSummary([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")] CloseSummaryRequest closeSummaryRequest) {
            object[] results = this.Invoke("GetCloseSummary", new object[] {
                        closeSummaryRequest});
            return ((CloseSummaryResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetCloseSummary(CloseSummaryRequest closeSummaryRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetCloseSummary", new object[] {
                        closeSummaryRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public CloseSummaryResponse EndGetCloseSummary(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((CloseSummaryResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetCloseSummaryAsync(CloseSummaryRequest closeSummaryRequest) {
            this.GetCloseSummaryAsync(closeSummaryRequest, null);
        }
        
        /// <remarks/>
        public void GetCloseSummaryAsync(CloseSummaryRequest closeSummaryRequest, object userState) {
            if ((this.GetCloseSummaryOperationCompleted == null)) {
                this.GetCloseSummaryOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCloseSummaryOperationCompleted);
            }
            this.InvokeAsync("GetCloseSummary", new object[] {
                        closeSummaryRequest}, this.GetCloseSummaryOperationCompleted, userState);
        }
        
        private void OnGetCloseSummaryOperationCompleted(object arg) {
            if ((this.GetCloseSummaryCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetCloseSummaryCompleted(this, new GetCloseSummaryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [SoapDocumentMethodAttribute("http://WeltaZo.com/shipping/CreateCloseEdi", RequestNamespace="http://WeltaZo.com/shipping/", ResponseNamespace="http://WeltaZo.com/shipping/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("shippingResponse", Namespace="http://WeltaZo.com/Shipping.xsd")]
        public ShippingResponse CreateCloseEdi([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")] CreateCloseEdiRequest createCloseEdiRequest) {
            object[] results = this.Invoke("CreateCloseEdi", new object[] {
                        createCloseEdiRequest});
            return ((ShippingResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginCreateCloseEdi(CreateCloseEdiRequest createCloseEdiRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CreateCloseEdi", new object[] {
                        createCloseEdiRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public ShippingResponse EndCreateCloseEdi(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ShippingResponse)(results[0]));
        }
        
        /// <remarks/>
        public void CreateCloseEdiAsync(CreateCloseEdiRequest createCloseEdiRequest) {
            this.CreateCloseEdiAsync(createCloseEdiRequest, null);
        }
        
        /// <remarks/>
        public void CreateCloseEdiAsync(CreateCloseEdiRequest createCloseEdiRequest, object userState) {
            if ((this.CreateCloseEdiOperationCompleted == null)) {
                this.CreateCloseEdiOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateCloseEdiOperationCompleted);
            }
            this.InvokeAsync("CreateCloseEdi", new object[] {
                        createCloseEdiRequest}, this.CreateCloseEdiOperationCompleted, userState);
        }
        
        private void OnCreateCloseEdiOperationCompleted(object arg) {
            if ((this.CreateCloseEdiCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateCloseEdiCompleted(this, new CreateCloseEdiCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [SoapDocumentMethodAttribute("http://WeltaZo.com/shipping/GetCloseDocuments", RequestNamespace="http://WeltaZo.com/shipping/", ResponseNamespace="http://WeltaZo.com/shipping/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("getCloseDocumentsResponse", Namespace="http://WeltaZo.com/Shipping.xsd")]
        public GetCloseDocumentsResponse GetCloseDocuments([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")] GetCloseDocumentsRequest getCloseDocumentsRequest) {
            object[] results = this.Invoke("GetCloseDocuments", new object[] {
                        getCloseDocumentsRequest});
            return ((GetCloseDocumentsResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetCloseDocuments(GetCloseDocumentsRequest getCloseDocumentsRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetCloseDocuments", new object[] {
                        getCloseDocumentsRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public GetCloseDocumentsResponse EndGetCloseDocuments(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetCloseDocumentsResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetCloseDocumentsAsync(GetCloseDocumentsRequest getCloseDocumentsRequest) {
            this.GetCloseDocumentsAsync(getCloseDocumentsRequest, null);
        }
        
        /// <remarks/>
        public void GetCloseDocumentsAsync(GetCloseDocumentsRequest getCloseDocumentsRequest, object userState) {
            if ((this.GetCloseDocumentsOperationCompleted == null)) {
                this.GetCloseDocumentsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCloseDocumentsOperationCompleted);
            }
            this.InvokeAsync("GetCloseDocuments", new object[] {
                        getCloseDocumentsRequest}, this.GetCloseDocumentsOperationCompleted, userState);
        }
        
        private void OnGetCloseDocumentsOperationCompleted(object arg) {
            if ((this.GetCloseDocumentsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetCloseDocumentsCompleted(this, new GetCloseDocumentsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }

        /// <remarks/>
        public ClosingService(string url) : this() {
            this.Url = url;
        }
    }
}
