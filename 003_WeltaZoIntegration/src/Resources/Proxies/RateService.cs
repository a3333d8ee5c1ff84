namespace WeltaZo.Integration.Resources.Proxies {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    using WeltaZo.Integration.DataObjects.Rating;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Web.Services.WebServiceBindingAttribute(Name="RateServiceSoap", Namespace="http://WeltaZo.com/rating/")]
    public partial class RateService : System.Web.Services.Protocols.SoapHttpClientProtocol, WeltaZo.Integration.DataObjects.Rating.IRateService {
        
        private System.Threading.SendOrPostCallback GetCountryOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetRateOperationCompleted;
        
        private System.Threading.SendOrPostCallback RateOperationCompleted;

        private System.Threading.SendOrPostCallback GetShipWeightOperationCompleted;

        private System.Threading.SendOrPostCallback GetZoneOperationCompleted;

        private System.Threading.SendOrPostCallback RateShopOperationCompleted;

        private System.Threading.SendOrPostCallback RateShopExtendedOperationCompleted;

        private System.Threading.SendOrPostCallback SpecialServiceRatesOperationCompleted;

        private System.Threading.SendOrPostCallback SpecialServicesRatesByNameOperationCompleted;

        private System.Threading.SendOrPostCallback GetTransitTimeOperationCompleted;

        private System.Threading.SendOrPostCallback ListServiceInfoOperationCompleted;

		/// <remarks/>
		public RateService() {
			this.Url = "http://localhost/WeltaZo.WebServices/Rating/RateService.asmx";
		}

        /// <remarks/>
        public event GetCountryCompletedEventHandler GetCountryCompleted;
        
        /// <remarks/>
        public event GetRateCompletedEventHandler GetRateCompleted;
        
        /// <remarks/>
        public event RateCompletedEventHandler RateCompleted;

        /// <remarks/>
        public event GetShipWeightCompletedEventHandler GetShipWeightCompleted;

        /// <remarks/>
        public event GetZoneCompletedEventHandler GetZoneCompleted;

        /// <remarks/>
        public event RateShopCompletedEventHandler RateShopCompleted;


        /// <remarks/>
        public event RateShopExtendedCompletedEventHandler RateShopExtendedCompleted;


        /// <remarks/>
        public event SpecialServiceRatesCompletedEventHandler SpecialServiceRatesCompleted;

        /// <remarks/>
        public event SpecialServicesRatesByNameCompletedEventHandler SpecialServicesRatesByNameCompleted;

        /// <remarks/>
        public event GetTransitTimeCompletedEventHandler GetTransitTimeCompleted;
        /// <remarks/>
        public event ListServiceInfoCompletedEventHandler ListServiceInfoCompleted;
        


        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://WeltaZo.com/rating/GetCountry", RequestNamespace="http://WeltaZo.com/rating/", ResponseNamespace="http://WeltaZo.com/rating/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("getCountryResponse", Namespace="http://WeltaZo.com/Rating.xsd")]
        public GetCountryResponse GetCountry([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Rating.xsd")] GetCountryRequest getCountryRequest) {
            object[] results = this.Invoke("GetCountry", new object[] {
                        getCountryRequest});
            return ((GetCountryResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetCountry(GetCountryRequest getCountryRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetCountry", new object[] {
                        getCountryRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public GetCountryResponse EndGetCountry(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetCountryResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetCountryAsync(GetCountryRequest getCountryRequest) {
            this.GetCountryAsync(getCountryRequest, null);
        }
        
        /// <remarks/>
        public void GetCountryAsync(GetCountryRequest getCountryRequest, object userState) {
            if ((this.GetCountryOperationCompleted == null)) {
                this.GetCountryOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCountryOperationCompleted);
            }
            this.InvokeAsync("GetCountry", new object[] {
                        getCountryRequest}, this.GetCountryOperationCompleted, userState);
        }
        
        private void OnGetCountryOperationCompleted(object arg) {
            if ((this.GetCountryCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetCountryCompleted(this, new GetCountryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://WeltaZo.com/rating/GetRate", RequestNamespace="http://WeltaZo.com/rating/", ResponseNamespace="http://WeltaZo.com/rating/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("packageRateResponse", Namespace="http://WeltaZo.com/Rating.xsd")]
        public PackageRateResponse GetRate([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Rating.xsd")] PackageRateRequest packageRateRequest) {
            object[] results = this.Invoke("GetRate", new object[] {
                        packageRateRequest});
            return ((PackageRateResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetRate(PackageRateRequest packageRateRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetRate", new object[] {
                        packageRateRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public PackageRateResponse EndGetRate(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((PackageRateResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetRateAsync(PackageRateRequest packageRateRequest) {
            this.GetRateAsync(packageRateRequest, null);
        }
        
        /// <remarks/>
        public void GetRateAsync(PackageRateRequest packageRateRequest, object userState) {
            if ((this.GetRateOperationCompleted == null)) {
                this.GetRateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetRateOperationCompleted);
            }
            this.InvokeAsync("GetRate", new object[] {
                        packageRateRequest}, this.GetRateOperationCompleted, userState);
        }
        
        private void OnGetRateOperationCompleted(object arg) {
            if ((this.GetRateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetRateCompleted(this, new GetRateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://WeltaZo.com/rating/Rate", RequestNamespace="http://WeltaZo.com/rating/", ResponseNamespace="http://WeltaZo.com/rating/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("rateResponse", Namespace="http://WeltaZo.com/Rating.xsd")]
        public RateResponse Rate([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Rating.xsd")] RateRequest rateRequest) {
            object[] results = this.Invoke("Rate", new object[] {
                        rateRequest});
            return ((RateResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginRate(RateRequest rateRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Rate", new object[] {
                        rateRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public RateResponse EndRate(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((RateResponse)(results[0]));
        }
        
        /// <remarks/>
        public void RateAsync(RateRequest rateRequest) {
            this.RateAsync(rateRequest, null);
        }
        
        /// <remarks/>
        public void RateAsync(RateRequest rateRequest, object userState) {
            if ((this.RateOperationCompleted == null)) {
                this.RateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRateOperationCompleted);
            }
            this.InvokeAsync("Rate", new object[] {
                        rateRequest}, this.RateOperationCompleted, userState);
        }
        
        private void OnRateOperationCompleted(object arg) {
            if ((this.RateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RateCompleted(this, new RateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://WeltaZo.com/rating/GetShipWeight", RequestNamespace="http://WeltaZo.com/rating/", ResponseNamespace="http://WeltaZo.com/rating/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("shipWeightResponse", Namespace="http://WeltaZo.com/Rating.xsd")]
        public ShipWeightResponse GetShipWeight([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Rating.xsd")] PackageRateRequest packageRateRequest) {
            object[] results = this.Invoke("GetShipWeight", new object[] {
                        packageRateRequest});
            return ((ShipWeightResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetShipWeight(PackageRateRequest packageRateRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetShipWeight", new object[] {
                        packageRateRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public ShipWeightResponse EndGetShipWeight(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ShipWeightResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetShipWeightAsync(PackageRateRequest packageRateRequest) {
            this.GetShipWeightAsync(packageRateRequest, null);
        }
        
        /// <remarks/>
        public void GetShipWeightAsync(PackageRateRequest packageRateRequest, object userState) {
            if ((this.GetShipWeightOperationCompleted == null)) {
                this.GetShipWeightOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetShipWeightOperationCompleted);
            }
            this.InvokeAsync("GetShipWeight", new object[] {
                        packageRateRequest}, this.GetShipWeightOperationCompleted, userState);
        }
        
        private void OnGetShipWeightOperationCompleted(object arg) {
            if ((this.GetShipWeightCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetShipWeightCompleted(this, new GetShipWeightCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://WeltaZo.com/rating/GetZone", RequestNamespace="http://WeltaZo.com/rating/", ResponseNamespace="http://WeltaZo.com/rating/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("getZoneResponse", Namespace="http://WeltaZo.com/Rating.xsd")]
        public GetZoneResponse GetZone([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Rating.xsd")] PackageRateRequest packageRateRequest) {
            object[] results = this.Invoke("GetZone", new object[] {
                        packageRateRequest});
            return ((GetZoneResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetZone(PackageRateRequest packageRateRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetZone", new object[] {
                        packageRateRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public GetZoneResponse EndGetZone(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetZoneResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetZoneAsync(PackageRateRequest packageRateRequest) {
            this.GetZoneAsync(packageRateRequest, null);
        }
        
        /// <remarks/>
        public void GetZoneAsync(PackageRateRequest packageRateRequest, object userState) {
            if ((this.GetZoneOperationCompleted == null)) {
                this.GetZoneOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetZoneOperationCompleted);
            }
            this.InvokeAsync("GetZone", new object[] {
                        packageRateRequest}, this.GetZoneOperationCompleted, userState);
        }
        
        private void OnGetZoneOperationCompleted(object arg) {
            if ((this.GetZoneCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetZoneCompleted(this, new GetZoneCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://WeltaZo.com/rating/RateShop", RequestNamespace="http://WeltaZo.com/rating/", ResponseNamespace="http://WeltaZo.com/rating/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("rateShopResponse", Namespace="http://WeltaZo.com/Rating.xsd")]
        public RateShopResponse RateShop([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Rating.xsd")] RateShopRequest rateShopRequest) {
            object[] results = this.Invoke("RateShop", new object[] {
                        rateShopRequest});
            return ((RateShopResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginRateShop(RateShopRequest rateShopRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RateShop", new object[] {
                        rateShopRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public RateShopResponse EndRateShop(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((RateShopResponse)(results[0]));
        }
        
        /// <remarks/>
        public void RateShopAsync(RateShopRequest rateShopRequest) {
            this.RateShopAsync(rateShopRequest, null);
        }
        
        /// <remarks/>
        public void RateShopAsync(RateShopRequest rateShopRequest, object userState) {
            if ((this.RateShopOperationCompleted == null)) {
                this.RateShopOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRateShopOperationCompleted);
            }
            this.InvokeAsync("RateShop", new object[] {
                        rateShopRequest}, this.RateShopOperationCompleted, userState);
        }
        
        private void OnRateShopOperationCompleted(object arg) {
            if ((this.RateShopCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RateShopCompleted(this, new RateShopCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://WeltaZo.com/rating/RateShopExtended", RequestNamespace="http://WeltaZo.com/rating/", ResponseNamespace="http://WeltaZo.com/rating/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("rateShopExtendedResponse", Namespace="http://WeltaZo.com/Rating.xsd")]
        public RateShopExtendedResponse RateShopExtended([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Rating.xsd")] RateShopRequest rateShopRequest) {
            object[] results = this.Invoke("RateShopExtended", new object[] {
                        rateShopRequest});
            return ((RateShopExtendedResponse)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginRateShopExtended(RateShopRequest rateShopRequest, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("RateShopExtended", new object[] {
                        rateShopRequest}, callback, asyncState);
        }

        /// <remarks/>
        public RateShopExtendedResponse EndRateShopExtended(System.IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((RateShopExtendedResponse)(results[0]));
        }

        /// <remarks/>
        public void RateShopExtendedAsync(RateShopRequest rateShopRequest)
        {
            this.RateShopExtendedAsync(rateShopRequest, null);
        }

        /// <remarks/>
        public void RateShopExtendedAsync(RateShopRequest rateShopRequest, object userState)
        {
            if ((this.RateShopExtendedOperationCompleted == null))
            {
                this.RateShopExtendedOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRateShopExtendedOperationCompleted);
            }
            this.InvokeAsync("RateShopExtended", new object[] {
                        rateShopRequest}, this.RateShopExtendedOperationCompleted, userState);
        }

        private void OnRateShopExtendedOperationCompleted(object arg)
        {
            if ((this.RateShopExtendedCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RateShopExtendedCompleted(this, new RateShopExtendedCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://WeltaZo.com/rating/SpecialServiceRates", RequestNamespace="http://WeltaZo.com/rating/", ResponseNamespace="http://WeltaZo.com/rating/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("specialServiceRateResponse", Namespace="http://WeltaZo.com/Rating.xsd")]
        public SpecialServiceRateResponse SpecialServiceRates([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Rating.xsd")] SpecialServiceRateRequest specialServiceRateRequest) {
            object[] results = this.Invoke("SpecialServiceRates", new object[] {
                        specialServiceRateRequest});
            return ((SpecialServiceRateResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginSpecialServiceRates(SpecialServiceRateRequest specialServiceRateRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SpecialServiceRates", new object[] {
                        specialServiceRateRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public SpecialServiceRateResponse EndSpecialServiceRates(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((SpecialServiceRateResponse)(results[0]));
        }
        
        /// <remarks/>
        public void SpecialServiceRatesAsync(SpecialServiceRateRequest specialServiceRateRequest) {
            this.SpecialServiceRatesAsync(specialServiceRateRequest, null);
        }
        
        /// <remarks/>
        public void SpecialServiceRatesAsync(SpecialServiceRateRequest specialServiceRateRequest, object userState) {
            if ((this.SpecialServiceRatesOperationCompleted == null)) {
                this.SpecialServiceRatesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSpecialServiceRatesOperationCompleted);
            }
            this.InvokeAsync("SpecialServiceRates", new object[] {
                        specialServiceRateRequest}, this.SpecialServiceRatesOperationCompleted, userState);
        }
        
        private void OnSpecialServiceRatesOperationCompleted(object arg) {
            if ((this.SpecialServiceRatesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SpecialServiceRatesCompleted(this, new SpecialServiceRatesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://WeltaZo.com/rating/SpecialServicesRatesByName", RequestNamespace="http://WeltaZo.com/rating/", ResponseNamespace="http://WeltaZo.com/rating/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("specialServiceRateResponse", Namespace="http://WeltaZo.com/Rating.xsd")]
        public SpecialServiceRateResponse SpecialServicesRatesByName([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Rating.xsd")] SpecialServiceRateByNameRequest specialServiceRateByNameRequest) {
            object[] results = this.Invoke("SpecialServicesRatesByName", new object[] {
                        specialServiceRateByNameRequest});
            return ((SpecialServiceRateResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginSpecialServicesRatesByName(SpecialServiceRateByNameRequest specialServiceRateByNameRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SpecialServicesRatesByName", new object[] {
                        specialServiceRateByNameRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public SpecialServiceRateResponse EndSpecialServicesRatesByName(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((SpecialServiceRateResponse)(results[0]));
        }
        
        /// <remarks/>
        public void SpecialServicesRatesByNameAsync(SpecialServiceRateByNameRequest specialServiceRateByNameRequest) {
            this.SpecialServicesRatesByNameAsync(specialServiceRateByNameRequest, null);
        }
        
        /// <remarks/>
        public void SpecialServicesRatesByNameAsync(SpecialServiceRateByNameRequest specialServiceRateByNameRequest, object userState) {
            if ((this.SpecialServicesRatesByNameOperationCompleted == null)) {
                this.SpecialServicesRatesByNameOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSpecialServicesRatesByNameOperationCompleted);
            }
            this.InvokeAsync("SpecialServicesRatesByName", new object[] {
                        specialServiceRateByNameRequest}, this.SpecialServicesRatesByNameOperationCompleted, userState);
        }
        
        private void OnSpecialServicesRatesByNameOperationCompleted(object arg) {
            if ((this.SpecialServicesRatesByNameCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SpecialServicesRatesByNameCompleted(this, new SpecialServicesRatesByNameCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://WeltaZo.com/rating/GetTransitTime", RequestNamespace="http://WeltaZo.com/rating/", ResponseNamespace="http://WeltaZo.com/rating/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("transitTimeResponse", Namespace="http://WeltaZo.com/Rating.xsd")]
        public TransitTimeResponse GetTransitTime([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Rating.xsd")] TransitTimeRequest transitTimeRequest) {
            object[] results = this.Invoke("GetTransitTime", new object[] {
                        transitTimeRequest});
            return ((TransitTimeResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetTransitTime(TransitTimeRequest transitTimeRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetTransitTime", new object[] {
                        transitTimeRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public TransitTimeResponse EndGetTransitTime(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TransitTimeResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetTransitTimeAsync(TransitTimeRequest transitTimeRequest) {
            this.GetTransitTimeAsync(transitTimeRequest, null);
        }
        
        /// <remarks/>
        public void GetTransitTimeAsync(TransitTimeRequest transitTimeRequest, object userState) {
            if ((this.GetTransitTimeOperationCompleted == null)) {
                this.GetTransitTimeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetTransitTimeOperationCompleted);
            }
            this.InvokeAsync("GetTransitTime", new object[] {
                        transitTimeRequest}, this.GetTransitTimeOperationCompleted, userState);
        }
        
        private void OnGetTransitTimeOperationCompleted(object arg) {
            if ((this.GetTransitTimeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetTransitTimeCompleted(this, new GetTransitTimeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://WeltaZo.com/rating/ListServiceInfo", RequestNamespace="http://WeltaZo.com/rating/", ResponseNamespace="http://WeltaZo.com/rating/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("listServiceInfoResponse", Namespace="http://WeltaZo.com/Rating.xsd")]
        public ListServiceInfoResponse ListServiceInfo([System.Xml.Serialization.XmlElementAttribute(Namespace="http://WeltaZo.com/Rating.xsd")] ListServiceInfoRequest listServiceInfoRequest) {
            object[] results = this.Invoke("ListServiceInfo", new object[] {
                        listServiceInfoRequest});
            return ((ListServiceInfoResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginListServiceInfo(ListServiceInfoRequest listServiceInfoRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ListServiceInfo", new object[] {
                        listServiceInfoRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public ListServiceInfoResponse EndListServiceInfo(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ListServiceInfoResponse)(results[0]));
        }
        
        /// <remarks/>
        public void ListServiceInfoAsync(ListServiceInfoRequest listServiceInfoRequest) {
            this.ListServiceInfoAsync(listServiceInfoRequest, null);
        }
        
        /// <remarks/>
        public void ListServiceInfoAsync(ListServiceInfoRequest listServiceInfoRequest, object userState) {
            if ((this.ListServiceInfoOperationCompleted == null)) {
                this.ListServiceInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnListServiceInfoOperationCompleted);
            }
            this.InvokeAsync("ListServiceInfo", new object[] {
                        listServiceInfoRequest}, this.ListServiceInfoOperationCompleted, userState);
        }
        
        private void OnListServiceInfoOperationCompleted(object arg) {
            if ((this.ListServiceInfoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ListServiceInfoCompleted(this, new ListServiceInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }


		/// <remarks/>
		public RateService(string url) : this() {
			this.Url = url;
		}
    }
}
