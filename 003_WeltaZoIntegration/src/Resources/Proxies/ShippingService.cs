#pragma warning disable 1591

namespace WeltaZo.Integration.Resources.Proxies {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    using WeltaZo.Integration.DataObjects.Shipping;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ShippingServiceSoap", Namespace="http://WeltaZo.com/shipping/")]
    public class ShippingService : System.Web.Services.Protocols.SoapHttpClientProtocol, WeltaZo.Integration.DataObjects.Shipping.IShippingService {
        
        private System.Threading.SendOrPostCallback AddPackageOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateShipmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetShippingServiceOperationCompleted;
        
        private System.Threading.SendOrPostCallback RateShopShipmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddSwogOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeletePackageOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteShipmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback RemoveSwogOperationCompleted;
        
        private System.Threading.SendOrPostCallback ShipOperationCompleted;
        
        private System.Threading.SendOrPostCallback InspectOperationCompleted;
        
        private System.Threading.SendOrPostCallback ShipPackageOperationCompleted;
        
        private System.Threading.SendOrPostCallback ShipShipmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback VoidPackageOperationCompleted;
        
        private System.Threading.SendOrPostCallback VoidShipmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback HoldShipmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback ReleaseShipmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetShipmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback ListShipmentSummariesByCloseNumberOperationCompleted;
        
        private System.Threading.SendOrPostCallback ListShipmentSummariesByDateOperationCompleted;
        
        private System.Threading.SendOrPostCallback ListShipmentsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetShipmentLabelsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPackageLabelOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddPackageCommodityOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetShipmentExportOperationCompleted;
        
        private System.Threading.SendOrPostCallback RemovePackageCommodityOperationCompleted;
        
        private System.Threading.SendOrPostCallback RemoveShipmentExportOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddPackageHazmatOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddReferenceAddressOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddShipmentSpecialServiceOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddPackageSpecialServiceOperationCompleted;
        
        private System.Threading.SendOrPostCallback RemovePackageHazmatOperationCompleted;
        
        private System.Threading.SendOrPostCallback RemoveReferenceAddressOperationCompleted;
        
        private System.Threading.SendOrPostCallback RemoveShipmentSpecialServiceOperationCompleted;
        
        private System.Threading.SendOrPostCallback RemovePackageSpecialServiceOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSpecialServiceOperationCompleted;
        
        private System.Threading.SendOrPostCallback ListSpecialServicesOperationCompleted;
        
        /// <remarks/>
        public ShippingService(string url) : this() {
            this.Url = url;
        }
        
        /// <remarks/>
        public ShippingService() {
            this.Url = "http://localhost/WeltaZo.WebServices/Shipping/ShippingService.asmx";
        }

        /// <remarks/>
        public event AddPackageCompletedEventHandler AddPackageCompleted;
        
        /// <remarks/>
        public event CreateShipmentCompletedEventHandler CreateShipmentCompleted;
        
        /// <remarks/>
        public event SetShippingServiceCompletedEventHandler SetShippingServiceCompleted;
        
        /// <remarks/>
        public event RateShopShipmentCompletedEventHandler RateShopShipmentCompleted;
        
        /// <remarks/>
        public event AddSwogCompletedEventHandler AddSwogCompleted;
        
        /// <remarks/>
        public event DeletePackageCompletedEventHandler DeletePackageCompleted;
        
        /// <remarks/>
        public event DeleteShipmentCompletedEventHandler DeleteShipmentCompleted;
        
        /// <remarks/>
        public event RemoveSwogCompletedEventHandler RemoveSwogCompleted;
        
        /// <remarks/>
        public event ShipCompletedEventHandler ShipCompleted;
        
        /// <remarks/>
        public event InspectCompletedEventHandler InspectCompleted;
        
        /// <remarks/>
        public event ShipPackageCompletedEventHandler ShipPackageCompleted;
        
        /// <remarks/>
        public event ShipShipmentCompletedEventHandler ShipShipmentCompleted;
        
        /// <remarks/>
        public event VoidPackageCompletedEventHandler VoidPackageCompleted;
        
        /// <remarks/>
        public event VoidShipmentCompletedEventHandler VoidShipmentCompleted;
        
        /// <remarks/>
        public event HoldShipmentCompletedEventHandler HoldShipmentCompleted;
        
        /// <remarks/>
        public event ReleaseShipmentCompletedEventHandler ReleaseShipmentCompleted;
        
        /// <remarks/>
        public event GetShipmentCompletedEventHandler GetShipmentCompleted;
        
        /// <remarks/>
        public event ListShipmentSummariesByCloseNumberCompletedEventHandler ListShipmentSummariesByCloseNumberCompleted;
        
        /// <remarks/>
        public event ListShipmentSummariesByDateCompletedEventHandler ListShipmentSummariesByDateCompleted;
        
        /// <remarks/>
        public event ListShipmentsCompletedEventHandler ListShipmentsCompleted;
        
        /// <remarks/>
        public event GetShipmentLabelsCompletedEventHandler GetShipmentLabelsCompleted;
        
        /// <remarks/>
        public event GetPackageLabelCompletedEventHandler GetPackageLabelCompleted;
        
        /// <remarks/>
        public event AddPackageCommodityCompletedEventHandler AddPackageCommodityCompleted;
        
        /// <remarks/>
        public event SetShipmentExportCompletedEventHandler SetShipmentExportCompleted;
        
        /// <remarks/>
        public event RemovePackageCommodityCompletedEventHandler RemovePackageCommodityCompleted;
        
        /// <remarks/>
        public event RemoveShipmentExportCompletedEventHandler RemoveShipmentExportCompleted;
        
        /// <remarks/>
        public event AddPackageHazmatCompletedEventHandler AddPackageHazmatCompleted;
        
        /// <remarks/>
        public event AddReferenceAddressCompletedEventHandler AddReferenceAddressCompleted;
        
        /// <remarks/>
        public event AddShipmentSpecialServiceCompletedEventHandler AddShipmentSpecialServiceCompleted;
        
        /// <remarks/>
        public event AddPackageSpecialServiceCompletedEventHandler AddPackageSpecialServiceCompleted;
        
        /// <remarks/>
        public event RemovePackageHazmatCompletedEventHandler RemovePackageHazmatCompleted;
        
        /// <remarks/>
        public event RemoveReferenceAddressCompletedEventHandler RemoveReferenceAddressCompleted;
        
        /// <remarks/>
        public event RemoveShipmentSpecialServiceCompletedEventHandler RemoveShipmentSpecialServiceCompleted;
        
        /// <remarks/>
        public event RemovePackageSpecialServiceCompletedEventHandler RemovePackageSpecialServiceCompleted;
        
        /// <remarks/>
        public event GetSpecialServiceCompletedEventHandler GetSpecialServiceCompleted;
        
        /// <remarks/>
        public event ListSpecialServicesCompletedEventHandler ListSpecialServicesCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://WeltaZo.com/shipping/AddPackage", RequestNamespace="http://WeltaZo.com/shipping/", ResponseNamespace="http://WeltaZo.com/shipping/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("shippingResponse", Namespace="http://WeltaZo.com/Shipping.xsd")]
        public ShippingResponse AddPackage([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")] PackageRequest packageRequest) {
            object[] results = this.Invoke("AddPackage", new object[] {
                        packageRequest});
            return ((ShippingResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginAddPackage(PackageRequest packageRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AddPackage", new object[] {
                        packageRequest}, callback, asyncState);
        }

        /// <remarks/>
        public ShippingResponse EndAddPackage(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ShippingResponse)(results[0]));
        }
        
        /// <remarks/>
        public void AddPackageAsync(PackageRequest packageRequest) {
            this.AddPackageAsync(packageRequest, null);
        }

        /// <remarks/>
        public void AddPackageAsync(PackageRequest packageRequest, object userState) {
            if ((this.AddPackageOperationCompleted == null)) {
                this.AddPackageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddPackageOperationCompleted);
            }
            this.InvokeAsync("AddPackage", new object[] {
                        packageRequest}, this.AddPackageOperationCompleted, userState);
        }
        
