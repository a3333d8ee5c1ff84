namespace WeltaZo.Integration.Resources.Proxies {
    using System.Xml.Serialization;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System;
    using System.ComponentModel;
    using WeltaZo.Integration.DataObjects.Management;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="GenericCarrierManagementServiceSoap", Namespace="http://WeltaZo.com/Management/")]
    public class GenericCarrierManagementService : System.Web.Services.Protocols.SoapHttpClientProtocol, IGenericCarrierService {
        
        private System.Threading.SendOrPostCallback AddGenericCarrierOperationCompleted;
        
        private System.Threading.SendOrPostCallback EditGenericCarrierOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteGenericCarrierOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetGenericCarrierStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback ListGenericCarriersOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetGenericCarrierSpecialServiceStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddGenericCarrierSpecialServiceOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteGenericCarrierSpecialServiceOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddGenericCarrierServiceOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteGenericCarrierServiceOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetGenericCarrierServiceStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetGenericCarrierServiceConfigurationOperationCompleted;
        
        internal GenericCarrierManagementService() {
            this.Url = "http://localhost/weltazo.webservices/management/genericcarrierm" +
                "anagementservice.asmx";
        }
        
        public GenericCarrierManagementService(string url) : this() {
            this.Url = url;
        }
        
        public event AddGenericCarrierCompletedEventHandler AddGenericCarrierCompleted;
        
        public event EditGenericCarrierCompletedEventHandler EditGenericCarrierCompleted;
        
        public event DeleteGenericCarrierCompletedEventHandler DeleteGenericCarrierCompleted;
        
        public event SetGenericCarrierStatusCompletedEventHandler SetGenericCarrierStatusCompleted;
        
        public event ListGenericCarriersCompletedEventHandler ListGenericCarriersCompleted;
        
        public event SetGenericCarrierSpecialServiceStatusCompletedEventHandler SetGenericCarrierSpecialServiceStatusCompleted;
        
        public event AddGenericCarrierSpecialServiceCompletedEventHandler AddGenericCarrierSpecialServiceCompleted;
        
        public event DeleteGenericCarrierSpecialServiceCompletedEventHandler DeleteGenericCarrierSpecialServiceCompleted;
        
        public event AddGenericCarrierServiceCompletedEventHandler AddGenericCarrierServiceCompleted;
        
        public event DeleteGenericCarrierServiceCompletedEventHandler DeleteGenericCarrierServiceCompleted;
        
        public event SetGenericCarrierServiceStatusCompletedEventHandler SetGenericCarrierServiceStatusCompleted;
        
        public event SetGenericCarrierServiceConfigurationCompletedEventHandler SetGenericCarrierServiceConfigurationCompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://WeltaZo.com/Management/AddGenericCarrier", RequestNamespace="http://WeltaZo.com/Management/", ResponseNamespace="http://WeltaZo.com/Management/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("managementResponse", Namespace="http://WeltaZo.com/Management.xsd")]
        public WeltaZo.Integration.DataObjects.Management.ManagementResponse AddGenericCarrier([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Management.xsd")] WeltaZo.Integration.DataObjects.Management.AddGenericCarrierRequest addGenericCarrierRequest) {
            object[] results = this.Invoke("AddGenericCarrier", new object[] {
                        addGenericCarrierRequest});
            return ((WeltaZo.Integration.DataObjects.Management.ManagementResponse)(results[0]));
        }
        
        public System.IAsyncResult BeginAddGenericCarrier(WeltaZo.Integration.DataObjects.Management.AddGenericCarrierRequest addGenericCarrierRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AddGenericCarrier", new object[] {
                        addGenericCarrierRequest}, callback, asyncState);
        }
        
        public WeltaZo.Integration.DataObjects.Management.ManagementResponse EndAddGenericCarrier(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((WeltaZo.Integration.DataObjects.Management.ManagementResponse)(results[0]));
        }
        
        public void AddGenericCarrierAsync(WeltaZo.Integration.DataObjects.Management.AddGenericCarrierRequest addGenericCarrierRequest) {
            this.AddGenericCarrierAsync(addGenericCarrierRequest, null);
        }
        
        public void AddGenericCarrierAsync(WeltaZo.Integration.DataObjects.Management.AddGenericCarrierRequest addGenericCarrierRequest, object userState) {
            if ((this.AddGenericCarrierOperationCompleted == null)) {
                this.AddGenericCarrierOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddGenericCarrierOperationCompleted);
            }
            this.InvokeAsync("AddGenericCarrier", new object[] {
                        addGenericCarrierRequest}, this.AddGenericCarrierOperationCompleted, userState);
        }
        
        private void OnAddGenericCarrierOperationCompleted(object arg) {
            if ((this.AddGenericCarrierCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AddGenericCarrierCompleted(this, new AddGenericCarrierCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://WeltaZo.com/Management/EditGenericCarrier", RequestNamespace="http://WeltaZo.com/Management/", ResponseNamespace="http://WeltaZo.com/Management/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("managementResponse", Namespace="http://WeltaZo.com/Management.xsd")]
        public WeltaZo.Integration.DataObjects.Management.ManagementResponse EditGenericCarrier([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Management.xsd")] WeltaZo.Integration.DataObjects.Management.EditGenericCarrierRequest editGenericCarrierRequest) {
            object[] results = this.Invoke("EditGenericCarrier", new object[] {
                        editGenericCarrierRequest});
            return ((WeltaZo.Integration.DataObjects.Management.ManagementResponse)(results[0]));
        }
        
        public System.IAsyncResult BeginEditGenericCarrier(WeltaZo.Integration.DataObjects.Management.EditGenericCarrierRequest editGenericCarrierRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("EditGenericCarrier", new object[] {
                        editGenericCarrierRequest}, callback, asyncState);
        }
        
        public WeltaZo.Integration.DataObjects.Management.ManagementResponse EndEditGenericCarrier(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((WeltaZo.Integration.DataObjects.Management.ManagementResponse)(results[0]));
        }
        
        public void EditGenericCarrierAsync(WeltaZo.Integration.DataObjects.Management.EditGenericCarrierRequest editGenericCarrierRequest) {
            this.EditGenericCarrierAsync(editGenericCarrierRequest, null);
        }
        
        public void EditGenericCarrierAsync(WeltaZo.Integration.DataObjects.Management.EditGenericCarrierRequest editGenericCarrierRequest, object userState) {
            if ((this.EditGenericCarrierOperationCompleted == null)) {
                this.EditGenericCarrierOperationCompleted = new System.Threading.SendOrPostCallback(this.OnEditGenericCarrierOperationCompleted);
            }
            this.InvokeAsync("EditGenericCarrier", new object[] {
                        editGenericCarrierRequest}, this.EditGenericCarrierOperationCompleted, userState);
        }
        
        private void OnEditGenericCarrierOperationCompleted(object arg) {
            if ((this.EditGenericCarrierCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.EditGenericCarrierCompleted(this, new EditGenericCarrierCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://WeltaZo.com/Management/DeleteGenericCarrier", RequestNamespace="http://WeltaZo.com/Management/", ResponseNamespace="http://WeltaZo.com/Management/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("managementResponse", Namespace="http://WeltaZo.com/Management.xsd")]
        public WeltaZo.Integration.DataObjects.Management.ManagementResponse DeleteGenericCarrier([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Management.xsd")] WeltaZo.Integration.DataObjects.Management.DeleteGenericCarrierRequest deleteGenericCarrierRequest) {
            object[] results = this.Invoke("DeleteGenericCarrier", new object[] {
                        deleteGenericCarrierRequest});
            return ((WeltaZo.Integration.DataObjects.Management.ManagementResponse)(results[0]));
        }
        
        public System.IAsyncResult BeginDeleteGenericCarrier(WeltaZo.Integration.DataObjects.Management.DeleteGenericCarrierRequest deleteGenericCarrierRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DeleteGenericCarrier", new object[] {
                        deleteGenericCarrierRequest}, callback, asyncState);
        }
        
        public WeltaZo.Integration.DataObjects.Management.ManagementResponse EndDeleteGenericCarrier(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((WeltaZo.Integration.DataObjects.Management.ManagementResponse)(results[0]));
        }
        
        public void DeleteGenericCarrierAsync(WeltaZo.Integration.DataObjects.Management.DeleteGenericCarrierRequest deleteGenericCarrierRequest) {
            this.DeleteGenericCarrierAsync(deleteGenericCarrierRequest, null);
        }
        
        public void DeleteGenericCarrierAsync(WeltaZo.Integration.DataObjects.Management.DeleteGenericCarrierRequest deleteGenericCarrierRequest, object userState) {
            if ((this.DeleteGenericCarrierOperationCompleted == null)) {
                this.DeleteGenericCarrierOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteGenericCarrierOperationCompleted);
            }
            this.InvokeAsync("DeleteGenericCarrier", new object[] {
                        deleteGenericCarrierRequest}, this.DeleteGenericCarrierOperationCompleted, userState);
        }
        
        private void OnDeleteGenericCarrierOperationCompleted(object arg) {
            if ((this.DeleteGenericCarrierCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteGenericCarrierCompleted(this, new DeleteGenericCarrierCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://WeltaZo.com/Management/SetGenericCarrierStatus", RequestNamespace="http://WeltaZo.com/Management/", ResponseNamespace="http://WeltaZo.com/Management/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("managementResponse", Namespace="http://WeltaZo.com/Management.xsd")]
        public WeltaZo.Integration.DataObjects.Management.ManagementResponse SetGenericCarrierStatus([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Management.xsd")] WeltaZo.Integration.DataObjects.Management.SetGenericCarrierStatusRequest setGenericCarrierStatusRequest) {
            object[] results = this.Invoke("SetGenericCarrierStatus", new object[] {
                        setGenericCarrierStatusRequest});
            return ((WeltaZo.Integration.DataObjects.Management.ManagementResponse)(results[0]));
        }
        
        public System.IAsyncResult BeginSetGenericCarrierStatus(WeltaZo.Integration.DataObjects.Management.SetGenericCarrierStatusRequest setGenericCarrierStatusRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SetGenericCarrierStatus", new object[] {
                        setGenericCarrierStatusRequest}, callback, asyncState);
        }
        
        public WeltaZo.Integration.DataObjects.Management.ManagementResponse EndSetGenericCarrierStatus(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((WeltaZo.Integration.DataObjects.Management.ManagementResponse)(results[0]));
        }
        
        public void SetGenericCarrierStatusAsync(WeltaZo.Integration.DataObjects.Management.SetGenericCarrierStatusRequest setGenericCarrierStatusRequest) {
            this.SetGenericCarrierStatusAsync(setGenericCarrierStatusRequest, null);
        }
        
        public void SetGenericCarrierStatusAsync(WeltaZo.Integration.DataObjects.Management.SetGenericCarrierStatusRequest setGenericCarrierStatusRequest, object userState) {
            if ((this.SetGenericCarrierStatusOperationCompleted == null)) {
                this.SetGenericCarrierStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetGenericCarrierStatusOperationCompleted);
            }
            this.InvokeAsync("SetGenericCarrierStatus", new object[] {
                        setGenericCarrierStatusRequest}, this.SetGenericCarrierStatusOperationCompleted, userState);
        }
        
        private void OnSetGenericCarrierStatusOperationCompleted(object arg) {
            if ((this.SetGenericCarrierStatusCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetGenericCarrierStatusCompleted(this, new SetGenericCarrierStatusCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://WeltaZo.com/Management/ListGenericCarriers", RequestNamespace="http://WeltaZo.com/Management/", ResponseNamespace="http://WeltaZo.com/Management/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("listGenericCarriersResponse", Namespace="http://WeltaZo.com/Management.xsd")]
        public WeltaZo.Integration.DataObjects.Management.ListGenericCarriersResponse ListGenericCarriers([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Management.xsd")] WeltaZo.Integration.DataObjects.Management.ListGenericCarriersRequest listGenericCarriersRequest) {
            object[] results = this.Invoke("ListGenericCarriers", new object[] {
                        listGenericCarriersRequest});
            return ((WeltaZo.Integration.DataObjects.Management.ListGenericCarriersResponse)(results[0]));
        }
        
        public System.IAsyncResult BeginListGenericCarriers(WeltaZo.Integration.DataObjects.Management.ListGenericCarriersRequest listGenericCarriersRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ListGenericCarriers", new object[] {
                        listGenericCarriersRequest}, callback, asyncState);
        }
        
        public WeltaZo.Integration.DataObjects.Management.ListGenericCarriersResponse EndListGenericCarriers(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((WeltaZo.Integration.DataObjects.Management.ListGenericCarriersResponse)(results[0]));
        }
        
        public void ListGenericCarriersAsync(WeltaZo.Integration.DataObjects.Management.ListGenericCarriersRequest listGenericCarriersRequest) {
            this.ListGenericCarriersAsync(listGenericCarriersRequest, null);
        }
        
        public void ListGenericCarriersAsync(WeltaZo.Integration.DataObjects.Management.ListGenericCarriersRequest listGenericCarriersRequest, object userState) {
            if ((this.ListGenericCarriersOperationCompleted == null)) {
                this.ListGenericCarriersOperationCompleted = new System.Threading.SendOrPostCallback(this.OnListGenericCarriersOperationCompleted);
            }
            this.InvokeAsync("ListGenericCarriers", new object[] {
                        listGenericCarriersRequest}, this.ListGenericCarriersOperationCompleted, userState);
        }
        
        private void OnListGenericCarriersOperationCompleted(object arg) {
            if ((this.ListGenericCarriersCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ListGenericCarriersCompleted(this, new ListGenericCarriersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://WeltaZo.com/Management/SetGenericCarrierSpecialServiceStatus", RequestNamespace="http://WeltaZo.com/Management/", ResponseNamespace="http://WeltaZo.com/Management/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("managementResponse", Namespace="http://WeltaZo.com/Management.xsd")]
        public WeltaZo.Integration.DataObjects.Management.ManagementResponse SetGenericCarrierSpecialServiceStatus([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Management.xsd")] WeltaZo.Integration.DataObjects.Management.SetGenericCarrierSpecialServiceStatusRequest setGenericCarrierSpecialServiceStatusRequest) {
            object[] results = this.Invoke("SetGenericCarrierSpecialServiceStatus", new object[] {
                        setGenericCarrierSpecialServiceStatusRequest});
            return ((WeltaZo.Integration.DataObjects.Management.ManagementResponse)(results[0]));
        }
        
        public System.IAsyncResult BeginSetGenericCarrierSpecialServiceStatus(WeltaZo.Integration.DataObjects.Management.SetGenericCarrierSpecialServiceStatusRequest setGenericCarrierSpecialServiceStatusRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SetGenericCarrierSpecialServiceStatus", new object[] {
                        setGenericCarrierSpecialServiceStatusRequest}, callback, asyncState);
        }
        
        public WeltaZo.Integration.DataObjects.Management.ManagementResponse EndSetGenericCarrierSpecialServiceStatus(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((WeltaZo.Integration.DataObjects.Management.ManagementResponse)(results[0]));
        }
        
        public void SetGenericCarrierSpecialServiceStatusAsync(WeltaZo.Integration.DataObjects.Management.SetGenericCarrierSpecialServiceStatusRequest setGenericCarrierSpecialServiceStatusRequest) {
            this.SetGenericCarrierSpecialServiceStatusAsync(setGenericCarrierSpecialServiceStatusRequest, null);
        }
        
        public void SetGenericCarrierSpecialServiceStatusAsync(WeltaZo.Integration.DataObjects.Management.SetGenericCarrierSpecialServiceStatusRequest setGenericCarrierSpecialServiceStatusRequest, object userState) {
            if ((this.SetGenericCarrierSpecialServiceStatusOperationCompleted == null)) {
                this.SetGenericCarrierSpecialServiceStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetGenericCarrierSpecialServiceStatusOperationCompleted);
            }
            this.InvokeAsync("SetGenericCarrierSpecialServiceStatus", new object[] {
                        setGenericCarrierSpecialServiceStatusRequest}, this.SetGenericCarrierSpecialServiceStatusOperationCompleted, userState);
        }
        
        private void OnSetGenericCarrierSpecialServiceStatusOperationCompleted(object arg) {
            if ((this.SetGenericCarrierSpecialServiceStatusCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetGenericCarrierSpecialServiceStatusCompleted(this, new SetGenericCarrierSpecialServiceStatusCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://WeltaZo.com/Management/AddGenericCarrierSpecialService", RequestNamespace="http://WeltaZo.com/Management/", ResponseNamespace="http://WeltaZo.com/Management/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("managementResponse", Namespace="http://WeltaZo.com/Management.xsd")]
        public WeltaZo.Integration.DataObjects.Management.ManagementResponse AddGenericCarrierSpecialService([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Management.xsd")] WeltaZo.Integration.DataObjects.Management.AddGenericCarrierSpecialServiceRequest addGenericCarrierSpecialServiceRequest) {
            object[] results = this.Invoke("AddGenericCarrierSpecialService", new object[] {
                        addGenericCarrierSpecialServiceRequest});
            return ((WeltaZo.Integration.DataObjects.Management.ManagementResponse)(results[0]));
        }
        
        public System.IAsyncResult BeginAddGenericCarrierSpecialService(WeltaZo.Integration.DataObjects.Management.AddGenericCarrierSpecialServiceRequest addGenericCarrierSpecialServiceRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AddGenericCarrierSpecialService", new object[] {
                        addGenericCarrierSpecialServiceRequest}, callback, asyncState);
        }
        
        public WeltaZo.Integration.DataObjects.Management.ManagementResponse EndAddGenericCarrierSpecialService(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((WeltaZo.Integration.DataObjects.Management.ManagementResponse)(results[0]));
        }
        
        public void AddGenericCarrierSpecialServiceAsync(WeltaZo.Integration.DataObjects.Management.AddGenericCarrierSpecialServiceRequest addGenericCarrierSpecialServiceRequest) {
            this.AddGenericCarrierSpecialServiceAsync(addGenericCarrierSpecialServiceRequest, null);
        }
        
        public void AddGenericCarrierSpecialServiceAsync(WeltaZo.Integration.DataObjects.Management.AddGenericCarrierSpecialServiceRequest addGenericCarrierSpecialServiceRequest, object userState) {
            if ((this.AddGenericCarrierSpecialServiceOperationCompleted == null)) {
                this.AddGenericCarrierSpecialServiceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddGenericCarrierSpecialServiceOperationCompleted);
            }
            this.InvokeAsync("AddGenericCarrierSpecialService", new object[] {
                        addGenericCarrierSpecialServiceRequest}, this.AddGenericCarrierSpecialServiceOperationCompleted, userState);
        }
        
        private void OnAddGenericCarrierSpecialServiceOperationCompleted(object arg) {
            if ((this.AddGenericCarrierSpecialServiceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AddGenericCarrierSpecialServiceCompleted(this, new AddGenericCarrierSpecialServiceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://WeltaZo.com/Management/DeleteGenericCarrierSpecialService", RequestNamespace="http://WeltaZo.com/Management/", ResponseNamespace="http://WeltaZo.com/Management/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("managementResponse", Namespace="http://WeltaZo.com/Management.xsd")]
        public WeltaZo.Integration.DataObjects.Management.ManagementResponse DeleteGenericCarrierSpecialService([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Management.xsd")] WeltaZo.Integration.DataObjects.Management.DeleteGenericCarrierSpecialServiceRequest deleteGenericCarrierSpecialServiceRequest) {
            object[] results = this.Invoke("DeleteGenericCarrierSpecialService", new object[] {
                        deleteGenericCarrierSpecialServiceRequest});
            return ((WeltaZo.Integration.DataObjects.Management.ManagementResponse)(results[0]));
        }
        
        public System.IAsyncResult BeginDeleteGenericCarrierSpecialService(WeltaZo.Integration.DataObjects.Management.DeleteGenericCarrierSpecialServiceRequest deleteGenericCarrierSpecialServiceRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DeleteGenericCarrierSpecialService", new object[] {
                        deleteGenericCarrierSpecialServiceRequest}, callback, asyncState);
        }
        
        public WeltaZo.Integration.DataObjects.Management.ManagementResponse EndDeleteGenericCarrierSpecialService(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((WeltaZo.Integration.DataObjects.Management.ManagementResponse)(results[0]));
        }
        
        public void DeleteGenericCarrierSpecialServiceAsync(WeltaZo.Integration.DataObjects.Management.DeleteGenericCarrierSpecialServiceRequest deleteGenericCarrierSpecialServiceRequest) {
            this.DeleteGenericCarrierSpecialServiceAsync(deleteGenericCarrierSpecialServiceRequest, null);
        }
        
        public void DeleteGenericCarrierSpecialServiceAsync(WeltaZo.Integration.DataObjects.Management.DeleteGenericCarrierSpecialServiceRequest deleteGenericCarrierSpecialServiceRequest, object userState) {
            if ((this.DeleteGenericCarrierSpecialServiceOperationCompleted == null)) {
                this.DeleteGenericCarrierSpecialServiceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteGenericCarrierSpecialServiceOperationCompleted);
            }
            this.InvokeAsync("DeleteGenericCarrierSpecialService", new object[] {
                        deleteGenericCarrierSpecialServiceRequest}, this.DeleteGenericCarrierSpecialServiceOperationCompleted, userState);
        }
        
        private void OnDeleteGenericCarrierSpecialServiceOperationCompleted(object arg) {
            if ((this.DeleteGenericCarrierSpecialServiceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteGenericCarrierSpecialServiceCompleted(this, new DeleteGenericCarrierSpecialServiceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://WeltaZo.com/Management/AddGenericCarrierService", RequestNamespace="http://WeltaZo.com/Management/", ResponseNamespace="http://WeltaZo.com/Management/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("managementResponse", Namespace="http://WeltaZo.com/Management.xsd")]
        public WeltaZo.Integration.DataObjects.Management.ManagementResponse AddGenericCarrierService([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Management.xsd")] WeltaZo.Integration.DataObjects.Management.AddGenericCarrierServiceRequest addGenericCarrierServiceRequest) {
            object[] results = this.Invoke("AddGenericCarrierService", new object[] {
                        addGenericCarrierServiceRequest});
            return ((WeltaZo.Integration.DataObjects.Management.ManagementResponse)(results[0]));
        }
        
        public System.IAsyncResult BeginAddGenericCarrierService(WeltaZo.Integration.DataObjects.Management.AddGenericCarrierServiceRequest addGenericCarrierServiceRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AddGenericCarrierService", new object[] {
                        addGenericCarrierServiceRequest}, callback, asyncState);
        }
        
        public WeltaZo.Integration.DataObjects.Management.ManagementResponse EndAddGenericCarrierService(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((WeltaZo.Integration.DataObjects.Management.ManagementResponse)(results[0]));
        }
        
        public void AddGenericCarrierServiceAsync(WeltaZo.Integration.DataObjects.Management.AddGenericCarrierServiceRequest addGenericCarrierServiceRequest) {
            this.AddGenericCarrierServiceAsync(addGenericCarrierServiceRequest, null);
        }
        
        public void AddGenericCarrierServiceAsync(WeltaZo.Integration.DataObjects.Management.AddGenericCarrierServiceRequest addGenericCarrierServiceRequest, object userState) {
            if ((this.AddGenericCarrierServiceOperationCompleted == null)) {
                this.AddGenericCarrierServiceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddGenericCarrierServiceOperationCompleted);
            }
            this.InvokeAsync("AddGenericCarrierService", new object[] {
                        addGenericCarrierServiceRequest}, this.AddGenericCarrierServiceOperationCompleted, userState);
        }
        
        private void OnAddGenericCarrierServiceOperationCompleted(object arg) {
            if ((this.AddGenericCarrierServiceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AddGenericCarrierServiceCompleted(this, new AddGenericCarrierServiceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://WeltaZo.com/Management/DeleteGenericCarrierService", RequestNamespace="http://WeltaZo.com/Management/", ResponseNamespace="http://WeltaZo.com/Management/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("managementResponse", Namespace="http://WeltaZo.com/Management.xsd")]
        public WeltaZo.Integration.DataObjects.Management.ManagementResponse DeleteGenericCarrierService([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Management.xsd")] WeltaZo.Integration.DataObjects.Management.DeleteGenericCarrierServiceRequest deleteGenericCarrierServiceRequest) {
            object[] results = this.Invoke("DeleteGenericCarrierService", new object[] {
                        deleteGenericCarrierServiceRequest});
            return ((WeltaZo.Integration.DataObjects.Management.ManagementResponse)(results[0]));
        }
        
        public System.IAsyncResult BeginDeleteGenericCarrierService(WeltaZo.Integration.DataObjects.Management.DeleteGenericCarrierServiceRequest deleteGenericCarrierServiceRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DeleteGenericCarrierService", new object[] {
                        deleteGenericCarrierServiceRequest}, callback, asyncState);
        }
        
        public WeltaZo.Integration.DataObjects.Management.ManagementResponse EndDeleteGenericCarrierService(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((WeltaZo.Integration.DataObjects.Management.ManagementResponse)(results[0]));
        }
        
        public void DeleteGenericCarrierServiceAsync(WeltaZo.Integration.DataObjects.Management.DeleteGenericCarrierServiceRequest deleteGenericCarrierServiceRequest) {
            this.DeleteGenericCarrierServiceAsync(deleteGenericCarrierServiceRequest, null);
        }
        
        public void DeleteGenericCarrierServiceAsync(WeltaZo.Integration.DataObjects.Management.DeleteGenericCarrierServiceRequest deleteGenericCarrierServiceRequest, object userState) {
            if ((this.DeleteGenericCarrierServiceOperationCompleted == null)) {
                this.DeleteGenericCarrierServiceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteGenericCarrierServiceOperationCompleted);
            }
            this.InvokeAsync("DeleteGenericCarrierService", new object[] {
                        deleteGenericCarrierServiceRequest}, this.DeleteGenericCarrierServiceOperationCompleted, userState);
        }
        
        private void OnDeleteGenericCarrierServiceOperationCompleted(object arg) {
            if ((this.DeleteGenericCarrierServiceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteGenericCarrierServiceCompleted(this, new DeleteGenericCarrierServiceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://WeltaZo.com/Management/SetGenericCarrierServiceStatus", RequestNamespace="http://WeltaZo.com/Management/", ResponseNamespace="http://WeltaZo.com/Management/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("managementResponse", Namespace="http://WeltaZo.com/Management.xsd")]
        public WeltaZo.Integration.DataObjects.Management.ManagementResponse SetGenericCarrierServiceStatus([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Management.xsd")] WeltaZo.Integration.DataObjects.Management.SetGenericCarrierServiceStatusRequest setGenericCarrierServiceStatusRequest) {
            object[] results = this.Invoke("SetGenericCarrierServiceStatus", new object[] {
                        setGenericCarrierServiceStatusRequest});
            return ((WeltaZo.Integration.DataObjects.Management.ManagementResponse)(results[0]));
        }
        
        public System.IAsyncResult BeginSetGenericCarrierServiceStatus(WeltaZo.Integration.DataObjects.Management.SetGenericCarrierServiceStatusRequest setGenericCarrierServiceStatusRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SetGenericCarrierServiceStatus", new object[] {
                        setGenericCarrierServiceStatusRequest}, callback, asyncState);
        }
        
        public WeltaZo.Integration.DataObjects.Management.ManagementResponse EndSetGenericCarrierServiceStatus(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((WeltaZo.Integration.DataObjects.Management.ManagementResponse)(results[0]));
        }
        
        public void SetGenericCarrierServiceStatusAsync(WeltaZo.Integration.DataObjects.Management.SetGenericCarrierServiceStatusRequest setGenericCarrierServiceStatusRequest) {
            this.SetGenericCarrierServiceStatusAsync(setGenericCarrierServiceStatusRequest, null);
        }
        
        public void SetGenericCarrierServiceStatusAsync(WeltaZo.Integration.DataObjects.Management.SetGenericCarrierServiceStatusRequest setGenericCarrierServiceStatusRequest, object userState) {
            if ((this.SetGenericCarrierServiceStatusOperationCompleted == null)) {
                this.SetGenericCarrierServiceStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetGenericCarrierServiceStatusOperationCompleted);
            }
            this.InvokeAsync("SetGenericCarrierServiceStatus", new object[] {
                        setGenericCarrierServiceStatusRequest}, this.SetGenericCarrierServiceStatusOperationCompleted, userState);
        }
        
        private void OnSetGenericCarrierServiceStatusOperationCompleted(object arg) {
            if ((this.SetGenericCarrierServiceStatusCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetGenericCarrierServiceStatusCompleted(this, new SetGenericCarrierServiceStatusCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://WeltaZo.com/Management/SetGenericCarrierServiceConfiguration", RequestNamespace="http://WeltaZo.com/Management/", ResponseNamespace="http://WeltaZo.com/Management/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("managementResponse", Namespace="http://WeltaZo.com/Management.xsd")]
        public WeltaZo.Integration.DataObjects.Management.ManagementResponse SetGenericCarrierServiceConfiguration([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Management.xsd")] WeltaZo.Integration.DataObjects.Management.SetGenericCarrierServiceConfigurationRequest setGenericCarrierServiceConfigurationRequest) {
            object[] results = this.Invoke("SetGenericCarrierServiceConfiguration", new object[] {
                        setGenericCarrierServiceConfigurationRequest});
            return ((WeltaZo.Integration.DataObjects.Management.ManagementResponse)(results[0]));
        }
        
        public System.IAsyncResult BeginSetGenericCarrierServiceConfiguration(WeltaZo.Integration.DataObjects.Management.SetGenericCarrierServiceConfigurationRequest setGenericCarrierServiceConfigurationRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SetGenericCarrierServiceConfiguration", new object[] {
                        setGenericCarrierServiceConfigurationRequest}, callback, asyncState);
        }
        
        public WeltaZo.Integration.DataObjects.Management.ManagementResponse EndSetGenericCarrierServiceConfiguration(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((WeltaZo.Integration.DataObjects.Management.ManagementResponse)(results[0]));
        }
        
        public void SetGenericCarrierServiceConfigurationAsync(WeltaZo.Integration.DataObjects.Management.SetGenericCarrierServiceConfigurationRequest setGenericCarrierServiceConfigurationRequest) {
            this.SetGenericCarrierServiceConfigurationAsync(setGenericCarrierServiceConfigurationRequest, null);
        }
        
        public void SetGenericCarrierServiceConfigurationAsync(WeltaZo.Integration.DataObjects.Management.SetGenericCarrierServiceConfigurationRequest setGenericCarrierServiceConfigurationRequest, object userState) {
            if ((this.SetGenericCarrierServiceConfigurationOperationCompleted == null)) {
                this.SetGenericCarrierServiceConfigurationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetGenericCarrierServiceConfigurationOperationCompleted);
            }
            this.InvokeAsync("SetGenericCarrierServiceConfiguration", new object[] {
                        setGenericCarrierServiceConfigurationRequest}, this.SetGenericCarrierServiceConfigurationOperationCompleted, userState);
        }
        
        private void OnSetGenericCarrierServiceConfigurationOperationCompleted(object arg) {
            if ((this.SetGenericCarrierServiceConfigurationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetGenericCarrierServiceConfigurationCompleted(this, new SetGenericCarrierServiceConfigurationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
    }
}
