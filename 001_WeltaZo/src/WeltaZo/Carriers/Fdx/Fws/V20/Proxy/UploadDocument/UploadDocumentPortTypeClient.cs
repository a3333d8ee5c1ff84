namespace WeltaZo.Carriers.Fdx.Fws.V20.Proxy.UploadDocument
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class UploadDocumentPortTypeClient : System.ServiceModel.ClientBase<WeltaZo.Carriers.Fdx.Fws.V20.Proxy.UploadDocument.IUploadDocumentPortType>, WeltaZo.Carriers.Fdx.Fws.V20.Proxy.UploadDocument.IUploadDocumentPortType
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
        WeltaZo.Carriers.Fdx.Fws.V20.Proxy.UploadDocument.uploadDocumentsResponse WeltaZo.Carriers.Fdx.Fws.V20.Proxy.UploadDocument.IUploadDocumentPortType.uploadDocuments(WeltaZo.Carriers.Fdx.Fws.V20.Proxy.UploadDocument.uploadDocumentsRequest1 request)
        {
            return base.Channel.uploadDocuments(request);
        }

        public WeltaZo.Carriers.Fdx.Fws.V20.Proxy.UploadDocument.UploadDocumentsReply uploadDocuments(WeltaZo.Carriers.Fdx.Fws.V20.Proxy.UploadDocument.UploadDocumentsRequest UploadDocumentsRequest)
        {
            WeltaZo.Carriers.Fdx.Fws.V20.Proxy.UploadDocument.uploadDocumentsRequest1 inValue = new WeltaZo.Carriers.Fdx.Fws.V20.Proxy.UploadDocument.uploadDocumentsRequest1();
            inValue.UploadDocumentsRequest = UploadDocumentsRequest;
            WeltaZo.Carriers.Fdx.Fws.V20.Proxy.UploadDocument.uploadDocumentsResponse retVal = ((WeltaZo.Carriers.Fdx.Fws.V20.Proxy.UploadDocument.IUploadDocumentPortType)(this)).uploadDocuments(inValue);
            return retVal.UploadDocumentsReply;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        WeltaZo.Carriers.Fdx.Fws.V20.Proxy.UploadDocument.uploadImagesResponse WeltaZo.Carriers.Fdx.Fws.V20.Proxy.UploadDocument.IUploadDocumentPortType.uploadImages(WeltaZo.Carriers.Fdx.Fws.V20.Proxy.UploadDocument.uploadImagesRequest1 request)
        {
            return base.Channel.uploadImages(request);
        }

        public WeltaZo.Carriers.Fdx.Fws.V20.Proxy.UploadDocument.UploadImagesReply uploadImages(WeltaZo.Carriers.Fdx.Fws.V20.Proxy.UploadDocument.UploadImagesRequest UploadImagesRequest)
        {
            WeltaZo.Carriers.Fdx.Fws.V20.Proxy.UploadDocument.uploadImagesRequest1 inValue = new WeltaZo.Carriers.Fdx.Fws.V20.Proxy.UploadDocument.uploadImagesRequest1();
            inValue.UploadImagesRequest = UploadImagesRequest;
            WeltaZo.Carriers.Fdx.Fws.V20.Proxy.UploadDocument.uploadImagesResponse retVal = ((WeltaZo.Carriers.Fdx.Fws.V20.Proxy.UploadDocument.IUploadDocumentPortType)(this)).uploadImages(inValue);
            return retVal.UploadImagesReply;
        }
    }
}
