namespace WeltaZo.Carriers.Fdx.Fws.V21.Proxy.UploadDocument
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class UploadDocumentPortTypeClient : System.ServiceModel.ClientBase<WeltaZo.Carriers.Fdx.Fws.V21.Proxy.UploadDocument.UploadDocumentPortType>, WeltaZo.Carriers.Fdx.Fws.V21.Proxy.UploadDocument.UploadDocumentPortType
    {
        
        public UploadDocumentPortTypeClient()
        {
        }
        
        public UploadDocumentPortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }
        
        public UploadDocumentPortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public UploadDocumentPortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public UploadDocumentPortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        WeltaZo.Carriers.Fdx.Fws.V21.Proxy.UploadDocument.uploadDocumentsResponse WeltaZo.Carriers.Fdx.Fws.V21.Proxy.UploadDocument.UploadDocumentPortType.uploadDocuments(WeltaZo.Carriers.Fdx.Fws.V21.Proxy.UploadDocument.uploadDocumentsRequest1 request)
        {
            return base.Channel.uploadDocuments(request);
        }
        
        public WeltaZo.Carriers.Fdx.Fws.V21.Proxy.UploadDocument.UploadDocumentsReply uploadDocuments(WeltaZo.Carriers.Fdx.Fws.V21.Proxy.UploadDocument.UploadDocumentsRequest UploadDocumentsRequest)
        {
            WeltaZo.Carriers.Fdx.Fws.V21.Proxy.UploadDocument.uploadDocumentsRequest1 inValue = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.UploadDocument.uploadDocumentsRequest1();
            inValue.UploadDocumentsRequest = UploadDocumentsRequest;
            WeltaZo.Carriers.Fdx.Fws.V21.Proxy.UploadDocument.uploadDocumentsResponse retVal = ((WeltaZo.Carriers.Fdx.Fws.V21.Proxy.UploadDocument.UploadDocumentPortType)(this)).uploadDocuments(inValue);
            return retVal.UploadDocumentsReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<WeltaZo.Carriers.Fdx.Fws.V21.Proxy.UploadDocument.uploadDocumentsResponse> WeltaZo.Carriers.Fdx.Fws.V21.Proxy.UploadDocument.UploadDocumentPortType.uploadDocumentsAsync(WeltaZo.Carriers.Fdx.Fws.V21.Proxy.UploadDocument.uploadDocumentsRequest1 request)
        {
            return base.Channel.uploadDocumentsAsync(request);
        }
        
        public System.Threading.Tasks.Task<WeltaZo.Carriers.Fdx.Fws.V21.Proxy.UploadDocument.uploadDocumentsResponse> uploadDocumentsAsync(WeltaZo.Carriers.Fdx.Fws.V21.Proxy.UploadDocument.UploadDocumentsRequest UploadDocumentsRequest)
        {
            WeltaZo.Carriers.Fdx.Fws.V21.Proxy.UploadDocument.uploadDocumentsRequest1 inValue = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.UploadDocument.uploadDocumentsRequest1();
            inValue.UploadDocumentsRequest = UploadDocumentsRequest;
            return ((WeltaZo.Carriers.Fdx.Fws.V21.Proxy.UploadDocument.UploadDocumentPortType)(this)).uploadDocumentsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        WeltaZo.Carriers.Fdx.Fws.V21.Proxy.UploadDocument.uploadDocumentsWithShipmentDataResponse WeltaZo.Carriers.Fdx.Fws.V21.Proxy.UploadDocument.UploadDocumentPortType.uploadDocumentsWithShipmentData(WeltaZo.Carriers.Fdx.Fws.V21.Proxy.UploadDocument.uploadDocumentsWithShipmentDataRequest1 request)
        {
            return base.Channel.uploadDocumentsWithShipmentData(request);
        }
        
        public WeltaZo.Carriers.Fdx.Fws.V21.Proxy.UploadDocument.UploadDocumentsWithShipmentDataReply uploadDocumentsWithShipmentData(WeltaZo.Carriers.Fdx.Fws.V21.Proxy.UploadDocument.UploadDocumentsWithShipmentDataRequest UploadDocumentsWithShipmentDataRequest)
        {
            WeltaZo.Carriers.Fdx.Fws.V21.Proxy.UploadDocument.uploadDocumentsWithShipmentDataRequest1 inValue = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.UploadDocument.uploadDocumentsWithShipmentDataRequest1();
            inValue.UploadDocumentsWithShipmentDataRequest = UploadDocumentsWithShipmentDataRequest;
            WeltaZo.Carriers.Fdx.Fws.V21.Proxy.UploadDocument.uploadDocumentsWithShipmentDataResponse retVal = ((WeltaZo.Carriers.Fdx.Fws.V21.Proxy.UploadDocument.UploadDocumentPortType)(this)).uploadDocumentsWithShipmentData(inValue);
            return retVal.UploadDocumentsWithShipmentDataReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<WeltaZo.Carriers.Fdx.Fws.V21.Proxy.UploadDocument.uploadDocumentsWithShipmentDataResponse> WeltaZo.Carriers.Fdx.Fws.V21.Proxy.UploadDocument.UploadDocumentPortType.uploadDocumentsWithShipmentDataAsync(WeltaZo.Carriers.Fdx.Fws.V21.Proxy.UploadDocument.uploadDocumentsWithShipmentDataRequest1 request)
        {
            return base.Channel.uploadDocumentsWithShipmentDataAsync(request);
        }
        
        public System.Threading.Tasks.Task<WeltaZo.Carriers.Fdx.Fws.V21.Proxy.UploadDocument.uploadDocumentsWithShipmentDataResponse> uploadDocumentsWithShipmentDataAsync(WeltaZo.Carriers.Fdx.Fws.V21.Proxy.UploadDocument.UploadDocumentsWithShipmentDataRequest UploadDocumentsWithShipmentDataRequest)
        {
            WeltaZo.Carriers.Fdx.Fws.V21.Proxy.UploadDocument.uploadDocumentsWithShipmentDataRequest1 inValue = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.UploadDocument.uploadDocumentsWithShipmentDataRequest1();
            inValue.UploadDocumentsWithShipmentDataRequest = UploadDocumentsWithShipmentDataRequest;
            return ((WeltaZo.Carriers.Fdx.Fws.V21.Proxy.UploadDocument.UploadDocumentPortType)(this)).uploadDocumentsWithShipmentDataAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        WeltaZo.Carriers.Fdx.Fws.V21.Proxy.UploadDocument.uploadImagesResponse WeltaZo.Carriers.Fdx.Fws.V21.Proxy.UploadDocument.UploadDocumentPortType.uploadImages(WeltaZo.Carriers.Fdx.Fws.V21.Proxy.UploadDocument.uploadImagesRequest1 request)
        {
            return base.Channel.uploadImages(request);
        }
        
        public WeltaZo.Carriers.Fdx.Fws.V21.Proxy.UploadDocument.UploadImagesReply uploadImages(WeltaZo.Carriers.Fdx.Fws.V21.Proxy.UploadDocument.UploadImagesRequest UploadImagesRequest)
        {
            WeltaZo.Carriers.Fdx.Fws.V21.Proxy.UploadDocument.uploadImagesRequest1 inValue = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.UploadDocument.uploadImagesRequest1();
            inValue.UploadImagesRequest = UploadImagesRequest;
            WeltaZo.Carriers.Fdx.Fws.V21.Proxy.UploadDocument.uploadImagesResponse retVal = ((WeltaZo.Carriers.Fdx.Fws.V21.Proxy.UploadDocument.UploadDocumentPortType)(this)).uploadImages(inValue);
            return retVal.UploadImagesReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<WeltaZo.Carriers.Fdx.Fws.V21.Proxy.UploadDocument.uploadImagesResponse> WeltaZo.Carriers.Fdx.Fws.V21.Proxy.UploadDocument.UploadDocumentPortType.uploadImagesAsync(WeltaZo.Carriers.Fdx.Fws.V21.Proxy.UploadDocument.uploadImagesRequest1 request)
        {
            return base.Channel.uploadImagesAsync(request);
        }
        
        public System.Threading.Tasks.Task<WeltaZo.Carriers.Fdx.Fws.V21.Proxy.UploadDocument.uploadImagesResponse> uploadImagesAsync(WeltaZo.Carriers.Fdx.Fws.V21.Proxy.UploadDocument.UploadImagesRequest UploadImagesRequest)
        {
            WeltaZo.Carriers.Fdx.Fws.V21.Proxy.UploadDocument.uploadImagesRequest1 inValue = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.UploadDocument.uploadImagesRequest1();
            inValue.UploadImagesRequest = UploadImagesRequest;
            return ((WeltaZo.Carriers.Fdx.Fws.V21.Proxy.UploadDocument.UploadDocumentPortType)(this)).uploadImagesAsync(inValue);
        }
    }
}
