namespace WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument
{

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public class uploadDocumentsRequest1
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://fedex.com/ws/uploaddocument/v19", Order = 0)]
        public UploadDocumentsRequest UploadDocumentsRequest;

        public uploadDocumentsRequest1()
        {
        }

        public uploadDocumentsRequest1(UploadDocumentsRequest UploadDocumentsRequest)
        {
            this.UploadDocumentsRequest = UploadDocumentsRequest;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public class uploadDocumentsResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://fedex.com/ws/uploaddocument/v19", Order = 0)]
        public UploadDocumentsReply UploadDocumentsReply;

        public uploadDocumentsResponse()
        {
        }

        public uploadDocumentsResponse(UploadDocumentsReply UploadDocumentsReply)
        {
            this.UploadDocumentsReply = UploadDocumentsReply;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public class uploadDocumentsWithShipmentDataRequest1
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://fedex.com/ws/uploaddocument/v19", Order = 0)]
        public UploadDocumentsWithShipmentDataRequest UploadDocumentsWithShipmentDataRequest;

        public uploadDocumentsWithShipmentDataRequest1()
        {
        }

        public uploadDocumentsWithShipmentDataRequest1(UploadDocumentsWithShipmentDataRequest UploadDocumentsWithShipmentDataRequest)
        {
            this.UploadDocumentsWithShipmentDataRequest = UploadDocumentsWithShipmentDataRequest;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public class uploadDocumentsWithShipmentDataResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://fedex.com/ws/uploaddocument/v19", Order = 0)]
        public UploadDocumentsWithShipmentDataReply UploadDocumentsWithShipmentDataReply;

        public uploadDocumentsWithShipmentDataResponse()
        {
        }

        public uploadDocumentsWithShipmentDataResponse(UploadDocumentsWithShipmentDataReply UploadDocumentsWithShipmentDataReply)
        {
            this.UploadDocumentsWithShipmentDataReply = UploadDocumentsWithShipmentDataReply;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public class uploadImagesRequest1
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://fedex.com/ws/uploaddocument/v19", Order = 0)]
        public UploadImagesRequest UploadImagesRequest;

        public uploadImagesRequest1()
        {
        }

        public uploadImagesRequest1(UploadImagesRequest UploadImagesRequest)
        {
            this.UploadImagesRequest = UploadImagesRequest;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public class uploadImagesResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://fedex.com/ws/uploaddocument/v19", Order = 0)]
        public UploadImagesReply UploadImagesReply;

        public uploadImagesResponse()
        {
        }

        public uploadImagesResponse(UploadImagesReply UploadImagesReply)
        {
            this.UploadImagesReply = UploadImagesReply;
        }
    }
}
