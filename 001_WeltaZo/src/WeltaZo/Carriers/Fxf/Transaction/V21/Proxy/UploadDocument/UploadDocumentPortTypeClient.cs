using System.Xml.Serialization;
using System.ServiceModel;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel.Description;

namespace WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class UploadDocumentPortTypeClient : System.ServiceModel.ClientBase<UploadDocumentPortType>, UploadDocumentPortType {
        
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
        uploadDocumentsResponse UploadDocumentPortType.uploadDocuments(uploadDocumentsRequest1 request) {
            return base.Channel.uploadDocuments(request);
        }
        
        public WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument.UploadDocumentsReply uploadDocuments(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument.UploadDocumentsRequest UploadDocumentsRequest) {
            uploadDocumentsRequest1 inValue = new uploadDocumentsRequest1();
            inValue.UploadDocumentsRequest = UploadDocumentsRequest;
            uploadDocumentsResponse retVal = ((UploadDocumentPortType)(this)).uploadDocuments(inValue);
            return retVal.UploadDocumentsReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<uploadDocumentsResponse> UploadDocumentPortType.uploadDocumentsAsync(uploadDocumentsRequest1 request) {
            return base.Channel.uploadDocumentsAsync(request);
        }
        
        public System.Threading.Tasks.Task<uploadDocumentsResponse> uploadDocumentsAsync(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument.UploadDocumentsRequest UploadDocumentsRequest) {
            uploadDocumentsRequest1 inValue = new uploadDocumentsRequest1();
            inValue.UploadDocumentsRequest = UploadDocumentsRequest;
            return ((UploadDocumentPortType)(this)).uploadDocumentsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        uploadDocumentsWithShipmentDataResponse UploadDocumentPortType.uploadDocumentsWithShipmentData(uploadDocumentsWithShipmentDataRequest1 request) {
            return base.Channel.uploadDocumentsWithShipmentData(request);
        }
        
        public WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument.UploadDocumentsWithShipmentDataReply uploadDocumentsWithShipmentData(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument.UploadDocumentsWithShipmentDataRequest UploadDocumentsWithShipmentDataRequest) {
            uploadDocumentsWithShipmentDataRequest1 inValue = new uploadDocumentsWithShipmentDataRequest1();
            inValue.UploadDocumentsWithShipmentDataRequest = UploadDocumentsWithShipmentDataRequest;
            uploadDocumentsWithShipmentDataResponse retVal = ((UploadDocumentPortType)(this)).uploadDocumentsWithShipmentData(inValue);
            return retVal.UploadDocumentsWithShipmentDataReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<uploadDocumentsWithShipmentDataResponse> UploadDocumentPortType.uploadDocumentsWithShipmentDataAsync(uploadDocumentsWithShipmentDataRequest1 request) {
            return base.Channel.uploadDocumentsWithShipmentDataAsync(request);
        }
        
        public System.Threading.Tasks.Task<uploadDocumentsWithShipmentDataResponse> uploadDocumentsWithShipmentDataAsync(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument.UploadDocumentsWithShipmentDataRequest UploadDocumentsWithShipmentDataRequest) {
            uploadDocumentsWithShipmentDataRequest1 inValue = new uploadDocumentsWithShipmentDataRequest1();
            inValue.UploadDocumentsWithShipmentDataRequest = UploadDocumentsWithShipmentDataRequest;
            return ((UploadDocumentPortType)(this)).uploadDocumentsWithShipmentDataAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        uploadImagesResponse UploadDocumentPortType.uploadImages(uploadImagesRequest1 request) {
            return base.Channel.uploadImages(request);
        }
        
        public WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument.UploadImagesReply uploadImages(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument.UploadImagesRequest UploadImagesRequest) {
            uploadImagesRequest1 inValue = new uploadImagesRequest1();
            inValue.UploadImagesRequest = UploadImagesRequest;
            uploadImagesResponse retVal = ((UploadDocumentPortType)(this)).uploadImages(inValue);
            return retVal.UploadImagesReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<uploadImagesResponse> UploadDocumentPortType.uploadImagesAsync(uploadImagesRequest1 request) {
            return base.Channel.uploadImagesAsync(request);
        }
        
        public System.Threading.Tasks.Task<uploadImagesResponse> uploadImagesAsync(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument.UploadImagesRequest UploadImagesRequest) {
            uploadImagesRequest1 inValue = new uploadImagesRequest1();
            inValue.UploadImagesRequest = UploadImagesRequest;
            return ((UploadDocumentPortType)(this)).uploadImagesAsync(inValue);
        }
    }
}