        private void OnAddPackageOperationCompleted(object arg) {
            if ((this.AddPackageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AddPackageCompleted(this, new AddPackageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://WeltaZo.com/shipping/CreateShipment", RequestNamespace="http://WeltaZo.com/shipping/", ResponseNamespace="http://WeltaZo.com/shipping/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("shippingResponse", Namespace="http://WeltaZo.com/Shipping.xsd")]
        public ShippingResponse CreateShipment([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")] CreateShipmentRequest createShipmentRequest) {
            object[] results = this.Invoke("CreateShipment", new object[] {
                        createShipmentRequest});
            return ((ShippingResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginCreateShipment(CreateShipmentRequest createShipmentRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CreateShipment", new object[] {
                        createShipmentRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public ShippingResponse EndCreateShipment(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ShippingResponse)(results[0]));
        }
        
        /// <remarks/>
        public void CreateShipmentAsync(CreateShipmentRequest createShipmentRequest) {
            this.CreateShipmentAsync(createShipmentRequest, null);
        }
        
        /// <remarks/>
        public void CreateShipmentAsync(CreateShipmentRequest createShipmentRequest, object userState) {
            if ((this.CreateShipmentOperationCompleted == null)) {
                this.CreateShipmentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateShipmentOperationCompleted);
            }
            this.InvokeAsync("CreateShipment", new object[] {
                        createShipmentRequest}, this.CreateShipmentOperationCompleted, userState);
        }
        
        private void OnCreateShipmentOperationCompleted(object arg) {
            if ((this.CreateShipmentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateShipmentCompleted(this, new CreateShipmentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://WeltaZo.com/shipping/SetShippingService", RequestNamespace="http://WeltaZo.com/shipping/", ResponseNamespace="http://WeltaZo.com/shipping/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("shippingResponse", Namespace="http://WeltaZo.com/Shipping.xsd")]
        public ShippingResponse SetShippingService([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")] SetShippingServiceRequest setShippingServiceRequest) {
            object[] results = this.Invoke("SetShippingService", new object[] {
                        setShippingServiceRequest});
            return ((ShippingResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginSetShippingService(SetShippingServiceRequest setShippingServiceRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SetShippingService", new object[] {
                        setShippingServiceRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public ShippingResponse EndSetShippingService(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ShippingResponse)(results[0]));
        }
        
        /// <remarks/>
        public void SetShippingServiceAsync(SetShippingServiceRequest setShippingServiceRequest) {
            this.SetShippingServiceAsync(setShippingServiceRequest, null);
        }
        
        /// <remarks/>
        public void SetShippingServiceAsync(SetShippingServiceRequest setShippingServiceRequest, object userState) {
            if ((this.SetShippingServiceOperationCompleted == null)) {
                this.SetShippingServiceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetShippingServiceOperationCompleted);
            }
            this.InvokeAsync("SetShippingService", new object[] {
                        setShippingServiceRequest}, this.SetShippingServiceOperationCompleted, userState);
        }
        
        private void OnSetShippingServiceOperationCompleted(object arg) {
            if ((this.SetShippingServiceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetShippingServiceCompleted(this, new SetShippingServiceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://WeltaZo.com/shipping/RateShopShipment", RequestNamespace="http://WeltaZo.com/shipping/", ResponseNamespace="http://WeltaZo.com/shipping/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("rateShopShipmentResponse", Namespace="http://WeltaZo.com/Shipping.xsd")]
        public RateShopShipmentResponse RateShopShipment([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")] RateShopShipmentRequest rateShopShipmentRequest) {
            object[] results = this.Invoke("RateShopShipment", new object[] {
                        rateShopShipmentRequest});
            return ((RateShopShipmentResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginRateShopShipment(RateShopShipmentRequest rateShopShipmentRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RateShopShipment", new object[] {
                        rateShopShipmentRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public RateShopShipmentResponse EndRateShopShipment(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((RateShopShipmentResponse)(results[0]));
        }
        
        /// <remarks/>
        public void RateShopShipmentAsync(RateShopShipmentRequest rateShopShipmentRequest) {
            this.RateShopShipmentAsync(rateShopShipmentRequest, null);
        }
        
        /// <remarks/>
        public void RateShopShipmentAsync(RateShopShipmentRequest rateShopShipmentRequest, object userState) {
            if ((this.RateShopShipmentOperationCompleted == null)) {
                this.RateShopShipmentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRateShopShipmentOperationCompleted);
            }
            this.InvokeAsync("RateShopShipment", new object[] {
                        rateShopShipmentRequest}, this.RateShopShipmentOperationCompleted, userState);
        }
        
        private void OnRateShopShipmentOperationCompleted(object arg) {
            if ((this.RateShopShipmentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RateShopShipmentCompleted(this, new RateShopShipmentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://WeltaZo.com/shipping/AddSwog", RequestNamespace="http://WeltaZo.com/shipping/", ResponseNamespace="http://WeltaZo.com/shipping/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("shippingResponse", Namespace="http://WeltaZo.com/Shipping.xsd")]
        public ShippingResponse AddSwog([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")] SwogRequest swogRequest) {
            object[] results = this.Invoke("AddSwog", new object[] {
                        swogRequest});
            return ((ShippingResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginAddSwog(SwogRequest swogRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AddSwog", new object[] {
                        swogRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public ShippingResponse EndAddSwog(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ShippingResponse)(results[0]));
        }
        
        /// <remarks/>
        public void AddSwogAsync(SwogRequest swogRequest) {
            this.AddSwogAsync(swogRequest, null);
        }
        
        /// <remarks/>
        public void AddSwogAsync(SwogRequest swogRequest, object userState) {
            if ((this.AddSwogOperationCompleted == null)) {
                this.AddSwogOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddSwogOperationCompleted);
            }
            this.InvokeAsync("AddSwog", new object[] {
                        swogRequest}, this.AddSwogOperationCompleted, userState);
        }
        
        private void OnAddSwogOperationCompleted(object arg) {
            if ((this.AddSwogCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AddSwogCompleted(this, new AddSwogCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://WeltaZo.com/shipping/DeletePackage", RequestNamespace="http://WeltaZo.com/shipping/", ResponseNamespace="http://WeltaZo.com/shipping/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("shippingResponse", Namespace="http://WeltaZo.com/Shipping.xsd")]
        public ShippingResponse DeletePackage([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")] DeletePackageRequest deletePackageRequest) {
            object[] results = this.Invoke("DeletePackage", new object[] {
                        deletePackageRequest});
            return ((ShippingResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginDeletePackage(DeletePackageRequest deletePackageRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DeletePackage", new object[] {
                        deletePackageRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public ShippingResponse EndDeletePackage(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ShippingResponse)(results[0]));
        }
        
        /// <remarks/>
        public void DeletePackageAsync(DeletePackageRequest deletePackageRequest) {
            this.DeletePackageAsync(deletePackageRequest, null);
        }
        
        /// <remarks/>
        public void DeletePackageAsync(DeletePackageRequest deletePackageRequest, object userState) {
            if ((this.DeletePackageOperationCompleted == null)) {
                this.DeletePackageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeletePackageOperationCompleted);
            }
            this.InvokeAsync("DeletePackage", new object[] {
                        deletePackageRequest}, this.DeletePackageOperationCompleted, userState);
        }
        
        private void OnDeletePackageOperationCompleted(object arg) {
            if ((this.DeletePackageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeletePackageCompleted(this, new DeletePackageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://WeltaZo.com/shipping/DeleteShipment", RequestNamespace="http://WeltaZo.com/shipping/", ResponseNamespace="http://WeltaZo.com/shipping/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("shippingResponse", Namespace="http://WeltaZo.com/Shipping.xsd")]
        public ShippingResponse DeleteShipment([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")] DeleteShipmentRequest deleteShipmentRequest) {
            object[] results = this.Invoke("DeleteShipment", new object[] {
                        deleteShipmentRequest});
            return ((ShippingResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginDeleteShipment(DeleteShipmentRequest deleteShipmentRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DeleteShipment", new object[] {
                        deleteShipmentRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public ShippingResponse EndDeleteShipment(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ShippingResponse)(results[0]));
        }
        
        /// <remarks/>
        public void DeleteShipmentAsync(DeleteShipmentRequest deleteShipmentRequest) {
            this.DeleteShipmentAsync(deleteShipmentRequest, null);
        }
        
        /// <remarks/>
        public void DeleteShipmentAsync(DeleteShipmentRequest deleteShipmentRequest, object userState) {
            if ((this.DeleteShipmentOperationCompleted == null)) {
                this.DeleteShipmentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteShipmentOperationCompleted);
            }
            this.InvokeAsync("DeleteShipment", new object[] {
                        deleteShipmentRequest}, this.DeleteShipmentOperationCompleted, userState);
        }
        
        private void OnDeleteShipmentOperationCompleted(object arg) {
            if ((this.DeleteShipmentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteShipmentCompleted(this, new DeleteShipmentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://WeltaZo.com/shipping/RemoveSwog", RequestNamespace="http://WeltaZo.com/shipping/", ResponseNamespace="http://WeltaZo.com/shipping/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("shippingResponse", Namespace="http://WeltaZo.com/Shipping.xsd")]
        public ShippingResponse RemoveSwog([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")] SwogRequest swogRequest) {
            object[] results = this.Invoke("RemoveSwog", new object[] {
                        swogRequest});
            return ((ShippingResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginRemoveSwog(SwogRequest swogRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RemoveSwog", new object[] {
                        swogRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public ShippingResponse EndRemoveSwog(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ShippingResponse)(results[0]));
        }
        
        /// <remarks/>
        public void RemoveSwogAsync(SwogRequest swogRequest) {
            this.RemoveSwogAsync(swogRequest, null);
        }
        
        /// <remarks/>
        public void RemoveSwogAsync(SwogRequest swogRequest, object userState) {
            if ((this.RemoveSwogOperationCompleted == null)) {
                this.RemoveSwogOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRemoveSwogOperationCompleted);
            }
            this.InvokeAsync("RemoveSwog", new object[] {
                        swogRequest}, this.RemoveSwogOperationCompleted, userState);
        }
        
        private void OnRemoveSwogOperationCompleted(object arg) {
            if ((this.RemoveSwogCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RemoveSwogCompleted(this, new RemoveSwogCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://WeltaZo.com/shipping/Ship", RequestNamespace="http://WeltaZo.com/shipping/", ResponseNamespace="http://WeltaZo.com/shipping/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("shipResponse", Namespace="http://WeltaZo.com/Shipping.xsd")]
        public ShipResponse Ship([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")] ShipRequest shipRequest) {
            object[] results = this.Invoke("Ship", new object[] {
                        shipRequest});
            return ((ShipResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginShip(ShipRequest shipRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Ship", new object[] {
                        shipRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public ShipResponse EndShip(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ShipResponse)(results[0]));
        }
        
        /// <remarks/>
        public void ShipAsync(ShipRequest shipRequest) {
            this.ShipAsync(shipRequest, null);
        }
        
        /// <remarks/>
        public void ShipAsync(ShipRequest shipRequest, object userState) {
            if ((this.ShipOperationCompleted == null)) {
                this.ShipOperationCompleted = new System.Threading.SendOrPostCallback(this.OnShipOperationCompleted);
            }
            this.InvokeAsync("Ship", new object[] {
                        shipRequest}, this.ShipOperationCompleted, userState);
        }
        
        private void OnShipOperationCompleted(object arg) {
            if ((this.ShipCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ShipCompleted(this, new ShipCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://WeltaZo.com/shipping/Inspect", RequestNamespace="http://WeltaZo.com/shipping/", ResponseNamespace="http://WeltaZo.com/shipping/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("inspectResponse", Namespace="http://WeltaZo.com/Shipping.xsd")]
        public InspectResponse Inspect([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")] ShipRequest shipRequest) {
            object[] results = this.Invoke("Inspect", new object[] {
                        shipRequest});
            return ((InspectResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginInspect(ShipRequest shipRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Inspect", new object[] {
                        shipRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public InspectResponse EndInspect(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((InspectResponse)(results[0]));
        }
        
        /// <remarks/>
        public void InspectAsync(ShipRequest shipRequest) {
            this.InspectAsync(shipRequest, null);
        }
        
        /// <remarks/>
        public void InspectAsync(ShipRequest shipRequest, object userState) {
            if ((this.InspectOperationCompleted == null)) {
                this.InspectOperationCompleted = new System.Threading.SendOrPostCallback(this.OnInspectOperationCompleted);
            }
            this.InvokeAsync("Inspect", new object[] {
                        shipRequest}, this.InspectOperationCompleted, userState);
        }
        
        private void OnInspectOperationCompleted(object arg) {
            if ((this.InspectCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.InspectCompleted(this, new InspectCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://WeltaZo.com/shipping/ShipPackage", RequestNamespace="http://WeltaZo.com/shipping/", ResponseNamespace="http://WeltaZo.com/shipping/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("shipPackageResponse", Namespace="http://WeltaZo.com/Shipping.xsd")]
        public ShipPackageResponse ShipPackage([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")] ShipPackageRequest shipPackageRequest) {
            object[] results = this.Invoke("ShipPackage", new object[] {
                        shipPackageRequest});
            return ((ShipPackageResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginShipPackage(ShipPackageRequest shipPackageRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ShipPackage", new object[] {
                        shipPackageRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public ShipPackageResponse EndShipPackage(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ShipPackageResponse)(results[0]));
        }
        
        /// <remarks/>
        public void ShipPackageAsync(ShipPackageRequest shipPackageRequest) {
            this.ShipPackageAsync(shipPackageRequest, null);
        }
        
        /// <remarks/>
        public void ShipPackageAsync(ShipPackageRequest shipPackageRequest, object userState) {
            if ((this.ShipPackageOperationCompleted == null)) {
                this.ShipPackageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnShipPackageOperationCompleted);
            }
            this.InvokeAsync("ShipPackage", new object[] {
                        shipPackageRequest}, this.ShipPackageOperationCompleted, userState);
        }
        
        private void OnShipPackageOperationCompleted(object arg) {
            if ((this.ShipPackageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ShipPackageCompleted(this, new ShipPackageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://WeltaZo.com/shipping/ShipShipment", RequestNamespace="http://WeltaZo.com/shipping/", ResponseNamespace="http://WeltaZo.com/shipping/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("shipShipmentResponse", Namespace="http://WeltaZo.com/Shipping.xsd")]
        public ShipShipmentResponse ShipShipment([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")] ShipShipmentRequest shipShipmentRequest) {
            object[] results = this.Invoke("ShipShipment", new object[] {
                        shipShipmentRequest});
            return ((ShipShipmentResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginShipShipment(ShipShipmentRequest shipShipmentRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ShipShipment", new object[] {
                        shipShipmentRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public ShipShipmentResponse EndShipShipment(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ShipShipmentResponse)(results[0]));
        }
        
        /// <remarks/>
        public void ShipShipmentAsync(ShipShipmentRequest shipShipmentRequest) {
            this.ShipShipmentAsync(shipShipmentRequest, null);
        }
        
        /// <remarks/>
        public void ShipShipmentAsync(ShipShipmentRequest shipShipmentRequest, object userState) {
            if ((this.ShipShipmentOperationCompleted == null)) {
                this.ShipShipmentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnShipShipmentOperationCompleted);
            }
            this.InvokeAsync("ShipShipment", new object[] {
                        shipShipmentRequest}, this.ShipShipmentOperationCompleted, userState);
        }
        
        private void OnShipShipmentOperationCompleted(object arg) {
            if ((this.ShipShipmentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ShipShipmentCompleted(this, new ShipShipmentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://WeltaZo.com/shipping/VoidPackage", RequestNamespace="http://WeltaZo.com/shipping/", ResponseNamespace="http://WeltaZo.com/shipping/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("shippingResponse", Namespace="http://WeltaZo.com/Shipping.xsd")]
        public ShippingResponse VoidPackage([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")] VoidPackageRequest voidPackageRequest) {
            object[] results = this.Invoke("VoidPackage", new object[] {
                        voidPackageRequest});
            return ((ShippingResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginVoidPackage(VoidPackageRequest voidPackageRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("VoidPackage", new object[] {
                        voidPackageRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public ShippingResponse EndVoidPackage(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ShippingResponse)(results[0]));
        }
        
        /// <remarks/>
        public void VoidPackageAsync(VoidPackageRequest voidPackageRequest) {
            this.VoidPackageAsync(voidPackageRequest, null);
        }
        
        /// <remarks/>
        public void VoidPackageAsync(VoidPackageRequest voidPackageRequest, object userState) {
            if ((this.VoidPackageOperationCompleted == null)) {
                this.VoidPackageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnVoidPackageOperationCompleted);
            }
            this.InvokeAsync("VoidPackage", new object[] {
                        voidPackageRequest}, this.VoidPackageOperationCompleted, userState);
        }
        
        private void OnVoidPackageOperationCompleted(object arg) {
            if ((this.VoidPackageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.VoidPackageCompleted(this, new VoidPackageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://WeltaZo.com/shipping/VoidShipment", RequestNamespace="http://WeltaZo.com/shipping/", ResponseNamespace="http://WeltaZo.com/shipping/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("shippingResponse", Namespace="http://WeltaZo.com/Shipping.xsd")]
        public ShippingResponse VoidShipment([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")] VoidShipmentRequest voidShipmentRequest) {
            object[] results = this.Invoke("VoidShipment", new object[] {
                        voidShipmentRequest});
            return ((ShippingResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginVoidShipment(VoidShipmentRequest voidShipmentRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("VoidShipment", new object[] {
                        voidShipmentRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public ShippingResponse EndVoidShipment(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ShippingResponse)(results[0]));
        }
        
        /// <remarks/>
        public void VoidShipmentAsync(VoidShipmentRequest voidShipmentRequest) {
            this.VoidShipmentAsync(voidShipmentRequest, null);
        }
        
        /// <remarks/>
        public void VoidShipmentAsync(VoidShipmentRequest voidShipmentRequest, object userState) {
            if ((this.VoidShipmentOperationCompleted == null)) {
                this.VoidShipmentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnVoidShipmentOperationCompleted);
            }
            this.InvokeAsync("VoidShipment", new object[] {
                        voidShipmentRequest}, this.VoidShipmentOperationCompleted, userState);
        }
        
        private void OnVoidShipmentOperationCompleted(object arg) {
            if ((this.VoidShipmentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.VoidShipmentCompleted(this, new VoidShipmentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://WeltaZo.com/shipping/HoldShipment", RequestNamespace="http://WeltaZo.com/shipping/", ResponseNamespace="http://WeltaZo.com/shipping/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("shippingResponse", Namespace="http://WeltaZo.com/Shipping.xsd")]
        public ShippingResponse HoldShipment([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")] HoldShipmentRequest holdShipmentRequest) {
            object[] results = this.Invoke("HoldShipment", new object[] {
                        holdShipmentRequest});
            return ((ShippingResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginHoldShipment(HoldShipmentRequest holdShipmentRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("HoldShipment", new object[] {
                        holdShipmentRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public ShippingResponse EndHoldShipment(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ShippingResponse)(results[0]));
        }
        
        /// <remarks/>
        public void HoldShipmentAsync(HoldShipmentRequest holdShipmentRequest) {
            this.HoldShipmentAsync(holdShipmentRequest, null);
        }
        
        /// <remarks/>
        public void HoldShipmentAsync(HoldShipmentRequest holdShipmentRequest, object userState) {
            if ((this.HoldShipmentOperationCompleted == null)) {
                this.HoldShipmentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnHoldShipmentOperationCompleted);
            }
            this.InvokeAsync("HoldShipment", new object[] {
                        holdShipmentRequest}, this.HoldShipmentOperationCompleted, userState);
        }
        
        private void OnHoldShipmentOperationCompleted(object arg) {
            if ((this.HoldShipmentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.HoldShipmentCompleted(this, new HoldShipmentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://WeltaZo.com/shipping/ReleaseShipment", RequestNamespace="http://WeltaZo.com/shipping/", ResponseNamespace="http://WeltaZo.com/shipping/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("shippingResponse", Namespace="http://WeltaZo.com/Shipping.xsd")]
        public ShippingResponse ReleaseShipment([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")] ReleaseShipmentRequest releaseShipmentRequest) {
            object[] results = this.Invoke("ReleaseShipment", new object[] {
                        releaseShipmentRequest});
            return ((ShippingResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginReleaseShipment(ReleaseShipmentRequest releaseShipmentRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ReleaseShipment", new object[] {
                        releaseShipmentRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public ShippingResponse EndReleaseShipment(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ShippingResponse)(results[0]));
        }
        
        /// <remarks/>
        public void ReleaseShipmentAsync(ReleaseShipmentRequest releaseShipmentRequest) {
            this.ReleaseShipmentAsync(releaseShipmentRequest, null);
        }
        
        /// <remarks/>
        public void ReleaseShipmentAsync(ReleaseShipmentRequest releaseShipmentRequest, object userState) {
            if ((this.ReleaseShipmentOperationCompleted == null)) {
                this.ReleaseShipmentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnReleaseShipmentOperationCompleted);
            }
            this.InvokeAsync("ReleaseShipment", new object[] {
                        releaseShipmentRequest}, this.ReleaseShipmentOperationCompleted, userState);
        }
        
        private void OnReleaseShipmentOperationCompleted(object arg) {
            if ((this.ReleaseShipmentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ReleaseShipmentCompleted(this, new ReleaseShipmentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://WeltaZo.com/shipping/GetShipment", RequestNamespace="http://WeltaZo.com/shipping/", ResponseNamespace="http://WeltaZo.com/shipping/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("getShipmentResponse", Namespace="http://WeltaZo.com/Shipping.xsd")]
        public GetShipmentResponse GetShipment([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")] GetShipmentRequest getShipmentRequest) {
            object[] results = this.Invoke("GetShipment", new object[] {
                        getShipmentRequest});
            return ((GetShipmentResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetShipment(GetShipmentRequest getShipmentRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetShipment", new object[] {
                        getShipmentRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public GetShipmentResponse EndGetShipment(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetShipmentResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetShipmentAsync(GetShipmentRequest getShipmentRequest) {
            this.GetShipmentAsync(getShipmentRequest, null);
        }
        
        /// <remarks/>
        public void GetShipmentAsync(GetShipmentRequest getShipmentRequest, object userState) {
            if ((this.GetShipmentOperationCompleted == null)) {
                this.GetShipmentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetShipmentOperationCompleted);
            }
            this.InvokeAsync("GetShipment", new object[] {
                        getShipmentRequest}, this.GetShipmentOperationCompleted, userState);
        }
        
        private void OnGetShipmentOperationCompleted(object arg) {
            if ((this.GetShipmentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetShipmentCompleted(this, new GetShipmentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://WeltaZo.com/shipping/ListShipmentSummariesByCloseNumber", RequestNamespace="http://WeltaZo.com/shipping/", ResponseNamespace="http://WeltaZo.com/shipping/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("listShipmentSummariesResponse", Namespace="http://WeltaZo.com/Shipping.xsd")]
        public ListShipmentSummariesResponse ListShipmentSummariesByCloseNumber([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")] ListShipmentSummariesByCloseRequest listShipmentSummariesByCloseRequest) {
            object[] results = this.Invoke("ListShipmentSummariesByCloseNumber", new object[] {
                        listShipmentSummariesByCloseRequest});
            return ((ListShipmentSummariesResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginListShipmentSummariesByCloseNumber(ListShipmentSummariesByCloseRequest listShipmentSummariesByCloseRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ListShipmentSummariesByCloseNumber", new object[] {
                        listShipmentSummariesByCloseRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public ListShipmentSummariesResponse EndListShipmentSummariesByCloseNumber(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ListShipmentSummariesResponse)(results[0]));
        }
        
        /// <remarks/>
        public void ListShipmentSummariesByCloseNumberAsync(ListShipmentSummariesByCloseRequest listShipmentSummariesByCloseRequest) {
            this.ListShipmentSummariesByCloseNumberAsync(listShipmentSummariesByCloseRequest, null);
        }
        
        /// <remarks/>
        public void ListShipmentSummariesByCloseNumberAsync(ListShipmentSummariesByCloseRequest listShipmentSummariesByCloseRequest, object userState) {
            if ((this.ListShipmentSummariesByCloseNumberOperationCompleted == null)) {
                this.ListShipmentSummariesByCloseNumberOperationCompleted = new System.Threading.SendOrPostCallback(this.OnListShipmentSummariesByCloseNumberOperationCompleted);
            }
            this.InvokeAsync("ListShipmentSummariesByCloseNumber", new object[] {
                        listShipmentSummariesByCloseRequest}, this.ListShipmentSummariesByCloseNumberOperationCompleted, userState);
        }
        
        private void OnListShipmentSummariesByCloseNumberOperationCompleted(object arg) {
            if ((this.ListShipmentSummariesByCloseNumberCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ListShipmentSummariesByCloseNumberCompleted(this, new ListShipmentSummariesByCloseNumberCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://WeltaZo.com/shipping/ListShipmentSummariesByDate", RequestNamespace="http://WeltaZo.com/shipping/", ResponseNamespace="http://WeltaZo.com/shipping/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("listShipmentSummariesResponse", Namespace="http://WeltaZo.com/Shipping.xsd")]
        public ListShipmentSummariesResponse ListShipmentSummariesByDate([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")] ListShipmentSummariesByDateRequest listShipmentSummariesByDateRequest) {
            object[] results = this.Invoke("ListShipmentSummariesByDate", new object[] {
                        listShipmentSummariesByDateRequest});
            return ((ListShipmentSummariesResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginListShipmentSummariesByDate(ListShipmentSummariesByDateRequest listShipmentSummariesByDateRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ListShipmentSummariesByDate", new object[] {
                        listShipmentSummariesByDateRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public ListShipmentSummariesResponse EndListShipmentSummariesByDate(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ListShipmentSummariesResponse)(results[0]));
        }
        
        /// <remarks/>
        public void ListShipmentSummariesByDateAsync(ListShipmentSummariesByDateRequest listShipmentSummariesByDateRequest) {
            this.ListShipmentSummariesByDateAsync(listShipmentSummariesByDateRequest, null);
        }
        
        /// <remarks/>
        public void ListShipmentSummariesByDateAsync(ListShipmentSummariesByDateRequest listShipmentSummariesByDateRequest, object userState) {
            if ((this.ListShipmentSummariesByDateOperationCompleted == null)) {
                this.ListShipmentSummariesByDateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnListShipmentSummariesByDateOperationCompleted);
            }
            this.InvokeAsync("ListShipmentSummariesByDate", new object[] {
                        listShipmentSummariesByDateRequest}, this.ListShipmentSummariesByDateOperationCompleted, userState);
        }
        
        private void OnListShipmentSummariesByDateOperationCompleted(object arg) {
            if ((this.ListShipmentSummariesByDateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ListShipmentSummariesByDateCompleted(this, new ListShipmentSummariesByDateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://WeltaZo.com/shipping/ListShipments", RequestNamespace="http://WeltaZo.com/shipping/", ResponseNamespace="http://WeltaZo.com/shipping/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("listShipmentsResponse", Namespace="http://WeltaZo.com/Shipping.xsd")]
        public ListShipmentsResponse ListShipments([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")] ListShipmentsRequest listShipmentsRequest) {
            object[] results = this.Invoke("ListShipments", new object[] {
                        listShipmentsRequest});
            return ((ListShipmentsResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginListShipments(ListShipmentsRequest listShipmentsRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ListShipments", new object[] {
                        listShipmentsRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public ListShipmentsResponse EndListShipments(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ListShipmentsResponse)(results[0]));
        }
        
        /// <remarks/>
        public void ListShipmentsAsync(ListShipmentsRequest listShipmentsRequest) {
            this.ListShipmentsAsync(listShipmentsRequest, null);
        }
        
        /// <remarks/>
        public void ListShipmentsAsync(ListShipmentsRequest listShipmentsRequest, object userState) {
            if ((this.ListShipmentsOperationCompleted == null)) {
                this.ListShipmentsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnListShipmentsOperationCompleted);
            }
            this.InvokeAsync("ListShipments", new object[] {
                        listShipmentsRequest}, this.ListShipmentsOperationCompleted, userState);
        }
        
        private void OnListShipmentsOperationCompleted(object arg) {
            if ((this.ListShipmentsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ListShipmentsCompleted(this, new ListShipmentsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://WeltaZo.com/shipping/GetShipmentLabels", RequestNamespace="http://WeltaZo.com/shipping/", ResponseNamespace="http://WeltaZo.com/shipping/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("getShipmentLabelsResponse", Namespace="http://WeltaZo.com/Shipping.xsd")]
        public GetShipmentLabelsResponse GetShipmentLabels([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")] GetShipmentLabelsRequest getShipmentLabelsRequest) {
            object[] results = this.Invoke("GetShipmentLabels", new object[] {
                        getShipmentLabelsRequest});
            return ((GetShipmentLabelsResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetShipmentLabels(GetShipmentLabelsRequest getShipmentLabelsRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetShipmentLabels", new object[] {
                        getShipmentLabelsRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public GetShipmentLabelsResponse EndGetShipmentLabels(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetShipmentLabelsResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetShipmentLabelsAsync(GetShipmentLabelsRequest getShipmentLabelsRequest) {
            this.GetShipmentLabelsAsync(getShipmentLabelsRequest, null);
        }
        
        /// <remarks/>
        public void GetShipmentLabelsAsync(GetShipmentLabelsRequest getShipmentLabelsRequest, object userState) {
            if ((this.GetShipmentLabelsOperationCompleted == null)) {
                this.GetShipmentLabelsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetShipmentLabelsOperationCompleted);
            }
            this.InvokeAsync("GetShipmentLabels", new object[] {
                        getShipmentLabelsRequest}, this.GetShipmentLabelsOperationCompleted, userState);
        }
        
        private void OnGetShipmentLabelsOperationCompleted(object arg) {
            if ((this.GetShipmentLabelsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetShipmentLabelsCompleted(this, new GetShipmentLabelsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://WeltaZo.com/shipping/GetPackageLabel", RequestNamespace="http://WeltaZo.com/shipping/", ResponseNamespace="http://WeltaZo.com/shipping/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("getPackageLabelResponse", Namespace="http://WeltaZo.com/Shipping.xsd")]
        public GetPackageLabelResponse GetPackageLabel([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")] GetPackageLabelRequest getPackageLabelRequest) {
            object[] results = this.Invoke("GetPackageLabel", new object[] {
                        getPackageLabelRequest});
            return ((GetPackageLabelResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetPackageLabel(GetPackageLabelRequest getPackageLabelRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetPackageLabel", new object[] {
                        getPackageLabelRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public GetPackageLabelResponse EndGetPackageLabel(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetPackageLabelResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetPackageLabelAsync(GetPackageLabelRequest getPackageLabelRequest) {
            this.GetPackageLabelAsync(getPackageLabelRequest, null);
        }
        
        /// <remarks/>
        public void GetPackageLabelAsync(GetPackageLabelRequest getPackageLabelRequest, object userState) {
            if ((this.GetPackageLabelOperationCompleted == null)) {
                this.GetPackageLabelOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPackageLabelOperationCompleted);
            }
            this.InvokeAsync("GetPackageLabel", new object[] {
                        getPackageLabelRequest}, this.GetPackageLabelOperationCompleted, userState);
        }
        
        private void OnGetPackageLabelOperationCompleted(object arg) {
            if ((this.GetPackageLabelCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetPackageLabelCompleted(this, new GetPackageLabelCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://WeltaZo.com/shipping/AddPackageCommodity", RequestNamespace="http://WeltaZo.com/shipping/", ResponseNamespace="http://WeltaZo.com/shipping/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("shippingResponse", Namespace="http://WeltaZo.com/Shipping.xsd")]
        public ShippingResponse AddPackageCommodity([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")] PackageCommodityRequest packageCommodityRequest) {
            object[] results = this.Invoke("AddPackageCommodity", new object[] {
                        packageCommodityRequest});
            return ((ShippingResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginAddPackageCommodity(PackageCommodityRequest packageCommodityRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AddPackageCommodity", new object[] {
                        packageCommodityRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public ShippingResponse EndAddPackageCommodity(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ShippingResponse)(results[0]));
        }
        
        /// <remarks/>
        public void AddPackageCommodityAsync(PackageCommodityRequest packageCommodityRequest) {
            this.AddPackageCommodityAsync(packageCommodityRequest, null);
        }
        
        /// <remarks/>
        public void AddPackageCommodityAsync(PackageCommodityRequest packageCommodityRequest, object userState) {
            if ((this.AddPackageCommodityOperationCompleted == null)) {
                this.AddPackageCommodityOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddPackageCommodityOperationCompleted);
            }
            this.InvokeAsync("AddPackageCommodity", new object[] {
                        packageCommodityRequest}, this.AddPackageCommodityOperationCompleted, userState);
        }
        
        private void OnAddPackageCommodityOperationCompleted(object arg) {
            if ((this.AddPackageCommodityCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AddPackageCommodityCompleted(this, new AddPackageCommodityCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://WeltaZo.com/shipping/SetShipmentExport", RequestNamespace="http://WeltaZo.com/shipping/", ResponseNamespace="http://WeltaZo.com/shipping/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("shippingResponse", Namespace="http://WeltaZo.com/Shipping.xsd")]
        public ShippingResponse SetShipmentExport([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")] ShipmentExportRequest shipmentExportRequest) {
            object[] results = this.Invoke("SetShipmentExport", new object[] {
                        shipmentExportRequest});
            return ((ShippingResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginSetShipmentExport(ShipmentExportRequest shipmentExportRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SetShipmentExport", new object[] {
                        shipmentExportRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public ShippingResponse EndSetShipmentExport(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ShippingResponse)(results[0]));
        }
        
        /// <remarks/>
        public void SetShipmentExportAsync(ShipmentExportRequest shipmentExportRequest) {
            this.SetShipmentExportAsync(shipmentExportRequest, null);
        }
        
        /// <remarks/>
        public void SetShipmentExportAsync(ShipmentExportRequest shipmentExportRequest, object userState) {
            if ((this.SetShipmentExportOperationCompleted == null)) {
                this.SetShipmentExportOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetShipmentExportOperationCompleted);
            }
            this.InvokeAsync("SetShipmentExport", new object[] {
                        shipmentExportRequest}, this.SetShipmentExportOperationCompleted, userState);
        }
        
        private void OnSetShipmentExportOperationCompleted(object arg) {
            if ((this.SetShipmentExportCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetShipmentExportCompleted(this, new SetShipmentExportCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://WeltaZo.com/shipping/RemovePackageCommodity", RequestNamespace="http://WeltaZo.com/shipping/", ResponseNamespace="http://WeltaZo.com/shipping/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("shippingResponse", Namespace="http://WeltaZo.com/Shipping.xsd")]
        public ShippingResponse RemovePackageCommodity([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")] PackageCommodityRequest packageCommodityRequest) {
            object[] results = this.Invoke("RemovePackageCommodity", new object[] {
                        packageCommodityRequest});
            return ((ShippingResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginRemovePackageCommodity(PackageCommodityRequest packageCommodityRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RemovePackageCommodity", new object[] {
                        packageCommodityRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public ShippingResponse EndRemovePackageCommodity(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ShippingResponse)(results[0]));
        }
        
        /// <remarks/>
        public void RemovePackageCommodityAsync(PackageCommodityRequest packageCommodityRequest) {
            this.RemovePackageCommodityAsync(packageCommodityRequest, null);
        }
        
        /// <remarks/>
        public void RemovePackageCommodityAsync(PackageCommodityRequest packageCommodityRequest, object userState) {
            if ((this.RemovePackageCommodityOperationCompleted == null)) {
                this.RemovePackageCommodityOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRemovePackageCommodityOperationCompleted);
            }
            this.InvokeAsync("RemovePackageCommodity", new object[] {
                        packageCommodityRequest}, this.RemovePackageCommodityOperationCompleted, userState);
        }
        
        private void OnRemovePackageCommodityOperationCompleted(object arg) {
            if ((this.RemovePackageCommodityCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RemovePackageCommodityCompleted(this, new RemovePackageCommodityCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://WeltaZo.com/shipping/RemoveShipmentExport", RequestNamespace="http://WeltaZo.com/shipping/", ResponseNamespace="http://WeltaZo.com/shipping/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("shippingResponse", Namespace="http://WeltaZo.com/Shipping.xsd")]
        public ShippingResponse RemoveShipmentExport([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")] RemoveShipmentExportRequest removeShipmentExportRequest) {
            object[] results = this.Invoke("RemoveShipmentExport", new object[] {
                        removeShipmentExportRequest});
            return ((ShippingResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginRemoveShipmentExport(RemoveShipmentExportRequest removeShipmentExportRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RemoveShipmentExport", new object[] {
                        removeShipmentExportRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public ShippingResponse EndRemoveShipmentExport(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ShippingResponse)(results[0]));
        }
        
        /// <remarks/>
        public void RemoveShipmentExportAsync(RemoveShipmentExportRequest removeShipmentExportRequest) {
            this.RemoveShipmentExportAsync(removeShipmentExportRequest, null);
        }
        
        /// <remarks/>
        public void RemoveShipmentExportAsync(RemoveShipmentExportRequest removeShipmentExportRequest, object userState) {
            if ((this.RemoveShipmentExportOperationCompleted == null)) {
                this.RemoveShipmentExportOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRemoveShipmentExportOperationCompleted);
            }
            this.InvokeAsync("RemoveShipmentExport", new object[] {
                        removeShipmentExportRequest}, this.RemoveShipmentExportOperationCompleted, userState);
        }
        
        private void OnRemoveShipmentExportOperationCompleted(object arg) {
            if ((this.RemoveShipmentExportCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RemoveShipmentExportCompleted(this, new RemoveShipmentExportCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://WeltaZo.com/shipping/AddPackageHazmat", RequestNamespace="http://WeltaZo.com/shipping/", ResponseNamespace="http://WeltaZo.com/shipping/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("shippingResponse", Namespace="http://WeltaZo.com/Shipping.xsd")]
        public ShippingResponse AddPackageHazmat([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")] PackageHazmatRequest packageHazmatRequest) {
            object[] results = this.Invoke("AddPackageHazmat", new object[] {
                        packageHazmatRequest});
            return ((ShippingResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginAddPackageHazmat(PackageHazmatRequest packageHazmatRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AddPackageHazmat", new object[] {
                        packageHazmatRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public ShippingResponse EndAddPackageHazmat(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ShippingResponse)(results[0]));
        }
        
        /// <remarks/>
        public void AddPackageHazmatAsync(PackageHazmatRequest packageHazmatRequest) {
            this.AddPackageHazmatAsync(packageHazmatRequest, null);
        }
        
        /// <remarks/>
        public void AddPackageHazmatAsync(PackageHazmatRequest packageHazmatRequest, object userState) {
            if ((this.AddPackageHazmatOperationCompleted == null)) {
                this.AddPackageHazmatOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddPackageHazmatOperationCompleted);
            }
            this.InvokeAsync("AddPackageHazmat", new object[] {
                        packageHazmatRequest}, this.AddPackageHazmatOperationCompleted, userState);
        }
        
        private void OnAddPackageHazmatOperationCompleted(object arg) {
            if ((this.AddPackageHazmatCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AddPackageHazmatCompleted(this, new AddPackageHazmatCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://WeltaZo.com/shipping/AddReferenceAddress", RequestNamespace="http://WeltaZo.com/shipping/", ResponseNamespace="http://WeltaZo.com/shipping/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("shippingResponse", Namespace="http://WeltaZo.com/Shipping.xsd")]
        public ShippingResponse AddReferenceAddress([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")] ReferenceAddressRequest referenceAddressRequest) {
            object[] results = this.Invoke("AddReferenceAddress", new object[] {
                        referenceAddressRequest});
            return ((ShippingResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginAddReferenceAddress(ReferenceAddressRequest referenceAddressRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AddReferenceAddress", new object[] {
                        referenceAddressRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public ShippingResponse EndAddReferenceAddress(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ShippingResponse)(results[0]));
        }
        
        /// <remarks/>
        public void AddReferenceAddressAsync(ReferenceAddressRequest referenceAddressRequest) {
            this.AddReferenceAddressAsync(referenceAddressRequest, null);
        }
        
        /// <remarks/>
        public void AddReferenceAddressAsync(ReferenceAddressRequest referenceAddressRequest, object userState) {
            if ((this.AddReferenceAddressOperationCompleted == null)) {
                this.AddReferenceAddressOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddReferenceAddressOperationCompleted);
            }
            this.InvokeAsync("AddReferenceAddress", new object[] {
                        referenceAddressRequest}, this.AddReferenceAddressOperationCompleted, userState);
        }
        
        private void OnAddReferenceAddressOperationCompleted(object arg) {
            if ((this.AddReferenceAddressCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AddReferenceAddressCompleted(this, new AddReferenceAddressCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://WeltaZo.com/shipping/AddShipmentSpecialService", RequestNamespace="http://WeltaZo.com/shipping/", ResponseNamespace="http://WeltaZo.com/shipping/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("shippingResponse", Namespace="http://WeltaZo.com/Shipping.xsd")]
        public ShippingResponse AddShipmentSpecialService([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")] ShipmentSpecialServiceRequest shipmentSpecialServiceRequest) {
            object[] results = this.Invoke("AddShipmentSpecialService", new object[] {
                        shipmentSpecialServiceRequest});
            return ((ShippingResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginAddShipmentSpecialService(ShipmentSpecialServiceRequest shipmentSpecialServiceRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AddShipmentSpecialService", new object[] {
                        shipmentSpecialServiceRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public ShippingResponse EndAddShipmentSpecialService(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ShippingResponse)(results[0]));
        }
        
        /// <remarks/>
        public void AddShipmentSpecialServiceAsync(ShipmentSpecialServiceRequest shipmentSpecialServiceRequest) {
            this.AddShipmentSpecialServiceAsync(shipmentSpecialServiceRequest, null);
        }
        
        /// <remarks/>
        public void AddShipmentSpecialServiceAsync(ShipmentSpecialServiceRequest shipmentSpecialServiceRequest, object userState) {
            if ((this.AddShipmentSpecialServiceOperationCompleted == null)) {
                this.AddShipmentSpecialServiceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddShipmentSpecialServiceOperationCompleted);
            }
            this.InvokeAsync("AddShipmentSpecialService", new object[] {
                        shipmentSpecialServiceRequest}, this.AddShipmentSpecialServiceOperationCompleted, userState);
        }
        
        private void OnAddShipmentSpecialServiceOperationCompleted(object arg) {
            if ((this.AddShipmentSpecialServiceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AddShipmentSpecialServiceCompleted(this, new AddShipmentSpecialServiceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://WeltaZo.com/shipping/AddPackageSpecialService", RequestNamespace="http://WeltaZo.com/shipping/", ResponseNamespace="http://WeltaZo.com/shipping/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("shippingResponse", Namespace="http://WeltaZo.com/Shipping.xsd")]
        public ShippingResponse AddPackageSpecialService([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")] PackageSpecialServiceRequest packageSpecialServiceRequest) {
            object[] results = this.Invoke("AddPackageSpecialService", new object[] {
                        packageSpecialServiceRequest});
            return ((ShippingResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginAddPackageSpecialService(PackageSpecialServiceRequest packageSpecialServiceRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AddPackageSpecialService", new object[] {
                        packageSpecialServiceRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public ShippingResponse EndAddPackageSpecialService(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ShippingResponse)(results[0]));
        }
        
        /// <remarks/>
        public void AddPackageSpecialServiceAsync(PackageSpecialServiceRequest packageSpecialServiceRequest) {
            this.AddPackageSpecialServiceAsync(packageSpecialServiceRequest, null);
        }
        
        /// <remarks/>
        public void AddPackageSpecialServiceAsync(PackageSpecialServiceRequest packageSpecialServiceRequest, object userState) {
            if ((this.AddPackageSpecialServiceOperationCompleted == null)) {
                this.AddPackageSpecialServiceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddPackageSpecialServiceOperationCompleted);
            }
            this.InvokeAsync("AddPackageSpecialService", new object[] {
                        packageSpecialServiceRequest}, this.AddPackageSpecialServiceOperationCompleted, userState);
        }
        
        private void OnAddPackageSpecialServiceOperationCompleted(object arg) {
            if ((this.AddPackageSpecialServiceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AddPackageSpecialServiceCompleted(this, new AddPackageSpecialServiceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://WeltaZo.com/shipping/RemovePackageHazmat", RequestNamespace="http://WeltaZo.com/shipping/", ResponseNamespace="http://WeltaZo.com/shipping/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("shippingResponse", Namespace="http://WeltaZo.com/Shipping.xsd")]
        public ShippingResponse RemovePackageHazmat([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")] PackageHazmatRequest packageHazmatRequest) {
            object[] results = this.Invoke("RemovePackageHazmat", new object[] {
                        packageHazmatRequest});
            return ((ShippingResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginRemovePackageHazmat(PackageHazmatRequest packageHazmatRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RemovePackageHazmat", new object[] {
                        packageHazmatRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public ShippingResponse EndRemovePackageHazmat(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ShippingResponse)(results[0]));
        }
        
        /// <remarks/>
        public void RemovePackageHazmatAsync(PackageHazmatRequest packageHazmatRequest) {
            this.RemovePackageHazmatAsync(packageHazmatRequest, null);
        }
        
        /// <remarks/>
        public void RemovePackageHazmatAsync(PackageHazmatRequest packageHazmatRequest, object userState) {
            if ((this.RemovePackageHazmatOperationCompleted == null)) {
                this.RemovePackageHazmatOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRemovePackageHazmatOperationCompleted);
            }
            this.InvokeAsync("RemovePackageHazmat", new object[] {
                        packageHazmatRequest}, this.RemovePackageHazmatOperationCompleted, userState);
        }
        
        private void OnRemovePackageHazmatOperationCompleted(object arg) {
            if ((this.RemovePackageHazmatCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RemovePackageHazmatCompleted(this, new RemovePackageHazmatCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://WeltaZo.com/shipping/RemoveReferenceAddress", RequestNamespace="http://WeltaZo.com/shipping/", ResponseNamespace="http://WeltaZo.com/shipping/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("shippingResponse", Namespace="http://WeltaZo.com/Shipping.xsd")]
        public ShippingResponse RemoveReferenceAddress([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")] ReferenceAddressRequest referenceAddressRequest) {
            object[] results = this.Invoke("RemoveReferenceAddress", new object[] {
                        referenceAddressRequest});
            return ((ShippingResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginRemoveReferenceAddress(ReferenceAddressRequest referenceAddressRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RemoveReferenceAddress", new object[] {
                        referenceAddressRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public ShippingResponse EndRemoveReferenceAddress(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ShippingResponse)(results[0]));
        }
        
        /// <remarks/>
        public void RemoveReferenceAddressAsync(ReferenceAddressRequest referenceAddressRequest) {
            this.RemoveReferenceAddressAsync(referenceAddressRequest, null);
        }
        
        /// <remarks/>
        public void RemoveReferenceAddressAsync(ReferenceAddressRequest referenceAddressRequest, object userState) {
            if ((this.RemoveReferenceAddressOperationCompleted == null)) {
                this.RemoveReferenceAddressOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRemoveReferenceAddressOperationCompleted);
            }
            this.InvokeAsync("RemoveReferenceAddress", new object[] {
                        referenceAddressRequest}, this.RemoveReferenceAddressOperationCompleted, userState);
        }
        
        private void OnRemoveReferenceAddressOperationCompleted(object arg) {
            if ((this.RemoveReferenceAddressCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RemoveReferenceAddressCompleted(this, new RemoveReferenceAddressCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://WeltaZo.com/shipping/RemoveShipmentSpecialService", RequestNamespace="http://WeltaZo.com/shipping/", ResponseNamespace="http://WeltaZo.com/shipping/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("shippingResponse", Namespace="http://WeltaZo.com/Shipping.xsd")]
        public ShippingResponse RemoveShipmentSpecialService([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")] ShipmentSpecialServiceRequest shipmentSpecialServiceRequest) {
            object[] results = this.Invoke("RemoveShipmentSpecialService", new object[] {
                        shipmentSpecialServiceRequest});
            return ((ShippingResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginRemoveShipmentSpecialService(ShipmentSpecialServiceRequest shipmentSpecialServiceRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RemoveShipmentSpecialService", new object[] {
                        shipmentSpecialServiceRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public ShippingResponse EndRemoveShipmentSpecialService(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ShippingResponse)(results[0]));
        }
        
        /// <remarks/>
        public void RemoveShipmentSpecialServiceAsync(ShipmentSpecialServiceRequest shipmentSpecialServiceRequest) {
            this.RemoveShipmentSpecialServiceAsync(shipmentSpecialServiceRequest, null);
        }
        
        /// <remarks/>
        public void RemoveShipmentSpecialServiceAsync(ShipmentSpecialServiceRequest shipmentSpecialServiceRequest, object userState) {
            if ((this.RemoveShipmentSpecialServiceOperationCompleted == null)) {
                this.RemoveShipmentSpecialServiceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRemoveShipmentSpecialServiceOperationCompleted);
            }
            this.InvokeAsync("RemoveShipmentSpecialService", new object[] {
                        shipmentSpecialServiceRequest}, this.RemoveShipmentSpecialServiceOperationCompleted, userState);
        }
        
        private void OnRemoveShipmentSpecialServiceOperationCompleted(object arg) {
            if ((this.RemoveShipmentSpecialServiceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RemoveShipmentSpecialServiceCompleted(this, new RemoveShipmentSpecialServiceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://WeltaZo.com/shipping/RemovePackageSpecialService", RequestNamespace="http://WeltaZo.com/shipping/", ResponseNamespace="http://WeltaZo.com/shipping/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("shippingResponse", Namespace="http://WeltaZo.com/Shipping.xsd")]
        public ShippingResponse RemovePackageSpecialService([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")] PackageSpecialServiceRequest packageSpecialServiceRequest) {
            object[] results = this.Invoke("RemovePackageSpecialService", new object[] {
                        packageSpecialServiceRequest});
            return ((ShippingResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginRemovePackageSpecialService(PackageSpecialServiceRequest packageSpecialServiceRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RemovePackageSpecialService", new object[] {
                        packageSpecialServiceRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public ShippingResponse EndRemovePackageSpecialService(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ShippingResponse)(results[0]));
        }
        
        /// <remarks/>
        public void RemovePackageSpecialServiceAsync(PackageSpecialServiceRequest packageSpecialServiceRequest) {
            this.RemovePackageSpecialServiceAsync(packageSpecialServiceRequest, null);
        }
        
        /// <remarks/>
        public void RemovePackageSpecialServiceAsync(PackageSpecialServiceRequest packageSpecialServiceRequest, object userState) {
            if ((this.RemovePackageSpecialServiceOperationCompleted == null)) {
                this.RemovePackageSpecialServiceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRemovePackageSpecialServiceOperationCompleted);
            }
            this.InvokeAsync("RemovePackageSpecialService", new object[] {
                        packageSpecialServiceRequest}, this.RemovePackageSpecialServiceOperationCompleted, userState);
        }
        
        private void OnRemovePackageSpecialServiceOperationCompleted(object arg) {
            if ((this.RemovePackageSpecialServiceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RemovePackageSpecialServiceCompleted(this, new RemovePackageSpecialServiceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://WeltaZo.com/shipping/GetSpecialService", RequestNamespace="http://WeltaZo.com/shipping/", ResponseNamespace="http://WeltaZo.com/shipping/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("getSpecialServiceResponse", Namespace="http://WeltaZo.com/Shipping.xsd")]
        public GetSpecialServiceResponse GetSpecialService([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")] GetSpecialServiceRequest getSpecialServiceRequest) {
            object[] results = this.Invoke("GetSpecialService", new object[] {
                        getSpecialServiceRequest});
            return ((GetSpecialServiceResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetSpecialService(GetSpecialServiceRequest getSpecialServiceRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetSpecialService", new object[] {
                        getSpecialServiceRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public GetSpecialServiceResponse EndGetSpecialService(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetSpecialServiceResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetSpecialServiceAsync(GetSpecialServiceRequest getSpecialServiceRequest) {
            this.GetSpecialServiceAsync(getSpecialServiceRequest, null);
        }
        
        /// <remarks/>
        public void GetSpecialServiceAsync(GetSpecialServiceRequest getSpecialServiceRequest, object userState) {
            if ((this.GetSpecialServiceOperationCompleted == null)) {
                this.GetSpecialServiceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetSpecialServiceOperationCompleted);
            }
            this.InvokeAsync("GetSpecialService", new object[] {
                        getSpecialServiceRequest}, this.GetSpecialServiceOperationCompleted, userState);
        }
        
        private void OnGetSpecialServiceOperationCompleted(object arg) {
            if ((this.GetSpecialServiceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetSpecialServiceCompleted(this, new GetSpecialServiceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://WeltaZo.com/shipping/ListSpecialServices", RequestNamespace="http://WeltaZo.com/shipping/", ResponseNamespace="http://WeltaZo.com/shipping/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("listSpecialServicesResponse", Namespace="http://WeltaZo.com/Shipping.xsd")]
        public ListSpecialServicesResponse ListSpecialServices([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")] ListSpecialServicesRequest listSpecialServicesRequest) {
            object[] results = this.Invoke("ListSpecialServices", new object[] {
                        listSpecialServicesRequest});
            return ((ListSpecialServicesResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginListSpecialServices(ListSpecialServicesRequest listSpecialServicesRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ListSpecialServices", new object[] {
                        listSpecialServicesRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public ListSpecialServicesResponse EndListSpecialServices(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ListSpecialServicesResponse)(results[0]));
        }
        
        /// <remarks/>
        public void ListSpecialServicesAsync(ListSpecialServicesRequest listSpecialServicesRequest) {
            this.ListSpecialServicesAsync(listSpecialServicesRequest, null);
        }
        
        /// <remarks/>
        public void ListSpecialServicesAsync(ListSpecialServicesRequest listSpecialServicesRequest, object userState) {
            if ((this.ListSpecialServicesOperationCompleted == null)) {
                this.ListSpecialServicesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnListSpecialServicesOperationCompleted);
            }
            this.InvokeAsync("ListSpecialServices", new object[] {
                        listSpecialServicesRequest}, this.ListSpecialServicesOperationCompleted, userState);
        }
        
        private void OnListSpecialServicesOperationCompleted(object arg) {
            if ((this.ListSpecialServicesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ListSpecialServicesCompleted(this, new ListSpecialServicesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
    }
}

#pragma warning restore 1591
