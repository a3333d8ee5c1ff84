namespace WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.UploadDocument {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class UploadDocumentPortTypeClient : System.ServiceModel.ClientBase<IUploadDocumentPortType>, IUploadDocumentPortType {
        
        public UploadDocumentPortTypeClient() {
        }
        
        public UploadDocumentPortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public UploadDocumentPortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public UploadDocumentPortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public UploadDocumentPortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        uploadDocumentsResponse IUploadDocumentPortType.uploadDocuments(uploadDocumentsRequest1 request) {
            return base.Channel.uploadDocuments(request);
        }
        
        public UploadDocumentsReply uploadDocuments(UploadDocumentsRequest UploadDocumentsRequest) {
            uploadDocumentsRequest1 inValue = new uploadDocumentsRequest1();
            inValue.UploadDocumentsRequest = UploadDocumentsRequest;
            uploadDocumentsResponse retVal = ((IUploadDocumentPortType)(this)).uploadDocuments(inValue);
            return retVal.UploadDocumentsReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        uploadImagesResponse IUploadDocumentPortType.uploadImages(uploadImagesRequest1 request) {
            return base.Channel.uploadImages(request);
        }
        
        public UploadImagesReply uploadImages(UploadImagesRequest UploadImagesRequest) {
            uploadImagesRequest1 inValue = new uploadImagesRequest1();
            inValue.UploadImagesRequest = UploadImagesRequest;
            uploadImagesResponse retVal = ((IUploadDocumentPortType)(this)).uploadImages(inValue);
            return retVal.UploadImagesReply;
        }
    }
}
