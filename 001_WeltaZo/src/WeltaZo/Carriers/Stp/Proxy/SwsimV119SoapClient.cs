using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Threading.Tasks;
using System.ServiceModel;
using System.Dynamic;

namespace WeltaZo.Carriers.Stp.Proxy
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class SwsimV119SoapClient : System.ServiceModel.ClientBase<SwsimV119Soap>, SwsimV119Soap
    {

        public SwsimV119SoapClient()
        {
        }

        public SwsimV119SoapClient(string endpointConfigurationName) :
                base(endpointConfigurationName)
        {
        }

        public SwsimV119SoapClient(string endpointConfigurationName, string remoteAddress) :
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public SwsimV119SoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) :
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public SwsimV119SoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress)
        {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetRatesResponse SwsimV119Soap.GetRates(GetRatesRequest request)
        {
            return base.Channel.GetRates(request);
        }

        public string GetRates(object Item, RateV42 Rate, Carrier Carrier, out RateV42[] Rates)
        {
            GetRatesRequest inValue = new GetRatesRequest();
            inValue.Item = Item;
            inValue.Rate = Rate;
            inValue.Carrier = Carrier;
            GetRatesResponse retVal = ((SwsimV119Soap)(this)).GetRates(inValue);
            Rates = retVal.Rates;
            return retVal.Authenticator;
        }

        public System.Threading.Tasks.Task<GetRatesResponse> GetRatesAsync(GetRatesRequest request)
        {
            return base.Channel.GetRatesAsync(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CreateIndiciumResponse SwsimV119Soap.CreateIndicium(CreateIndiciumRequest request)
        {
            return base.Channel.CreateIndicium(request);
        }

        public string CreateIndicium(object Item, ref string IntegratorTxID, ref string TrackingNumber, ref RateV42 Rate, Address ReturnTo, string CustomerID, CustomsV7 Customs, bool SampleOnly, PostageMode PostageMode, ImageType ImageType, EltronPrinterDPIType EltronPrinterDPIType, string memo, int cost_code_id, bool deliveryNotification, ShipmentNotification ShipmentNotification, int rotationDegrees, System.Nullable<int> horizontalOffset, System.Nullable<int> verticalOffset, System.Nullable<int> printDensity, System.Nullable<bool> printMemo, System.Nullable<bool> printInstructions, bool requestPostageHash, NonDeliveryOption nonDeliveryOption, Address RedirectTo, string OutboundTransactionID, string OriginalPostageHash, System.Nullable<bool> ReturnImageData, string InternalTransactionNumber, PaperSizeV1 PaperSize, LabelRecipientInfo EmailLabelTo, bool PayOnPrint, System.Nullable<int> ReturnLabelExpirationDays, ImageDpi ImageDpi, string RateToken, string OrderId, bool BypassCleanseAddress, int ImageId, ref string Reference1, ref string Reference2, ref string Reference3, ref string Reference4, bool ReturnIndiciumData, ExtendedPostageInfoV1 ExtendedPostageInfo, EnclosedServiceType EnclosedServiceType, EnclosedPackageType EnclosedPackageType, OrderDetails OrderDetails, System.Nullable<System.Guid> BrandingId, System.Nullable<System.Guid> NotificationSettingId, string GroupCode, string Description, out string EncodedTrackingNumber, out string BannerText, out string TrailingSuperScript, out string ReturnTrackingNumber, out System.Guid StampsTxID, out string URL, out PostageBalance PostageBalance, out string Mac, out string PostageHash, out byte[][] ImageData, out HoldForPickUpFacility HoldForPickUpFacility, out string FormURL, out string labelCategory, out byte[] IndiciumData, out string LabelID)
        {
            CreateIndiciumRequest inValue = new CreateIndiciumRequest();
            inValue.Item = Item;
            inValue.IntegratorTxID = IntegratorTxID;
            inValue.TrackingNumber = TrackingNumber;
            inValue.Rate = Rate;
            inValue.ReturnTo = ReturnTo;
            inValue.CustomerID = CustomerID;
            inValue.Customs = Customs;
            inValue.SampleOnly = SampleOnly;
            inValue.PostageMode = PostageMode;
            inValue.ImageType = ImageType;
            inValue.EltronPrinterDPIType = EltronPrinterDPIType;
            inValue.memo = memo;
            inValue.cost_code_id = cost_code_id;
            inValue.deliveryNotification = deliveryNotification;
            inValue.ShipmentNotification = ShipmentNotification;
            inValue.rotationDegrees = rotationDegrees;
            inValue.horizontalOffset = horizontalOffset;
            inValue.verticalOffset = verticalOffset;
            inValue.printDensity = printDensity;
            inValue.printMemo = printMemo;
            inValue.printInstructions = printInstructions;
            inValue.requestPostageHash = requestPostageHash;
            inValue.nonDeliveryOption = nonDeliveryOption;
            inValue.RedirectTo = RedirectTo;
            inValue.OutboundTransactionID = OutboundTransactionID;
            inValue.OriginalPostageHash = OriginalPostageHash;
            inValue.ReturnImageData = ReturnImageData;
            inValue.InternalTransactionNumber = InternalTransactionNumber;
            inValue.PaperSize = PaperSize;
            inValue.EmailLabelTo = EmailLabelTo;
            inValue.PayOnPrint = PayOnPrint;
            inValue.ReturnLabelExpirationDays = ReturnLabelExpirationDays;
            inValue.ImageDpi = ImageDpi;
            inValue.RateToken = RateToken;
            inValue.OrderId = OrderId;
            inValue.BypassCleanseAddress = BypassCleanseAddress;
            inValue.ImageId = ImageId;
            inValue.Reference1 = Reference1;
            inValue.Reference2 = Reference2;
            inValue.Reference3 = Reference3;
            inValue.Reference4 = Reference4;
            inValue.ReturnIndiciumData = ReturnIndiciumData;
            inValue.ExtendedPostageInfo = ExtendedPostageInfo;
            inValue.EnclosedServiceType = EnclosedServiceType;
            inValue.EnclosedPackageType = EnclosedPackageType;
            inValue.OrderDetails = OrderDetails;
            inValue.BrandingId = BrandingId;
            inValue.NotificationSettingId = NotificationSettingId;
            inValue.GroupCode = GroupCode;
            inValue.Description = Description;
            CreateIndiciumResponse retVal = ((SwsimV119Soap)(this)).CreateIndicium(inValue);
            IntegratorTxID = retVal.IntegratorTxID;
            TrackingNumber = retVal.TrackingNumber;
            EncodedTrackingNumber = retVal.EncodedTrackingNumber;
            BannerText = retVal.BannerText;
            TrailingSuperScript = retVal.TrailingSuperScript;
            ReturnTrackingNumber = retVal.ReturnTrackingNumber;
            Rate = retVal.Rate;
            StampsTxID = retVal.StampsTxID;
            URL = retVal.URL;
            PostageBalance = retVal.PostageBalance;
            Mac = retVal.Mac;
            PostageHash = retVal.PostageHash;
            ImageData = retVal.ImageData;
            HoldForPickUpFacility = retVal.HoldForPickUpFacility;
            FormURL = retVal.FormURL;
            Reference1 = retVal.Reference1;
            Reference2 = retVal.Reference2;
            Reference3 = retVal.Reference3;
            Reference4 = retVal.Reference4;
            labelCategory = retVal.labelCategory;
            IndiciumData = retVal.IndiciumData;
            LabelID = retVal.LabelID;
            return retVal.Authenticator;
        }

        public System.Threading.Tasks.Task<CreateIndiciumResponse> CreateIndiciumAsync(CreateIndiciumRequest request)
        {
            return base.Channel.CreateIndiciumAsync(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CreateEnvelopeIndiciumResponse SwsimV119Soap.CreateEnvelopeIndicium(CreateEnvelopeIndiciumRequest request)
        {
            return base.Channel.CreateEnvelopeIndicium(request);
        }

        public string CreateEnvelopeIndicium(object Item, ref string IntegratorTxID, ref RateV42 Rate, Address ReturnTo, System.Nullable<bool> PrintFromAddress, System.Nullable<bool> PrintToAddress, string CustomerID, CreateIndiciumModeV1 Mode, ImageType ImageType, int CostCodeId, bool HideFIM, string RateToken, string OrderId, string memo, bool BypassCleanseAddress, int ImageId, int ImageId2, ref string Reference1, ref string Reference2, ref string Reference3, ref string Reference4, bool ReturnIndiciumData, ExtendedPostageInfoV1 ExtendedPostageInfo, out string TrackingNumber, out System.Guid StampsTxID, out string URL, out PostageBalance PostageBalance, out string Mac, out string PostageHash, out byte[] IndiciumData)
        {
            CreateEnvelopeIndiciumRequest inValue = new CreateEnvelopeIndiciumRequest();
            inValue.Item = Item;
            inValue.IntegratorTxID = IntegratorTxID;
            inValue.Rate = Rate;
            inValue.ReturnTo = ReturnTo;
            inValue.PrintFromAddress = PrintFromAddress;
            inValue.PrintToAddress = PrintToAddress;
            inValue.CustomerID = CustomerID;
            inValue.Mode = Mode;
            inValue.ImageType = ImageType;
            inValue.CostCodeId = CostCodeId;
            inValue.HideFIM = HideFIM;
            inValue.RateToken = RateToken;
            inValue.OrderId = OrderId;
            inValue.memo = memo;
            inValue.BypassCleanseAddress = BypassCleanseAddress;
            inValue.ImageId = ImageId;
            inValue.ImageId2 = ImageId2;
            inValue.Reference1 = Reference1;
            inValue.Reference2 = Reference2;
            inValue.Reference3 = Reference3;
            inValue.Reference4 = Reference4;
            inValue.ReturnIndiciumData = ReturnIndiciumData;
            inValue.ExtendedPostageInfo = ExtendedPostageInfo;
            CreateEnvelopeIndiciumResponse retVal = ((SwsimV119Soap)(this)).CreateEnvelopeIndicium(inValue);
            IntegratorTxID = retVal.IntegratorTxID;
            TrackingNumber = retVal.TrackingNumber;
            Rate = retVal.Rate;
            StampsTxID = retVal.StampsTxID;
            URL = retVal.URL;
            PostageBalance = retVal.PostageBalance;
            Mac = retVal.Mac;
            PostageHash = retVal.PostageHash;
            Reference1 = retVal.Reference1;
            Reference2 = retVal.Reference2;
            Reference3 = retVal.Reference3;
            Reference4 = retVal.Reference4;
            IndiciumData = retVal.IndiciumData;
            return retVal.Authenticator;
        }

        public System.Threading.Tasks.Task<CreateEnvelopeIndiciumResponse> CreateEnvelopeIndiciumAsync(CreateEnvelopeIndiciumRequest request)
        {
            return base.Channel.CreateEnvelopeIndiciumAsync(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CreateMailingLabelIndiciaResponse SwsimV119Soap.CreateMailingLabelIndicia(CreateMailingLabelIndiciaRequest request)
        {
            return base.Channel.CreateMailingLabelIndicia(request);
        }

        public string CreateMailingLabelIndicia(object Item, string IntegratorTxId, string Layout, bool PrintToAddress, int StartRow, int StartColumn, IndiciumInfoV35[] IndiciumInfo, CreateIndiciumModeV1 Mode, ImageType ImageType, string RateToken, string memo, bool BypassCleanseAddress, ref string Reference1, ref string Reference2, ref string Reference3, ref string Reference4, bool ReturnIndiciumData, ExtendedPostageInfoV1 ExtendedPostageInfo, int ImageId, System.Nullable<bool> PrintFromAddress, out System.Guid StampsTxId, out string Url, out string[] ConfirmationNumbers, out PostageBalance PostageBalance, out int IssuedLabelCount, out string ErrorReason, out string Mac, out string PrintLayout, out byte[][] IndiciumData)
        {
            CreateMailingLabelIndiciaRequest inValue = new CreateMailingLabelIndiciaRequest();
            inValue.Item = Item;
            inValue.IntegratorTxId = IntegratorTxId;
            inValue.Layout = Layout;
            inValue.PrintToAddress = PrintToAddress;
            inValue.StartRow = StartRow;
            inValue.StartColumn = StartColumn;
            inValue.IndiciumInfo = IndiciumInfo;
            inValue.Mode = Mode;
            inValue.ImageType = ImageType;
            inValue.RateToken = RateToken;
            inValue.memo = memo;
            inValue.BypassCleanseAddress = BypassCleanseAddress;
            inValue.Reference1 = Reference1;
            inValue.Reference2 = Reference2;
            inValue.Reference3 = Reference3;
            inValue.Reference4 = Reference4;
            inValue.ReturnIndiciumData = ReturnIndiciumData;
            inValue.ExtendedPostageInfo = ExtendedPostageInfo;
            inValue.ImageId = ImageId;
            inValue.PrintFromAddress = PrintFromAddress;
            CreateMailingLabelIndiciaResponse retVal = ((SwsimV119Soap)(this)).CreateMailingLabelIndicia(inValue);
            StampsTxId = retVal.StampsTxId;
            Url = retVal.Url;
            ConfirmationNumbers = retVal.ConfirmationNumbers;
            PostageBalance = retVal.PostageBalance;
            IssuedLabelCount = retVal.IssuedLabelCount;
            ErrorReason = retVal.ErrorReason;
            Mac = retVal.Mac;
            PrintLayout = retVal.PrintLayout;
            Reference1 = retVal.Reference1;
            Reference2 = retVal.Reference2;
            Reference3 = retVal.Reference3;
            Reference4 = retVal.Reference4;
            IndiciumData = retVal.IndiciumData;
            return retVal.Authenticator;
        }

        public System.Threading.Tasks.Task<CreateMailingLabelIndiciaResponse> CreateMailingLabelIndiciaAsync(CreateMailingLabelIndiciaRequest request)
        {
            return base.Channel.CreateMailingLabelIndiciaAsync(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CreateNetStampsIndiciaResponse SwsimV119Soap.CreateNetStampsIndicia(CreateNetStampsIndiciaRequest request)
        {
            return base.Channel.CreateNetStampsIndicia(request);
        }

        public string CreateNetStampsIndicia(object Item, ref string IntegratorTxId, string Layout, NetStampV38[] NetStamps, Address ReturnTo, bool SampleOnly, ImageType ImageType, int cost_code_id, int ImageId, bool ReturnIndiciaData, string RateToken, string memo, ref string Reference1, ref string Reference2, ref string Reference3, ref string Reference4, ExtendedPostageInfoV1 ExtendedPostageInfo, out System.Guid StampsTxId, out string URL, out PostageBalance PostageBalance, out NetstampsStatus NetstampsStatus, out int NetstampsIssued, out string ErrorReason, out string Mac, out IndiciumData[] IndiciaData, out string PrintLayout)
        {
            CreateNetStampsIndiciaRequest inValue = new CreateNetStampsIndiciaRequest();
            inValue.Item = Item;
            inValue.IntegratorTxId = IntegratorTxId;
            inValue.Layout = Layout;
            inValue.NetStamps = NetStamps;
            inValue.ReturnTo = ReturnTo;
            inValue.SampleOnly = SampleOnly;
            inValue.ImageType = ImageType;
            inValue.cost_code_id = cost_code_id;
            inValue.ImageId = ImageId;
            inValue.ReturnIndiciaData = ReturnIndiciaData;
            inValue.RateToken = RateToken;
            inValue.memo = memo;
            inValue.Reference1 = Reference1;
            inValue.Reference2 = Reference2;
            inValue.Reference3 = Reference3;
            inValue.Reference4 = Reference4;
            inValue.ExtendedPostageInfo = ExtendedPostageInfo;
            CreateNetStampsIndiciaResponse retVal = ((SwsimV119Soap)(this)).CreateNetStampsIndicia(inValue);
            IntegratorTxId = retVal.IntegratorTxId;
            StampsTxId = retVal.StampsTxId;
            URL = retVal.URL;
            PostageBalance = retVal.PostageBalance;
            NetstampsStatus = retVal.NetstampsStatus;
            NetstampsIssued = retVal.NetstampsIssued;
            ErrorReason = retVal.ErrorReason;
            Mac = retVal.Mac;
            IndiciaData = retVal.IndiciaData;
            PrintLayout = retVal.PrintLayout;
            Reference1 = retVal.Reference1;
            Reference2 = retVal.Reference2;
            Reference3 = retVal.Reference3;
            Reference4 = retVal.Reference4;
            return retVal.Authenticator;
        }

        public System.Threading.Tasks.Task<CreateNetStampsIndiciaResponse> CreateNetStampsIndiciaAsync(CreateNetStampsIndiciaRequest request)
        {
            return base.Channel.CreateNetStampsIndiciaAsync(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CreateNotificationSettingResponse SwsimV119Soap.CreateNotificationSetting(CreateNotificationSettingRequest request)
        {
            return base.Channel.CreateNotificationSetting(request);
        }

        public string CreateNotificationSetting(object Item, NotificationSettingProperties NotificationSettingProperties, string Reference, bool SetAsDefault, out System.Guid NotificationSettingId)
        {
            CreateNotificationSettingRequest inValue = new CreateNotificationSettingRequest();
            inValue.Item = Item;
            inValue.NotificationSettingProperties = NotificationSettingProperties;
            inValue.Reference = Reference;
            inValue.SetAsDefault = SetAsDefault;
            CreateNotificationSettingResponse retVal = ((SwsimV119Soap)(this)).CreateNotificationSetting(inValue);
            NotificationSettingId = retVal.NotificationSettingId;
            return retVal.Authenticator;
        }

        public System.Threading.Tasks.Task<CreateNotificationSettingResponse> CreateNotificationSettingAsync(CreateNotificationSettingRequest request)
        {
            return base.Channel.CreateNotificationSettingAsync(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ModifyNotificationSettingResponse SwsimV119Soap.ModifyNotificationSetting(ModifyNotificationSettingRequest request)
        {
            return base.Channel.ModifyNotificationSetting(request);
        }

        public string ModifyNotificationSetting(object Item, NotificationSetting NotificationSetting, bool SetAsDefault)
        {
            ModifyNotificationSettingRequest inValue = new ModifyNotificationSettingRequest();
            inValue.Item = Item;
            inValue.NotificationSetting = NotificationSetting;
            inValue.SetAsDefault = SetAsDefault;
            ModifyNotificationSettingResponse retVal = ((SwsimV119Soap)(this)).ModifyNotificationSetting(inValue);
            return retVal.Authenticator;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ModifyNotificationSettingResponse> SwsimV119Soap.ModifyNotificationSettingAsync(ModifyNotificationSettingRequest request)
        {
            return base.Channel.ModifyNotificationSettingAsync(request);
        }

        public System.Threading.Tasks.Task<ModifyNotificationSettingResponse> ModifyNotificationSettingAsync(object Item, NotificationSetting NotificationSetting, bool SetAsDefault)
        {
            ModifyNotificationSettingRequest inValue = new ModifyNotificationSettingRequest();
            inValue.Item = Item;
            inValue.NotificationSetting = NotificationSetting;
            inValue.SetAsDefault = SetAsDefault;
            return ((SwsimV119Soap)(this)).ModifyNotificationSettingAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CreateBrandingResponse SwsimV119Soap.CreateBranding(CreateBrandingRequest request)
        {
            return base.Channel.CreateBranding(request);
        }

        public string CreateBranding(object Item, BrandingProperties BrandingProperties, string Reference, bool SetAsDefault, out System.Guid BrandingId)
        {
            CreateBrandingRequest inValue = new CreateBrandingRequest();
            inValue.Item = Item;
            inValue.BrandingProperties = BrandingProperties;
            inValue.Reference = Reference;
            inValue.SetAsDefault = SetAsDefault;
            CreateBrandingResponse retVal = ((SwsimV119Soap)(this)).CreateBranding(inValue);
            BrandingId = retVal.BrandingId;
            return retVal.Authenticator;
        }

        public System.Threading.Tasks.Task<CreateBrandingResponse> CreateBrandingAsync(CreateBrandingRequest request)
        {
            return base.Channel.CreateBrandingAsync(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ModifyBrandingResponse SwsimV119Soap.ModifyBranding(ModifyBrandingRequest request)
        {
            return base.Channel.ModifyBranding(request);
        }

        public string ModifyBranding(object Item, Branding Branding, bool SetAsDefault)
        {
            ModifyBrandingRequest inValue = new ModifyBrandingRequest();
            inValue.Item = Item;
            inValue.Branding = Branding;
            inValue.SetAsDefault = SetAsDefault;
            ModifyBrandingResponse retVal = ((SwsimV119Soap)(this)).ModifyBranding(inValue);
            return retVal.Authenticator;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ModifyBrandingResponse> SwsimV119Soap.ModifyBrandingAsync(ModifyBrandingRequest request)
        {
            return base.Channel.ModifyBrandingAsync(request);
        }

        public System.Threading.Tasks.Task<ModifyBrandingResponse> ModifyBrandingAsync(object Item, Branding Branding, bool SetAsDefault)
        {
            ModifyBrandingRequest inValue = new ModifyBrandingRequest();
            inValue.Item = Item;
            inValue.Branding = Branding;
            inValue.SetAsDefault = SetAsDefault;
            return ((SwsimV119Soap)(this)).ModifyBrandingAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetURLResponse SwsimV119Soap.GetURL(GetURLRequest request)
        {
            return base.Channel.GetURL(request);
        }

        public string GetURL(object Item, UrlType URLType, string ApplicationContext, out string URL, out string PPLSessionRequestID)
        {
            GetURLRequest inValue = new GetURLRequest();
            inValue.Item = Item;
            inValue.URLType = URLType;
            inValue.ApplicationContext = ApplicationContext;
            GetURLResponse retVal = ((SwsimV119Soap)(this)).GetURL(inValue);
            URL = retVal.URL;
            PPLSessionRequestID = retVal.PPLSessionRequestID;
            return retVal.Authenticator;
        }

        public System.Threading.Tasks.Task<GetURLResponse> GetURLAsync(GetURLRequest request)
        {
            return base.Channel.GetURLAsync(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AddCarrierResponse SwsimV119Soap.AddCarrier(AddCarrierRequest request)
        {
            return base.Channel.AddCarrier(request);
        }

        public string AddCarrier(object Item, bool UserOwnedAccount, Carrier Carrier, string AccountNumber, string AccountZIPCode, string AccountCountry, Address Address, bool AgreeToEula, Invoice Invoice, bool NegotiatedRates, string DeviceIdentity, string ClientId, string Username, string Password, string PickupNumber, string DistributionCenter)
        {
            AddCarrierRequest inValue = new AddCarrierRequest();
            inValue.Item = Item;
            inValue.UserOwnedAccount = UserOwnedAccount;
            inValue.Carrier = Carrier;
            inValue.AccountNumber = AccountNumber;
            inValue.AccountZIPCode = AccountZIPCode;
            inValue.AccountCountry = AccountCountry;
            inValue.Address = Address;
            inValue.AgreeToEula = AgreeToEula;
            inValue.Invoice = Invoice;
            inValue.NegotiatedRates = NegotiatedRates;
            inValue.DeviceIdentity = DeviceIdentity;
            inValue.ClientId = ClientId;
            inValue.Username = Username;
            inValue.Password = Password;
            inValue.PickupNumber = PickupNumber;
            inValue.DistributionCenter = DistributionCenter;
            AddCarrierResponse retVal = ((SwsimV119Soap)(this)).AddCarrier(inValue);
            return retVal.Authenticator;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AddCarrierResponse> SwsimV119Soap.AddCarrierAsync(AddCarrierRequest request)
        {
            return base.Channel.AddCarrierAsync(request);
        }

        public System.Threading.Tasks.Task<AddCarrierResponse> AddCarrierAsync(object Item, bool UserOwnedAccount, Carrier Carrier, string AccountNumber, string AccountZIPCode, string AccountCountry, Address Address, bool AgreeToEula, Invoice Invoice, bool NegotiatedRates, string DeviceIdentity, string ClientId, string Username, string Password, string PickupNumber, string DistributionCenter)
        {
            AddCarrierRequest inValue = new AddCarrierRequest();
            inValue.Item = Item;
            inValue.UserOwnedAccount = UserOwnedAccount;
            inValue.Carrier = Carrier;
            inValue.AccountNumber = AccountNumber;
            inValue.AccountZIPCode = AccountZIPCode;
            inValue.AccountCountry = AccountCountry;
            inValue.Address = Address;
            inValue.AgreeToEula = AgreeToEula;
            inValue.Invoice = Invoice;
            inValue.NegotiatedRates = NegotiatedRates;
            inValue.DeviceIdentity = DeviceIdentity;
            inValue.ClientId = ClientId;
            inValue.Username = Username;
            inValue.Password = Password;
            inValue.PickupNumber = PickupNumber;
            inValue.DistributionCenter = DistributionCenter;
            return ((SwsimV119Soap)(this)).AddCarrierAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DeleteCarrierResponse SwsimV119Soap.DeleteCarrier(DeleteCarrierRequest request)
        {
            return base.Channel.DeleteCarrier(request);
        }

        public string DeleteCarrier(object Item, Carrier Carrier)
        {
            DeleteCarrierRequest inValue = new DeleteCarrierRequest();
            inValue.Item = Item;
            inValue.Carrier = Carrier;
            DeleteCarrierResponse retVal = ((SwsimV119Soap)(this)).DeleteCarrier(inValue);
            return retVal.Authenticator;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DeleteCarrierResponse> SwsimV119Soap.DeleteCarrierAsync(DeleteCarrierRequest request)
        {
            return base.Channel.DeleteCarrierAsync(request);
        }

        public System.Threading.Tasks.Task<DeleteCarrierResponse> DeleteCarrierAsync(object Item, Carrier Carrier)
        {
            DeleteCarrierRequest inValue = new DeleteCarrierRequest();
            inValue.Item = Item;
            inValue.Carrier = Carrier;
            return ((SwsimV119Soap)(this)).DeleteCarrierAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TrackShipmentResponse SwsimV119Soap.TrackShipment(TrackShipmentRequest request)
        {
            return base.Channel.TrackShipment(request);
        }

        public string TrackShipment(object Item, object Item1, Carrier Carrier, out TrackingEvent[] TrackingEvents, out System.Nullable<System.DateTime> GuaranteedDeliveryDate, out System.Nullable<System.DateTime> ExpectedDeliveryDate, out string ServiceDescription, out string Carrier1, out DestinationInfo DestinationInfo)
        {
            TrackShipmentRequest inValue = new TrackShipmentRequest();
            inValue.Item = Item;
            inValue.Item1 = Item1;
            inValue.Carrier = Carrier;
            TrackShipmentResponse retVal = ((SwsimV119Soap)(this)).TrackShipment(inValue);
            TrackingEvents = retVal.TrackingEvents;
            GuaranteedDeliveryDate = retVal.GuaranteedDeliveryDate;
            ExpectedDeliveryDate = retVal.ExpectedDeliveryDate;
            ServiceDescription = retVal.ServiceDescription;
            Carrier1 = retVal.Carrier;
            DestinationInfo = retVal.DestinationInfo;
            return retVal.Authenticator;
        }

        public System.Threading.Tasks.Task<TrackShipmentResponse> TrackShipmentAsync(TrackShipmentRequest request)
        {
            return base.Channel.TrackShipmentAsync(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ModifyCarrierPickupResponse SwsimV119Soap.ModifyCarrierPickup(ModifyCarrierPickupRequest request)
        {
            return base.Channel.ModifyCarrierPickup(request);
        }

        public string ModifyCarrierPickup(object Item, CarrierPickupContactInformation ContactInformation, CarrierPickupPackageInformation PackageInformation, ref string ConfirmationNumber, Carrier Carrier, CarrierPickupType PickupType, out string PickupDate, out string PickUpDayOfWeek, out string PickupStatus)
        {
            ModifyCarrierPickupRequest inValue = new ModifyCarrierPickupRequest();
            inValue.Item = Item;
            inValue.ContactInformation = ContactInformation;
            inValue.PackageInformation = PackageInformation;
            inValue.ConfirmationNumber = ConfirmationNumber;
            inValue.Carrier = Carrier;
            inValue.PickupType = PickupType;
            ModifyCarrierPickupResponse retVal = ((SwsimV119Soap)(this)).ModifyCarrierPickup(inValue);
            PickupDate = retVal.PickupDate;
            PickUpDayOfWeek = retVal.PickUpDayOfWeek;
            ConfirmationNumber = retVal.ConfirmationNumber;
            PickupStatus = retVal.PickupStatus;
            return retVal.Authenticator;
        }

        public System.Threading.Tasks.Task<ModifyCarrierPickupResponse> ModifyCarrierPickupAsync(ModifyCarrierPickupRequest request)
        {
            return base.Channel.ModifyCarrierPickupAsync(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ScheduleCarrierPickupResponse SwsimV119Soap.ScheduleCarrierPickup(ScheduleCarrierPickupRequest request)
        {
            return base.Channel.ScheduleCarrierPickup(request);
        }

        public string ScheduleCarrierPickup(object Item, CarrierPickupContactInformationV2 ContactInformation, CarrierPickupAddressV3 Address, CarrierPickupPackageInformation PackageInformation, Carrier Carrier, ref string PickupTimeEarliest, ref string PickupTimeLatest, CarrierPickupType PickupType, out string PickupDate, out string PickUpDayOfWeek, out string ConfirmationNumber, out decimal EstimatedAmount)
        {
            ScheduleCarrierPickupRequest inValue = new ScheduleCarrierPickupRequest();
            inValue.Item = Item;
            inValue.ContactInformation = ContactInformation;
            inValue.Address = Address;
            inValue.PackageInformation = PackageInformation;
            inValue.Carrier = Carrier;
            inValue.PickupTimeEarliest = PickupTimeEarliest;
            inValue.PickupTimeLatest = PickupTimeLatest;
            inValue.PickupType = PickupType;
            ScheduleCarrierPickupResponse retVal = ((SwsimV119Soap)(this)).ScheduleCarrierPickup(inValue);
            PickupDate = retVal.PickupDate;
            PickUpDayOfWeek = retVal.PickUpDayOfWeek;
            ConfirmationNumber = retVal.ConfirmationNumber;
            PickupTimeEarliest = retVal.PickupTimeEarliest;
            PickupTimeLatest = retVal.PickupTimeLatest;
            EstimatedAmount = retVal.EstimatedAmount;
            return retVal.Authenticator;
        }

        public System.Threading.Tasks.Task<ScheduleCarrierPickupResponse> ScheduleCarrierPickupAsync(ScheduleCarrierPickupRequest request)
        {
            return base.Channel.ScheduleCarrierPickupAsync(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CheckCarrierPickupAvailabilityResponse SwsimV119Soap.CheckCarrierPickupAvailability(CheckCarrierPickupAvailabilityRequest request)
        {
            return base.Channel.CheckCarrierPickupAvailability(request);
        }

        public string CheckCarrierPickupAvailability(object Item, System.DateTime Date, CarrierPickupAddress Address, Carrier Carrier, out string PickupDate, out string PickUpDayOfWeek, out decimal EstimatedAmount)
        {
            CheckCarrierPickupAvailabilityRequest inValue = new CheckCarrierPickupAvailabilityRequest();
            inValue.Item = Item;
            inValue.Date = Date;
            inValue.Address = Address;
            inValue.Carrier = Carrier;
            CheckCarrierPickupAvailabilityResponse retVal = ((SwsimV119Soap)(this)).CheckCarrierPickupAvailability(inValue);
            PickupDate = retVal.PickupDate;
            PickUpDayOfWeek = retVal.PickUpDayOfWeek;
            EstimatedAmount = retVal.EstimatedAmount;
            return retVal.Authenticator;
        }

        public System.Threading.Tasks.Task<CheckCarrierPickupAvailabilityResponse> CheckCarrierPickupAvailabilityAsync(CheckCarrierPickupAvailabilityRequest request)
        {
            return base.Channel.CheckCarrierPickupAvailabilityAsync(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CancelCarrierPickupResponse SwsimV119Soap.CancelCarrierPickup(CancelCarrierPickupRequest request)
        {
            return base.Channel.CancelCarrierPickup(request);
        }

        public string CancelCarrierPickup(object Item, string ConfirmationNumber, Carrier Carrier, CarrierPickupType PickupType, out string PickupStatus)
        {
            CancelCarrierPickupRequest inValue = new CancelCarrierPickupRequest();
            inValue.Item = Item;
            inValue.ConfirmationNumber = ConfirmationNumber;
            inValue.Carrier = Carrier;
            inValue.PickupType = PickupType;
            CancelCarrierPickupResponse retVal = ((SwsimV119Soap)(this)).CancelCarrierPickup(inValue);
            PickupStatus = retVal.PickupStatus;
            return retVal.Authenticator;
        }

        public System.Threading.Tasks.Task<CancelCarrierPickupResponse> CancelCarrierPickupAsync(CancelCarrierPickupRequest request)
        {
            return base.Channel.CancelCarrierPickupAsync(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CreateManifestResponse SwsimV119Soap.CreateManifest(CreateManifestRequest request)
        {
            return base.Channel.CreateManifest(request);
        }

        public string CreateManifest(object Item, ref string IntegratorTxID, System.Guid[] StampsTxIds, string[] TrackingNumbers, System.Nullable<System.DateTime> ShipDate, string PrintLayout, Address FromAddress, ImageType ImageType, bool PrintInstructions, ManifestType ManifestType, int NumberOfLabels, out EndOfDayManifest[] EndOfDayManifests)
        {
            CreateManifestRequest inValue = new CreateManifestRequest();
            inValue.Item = Item;
            inValue.IntegratorTxID = IntegratorTxID;
            inValue.StampsTxIds = StampsTxIds;
            inValue.TrackingNumbers = TrackingNumbers;
            inValue.ShipDate = ShipDate;
            inValue.PrintLayout = PrintLayout;
            inValue.FromAddress = FromAddress;
            inValue.ImageType = ImageType;
            inValue.PrintInstructions = PrintInstructions;
            inValue.ManifestType = ManifestType;
            inValue.NumberOfLabels = NumberOfLabels;
            CreateManifestResponse retVal = ((SwsimV119Soap)(this)).CreateManifest(inValue);
            IntegratorTxID = retVal.IntegratorTxID;
            EndOfDayManifests = retVal.EndOfDayManifests;
            return retVal.Authenticator;
        }

        public System.Threading.Tasks.Task<CreateManifestResponse> CreateManifestAsync(CreateManifestRequest request)
        {
            return base.Channel.CreateManifestAsync(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetNotificationSettingsResponse SwsimV119Soap.GetNotificationSettings(GetNotificationSettingsRequest request)
        {
            return base.Channel.GetNotificationSettings(request);
        }

        public string GetNotificationSettings(object Item, out System.Nullable<System.Guid> DefaultNotificationSettingId, out NotificationSetting[] NotificationSettings)
        {
            GetNotificationSettingsRequest inValue = new GetNotificationSettingsRequest();
            inValue.Item = Item;
            GetNotificationSettingsResponse retVal = ((SwsimV119Soap)(this)).GetNotificationSettings(inValue);
            DefaultNotificationSettingId = retVal.DefaultNotificationSettingId;
            NotificationSettings = retVal.NotificationSettings;
            return retVal.Authenticator;
        }

        public System.Threading.Tasks.Task<GetNotificationSettingsResponse> GetNotificationSettingsAsync(GetNotificationSettingsRequest request)
        {
            return base.Channel.GetNotificationSettingsAsync(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DeleteNotificationSettingResponse SwsimV119Soap.DeleteNotificationSetting(DeleteNotificationSettingRequest request)
        {
            return base.Channel.DeleteNotificationSetting(request);
        }

        public string DeleteNotificationSetting(object Item, System.Guid NotificationSettingId)
        {
            DeleteNotificationSettingRequest inValue = new DeleteNotificationSettingRequest();
            inValue.Item = Item;
            inValue.NotificationSettingId = NotificationSettingId;
            DeleteNotificationSettingResponse retVal = ((SwsimV119Soap)(this)).DeleteNotificationSetting(inValue);
            return retVal.Authenticator;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DeleteNotificationSettingResponse> SwsimV119Soap.DeleteNotificationSettingAsync(DeleteNotificationSettingRequest request)
        {
            return base.Channel.DeleteNotificationSettingAsync(request);
        }

        public System.Threading.Tasks.Task<DeleteNotificationSettingResponse> DeleteNotificationSettingAsync(object Item, System.Guid NotificationSettingId)
        {
            DeleteNotificationSettingRequest inValue = new DeleteNotificationSettingRequest();
            inValue.Item = Item;
            inValue.NotificationSettingId = NotificationSettingId;
            return ((SwsimV119Soap)(this)).DeleteNotificationSettingAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RegisterAccountResponse SwsimV119Soap.RegisterAccount(RegisterAccountRequest request)
        {
            return base.Channel.RegisterAccount(request);
        }

        public RegistrationStatus RegisterAccount(System.Guid IntegrationID, string UserName, string Password, CodewordType Codeword1Type, string Codeword1, CodewordType Codeword2Type, string Codeword2, Address PhysicalAddress, Address MailingAddress, MachineInfo MachineInfo, string Email, AccountType AccountType, string PromoCode, object Item, System.Nullable<bool> SendEmail, System.Nullable<bool> ResetPasswordAfterRegistration, string UserCurrency, out string SuggestedUserName, out int UserId, out string PromoUrl)
        {
            RegisterAccountRequest inValue = new RegisterAccountRequest();
            inValue.IntegrationID = IntegrationID;
            inValue.UserName = UserName;
            inValue.Password = Password;
            inValue.Codeword1Type = Codeword1Type;
            inValue.Codeword1 = Codeword1;
            inValue.Codeword2Type = Codeword2Type;
            inValue.Codeword2 = Codeword2;
            inValue.PhysicalAddress = PhysicalAddress;
            inValue.MailingAddress = MailingAddress;
            inValue.MachineInfo = MachineInfo;
            inValue.Email = Email;
            inValue.AccountType = AccountType;
            inValue.PromoCode = PromoCode;
            inValue.Item = Item;
            inValue.SendEmail = SendEmail;
            inValue.ResetPasswordAfterRegistration = ResetPasswordAfterRegistration;
            inValue.UserCurrency = UserCurrency;
            RegisterAccountResponse retVal = ((SwsimV119Soap)(this)).RegisterAccount(inValue);
            SuggestedUserName = retVal.SuggestedUserName;
            UserId = retVal.UserId;
            PromoUrl = retVal.PromoUrl;
            return retVal.RegistrationStatus;
        }

        public System.Threading.Tasks.Task<RegisterAccountResponse> RegisterAccountAsync(RegisterAccountRequest request)
        {
            return base.Channel.RegisterAccountAsync(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AddImageResponse SwsimV119Soap.AddImage(AddImageRequest request)
        {
            return base.Channel.AddImage(request);
        }

        public string AddImage(object Item, string ImageName, string ImageData, System.Nullable<ImageCategory> ImageCategory, out string ImageId, out string ImageUrl)
        {
            AddImageRequest inValue = new AddImageRequest();
            inValue.Item = Item;
            inValue.ImageName = ImageName;
            inValue.ImageData = ImageData;
            inValue.ImageCategory = ImageCategory;
            AddImageResponse retVal = ((SwsimV119Soap)(this)).AddImage(inValue);
            ImageId = retVal.ImageId;
            ImageUrl = retVal.ImageUrl;
            return retVal.Authenticator;
        }

        public System.Threading.Tasks.Task<AddImageResponse> AddImageAsync(AddImageRequest request)
        {
            return base.Channel.AddImageAsync(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetBrandingResponse SwsimV119Soap.GetBranding(GetBrandingRequest request)
        {
            return base.Channel.GetBranding(request);
        }

        public string GetBranding(object Item, out Branding[] Brandings, out System.Nullable<System.Guid> defaultBrandingId)
        {
            GetBrandingRequest inValue = new GetBrandingRequest();
            inValue.Item = Item;
            GetBrandingResponse retVal = ((SwsimV119Soap)(this)).GetBranding(inValue);
            Brandings = retVal.Brandings;
            defaultBrandingId = retVal.defaultBrandingId;
            return retVal.Authenticator;
        }

        public System.Threading.Tasks.Task<GetBrandingResponse> GetBrandingAsync(GetBrandingRequest request)
        {
            return base.Channel.GetBrandingAsync(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DeleteBrandingResponse SwsimV119Soap.DeleteBranding(DeleteBrandingRequest request)
        {
            return base.Channel.DeleteBranding(request);
        }

        public string DeleteBranding(object Item, System.Guid BrandingId)
        {
            DeleteBrandingRequest inValue = new DeleteBrandingRequest();
            inValue.Item = Item;
            inValue.BrandingId = BrandingId;
            DeleteBrandingResponse retVal = ((SwsimV119Soap)(this)).DeleteBranding(inValue);
            return retVal.Authenticator;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DeleteBrandingResponse> SwsimV119Soap.DeleteBrandingAsync(DeleteBrandingRequest request)
        {
            return base.Channel.DeleteBrandingAsync(request);
        }

        public System.Threading.Tasks.Task<DeleteBrandingResponse> DeleteBrandingAsync(object Item, System.Guid BrandingId)
        {
            DeleteBrandingRequest inValue = new DeleteBrandingRequest();
            inValue.Item = Item;
            inValue.BrandingId = BrandingId;
            return ((SwsimV119Soap)(this)).DeleteBrandingAsync(inValue);
        }
        public ReprintIndiciumResponse ReprintIndicium(ReprintIndiciumRequest indiciumRequest)
        {
            return base.Channel.ReprintIndicium(indiciumRequest);
        }

        public System.Threading.Tasks.Task<ReprintIndiciumResponse> ReprintIndiciumAsync(ReprintIndiciumRequest indiciumRequest)
        {
            return base.Channel.ReprintIndiciumAsync(indiciumRequest);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CreateClaimResponse SwsimV119Soap.CreateClaim(CreateClaimRequest request)
        {
            return base.Channel.CreateClaim(request);
        }

        public string CreateClaim(object Item, ref System.Guid StampsTxID, PGClaimType ClaimType, string ItemDescription, string recipientPhoneNumber, string RecipientEmail, decimal RequestedClaimAmount, string[] ProofOfValueURL, decimal OrderValue, decimal EndUserRefund, string[] ProofOfDamageURL, string claimContactName, string claimContactEmail, string claimContactPhoneNumber, string claimAddress, string claimCity, string claimState, string claimCountry, string claimZIP, PGClaimPaymentType claimPaymentPreference, out long ClaimID, out PGClaimStatus ClaimStatus)
        {
            CreateClaimRequest inValue = new CreateClaimRequest();
            inValue.Item = Item;
            inValue.StampsTxID = StampsTxID;
            inValue.ClaimType = ClaimType;
            inValue.ItemDescription = ItemDescription;
            inValue.recipientPhoneNumber = recipientPhoneNumber;
            inValue.RecipientEmail = RecipientEmail;
            inValue.RequestedClaimAmount = RequestedClaimAmount;
            inValue.ProofOfValueURL = ProofOfValueURL;
            inValue.OrderValue = OrderValue;
            inValue.EndUserRefund = EndUserRefund;
            inValue.ProofOfDamageURL = ProofOfDamageURL;
            inValue.claimContactName = claimContactName;
            inValue.claimContactEmail = claimContactEmail;
            inValue.claimContactPhoneNumber = claimContactPhoneNumber;
            inValue.claimAddress = claimAddress;
            inValue.claimCity = claimCity;
            inValue.claimState = claimState;
            inValue.claimCountry = claimCountry;
            inValue.claimZIP = claimZIP;
            inValue.claimPaymentPreference = claimPaymentPreference;
            CreateClaimResponse retVal = ((SwsimV119Soap)(this)).CreateClaim(inValue);
            StampsTxID = retVal.StampsTxID;
            ClaimID = retVal.ClaimID;
            ClaimStatus = retVal.ClaimStatus;
            return retVal.Authenticator;
        }

        public System.Threading.Tasks.Task<CreateClaimResponse> CreateClaimAsync(CreateClaimRequest request)
        {
            return base.Channel.CreateClaimAsync(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetShipmentListResponse SwsimV119Soap.GetShipmentList(GetShipmentListRequest request)
        {
            return base.Channel.GetShipmentList(request);
        }

        public string GetShipmentList(object Item, string ShipmentsPerPage, Filters Filters, IncludeField[] IncludeFields, out string ShipmentListToken, out int TotalPages, out ShipmentV34[] Shipments)
        {
            GetShipmentListRequest inValue = new GetShipmentListRequest();
            inValue.Item = Item;
            inValue.ShipmentsPerPage = ShipmentsPerPage;
            inValue.Filters = Filters;
            inValue.IncludeFields = IncludeFields;
            GetShipmentListResponse retVal = ((SwsimV119Soap)(this)).GetShipmentList(inValue);
            ShipmentListToken = retVal.ShipmentListToken;
            TotalPages = retVal.TotalPages;
            Shipments = retVal.Shipments;
            return retVal.Authenticator;
        }

        public System.Threading.Tasks.Task<GetShipmentListResponse> GetShipmentListAsync(GetShipmentListRequest request)
        {
            return base.Channel.GetShipmentListAsync(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        StartAccountVerificationResponse SwsimV119Soap.StartAccountVerification(StartAccountVerificationRequest request)
        {
            return base.Channel.StartAccountVerification(request);
        }

        public string StartAccountVerification(object Item, string PhoneNumber, string Extension, PhoneVerificationOption PhoneVerificationOption)
        {
            StartAccountVerificationRequest inValue = new StartAccountVerificationRequest();
            inValue.Item = Item;
            inValue.PhoneNumber = PhoneNumber;
            inValue.Extension = Extension;
            inValue.PhoneVerificationOption = PhoneVerificationOption;
            StartAccountVerificationResponse retVal = ((SwsimV119Soap)(this)).StartAccountVerification(inValue);
            return retVal.Authenticator;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<StartAccountVerificationResponse> SwsimV119Soap.StartAccountVerificationAsync(StartAccountVerificationRequest request)
        {
            return base.Channel.StartAccountVerificationAsync(request);
        }

        public System.Threading.Tasks.Task<StartAccountVerificationResponse> StartAccountVerificationAsync(object Item, string PhoneNumber, string Extension, PhoneVerificationOption PhoneVerificationOption)
        {
            StartAccountVerificationRequest inValue = new StartAccountVerificationRequest();
            inValue.Item = Item;
            inValue.PhoneNumber = PhoneNumber;
            inValue.Extension = Extension;
            inValue.PhoneVerificationOption = PhoneVerificationOption;
            return ((SwsimV119Soap)(this)).StartAccountVerificationAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FinishAccountVerificationResponse SwsimV119Soap.FinishAccountVerification(FinishAccountVerificationRequest request)
        {
            return base.Channel.FinishAccountVerification(request);
        }

        public string FinishAccountVerification(object Item, string PhoneVerificationCode)
        {
            FinishAccountVerificationRequest inValue = new FinishAccountVerificationRequest();
            inValue.Item = Item;
            inValue.PhoneVerificationCode = PhoneVerificationCode;
            FinishAccountVerificationResponse retVal = ((SwsimV119Soap)(this)).FinishAccountVerification(inValue);
            return retVal.Authenticator;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<FinishAccountVerificationResponse> SwsimV119Soap.FinishAccountVerificationAsync(FinishAccountVerificationRequest request)
        {
            return base.Channel.FinishAccountVerificationAsync(request);
        }

        public System.Threading.Tasks.Task<FinishAccountVerificationResponse> FinishAccountVerificationAsync(object Item, string PhoneVerificationCode)
        {
            FinishAccountVerificationRequest inValue = new FinishAccountVerificationRequest();
            inValue.Item = Item;
            inValue.PhoneVerificationCode = PhoneVerificationCode;
            return ((SwsimV119Soap)(this)).FinishAccountVerificationAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AddUserPaymentMethodResponse SwsimV119Soap.AddUserPaymentMethod(AddUserPaymentMethodRequest request)
        {
            return base.Channel.AddUserPaymentMethod(request);
        }

        public string AddUserPaymentMethod(object Item, MachineInfo MachineInfo, System.Nullable<DefaultPaymentMethodTypeOptions> DefaultPaymentMethodType, object Item1, System.Nullable<bool> SendEmail, out string PaymentMethodID)
        {
            AddUserPaymentMethodRequest inValue = new AddUserPaymentMethodRequest();
            inValue.Item = Item;
            inValue.MachineInfo = MachineInfo;
            inValue.DefaultPaymentMethodType = DefaultPaymentMethodType;
            inValue.Item1 = Item1;
            inValue.SendEmail = SendEmail;
            AddUserPaymentMethodResponse retVal = ((SwsimV119Soap)(this)).AddUserPaymentMethod(inValue);
            PaymentMethodID = retVal.PaymentMethodID;
            return retVal.Authenticator;
        }

        public System.Threading.Tasks.Task<AddUserPaymentMethodResponse> AddUserPaymentMethodAsync(AddUserPaymentMethodRequest request)
        {
            return base.Channel.AddUserPaymentMethodAsync(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DeleteUserPaymentMethodResponse SwsimV119Soap.DeleteUserPaymentMethod(DeleteUserPaymentMethodRequest request)
        {
            return base.Channel.DeleteUserPaymentMethod(request);
        }

        public string DeleteUserPaymentMethod(object Item, string PaymentMethodID)
        {
            DeleteUserPaymentMethodRequest inValue = new DeleteUserPaymentMethodRequest();
            inValue.Item = Item;
            inValue.PaymentMethodID = PaymentMethodID;
            DeleteUserPaymentMethodResponse retVal = ((SwsimV119Soap)(this)).DeleteUserPaymentMethod(inValue);
            return retVal.Authenticator;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DeleteUserPaymentMethodResponse> SwsimV119Soap.DeleteUserPaymentMethodAsync(DeleteUserPaymentMethodRequest request)
        {
            return base.Channel.DeleteUserPaymentMethodAsync(request);
        }

        public System.Threading.Tasks.Task<DeleteUserPaymentMethodResponse> DeleteUserPaymentMethodAsync(object Item, string PaymentMethodID)
        {
            DeleteUserPaymentMethodRequest inValue = new DeleteUserPaymentMethodRequest();
            inValue.Item = Item;
            inValue.PaymentMethodID = PaymentMethodID;
            return ((SwsimV119Soap)(this)).DeleteUserPaymentMethodAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ListPaymentMethodsResponse SwsimV119Soap.ListPaymentMethods(ListPaymentMethodsRequest request)
        {
            return base.Channel.ListPaymentMethods(request);
        }

        public string ListPaymentMethods(object Item, string PaymentMethodID, out PaymentMethod[] PaymentMethods)
        {
            ListPaymentMethodsRequest inValue = new ListPaymentMethodsRequest();
            inValue.Item = Item;
            inValue.PaymentMethodID = PaymentMethodID;
            ListPaymentMethodsResponse retVal = ((SwsimV119Soap)(this)).ListPaymentMethods(inValue);
            PaymentMethods = retVal.PaymentMethods;
            return retVal.Authenticator;
        }

        public System.Threading.Tasks.Task<ListPaymentMethodsResponse> ListPaymentMethodsAsync(ListPaymentMethodsRequest request)
        {
            return base.Channel.ListPaymentMethodsAsync(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ChangeDefaultPaymentMethodResponse SwsimV119Soap.ChangeDefaultPaymentMethod(ChangeDefaultPaymentMethodRequest request)
        {
            return base.Channel.ChangeDefaultPaymentMethod(request);
        }

        public string ChangeDefaultPaymentMethod(object Item, MachineInfo MachineInfo, DefaultPaymentMethodTypeOptions PaymentType, string PaymentMethodID, System.Nullable<bool> SendEmail)
        {
            ChangeDefaultPaymentMethodRequest inValue = new ChangeDefaultPaymentMethodRequest();
            inValue.Item = Item;
            inValue.MachineInfo = MachineInfo;
            inValue.PaymentType = PaymentType;
            inValue.PaymentMethodID = PaymentMethodID;
            inValue.SendEmail = SendEmail;
            ChangeDefaultPaymentMethodResponse retVal = ((SwsimV119Soap)(this)).ChangeDefaultPaymentMethod(inValue);
            return retVal.Authenticator;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ChangeDefaultPaymentMethodResponse> SwsimV119Soap.ChangeDefaultPaymentMethodAsync(ChangeDefaultPaymentMethodRequest request)
        {
            return base.Channel.ChangeDefaultPaymentMethodAsync(request);
        }

        public System.Threading.Tasks.Task<ChangeDefaultPaymentMethodResponse> ChangeDefaultPaymentMethodAsync(object Item, MachineInfo MachineInfo, DefaultPaymentMethodTypeOptions PaymentType, string PaymentMethodID, System.Nullable<bool> SendEmail)
        {
            ChangeDefaultPaymentMethodRequest inValue = new ChangeDefaultPaymentMethodRequest();
            inValue.Item = Item;
            inValue.MachineInfo = MachineInfo;
            inValue.PaymentType = PaymentType;
            inValue.PaymentMethodID = PaymentMethodID;
            inValue.SendEmail = SendEmail;
            return ((SwsimV119Soap)(this)).ChangeDefaultPaymentMethodAsync(inValue);
        }

        public void RecoverUsername(string EmailAddress, string Reserved)
        {
            base.Channel.RecoverUsername(EmailAddress, Reserved);
        }

        public System.Threading.Tasks.Task RecoverUsernameAsync(string EmailAddress, string Reserved)
        {
            return base.Channel.RecoverUsernameAsync(EmailAddress, Reserved);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PurchasePostageResponse SwsimV119Soap.PurchasePostage(PurchasePostageRequest request)
        {
            return base.Channel.PurchasePostage(request);
        }

        public string PurchasePostage(object Item, decimal PurchaseAmount, decimal ControlTotal, MachineInfo MI, string IntegratorTxID, System.Nullable<bool> SendEmail, out PurchaseStatus PurchaseStatus, out int TransactionID, out PostageBalance PostageBalance, out string RejectionReason, out bool MIRequired)
        {
            PurchasePostageRequest inValue = new PurchasePostageRequest();
            inValue.Item = Item;
            inValue.PurchaseAmount = PurchaseAmount;
            inValue.ControlTotal = ControlTotal;
            inValue.MI = MI;
            inValue.IntegratorTxID = IntegratorTxID;
            inValue.SendEmail = SendEmail;
            PurchasePostageResponse retVal = ((SwsimV119Soap)(this)).PurchasePostage(inValue);
            PurchaseStatus = retVal.PurchaseStatus;
            TransactionID = retVal.TransactionID;
            PostageBalance = retVal.PostageBalance;
            RejectionReason = retVal.RejectionReason;
            MIRequired = retVal.MIRequired;
            return retVal.Authenticator;
        }

        public System.Threading.Tasks.Task<PurchasePostageResponse> PurchasePostageAsync(PurchasePostageRequest request)
        {
            return base.Channel.PurchasePostageAsync(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AuthenticateBridgeAuthenticatorResponse SwsimV119Soap.AuthenticateBridgeAuthenticator(AuthenticateBridgeAuthenticatorRequest request)
        {
            return base.Channel.AuthenticateBridgeAuthenticator(request);
        }

        public string AuthenticateBridgeAuthenticator(System.Guid integrationID, string batchAuthenticator, out bool Authenticated, out UserInfo AccountInfo)
        {
            AuthenticateBridgeAuthenticatorRequest inValue = new AuthenticateBridgeAuthenticatorRequest();
            inValue.integrationID = integrationID;
            inValue.batchAuthenticator = batchAuthenticator;
            AuthenticateBridgeAuthenticatorResponse retVal = ((SwsimV119Soap)(this)).AuthenticateBridgeAuthenticator(inValue);
            Authenticated = retVal.Authenticated;
            AccountInfo = retVal.AccountInfo;
            return retVal.Authenticator;
        }

        public System.Threading.Tasks.Task<AuthenticateBridgeAuthenticatorResponse> AuthenticateBridgeAuthenticatorAsync(AuthenticateBridgeAuthenticatorRequest request)
        {
            return base.Channel.AuthenticateBridgeAuthenticatorAsync(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetImageListResponse SwsimV119Soap.GetImageList(GetImageListRequest request)
        {
            return base.Channel.GetImageList(request);
        }

        public string GetImageList(object Item, out Image[] Images)
        {
            GetImageListRequest inValue = new GetImageListRequest();
            inValue.Item = Item;
            GetImageListResponse retVal = ((SwsimV119Soap)(this)).GetImageList(inValue);
            Images = retVal.Images;
            return retVal.Authenticator;
        }

        public System.Threading.Tasks.Task<GetImageListResponse> GetImageListAsync(GetImageListRequest request)
        {
            return base.Channel.GetImageListAsync(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DeleteImageResponse SwsimV119Soap.DeleteImage(DeleteImageRequest request)
        {
            return base.Channel.DeleteImage(request);
        }

        public string DeleteImage(object Item, int ImageId)
        {
            DeleteImageRequest inValue = new DeleteImageRequest();
            inValue.Item = Item;
            inValue.ImageId = ImageId;
            DeleteImageResponse retVal = ((SwsimV119Soap)(this)).DeleteImage(inValue);
            return retVal.Authenticator;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DeleteImageResponse> SwsimV119Soap.DeleteImageAsync(DeleteImageRequest request)
        {
            return base.Channel.DeleteImageAsync(request);
        }

        public System.Threading.Tasks.Task<DeleteImageResponse> DeleteImageAsync(object Item, int ImageId)
        {
            DeleteImageRequest inValue = new DeleteImageRequest();
            inValue.Item = Item;
            inValue.ImageId = ImageId;
            return ((SwsimV119Soap)(this)).DeleteImageAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetCarrierPickupListResponse SwsimV119Soap.GetCarrierPickupList(GetCarrierPickupListRequest request)
        {
            return base.Channel.GetCarrierPickupList(request);
        }

        public string GetCarrierPickupList(object Item, out CarrierPickupInformation[] Pickups)
        {
            GetCarrierPickupListRequest inValue = new GetCarrierPickupListRequest();
            inValue.Item = Item;
            GetCarrierPickupListResponse retVal = ((SwsimV119Soap)(this)).GetCarrierPickupList(inValue);
            Pickups = retVal.Pickups;
            return retVal.Authenticator;
        }

        public System.Threading.Tasks.Task<GetCarrierPickupListResponse> GetCarrierPickupListAsync(GetCarrierPickupListRequest request)
        {
            return base.Channel.GetCarrierPickupListAsync(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CancelAccountResponse SwsimV119Soap.CancelAccount(CancelAccountRequest request)
        {
            return base.Channel.CancelAccount(request);
        }

        public string CancelAccount(object Item, string Address, string State, string City, string Zip, bool SendEmail)
        {
            CancelAccountRequest inValue = new CancelAccountRequest();
            inValue.Item = Item;
            inValue.Address = Address;
            inValue.State = State;
            inValue.City = City;
            inValue.Zip = Zip;
            inValue.SendEmail = SendEmail;
            CancelAccountResponse retVal = ((SwsimV119Soap)(this)).CancelAccount(inValue);
            return retVal.Authenticator;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<CancelAccountResponse> SwsimV119Soap.CancelAccountAsync(CancelAccountRequest request)
        {
            return base.Channel.CancelAccountAsync(request);
        }

        public System.Threading.Tasks.Task<CancelAccountResponse> CancelAccountAsync(object Item, string Address, string State, string City, string Zip, bool SendEmail)
        {
            CancelAccountRequest inValue = new CancelAccountRequest();
            inValue.Item = Item;
            inValue.Address = Address;
            inValue.State = State;
            inValue.City = City;
            inValue.Zip = Zip;
            inValue.SendEmail = SendEmail;
            return ((SwsimV119Soap)(this)).CancelAccountAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CleanseAddressResponse SwsimV119Soap.CleanseAddress(CleanseAddressRequest request)
        {
            return base.Channel.CleanseAddress(request);
        }

        public string CleanseAddress(object Item, ref Address Address, string FromZIPCode, out bool AddressMatch, out bool CityStateZipOK, out ResidentialDeliveryIndicatorType ResidentialDeliveryIndicator, out System.Nullable<bool> IsPOBox, out Address[] CandidateAddresses, out StatusCodes StatusCodes, out RateV42[] Rates, out string AddressCleansingResult, out AddressVerificationLevel VerificationLevel)
        {
            CleanseAddressRequest inValue = new CleanseAddressRequest();
            inValue.Item = Item;
            inValue.Address = Address;
            inValue.FromZIPCode = FromZIPCode;
            CleanseAddressResponse retVal = ((SwsimV119Soap)(this)).CleanseAddress(inValue);
            Address = retVal.Address;
            AddressMatch = retVal.AddressMatch;
            CityStateZipOK = retVal.CityStateZipOK;
            ResidentialDeliveryIndicator = retVal.ResidentialDeliveryIndicator;
            IsPOBox = retVal.IsPOBox;
            CandidateAddresses = retVal.CandidateAddresses;
            StatusCodes = retVal.StatusCodes;
            Rates = retVal.Rates;
            AddressCleansingResult = retVal.AddressCleansingResult;
            VerificationLevel = retVal.VerificationLevel;
            return retVal.Authenticator;
        }

        public System.Threading.Tasks.Task<CleanseAddressResponse> CleanseAddressAsync(CleanseAddressRequest request)
        {
            return base.Channel.CleanseAddressAsync(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PriceOrderResponse SwsimV119Soap.PriceOrder(PriceOrderRequest request)
        {
            return base.Channel.PriceOrder(request);
        }

        public string PriceOrder(object Item, Sku[] Skus, string PromoCode, Address ShippingAddress, out StoreShippingMethodOption[] StoreShippingMethodOptions)
        {
            PriceOrderRequest inValue = new PriceOrderRequest();
            inValue.Item = Item;
            inValue.Skus = Skus;
            inValue.PromoCode = PromoCode;
            inValue.ShippingAddress = ShippingAddress;
            PriceOrderResponse retVal = ((SwsimV119Soap)(this)).PriceOrder(inValue);
            StoreShippingMethodOptions = retVal.StoreShippingMethodOptions;
            return retVal.Authenticator;
        }

        public System.Threading.Tasks.Task<PriceOrderResponse> PriceOrderAsync(PriceOrderRequest request)
        {
            return base.Channel.PriceOrderAsync(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PlaceOrderResponse SwsimV119Soap.PlaceOrder(PlaceOrderRequest request)
        {
            return base.Channel.PlaceOrder(request);
        }

        public string PlaceOrder(object Item, Sku[] Skus, string PromoCode, Address ShippingAddress, StoreShippingMethodType StoreShippingMethod, out string StoreOrderId, out decimal StoreOrderTotal)
        {
            PlaceOrderRequest inValue = new PlaceOrderRequest();
            inValue.Item = Item;
            inValue.Skus = Skus;
            inValue.PromoCode = PromoCode;
            inValue.ShippingAddress = ShippingAddress;
            inValue.StoreShippingMethod = StoreShippingMethod;
            PlaceOrderResponse retVal = ((SwsimV119Soap)(this)).PlaceOrder(inValue);
            StoreOrderId = retVal.StoreOrderId;
            StoreOrderTotal = retVal.StoreOrderTotal;
            return retVal.Authenticator;
        }

        public System.Threading.Tasks.Task<PlaceOrderResponse> PlaceOrderAsync(PlaceOrderRequest request)
        {
            return base.Channel.PlaceOrderAsync(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetShipmentListByTokenResponse SwsimV119Soap.GetShipmentListByToken(GetShipmentListByTokenRequest request)
        {
            return base.Channel.GetShipmentListByToken(request);
        }

        public string GetShipmentListByToken(object Item, ref string ShipmentListToken, int PageNumber, out int ShipmentsPerPage, out int TotalPages, out ShipmentV34[] Shipments)
        {
            GetShipmentListByTokenRequest inValue = new GetShipmentListByTokenRequest();
            inValue.Item = Item;
            inValue.ShipmentListToken = ShipmentListToken;
            inValue.PageNumber = PageNumber;
            GetShipmentListByTokenResponse retVal = ((SwsimV119Soap)(this)).GetShipmentListByToken(inValue);
            ShipmentListToken = retVal.ShipmentListToken;
            ShipmentsPerPage = retVal.ShipmentsPerPage;
            TotalPages = retVal.TotalPages;
            Shipments = retVal.Shipments;
            return retVal.Authenticator;
        }

        public System.Threading.Tasks.Task<GetShipmentListByTokenResponse> GetShipmentListByTokenAsync(GetShipmentListByTokenRequest request)
        {
            return base.Channel.GetShipmentListByTokenAsync(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ChangePlanResponse SwsimV119Soap.ChangePlan(ChangePlanRequest request)
        {
            return base.Channel.ChangePlan(request);
        }

        public string ChangePlan(object Item, int PlanId, string PromoCode, System.Nullable<bool> SendEmail, out PurchaseStatus PurchaseStatus, out int TransactionID, out string RejectionReason)
        {
            ChangePlanRequest inValue = new ChangePlanRequest();
            inValue.Item = Item;
            inValue.PlanId = PlanId;
            inValue.PromoCode = PromoCode;
            inValue.SendEmail = SendEmail;
            ChangePlanResponse retVal = ((SwsimV119Soap)(this)).ChangePlan(inValue);
            PurchaseStatus = retVal.PurchaseStatus;
            TransactionID = retVal.TransactionID;
            RejectionReason = retVal.RejectionReason;
            return retVal.Authenticator;
        }

        public System.Threading.Tasks.Task<ChangePlanResponse> ChangePlanAsync(ChangePlanRequest request)
        {
            return base.Channel.ChangePlanAsync(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetBalanceHistoryResponse SwsimV119Soap.GetBalanceHistory(GetBalanceHistoryRequest request)
        {
            return base.Channel.GetBalanceHistory(request);
        }

        public string GetBalanceHistory(object Item, System.Nullable<int> TransactionsPerPage, System.DateTime TransactionDateMin, System.Nullable<System.DateTime> TransactionDateMax, TransactionType[] Filters, out string BalanceHistoryToken, out int TotalTransactions, out int TotalPages, out Transaction[] Transactions)
        {
            GetBalanceHistoryRequest inValue = new GetBalanceHistoryRequest();
            inValue.Item = Item;
            inValue.TransactionsPerPage = TransactionsPerPage;
            inValue.TransactionDateMin = TransactionDateMin;
            inValue.TransactionDateMax = TransactionDateMax;
            inValue.Filters = Filters;
            GetBalanceHistoryResponse retVal = ((SwsimV119Soap)(this)).GetBalanceHistory(inValue);
            BalanceHistoryToken = retVal.BalanceHistoryToken;
            TotalTransactions = retVal.TotalTransactions;
            TotalPages = retVal.TotalPages;
            Transactions = retVal.Transactions;
            return retVal.Authenticator;
        }

        public System.Threading.Tasks.Task<GetBalanceHistoryResponse> GetBalanceHistoryAsync(GetBalanceHistoryRequest request)
        {
            return base.Channel.GetBalanceHistoryAsync(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetBalanceHistoryByTokenResponse SwsimV119Soap.GetBalanceHistoryByToken(GetBalanceHistoryByTokenRequest request)
        {
            return base.Channel.GetBalanceHistoryByToken(request);
        }

        public string GetBalanceHistoryByToken(object Item, ref string BalanceHistoryToken, int PageNumber, out int TransactionsPerPage, out int TotalTransactions, out Transaction[] Transactions)
        {
            GetBalanceHistoryByTokenRequest inValue = new GetBalanceHistoryByTokenRequest();
            inValue.Item = Item;
            inValue.BalanceHistoryToken = BalanceHistoryToken;
            inValue.PageNumber = PageNumber;
            GetBalanceHistoryByTokenResponse retVal = ((SwsimV119Soap)(this)).GetBalanceHistoryByToken(inValue);
            BalanceHistoryToken = retVal.BalanceHistoryToken;
            TransactionsPerPage = retVal.TransactionsPerPage;
            TotalTransactions = retVal.TotalTransactions;
            Transactions = retVal.Transactions;
            return retVal.Authenticator;
        }

        public System.Threading.Tasks.Task<GetBalanceHistoryByTokenResponse> GetBalanceHistoryByTokenAsync(GetBalanceHistoryByTokenRequest request)
        {
            return base.Channel.GetBalanceHistoryByTokenAsync(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CancelIndiciumResponse SwsimV119Soap.CancelIndicium(CancelIndiciumRequest request)
        {
            return base.Channel.CancelIndicium(request);
        }

        public string CancelIndicium(object Item, object Item1, System.Nullable<bool> SendEmail)
        {
            CancelIndiciumRequest inValue = new CancelIndiciumRequest();
            inValue.Item = Item;
            inValue.Item1 = Item1;
            inValue.SendEmail = SendEmail;
            CancelIndiciumResponse retVal = ((SwsimV119Soap)(this)).CancelIndicium(inValue);
            return retVal.Authenticator;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<CancelIndiciumResponse> SwsimV119Soap.CancelIndiciumAsync(CancelIndiciumRequest request)
        {
            return base.Channel.CancelIndiciumAsync(request);
        }

        public System.Threading.Tasks.Task<CancelIndiciumResponse> CancelIndiciumAsync(object Item, object Item1, System.Nullable<bool> SendEmail)
        {
            CancelIndiciumRequest inValue = new CancelIndiciumRequest();
            inValue.Item = Item;
            inValue.Item1 = Item1;
            inValue.SendEmail = SendEmail;
            return ((SwsimV119Soap)(this)).CancelIndiciumAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetCodeWordsResponse SwsimV119Soap.SetCodeWords(SetCodeWordsRequest request)
        {
            return base.Channel.SetCodeWords(request);
        }

        public string SetCodeWords(object Item, CodewordType Codeword1Type, string Codeword1, CodewordType Codeword2Type, string Codeword2)
        {
            SetCodeWordsRequest inValue = new SetCodeWordsRequest();
            inValue.Item = Item;
            inValue.Codeword1Type = Codeword1Type;
            inValue.Codeword1 = Codeword1;
            inValue.Codeword2Type = Codeword2Type;
            inValue.Codeword2 = Codeword2;
            SetCodeWordsResponse retVal = ((SwsimV119Soap)(this)).SetCodeWords(inValue);
            return retVal.Authenticator;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<SetCodeWordsResponse> SwsimV119Soap.SetCodeWordsAsync(SetCodeWordsRequest request)
        {
            return base.Channel.SetCodeWordsAsync(request);
        }

        public System.Threading.Tasks.Task<SetCodeWordsResponse> SetCodeWordsAsync(object Item, CodewordType Codeword1Type, string Codeword1, CodewordType Codeword2Type, string Codeword2)
        {
            SetCodeWordsRequest inValue = new SetCodeWordsRequest();
            inValue.Item = Item;
            inValue.Codeword1Type = Codeword1Type;
            inValue.Codeword1 = Codeword1;
            inValue.Codeword2Type = Codeword2Type;
            inValue.Codeword2 = Codeword2;
            return ((SwsimV119Soap)(this)).SetCodeWordsAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetAutoBuyResponse SwsimV119Soap.SetAutoBuy(SetAutoBuyRequest request)
        {
            return base.Channel.SetAutoBuy(request);
        }

        public string SetAutoBuy(object Item, AutoBuySettings AutoBuySettings)
        {
            SetAutoBuyRequest inValue = new SetAutoBuyRequest();
            inValue.Item = Item;
            inValue.AutoBuySettings = AutoBuySettings;
            SetAutoBuyResponse retVal = ((SwsimV119Soap)(this)).SetAutoBuy(inValue);
            return retVal.Authenticator;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<SetAutoBuyResponse> SwsimV119Soap.SetAutoBuyAsync(SetAutoBuyRequest request)
        {
            return base.Channel.SetAutoBuyAsync(request);
        }

        public System.Threading.Tasks.Task<SetAutoBuyResponse> SetAutoBuyAsync(object Item, AutoBuySettings AutoBuySettings)
        {
            SetAutoBuyRequest inValue = new SetAutoBuyRequest();
            inValue.Item = Item;
            inValue.AutoBuySettings = AutoBuySettings;
            return ((SwsimV119Soap)(this)).SetAutoBuyAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        EnumCodeWordTypesResponse SwsimV119Soap.EnumCodeWordTypes(EnumCodeWordTypesRequest request)
        {
            return base.Channel.EnumCodeWordTypes(request);
        }

        public Codeword[] EnumCodeWordTypes()
        {
            EnumCodeWordTypesRequest inValue = new EnumCodeWordTypesRequest();
            EnumCodeWordTypesResponse retVal = ((SwsimV119Soap)(this)).EnumCodeWordTypes(inValue);
            return retVal.CodeWords;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<EnumCodeWordTypesResponse> SwsimV119Soap.EnumCodeWordTypesAsync(EnumCodeWordTypesRequest request)
        {
            return base.Channel.EnumCodeWordTypesAsync(request);
        }

        public System.Threading.Tasks.Task<EnumCodeWordTypesResponse> EnumCodeWordTypesAsync()
        {
            EnumCodeWordTypesRequest inValue = new EnumCodeWordTypesRequest();
            return ((SwsimV119Soap)(this)).EnumCodeWordTypesAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetSupportedCountriesResponse SwsimV119Soap.GetSupportedCountries(GetSupportedCountriesRequest request)
        {
            return base.Channel.GetSupportedCountries(request);
        }

        public string GetSupportedCountries(object Item, out CountryInfo[] CountryInfo)
        {
            GetSupportedCountriesRequest inValue = new GetSupportedCountriesRequest();
            inValue.Item = Item;
            GetSupportedCountriesResponse retVal = ((SwsimV119Soap)(this)).GetSupportedCountries(inValue);
            CountryInfo = retVal.CountryInfo;
            return retVal.Authenticator;
        }

        public System.Threading.Tasks.Task<GetSupportedCountriesResponse> GetSupportedCountriesAsync(GetSupportedCountriesRequest request)
        {
            return base.Channel.GetSupportedCountriesAsync(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ChangePasswordResponse SwsimV119Soap.ChangePassword(ChangePasswordRequest request)
        {
            return base.Channel.ChangePassword(request);
        }

        public string ChangePassword(object Item, string OldPassword, string NewPassword)
        {
            ChangePasswordRequest inValue = new ChangePasswordRequest();
            inValue.Item = Item;
            inValue.OldPassword = OldPassword;
            inValue.NewPassword = NewPassword;
            ChangePasswordResponse retVal = ((SwsimV119Soap)(this)).ChangePassword(inValue);
            return retVal.Authenticator;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ChangePasswordResponse> SwsimV119Soap.ChangePasswordAsync(ChangePasswordRequest request)
        {
            return base.Channel.ChangePasswordAsync(request);
        }

        public System.Threading.Tasks.Task<ChangePasswordResponse> ChangePasswordAsync(object Item, string OldPassword, string NewPassword)
        {
            ChangePasswordRequest inValue = new ChangePasswordRequest();
            inValue.Item = Item;
            inValue.OldPassword = OldPassword;
            inValue.NewPassword = NewPassword;
            return ((SwsimV119Soap)(this)).ChangePasswordAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetNetStampsImagesResponse SwsimV119Soap.GetNetStampsImages(GetNetStampsImagesRequest request)
        {
            return base.Channel.GetNetStampsImages(request);
        }

        public string GetNetStampsImages(object Item, out NetStampsImage[] NetStampsImages)
        {
            GetNetStampsImagesRequest inValue = new GetNetStampsImagesRequest();
            inValue.Item = Item;
            GetNetStampsImagesResponse retVal = ((SwsimV119Soap)(this)).GetNetStampsImages(inValue);
            NetStampsImages = retVal.NetStampsImages;
            return retVal.Authenticator;
        }

        public System.Threading.Tasks.Task<GetNetStampsImagesResponse> GetNetStampsImagesAsync(GetNetStampsImagesRequest request)
        {
            return base.Channel.GetNetStampsImagesAsync(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetChangePlanStatusResponse SwsimV119Soap.GetChangePlanStatus(GetChangePlanStatusRequest request)
        {
            return base.Channel.GetChangePlanStatus(request);
        }

        public string GetChangePlanStatus(object Item, int TransactionID, out PurchaseStatus PurchaseStatus, out string RejectionReason)
        {
            GetChangePlanStatusRequest inValue = new GetChangePlanStatusRequest();
            inValue.Item = Item;
            inValue.TransactionID = TransactionID;
            GetChangePlanStatusResponse retVal = ((SwsimV119Soap)(this)).GetChangePlanStatus(inValue);
            PurchaseStatus = retVal.PurchaseStatus;
            RejectionReason = retVal.RejectionReason;
            return retVal.Authenticator;
        }

        public System.Threading.Tasks.Task<GetChangePlanStatusResponse> GetChangePlanStatusAsync(GetChangePlanStatusRequest request)
        {
            return base.Channel.GetChangePlanStatusAsync(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ResubmitPurchaseResponse SwsimV119Soap.ResubmitPurchase(ResubmitPurchaseRequest request)
        {
            return base.Channel.ResubmitPurchase(request);
        }

        public string ResubmitPurchase(object Item, string ResubmitCookie, out int TransactionID, out decimal ChargedAmount, out decimal PendingAmount, out int WaitIntervalSeconds, out PurchaseStatus PurchaseStatus, out string RejectionReason)
        {
            ResubmitPurchaseRequest inValue = new ResubmitPurchaseRequest();
            inValue.Item = Item;
            inValue.ResubmitCookie = ResubmitCookie;
            ResubmitPurchaseResponse retVal = ((SwsimV119Soap)(this)).ResubmitPurchase(inValue);
            TransactionID = retVal.TransactionID;
            ChargedAmount = retVal.ChargedAmount;
            PendingAmount = retVal.PendingAmount;
            WaitIntervalSeconds = retVal.WaitIntervalSeconds;
            PurchaseStatus = retVal.PurchaseStatus;
            RejectionReason = retVal.RejectionReason;
            return retVal.Authenticator;
        }

        public System.Threading.Tasks.Task<ResubmitPurchaseResponse> ResubmitPurchaseAsync(ResubmitPurchaseRequest request)
        {
            return base.Channel.ResubmitPurchaseAsync(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        EnumNetStampsLayoutsResponse SwsimV119Soap.EnumNetStampsLayouts(EnumNetStampsLayoutsRequest request)
        {
            return base.Channel.EnumNetStampsLayouts(request);
        }

        public string EnumNetStampsLayouts(object Item, out NetStampsLayout[] Layouts)
        {
            EnumNetStampsLayoutsRequest inValue = new EnumNetStampsLayoutsRequest();
            inValue.Item = Item;
            EnumNetStampsLayoutsResponse retVal = ((SwsimV119Soap)(this)).EnumNetStampsLayouts(inValue);
            Layouts = retVal.Layouts;
            return retVal.Authenticator;
        }

        public System.Threading.Tasks.Task<EnumNetStampsLayoutsResponse> EnumNetStampsLayoutsAsync(EnumNetStampsLayoutsRequest request)
        {
            return base.Channel.EnumNetStampsLayoutsAsync(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        EnumCostCodesResponse SwsimV119Soap.EnumCostCodes(EnumCostCodesRequest request)
        {
            return base.Channel.EnumCostCodes(request);
        }

        public string EnumCostCodes(object Item, out cost_code_info_v1[] CostCodes)
        {
            EnumCostCodesRequest inValue = new EnumCostCodesRequest();
            inValue.Item = Item;
            EnumCostCodesResponse retVal = ((SwsimV119Soap)(this)).EnumCostCodes(inValue);
            CostCodes = retVal.CostCodes;
            return retVal.Authenticator;
        }

        public System.Threading.Tasks.Task<EnumCostCodesResponse> EnumCostCodesAsync(EnumCostCodesRequest request)
        {
            return base.Channel.EnumCostCodesAsync(request);
        }

        public string AuthenticateWithTransferAuthenticator(System.Guid integrationID, string transferAuthenticator)
        {
            return base.Channel.AuthenticateWithTransferAuthenticator(integrationID, transferAuthenticator);
        }

        public System.Threading.Tasks.Task<string> AuthenticateWithTransferAuthenticatorAsync(System.Guid integrationID, string transferAuthenticator)
        {
            return base.Channel.AuthenticateWithTransferAuthenticatorAsync(integrationID, transferAuthenticator);
        }

        public void StartPasswordReset(string Username, string Codeword1, string Codeword2, System.Guid IntegrationId)
        {
            base.Channel.StartPasswordReset(Username, Codeword1, Codeword2, IntegrationId);
        }

        public System.Threading.Tasks.Task StartPasswordResetAsync(string Username, string Codeword1, string Codeword2, System.Guid IntegrationId)
        {
            return base.Channel.StartPasswordResetAsync(Username, Codeword1, Codeword2, IntegrationId);
        }

        public void FinishPasswordReset(string Username, string TempPassword, string NewPassword, System.Guid IntegrationId)
        {
            base.Channel.FinishPasswordReset(Username, TempPassword, NewPassword, IntegrationId);
        }

        public System.Threading.Tasks.Task FinishPasswordResetAsync(string Username, string TempPassword, string NewPassword, System.Guid IntegrationId)
        {
            return base.Channel.FinishPasswordResetAsync(Username, TempPassword, NewPassword, IntegrationId);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetCodewordQuestionsResponse SwsimV119Soap.GetCodewordQuestions(GetCodewordQuestionsRequest request)
        {
            return base.Channel.GetCodewordQuestions(request);
        }

        public string GetCodewordQuestions(string Username, System.Guid IntegrationId, out string Codeword2Question)
        {
            GetCodewordQuestionsRequest inValue = new GetCodewordQuestionsRequest();
            inValue.Username = Username;
            inValue.IntegrationId = IntegrationId;
            GetCodewordQuestionsResponse retVal = ((SwsimV119Soap)(this)).GetCodewordQuestions(inValue);
            Codeword2Question = retVal.Codeword2Question;
            return retVal.Codeword1Question;
        }

        public System.Threading.Tasks.Task<GetCodewordQuestionsResponse> GetCodewordQuestionsAsync(GetCodewordQuestionsRequest request)
        {
            return base.Channel.GetCodewordQuestionsAsync(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AuthenticateUserResponse SwsimV119Soap.AuthenticateUser(AuthenticateUserRequest request)
        {
            return base.Channel.AuthenticateUser(request);
        }

        public string AuthenticateUser(Credentials Credentials, out System.DateTime LastLoginTime, out bool ClearCredential, out string LoginBannerText, out bool PasswordExpired, out bool CodewordsSet)
        {
            AuthenticateUserRequest inValue = new AuthenticateUserRequest();
            inValue.Credentials = Credentials;
            AuthenticateUserResponse retVal = ((SwsimV119Soap)(this)).AuthenticateUser(inValue);
            LastLoginTime = retVal.LastLoginTime;
            ClearCredential = retVal.ClearCredential;
            LoginBannerText = retVal.LoginBannerText;
            PasswordExpired = retVal.PasswordExpired;
            CodewordsSet = retVal.CodewordsSet;
            return retVal.Authenticator;
        }

        public System.Threading.Tasks.Task<AuthenticateUserResponse> AuthenticateUserAsync(AuthenticateUserRequest request)
        {
            return base.Channel.AuthenticateUserAsync(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAccountInfoResponse SwsimV119Soap.GetAccountInfo(GetAccountInfoRequest request)
        {
            return base.Channel.GetAccountInfo(request);
        }

        public string GetAccountInfo(object Item, out AccountInfoV59 AccountInfo, out Address Address, out string CustomerEmail, out string AccountStatus, out DateAdvance DateAdvanceConfig, out string VerificationPhoneNumber, out string VerificationPhoneExtension)
        {
            GetAccountInfoRequest inValue = new GetAccountInfoRequest();
            inValue.Item = Item;
            GetAccountInfoResponse retVal = ((SwsimV119Soap)(this)).GetAccountInfo(inValue);
            AccountInfo = retVal.AccountInfo;
            Address = retVal.Address;
            CustomerEmail = retVal.CustomerEmail;
            AccountStatus = retVal.AccountStatus;
            DateAdvanceConfig = retVal.DateAdvanceConfig;
            VerificationPhoneNumber = retVal.VerificationPhoneNumber;
            VerificationPhoneExtension = retVal.VerificationPhoneExtension;
            return retVal.Authenticator;
        }

        public System.Threading.Tasks.Task<GetAccountInfoResponse> GetAccountInfoAsync(GetAccountInfoRequest request)
        {
            return base.Channel.GetAccountInfoAsync(request);
        }
    }
}
