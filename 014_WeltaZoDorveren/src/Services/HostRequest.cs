/*
 * Sends shipping-host requests for one user and turns each reply into an HtmlAgilityPack node that
 * the response classes read. Each public operation asks RequestBuilder for the request text and
 * builds a timestamped .tmp file name under the broker path. It then sends through SendMessage,
 * which times and logs every attempt whether it succeeds or throws, and passes the reply to
 * FormatResponse. For non-TWL users the reply is already markup and is parsed as it is. For TWL
 * users the pipe-delimited reply is split, its status code in field 1 picks a branch, and fields
 * are copied by position into a fixed XML template per request type before parsing. The user,
 * broker and TWL flag are fixed in the constructor and shared by every call, while RequestBuilder
 * can be replaced through its setter at any time.
 */
using System;
using System.Linq;
using System.Text;
using WeltaZo.Plugins;
using System.Data;
using System.Data.SqlClient;
using Domain;
using Domain.Validation;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml;
using System.Collections.Specialized;
using HtmlAgilityPack;
using System.IO;
using WeltaZo.Dorveren.Services.Communication;

namespace WeltaZo.Dorveren.Services
{
    /// <summary>
    /// The only state is the readonly user, broker and TWL flag plus the settable RequestBuilder;
    /// each operation builds its request, file name and template afresh.
    /// </summary>
    public sealed class HostRequest
    {

        #region Constructors

        /// <summary>
        /// Takes the builder from the caller, so it need not match the TWL flag derived from
        /// user.SxeTwl; reply parsing in FormatResponse still follows that flag, not the builder.
        /// </summary>
        public HostRequest(IDorverenUser user, IRequestBuilder requestBuilder)
        {
            this.user = user;
            this.broker = MessageBroker.GetMessageBroker(user);
            // Case-insensitive match, so 'TWL', 'Twl' and 'twl' all set the flag; any other value,
            // including null or empty, leaves it false.
            this.isTwl = string.Compare(user.SxeTwl, "twl", true) == 0;

            this.RequestBuilder = requestBuilder;
        }

        /// <summary>
        /// Picks the builder from the TWL flag, so objects made here always build requests in the
        /// same format that FormatResponse expects back.
        /// </summary>
        public HostRequest(IDorverenUser user)
        {
            this.user = user;
            this.broker = MessageBroker.GetMessageBroker(user);
            this.isTwl = string.Compare(user.SxeTwl, "twl", true) == 0;

            // Non-TWL users get SxeRequestBuilder and TWL users get TwlRequestBuilder.
            if (!isTwl)
                this.RequestBuilder = new SxeRequestBuilder();
            else
                this.RequestBuilder = new TwlRequestBuilder();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Read at call time by every operation, so a builder set after construction takes effect
        /// on the next request.
        /// </summary>
        public IRequestBuilder RequestBuilder { get; set; }

        /// <summary>
        /// Exposes the flag fixed in the constructor; it cannot change for the life of the object.
        /// </summary>
        public bool IsTwl
        {
            get { return isTwl; }
        }

        /// <summary>
        /// Consulted only by the get-order and get-shipping branches of FormatResponse, to choose
        /// between the two positional field layouts.
        /// </summary>
        public TwlMessageFormat TwlVersion
        {
            get
            {
                // The version is chosen by whether Twl.Data.v2.dll is present in the Dorveren folder
                // under the application base. It is read again on each access, not cached.
                var basePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Dorveren");
                var serviceAssemblyLocation = Path.Combine(basePath, "Twl.Data.v2.dll");
                // Version2 if the file exists, Version1 otherwise, including when the Dorveren
                // folder itself is absent.
                if (File.Exists(serviceAssemblyLocation))
                    return TwlMessageFormat.Version2;
                else
                    return TwlMessageFormat.Version1; ;
            }
        }

        #endregion

        #region Private Properties

        /// <summary>
        /// Sends one request through the broker and returns the raw reply text. The finally block
        /// writes a log entry for every attempt, whether it succeeds or throws.
        /// </summary>
        private string SendMessage(string orderNumber, string shipmentNumber, string packageNumber, string action, string requestFile, string request, bool requiresAuthentication)
        {
            // The start time is taken before the authentication check, so the logged duration also
            // covers an attempt that is rejected there.
            DateTime dtStart = DateTime.Now;

            string response = string.Empty;

            try
            {
                // The check runs only when the caller asks for it. A rejection still passes
                // through the finally block and is logged with its message as the response.
                if (requiresAuthentication && !user.IsAuthenticated)
                {
                    throw new Exception("User is not authenticated.");
                }

                // The broker receives the generated .tmp path together with the request text, and
                // its return value is the host reply.
                response = broker.Send(requestFile, request);

                // A null or empty reply is treated as a failure, so callers never receive an empty
                // string from this method.
                if (response == null || response.Length == 0)
                {
                    throw new ArgumentException("No response return from host.", "response");
                }
            }
            catch (Exception e)
            {
                // Replaces the reply with the exception text so the log entry below records why
                // the call failed; the exception then propagates to the caller.
                response = e.Message;
                throw e;
            }
            finally
            {
                DateTime dtCurrentTime = DateTime.Now;
                TimeSpan ts = dtCurrentTime.Subtract(dtStart);
                // Order and shipment are joined as 'order-shipment', so '1234' and '00' log as
                // '1234-00'. The elapsed time is written as text, so a 250 ms call logs '250'.
                LogHelper.Log(
                    dtStart, dtCurrentTime,
                    string.Empty,
                    string.Format("{0}-{1}", orderNumber, shipmentNumber),
                    string.Empty,
                    packageNumber,
                    string.Empty,
                    ts.TotalMilliseconds.ToString(),
                    action,
                    request,
                    response);
            }
            return response;
        }

       
        /// <summary>
        /// Any exception from building HostResponse is turned into one generic communication error,
        /// with the original kept as the inner exception.
        /// </summary>
        private HostResponse GetHostResponse(HtmlNode response)
        {
            try
            {
                return new HostResponse(response);
            }
            catch(Exception e)
            {
                throw new Exception("Communication error. Host returned an invalid or unexpected response.", e);
            }
        }

        #endregion


        /// <summary>
        /// The request file name uses '0' as its order part. The operator name goes in the shipment
        /// slot, so the log's order column reads '-' followed by the name, e.g. '-USER'. In TWL
        /// mode the reply is read by the login branch of FormatResponse.
        /// </summary>
        public IHostResponse Login()
        {
            var request = RequestBuilder.GetLoginRequest(user);

            var requestFileName = GetRequestFileName("0", "login");
            var response = SendMessage(string.Empty, user.SxeUserName, string.Empty, "Login", requestFileName, request, false);

            return GetHostResponse(FormatResponse("login", response));
        }

        /// <summary>
        /// Convenience overload that sends an empty custom value.
        /// </summary>
        public IHostResponse VoidPackage(IOrderIdentifier identifier, string trackingNumber)
        {
            return VoidPackage(identifier, trackingNumber, string.Empty);
        }


        /// <summary>
        /// The reply is read with the 'unship-pkg' template, which echoes this identifier's order
        /// number and suffix back. No package number is logged.
        /// </summary>
        public IHostResponse VoidPackage(IOrderIdentifier identifier, string trackingNumber, string custom) 
        {
            var request = RequestBuilder.GetVoidRequest(user, identifier, trackingNumber, custom);
            return SendRequest(request, "unship-pkg", "VoidPackage", identifier.OrderNumber, identifier.OrderSuffix, string.Empty);
        }

        /// <summary>
        /// Defaults hasBillingOptions to false, and through the next overload defaults custom to
        /// empty.
        /// </summary>
        public IHostResponse ShipPackage(IOrderIdentifier identifier, 
            decimal actualWeight, decimal freightAmount, decimal baseFreightAmount, decimal addOnAmount,
            bool chargeCod, decimal codAmount, decimal codChargeAmount, 
            string trackingNumber, string shipVia, int packageNumber)
        {
            return ShipPackage(identifier, actualWeight, freightAmount, baseFreightAmount, addOnAmount, chargeCod, codAmount, codChargeAmount, trackingNumber, shipVia, packageNumber, false);
        }

        /// <summary>
        /// Defaults custom to empty.
        /// </summary>
        public IHostResponse ShipPackage(IOrderIdentifier identifier,
            decimal actualWeight, decimal freightAmount, decimal baseFreightAmount, decimal addOnAmount,
            bool chargeCod, decimal codAmount, decimal codChargeAmount, 
            string trackingNumber, string shipVia, int packageNumber, bool hasBillingOptions)
        {
            return ShipPackage(identifier, actualWeight, freightAmount, baseFreightAmount, addOnAmount, chargeCod, codAmount, codChargeAmount, trackingNumber, shipVia, packageNumber, hasBillingOptions, string.Empty);
        }

        /// <summary>
        /// The package number is logged as text, so 3 becomes '3'. The request file name carries
        /// only the order number and 'ship-pkg'.
        /// </summary>
        public IHostResponse ShipPackage(IOrderIdentifier identifier,
            decimal actualWeight, decimal freightAmount, decimal baseFreightAmount, decimal addOnAmount,
            bool chargeCod, decimal codAmount, decimal codChargeAmount, string trackingNumber, string shipVia, int packageNumber,
            bool hasBillingOptions,
            string custom)
        {
            var request = RequestBuilder.GetShipPackageRequest(user, identifier, actualWeight, freightAmount, baseFreightAmount, addOnAmount, chargeCod, codAmount, codChargeAmount, trackingNumber, shipVia, packageNumber, hasBillingOptions, custom);
            return SendRequest(request, "ship-pkg", "ShipPackage", identifier.OrderNumber, identifier.OrderSuffix, packageNumber.ToString());
        }

        /// <summary>
        /// Shared path for void, ship-package and ship-order. It names the file from the order
        /// number and request type and sends without requiring authentication. It always passes the
        /// order number and suffix on to FormatResponse so the TWL templates can echo them back.
        /// </summary>
        private IHostResponse SendRequest(string request, string requestType, string action, string orderNumber, string orderSuffix, string packageNumber)
        {
            var requestFileName = GetRequestFileName(orderNumber, requestType);
            var response = SendMessage(orderNumber, orderSuffix, packageNumber, action, requestFileName, request, false);

            return GetHostResponse(FormatResponse(requestType, response, orderNumber, orderSuffix));
        }

        /// <summary>
        /// Defaults hasBillingOptions to false, and through the next overload defaults custom to
        /// empty.
        /// </summary>
        public IHostResponse ShipOrder(IOrderIdentifier identifier, 
            decimal actualWeight, decimal freightAmount, decimal baseFreightAmount, decimal addOnAmount,
            bool chargeCod, decimal codAmount, decimal codChargeAmount, 
            string trackingNumber, string shipVia, int packageNumber)
        {
            return ShipOrder(identifier, actualWeight, freightAmount, baseFreightAmount, addOnAmount, chargeCod, codAmount, codChargeAmount, trackingNumber, shipVia, packageNumber, false);
        }

        /// <summary>
        /// Defaults custom to empty.
        /// </summary>
        public IHostResponse ShipOrder(IOrderIdentifier identifier,
            decimal actualWeight, decimal freightAmount, decimal baseFreightAmount, decimal addOnAmount,
            bool chargeCod, decimal codAmount, decimal codChargeAmount, 
            string trackingNumber, string shipVia, int packageNumber,
            bool hasBillingOptions)
        {
            return ShipOrder(identifier, actualWeight, freightAmount, baseFreightAmount, addOnAmount, chargeCod, codAmount, codChargeAmount, trackingNumber, shipVia, packageNumber, hasBillingOptions, string.Empty);
        }

        /// <summary>
        /// Same flow as the full ShipPackage overload, but the reply is read with the 'ship-ord'
        /// template. No package number is logged even though one is given to the builder.
        /// </summary>
        public IHostResponse ShipOrder(IOrderIdentifier identifier,
            decimal actualWeight, decimal freightAmount, decimal baseFreightAmount, decimal addOnAmount,
            bool chargeCod, decimal codAmount, decimal codChargeAmount, string trackingNumber, string shipVia, int packageNumber,
            bool hasBillingOptions, string custom)
        {
            var request = RequestBuilder.GetShipOrderRequest(user, identifier, actualWeight, freightAmount, baseFreightAmount, addOnAmount, chargeCod, codAmount, codChargeAmount, trackingNumber, shipVia, packageNumber, hasBillingOptions, custom);
            return SendRequest(request, "ship-ord", "ShipOrder", identifier.OrderNumber, identifier.OrderSuffix, string.Empty);
        }

        /// <summary>
        /// Builds TotalizeHostResponse directly from the formatted node, so an exception from its
        /// constructor is not wrapped in the communication error that GetHostResponse adds.
        /// </summary>
        public TotalizeHostResponse Totalize(IOrderIdentifier identifier, bool billotherfl, string shipVia, decimal freightAmount, decimal codChargeAmount, string custom)
        {
            var request = RequestBuilder.GetTotalizeRequest(user, identifier, billotherfl, shipVia, freightAmount, codChargeAmount, custom);

            var requestFileName = GetRequestFileName(identifier.OrderNumber, "totalize");
            var response = SendMessage(identifier.OrderNumber, identifier.OrderSuffix, string.Empty, "Totalize", requestFileName, request, false);

            // The order number and suffix are passed so the TWL totalize branch can write them
            // into a successful reply.
            return new TotalizeHostResponse(FormatResponse("totalize", response, identifier.OrderNumber, identifier.OrderSuffix));
        }

        /// <summary>
        /// Convenience overload that sends an empty custom value.
        /// </summary>
        public OrderHostResponse GetOrder(IOrderIdentifier identifier)
        {
            return GetOrder(identifier, string.Empty);
        }

        /// <summary>
        /// Order values are passed to FormatResponse, but the TWL get-order branch takes orderno
        /// from the reply's package identifier or label data, not from these arguments.
        /// </summary>
        public OrderHostResponse GetOrder(IOrderIdentifier identifier,  string custom)
        {
            var request = RequestBuilder.GetGetOrderRequest(user, identifier, custom);

            var requestFileName = GetRequestFileName(identifier.OrderNumber, "get-order");
            var response = SendMessage(identifier.OrderNumber, identifier.OrderSuffix, string.Empty, "GetOrder", requestFileName, request, false);

            return new OrderHostResponse(FormatResponse("get-order", response, identifier.OrderNumber, identifier.OrderSuffix));
        }

        /// <summary>
        /// Convenience overload that sends an empty custom value.
        /// </summary>
        public OrderHostResponse GetTransfer(IOrderIdentifier identifier)
        {
            return GetTransfer(identifier, string.Empty);
        }

        /// <summary>
        /// FormatResponse is called with the name 'get-transfer' and no order values. The TWL
        /// branch has no case for that name and throws ArgumentException, so only non-TWL replies
        /// become an OrderHostResponse here.
        /// </summary>
        public OrderHostResponse GetTransfer(IOrderIdentifier identifier, string custom)
        {
            var request = RequestBuilder.GetGetTransferRequest(user, identifier, custom);

            var requestFileName = GetRequestFileName(identifier.OrderNumber, "get-transfer");
            var response = SendMessage(identifier.OrderNumber, identifier.OrderSuffix, string.Empty, "GetTransfer", requestFileName, request, false);

            return new OrderHostResponse(FormatResponse("get-transfer", response));
        }

        /// <summary>
        /// Convenience overload that sends an empty custom value.
        /// </summary>
        public OrderHostResponse GetShippingRequest(IOrderIdentifier identifier)
        {
            return GetShippingRequest(identifier, string.Empty);
        }

        /// <summary>
        /// No order values reach FormatResponse here. In the TWL get-shipping branch, the fallback
        /// used when the label data has no pkgid therefore writes empty orderno and ordersuf.
        /// </summary>
        public OrderHostResponse GetShippingRequest(IOrderIdentifier identifier, string custom)
        {
            var request = RequestBuilder.GetGetShippingRequest(user, identifier, custom);

            var requestFileName = GetRequestFileName(identifier.OrderNumber, "get-shipping");
            var response = SendMessage(identifier.OrderNumber, identifier.OrderSuffix, string.Empty, "GetShippingRequest", requestFileName, request, false);

            return new OrderHostResponse(FormatResponse("get-shipping", response));
        }

        /// <summary>
        /// Names follow the pattern {timestamp}.{Cono}.{SxeUserName}.{order}.{request}.tmp under
        /// broker.Path, so order '1234' and request 'get-order' end in '.1234.get-order.tmp'. The
        /// timestamp has millisecond precision, and its 'hh' part is the hour on a 12-hour clock.
        /// </summary>
        private string GetRequestFileName(string orderNumber, string requestName)
        {
            return Path.Combine(broker.Path, string.Format("{0}.{1}.{2}.{3}.{4}.tmp", DateTime.Now.ToString("yyyyMMddhhmmssfff"), user.Cono, user.SxeUserName, orderNumber, requestName));
        }

        /// <summary>
        /// For replies whose TWL template does not need the caller's order number and suffix; both
        /// are passed on as empty strings.
        /// </summary>
        private HtmlNode FormatResponse(string requestName, string response)
        {
            return FormatResponse(requestName, response, string.Empty, string.Empty);
        }

        /// <summary>
        /// Returns the parsed node that the response classes read. In TWL mode the request name
        /// picks a template whose errno starts at 1, and fields are then copied in by position. A
        /// reply that fits none of a case's recognised layouts generally comes back as that bare
        /// template, with errno 1 and empty fields.
        /// </summary>
        private HtmlNode FormatResponse(string requestName, string response, string orderNumber, string orderSuffix)
        {
            if (isTwl == false)
            {
                // Non-TWL replies are already markup, so the request name and order values are
                // ignored.
                return MakeHtmlDocumentNode(response);
            }
            else
            {
                var xDoc = new XmlDocument();
                // Fields are split on '|' and trimmed, and each branch reads the status code from
                // field 1. For example ' x | LS | abc ' becomes 'x', 'LS', 'abc', which the login
                // branch reads as success.
                var data = response.Split('|').Select(x => x.Trim()).ToArray();
                switch (requestName.ToLower())
                {
                    #region LOGIN
                    // 'LS' and 'LF' both fill company and operator and put the last field in
                    // custom; they differ only in errno, '0' versus '1'. Any other code, or a
                    // reply with a single field, returns the template with errno 1 and no company
                    // or operator.
                    case "login":
                        xDoc.LoadXml("<return-login><head><cono></cono><oper></oper><warnmsg></warnmsg><errno>1</errno><custom></custom></head></return-login>");
                        if (data.Length >= 2 && string.Compare(data[1].Trim(), "LS", true) == 0) //LS Login Succeeded
                        {
                            xDoc.SelectSingleNode("//cono").InnerText = user.Cono;
                            xDoc.SelectSingleNode("//oper").InnerText = user.SxeUserName;
                            xDoc.SelectSingleNode("//errno").InnerText = "0";
                            // custom takes the last field, so its position follows the reply's
                            // length rather than a fixed index.
                            xDoc.SelectSingleNode("//custom").InnerText = data[data.Length - 1];

                            return MakeHtmlDocumentNode(xDoc.OuterXml);
                        }
                        else if (data.Length >= 2 && string.Compare(data[1].Trim(), "LF", true) == 0) //LF Login Failed
                        {
                            xDoc.SelectSingleNode("//cono").InnerText = user.Cono;
                            xDoc.SelectSingleNode("//oper").InnerText = user.SxeUserName;
                            xDoc.SelectSingleNode("//errno").InnerText = "1"; // User as not authenticated
                            xDoc.SelectSingleNode("//custom").InnerText = data[data.Length - 1];

                            return MakeHtmlDocumentNode(xDoc.OuterXml);
                        }
                        else
                        {
                            //return error
                            return MakeHtmlDocumentNode(xDoc.OuterXml);
                        }
                    #endregion

                    #region GET_ORDER
                    // A 'GF' status copies errno, warning and custom from fields 2, 3 and 4.
                    // Otherwise an 'OD' reply is read by position, and the layout depends on
                    // TwlVersion. Version 2 has an extra shipto5 at field 8, so every later field
                    // sits one place further on: zip is at 9 versus 8, labeldata at 22 versus 21,
                    // custom at 26 versus 25. Any other status falls through to the bare template.
                    case "get-order":
                        xDoc.LoadXml("<return-get-order><head><cono></cono><oper></oper><whse></whse><orderno></orderno><ordersuf></ordersuf><cust></cust><shipto1></shipto1><shipto2></shipto2><shipto3></shipto3><shipto4></shipto4><shipto5></shipto5><zip></zip><shipviaty></shipviaty><shipviadesc></shipviadesc><transty></transty><email></email><phone></phone><pono></pono><stagecd></stagecd><codfl></codfl><codamt></codamt><hazmat></hazmat><shipinst></shipinst><routedaystop></routedaystop><declcost></declcost><declret></declret><nolines></nolines><chgfreightfl></chgfreightfl><billacct></billacct><addonorder></addonorder><addonpkg></addonpkg><addonperc></addonperc><arsaamt></arsaamt><codcash></codcash><inuseby></inuseby><lastpkg></lastpkg><pkgno></pkgno><curpkgno></curpkgno><totpkgs></totpkgs><prevpkg></prevpkg><warnmsg></warnmsg><errno>1</errno><custom></custom><labeldata></labeldata></head></return-get-order>");
                        if (data.Length >= 4 && string.Compare(data[1].Trim(), "GF", true) == 0)
                        {
                            xDoc.SelectSingleNode("//cono").InnerText = user.Cono;
                            xDoc.SelectSingleNode("//oper").InnerText = user.SxeUserName;
                            // Here errno is whatever code the host sent in field 2, not the
                            // template's 1.
                            xDoc.SelectSingleNode("//errno").InnerText = data[2];
                            xDoc.SelectSingleNode("//warnmsg").InnerText = data[3];
                            xDoc.SelectSingleNode("//custom").InnerText = data[4];

                            return MakeHtmlDocumentNode(xDoc.OuterXml);
                        }
                        else if (TwlVersion == TwlMessageFormat.Version2)
                        {
                            if (data.Length >= 2 && string.Compare(data[1].Trim(), "OD", true) == 0)
                            {
                                xDoc.SelectSingleNode("//cono").InnerText = user.Cono;
                                xDoc.SelectSingleNode("//oper").InnerText = user.SxeUserName;
                                // GetDataElement yields an empty string past the end of the reply,
                                // so a short OD reply leaves later elements blank instead of
                                // throwing.
                                xDoc.SelectSingleNode("//cust").InnerText = GetDataElement(data, 2);
                                xDoc.SelectSingleNode("//shipviaty").InnerText = GetDataElement(data, 3);
                                xDoc.SelectSingleNode("//shipto1").InnerText = GetDataElement(data, 4);
                                xDoc.SelectSingleNode("//shipto2").InnerText = GetDataElement(data, 5);
                                xDoc.SelectSingleNode("//shipto3").InnerText = GetDataElement(data, 6);
                                xDoc.SelectSingleNode("//shipto4").InnerText = GetDataElement(data, 7);
                                xDoc.SelectSingleNode("//shipto5").InnerText = GetDataElement(data, 8);
                                xDoc.SelectSingleNode("//zip").InnerText = GetDataElement(data, 9);

                                var labeldata = GetDataElement(data, 22);
                                xDoc.SelectSingleNode("//labeldata").InnerText = labeldata;

                                // Label data is a '~' list of key=value pairs, so
                                // 'pono=PO1~orderno=1234-00' gives pono 'PO1'. A missing pono key
                                // reads as null and is written as empty.
                                var collection = SplitMultiField(labeldata);
                                xDoc.SelectSingleNode("//pono").InnerText = collection["pono"] ?? string.Empty;

                                // '1234-00-3' splits into three parts and gives orderno '1234-00'
                                // and ordersuf '3'. '1234-00' has only two parts, so orderno comes
                                // from the label data and ordersuf stays empty.
                                var packageIdentifier = GetDataElement(data, 18).Split('-');
                                if (packageIdentifier.Length > 2) //new format: {OrderNumber}-{OrderSuffix}-{PackageNumber}
                                {
                                    xDoc.SelectSingleNode("//orderno").InnerText = packageIdentifier[0] + "-" + packageIdentifier[1]; //concat order number and suffix number using '-' to follow old format
                                    xDoc.SelectSingleNode("//ordersuf").InnerText = packageIdentifier[2];
                                }
                                else
                                {
                                    xDoc.SelectSingleNode("//orderno").InnerText = collection["orderno"]; //include hyphen
                                }
                                xDoc.SelectSingleNode("//codfl").InnerText = GetDataElement(data, 11);
                                // declret and declcost both receive field 12.
                                xDoc.SelectSingleNode("//declret").InnerText = GetDataElement(data, 12);
                                xDoc.SelectSingleNode("//declcost").InnerText = GetDataElement(data, 12);
                                xDoc.SelectSingleNode("//codamt").InnerText = GetDataElement(data, 13);
                                xDoc.SelectSingleNode("//codcash").InnerText = GetDataElement(data, 27);
                                xDoc.SelectSingleNode("//shipinst").InnerText = GetDataElement(data, 14);
                                xDoc.SelectSingleNode("//chgfreightfl").InnerText = GetDataElement(data, 17);
                                // hazmat is 'yes' when field 19 holds any text after trimming, and
                                // 'no' when it is blank or beyond the end of the reply.
                                xDoc.SelectSingleNode("//hazmat").InnerText = GetDataElement(data, 19).Length > 0 ? "yes" : "no";
                                xDoc.SelectSingleNode("//phone").InnerText = GetDataElement(data, 21);
                                xDoc.SelectSingleNode("//lastpkg").InnerText = GetDataElement(data, 16);
                                xDoc.SelectSingleNode("//pkgno").InnerText = GetDataElement(data, 18);
                                xDoc.SelectSingleNode("//curpkgno").InnerText = GetDataElement(data, 23);
                                xDoc.SelectSingleNode("//totpkgs").InnerText = GetDataElement(data, 24);
                                // A successful OD reply always reports errno '0'; the host's
                                // warning, if any, is carried separately in warnmsg.
                                xDoc.SelectSingleNode("//errno").InnerText = "0";

                                xDoc.SelectSingleNode("//warnmsg").InnerText = GetDataElement(data, 25);
                                xDoc.SelectSingleNode("//custom").InnerText = GetDataElement(data, 26);

                                return MakeHtmlDocumentNode(xDoc.OuterXml);
                            }
                        }
                        else
                        {
                            // Version 1 layout has no shipto5, so zip is field 8 and each later
                            // field is one position earlier than in version 2; shipto5 stays
                            // empty.
                            if (data.Length >= 2 && string.Compare(data[1].Trim(), "OD", true) == 0)
                            {
                                xDoc.SelectSingleNode("//cono").InnerText = user.Cono;
                                xDoc.SelectSingleNode("//oper").InnerText = user.SxeUserName;
                                xDoc.SelectSingleNode("//cust").InnerText = GetDataElement(data, 2);
                                xDoc.SelectSingleNode("//shipviaty").InnerText = GetDataElement(data, 3);
                                xDoc.SelectSingleNode("//shipto1").InnerText = GetDataElement(data, 4);
                                xDoc.SelectSingleNode("//shipto2").InnerText = GetDataElement(data, 5);
                                xDoc.SelectSingleNode("//shipto3").InnerText = GetDataElement(data, 6);
                                xDoc.SelectSingleNode("//shipto4").InnerText = GetDataElement(data, 7);
                                xDoc.SelectSingleNode("//zip").InnerText = GetDataElement(data, 8);

                                // Label data sits at field 21 here, against 22 in version 2.
                                var labeldata = GetDataElement(data, 21);
                                xDoc.SelectSingleNode("//labeldata").InnerText = labeldata;

                                var collection = SplitMultiField(labeldata);
                                xDoc.SelectSingleNode("//pono").InnerText = collection["pono"] ?? string.Empty;

                                // Field 17 is the package identifier in this layout, split the
                                // same way as in version 2.
                                var packageIdentifier = GetDataElement(data, 17).Split('-');
                                if (packageIdentifier.Length > 2) //new format: {OrderNumber}-{OrderSuffix}-{PackageNumber}
                                {
                                    xDoc.SelectSingleNode("//orderno").InnerText = packageIdentifier[0] + "-" + packageIdentifier[1]; //concat order number and suffix number using '-' to follow old format
                                    xDoc.SelectSingleNode("//ordersuf").InnerText = packageIdentifier[2];
                                }
                                else
                                {
                                    xDoc.SelectSingleNode("//orderno").InnerText = collection["orderno"]; //include hyphen
                                }

                                xDoc.SelectSingleNode("//codfl").InnerText = GetDataElement(data, 10);
                                xDoc.SelectSingleNode("//declret").InnerText = GetDataElement(data, 11);
                                xDoc.SelectSingleNode("//declcost").InnerText = GetDataElement(data, 11);
                                xDoc.SelectSingleNode("//codamt").InnerText = GetDataElement(data, 12);
                                xDoc.SelectSingleNode("//codcash").InnerText = GetDataElement(data, 26);
                                xDoc.SelectSingleNode("//shipinst").InnerText = GetDataElement(data, 13);
                                xDoc.SelectSingleNode("//chgfreightfl").InnerText = GetDataElement(data, 16);
                                // hazmat is 'yes' when field 18 holds any text after trimming, and
                                // 'no' otherwise.
                                xDoc.SelectSingleNode("//hazmat").InnerText = GetDataElement(data, 18).Length > 0 ? "yes" : "no";
                                xDoc.SelectSingleNode("//phone").InnerText = GetDataElement(data, 20);
                                xDoc.SelectSingleNode("//lastpkg").InnerText = GetDataElement(data, 15);
                                xDoc.SelectSingleNode("//pkgno").InnerText = GetDataElement(data, 17);
                                xDoc.SelectSingleNode("//curpkgno").InnerText = GetDataElement(data, 22);
                                xDoc.SelectSingleNode("//totpkgs").InnerText = GetDataElement(data, 23);
                                xDoc.SelectSingleNode("//errno").InnerText = "0";

                                xDoc.SelectSingleNode("//warnmsg").InnerText = GetDataElement(data, 24);
                                xDoc.SelectSingleNode("//custom").InnerText = GetDataElement(data, 25);

                                return MakeHtmlDocumentNode(xDoc.OuterXml);
                            }
                        }
                        //NOTE: parsing of fields other than above are not neccessary at the moment
                        return MakeHtmlDocumentNode(xDoc.OuterXml);
                    #endregion

                    #region GET_SHIPPING
                    // Uses the get-order root element but a shorter template without labeldata,
                    // lastpkg, pkgno or curpkgno. 'GF' is handled as in get-order. An 'SD' reply
                    // is read by position, and version 2 again shifts every field after shipto4 by
                    // one to make room for shipto5.
                    case "get-shipping":
                        xDoc.LoadXml("<return-get-order><head><cono></cono><oper></oper><whse></whse><orderno></orderno><ordersuf></ordersuf><cust></cust><shipto1></shipto1><shipto2></shipto2><shipto3></shipto3><shipto4></shipto4><shipto5></shipto5><zip></zip><shipviaty></shipviaty><shipviadesc></shipviadesc><transty></transty><email></email><phone></phone><pono></pono><stagecd></stagecd><codfl></codfl><codamt></codamt><hazmat></hazmat><shipinst></shipinst><routedaystop></routedaystop><declcost></declcost><declret></declret><nolines></nolines><chgfreightfl></chgfreightfl><billacct></billacct><addonorder></addonorder><addonpkg></addonpkg><addonperc></addonperc><arsaamt></arsaamt><codcash></codcash><inuseby></inuseby><totpkgs></totpkgs><prevpkg></prevpkg><warnmsg></warnmsg><errno>1</errno><custom></custom></head></return-get-order>");
                        // Same 'GF' handling as get-order: errno, warning and custom come from
                        // fields 2, 3 and 4.
                        if (data.Length >= 4 && string.Compare(data[1].Trim(), "GF", true) == 0)
                        {
                            xDoc.SelectSingleNode("//cono").InnerText = user.Cono;
                            xDoc.SelectSingleNode("//oper").InnerText = user.SxeUserName;
                            xDoc.SelectSingleNode("//errno").InnerText = data[2];
                            xDoc.SelectSingleNode("//warnmsg").InnerText = data[3];
                            xDoc.SelectSingleNode("//custom").InnerText = data[4];

                            return MakeHtmlDocumentNode(xDoc.OuterXml);
                        }
                        else if (TwlVersion == TwlMessageFormat.Version2)
                        {
                            if (data.Length >= 2 && string.Compare(data[1].Trim(), "SD", true) == 0)
                            {
                                xDoc.SelectSingleNode("//cono").InnerText = user.Cono;
                                xDoc.SelectSingleNode("//oper").InnerText = user.SxeUserName;
                                xDoc.SelectSingleNode("//shipviaty").InnerText = GetDataElement(data, 2);
                                xDoc.SelectSingleNode("//shipto1").InnerText = GetDataElement(data, 3);
                                xDoc.SelectSingleNode("//shipto2").InnerText = GetDataElement(data, 4);
                                xDoc.SelectSingleNode("//shipto3").InnerText = GetDataElement(data, 5);
                                xDoc.SelectSingleNode("//shipto4").InnerText = GetDataElement(data, 6);
                                xDoc.SelectSingleNode("//shipto5").InnerText = GetDataElement(data, 7);
                                xDoc.SelectSingleNode("//zip").InnerText = GetDataElement(data, 8);

                                // Field 12 holds '~'-separated key=value pairs. The order fields
                                // and pono are set only when at least three pairs were parsed;
                                // otherwise they stay empty.
                                var collection = SplitMultiField(GetDataElement(data, 12));

                                if (collection.Count >= 3)
                                {
                                    xDoc.SelectSingleNode("//pono").InnerText = collection["pono"];

                                    if (collection["pkgid"] != null)
                                    {
                                        // The first and last hyphen parts are taken. '1234-00'
                                        // gives orderno '1234' and ordersuf '00', and '1234-00-3'
                                        // gives '1234' and '3'. A pkgid without a hyphen uses the
                                        // orderno pair instead.
                                        var orderIdentifier = collection["pkgid"].Split('-');

                                        if (orderIdentifier.Length > 1)
                                        {
                                            xDoc.SelectSingleNode("//orderno").InnerText = orderIdentifier[0];
                                            xDoc.SelectSingleNode("//ordersuf").InnerText = orderIdentifier[orderIdentifier.Length - 1];
                                        }
                                        else
                                        {
                                            xDoc.SelectSingleNode("//orderno").InnerText = collection["orderno"];
                                        }
                                    }
                                    else
                                    {
                                        // Falls back to the caller's values, which are empty
                                        // strings when reached from GetShippingRequest.
                                        xDoc.SelectSingleNode("//orderno").InnerText = orderNumber;
                                        xDoc.SelectSingleNode("//ordersuf").InnerText = orderSuffix;
                                    }
                                }
                                xDoc.SelectSingleNode("//shipinst").InnerText = GetDataElement(data, 9);
                                // hazmat and totpkgs are fixed at 'no' and '1' here, not read from
                                // the reply.
                                xDoc.SelectSingleNode("//hazmat").InnerText = "no";
                                xDoc.SelectSingleNode("//phone").InnerText = GetDataElement(data, 11);

                                xDoc.SelectSingleNode("//totpkgs").InnerText = "1";
                                xDoc.SelectSingleNode("//errno").InnerText = "0";

                                xDoc.SelectSingleNode("//warnmsg").InnerText = GetDataElement(data, 13);
                                xDoc.SelectSingleNode("//custom").InnerText = GetDataElement(data, 14);

                                return MakeHtmlDocumentNode(xDoc.OuterXml);
                            }
                        }
                        else
                        {
                            // Version 1 layout has no shipto5, so zip is field 7, the pairs are at
                            // field 11, and warning and custom are at 12 and 13.
                            if (data.Length >= 2 && string.Compare(data[1].Trim(), "SD", true) == 0)
                            {
                                xDoc.SelectSingleNode("//cono").InnerText = user.Cono;
                                xDoc.SelectSingleNode("//oper").InnerText = user.SxeUserName;
                                xDoc.SelectSingleNode("//shipviaty").InnerText = GetDataElement(data, 2);
                                xDoc.SelectSingleNode("//shipto1").InnerText = GetDataElement(data, 3);
                                xDoc.SelectSingleNode("//shipto2").InnerText = GetDataElement(data, 4);
                                xDoc.SelectSingleNode("//shipto3").InnerText = GetDataElement(data, 5);
                                xDoc.SelectSingleNode("//shipto4").InnerText = GetDataElement(data, 6);
                                xDoc.SelectSingleNode("//zip").InnerText = GetDataElement(data, 7);

                                // Same key=value handling as version 2, one field earlier.
                                var collection = SplitMultiField(GetDataElement(data, 11));

                                if (collection.Count >= 3)
                                {
                                    xDoc.SelectSingleNode("//pono").InnerText = collection["pono"];

                                    if (collection["pkgid"] != null)
                                    {
                                        var orderIdentifier = collection["pkgid"].Split('-');

                                        if (orderIdentifier.Length > 1)
                                        {
                                            xDoc.SelectSingleNode("//orderno").InnerText = orderIdentifier[0];
                                            xDoc.SelectSingleNode("//ordersuf").InnerText = orderIdentifier[orderIdentifier.Length - 1];
                                        }
                                        else
                                        {
                                            xDoc.SelectSingleNode("//orderno").InnerText = collection["orderno"];
                                        }
                                    }
                                    else
                                    {
                                        xDoc.SelectSingleNode("//orderno").InnerText = orderNumber;
                                        xDoc.SelectSingleNode("//ordersuf").InnerText = orderSuffix;
                                    }
                                }
                                xDoc.SelectSingleNode("//shipinst").InnerText = GetDataElement(data, 8);
                                // Fixed values again: hazmat 'no' and totpkgs '1'.
                                xDoc.SelectSingleNode("//hazmat").InnerText = "no";
                                xDoc.SelectSingleNode("//phone").InnerText = GetDataElement(data, 10);

                                xDoc.SelectSingleNode("//totpkgs").InnerText = "1";
                                xDoc.SelectSingleNode("//errno").InnerText = "0";

                                xDoc.SelectSingleNode("//warnmsg").InnerText = GetDataElement(data, 12);
                                xDoc.SelectSingleNode("//custom").InnerText = GetDataElement(data, 13);

                                return MakeHtmlDocumentNode(xDoc.OuterXml);
                            }
                        }


                        //NOTE: parsing of fields other than above are not neccessary at the moment
                        return MakeHtmlDocumentNode(xDoc.OuterXml);
                    #endregion

                    #region SHIP_PACKAGE
                    // 'GF' copies errno, warning and custom from fields 2 to 4. 'SA' is an answer
                    // whose field 3 says whether it is an error. Any other status leaves the
                    // template with errno 1 and no company or operator.
                    case "ship-pkg":
                        xDoc.LoadXml("<return-ship-pkg><head><cono></cono><oper></oper><orderno></orderno><ordersuf></ordersuf><codamt></codamt><addonamt></addonamt><warnmsg></warnmsg><errno>1</errno><custom></custom></head></return-ship-pkg>");
                        if (data.Length >= 4 && string.Compare(data[1].Trim(), "GF", true) == 0)
                        {
                            xDoc.SelectSingleNode("//cono").InnerText = user.Cono;
                            xDoc.SelectSingleNode("//oper").InnerText = user.SxeUserName;
                            xDoc.SelectSingleNode("//errno").InnerText = data[2];
                            xDoc.SelectSingleNode("//warnmsg").InnerText = data[3];
                            xDoc.SelectSingleNode("//custom").InnerText = data[4];

                            return MakeHtmlDocumentNode(xDoc.OuterXml);
                        }
                        else if (data.Length >= 2 && string.Compare(data[1].Trim(), "SA", true) == 0)
                        {
                            // Comparison is case-insensitive, so 'YES' also marks an error.
                            if (string.Compare(data[3], "yes", true) == 0)
                            {
                                var codePattern = @"\[([\d]+)\]";
                                // Takes the first bracketed number, so a field 4 of 'Package
                                // closed [42]' gives errno '42'. With no bracketed number, errno
                                // falls back to '1'. Order fields and custom stay empty in this
                                // case.
                                var errorCode = Regex.Match(data[4], codePattern).Groups[1].Value;

                                xDoc.SelectSingleNode("//cono").InnerText = user.Cono;
                                xDoc.SelectSingleNode("//oper").InnerText = user.SxeUserName;
                                xDoc.SelectSingleNode("//warnmsg").InnerText = data[4];
                                xDoc.SelectSingleNode("//errno").InnerText = string.IsNullOrEmpty(errorCode) ? "1" : errorCode;

                                return MakeHtmlDocumentNode(xDoc.OuterXml);
                            }

                            xDoc.SelectSingleNode("//cono").InnerText = user.Cono;
                            xDoc.SelectSingleNode("//oper").InnerText = user.SxeUserName;
                            xDoc.SelectSingleNode("//orderno").InnerText = orderNumber;
                            xDoc.SelectSingleNode("//ordersuf").InnerText = orderSuffix;
                            // On success the COD amount comes from field 2 and the add-on amount
                            // is always '0'. The warning is copied only when a fifth field exists.
                            xDoc.SelectSingleNode("//codamt").InnerText = data[2];
                            xDoc.SelectSingleNode("//addonamt").InnerText = "0";
                            if (data.Length >= 5)
                            {
                                xDoc.SelectSingleNode("//warnmsg").InnerText = data[4];
                            }
                            xDoc.SelectSingleNode("//errno").InnerText = "0";
                            // custom takes the last field, which may be the same field as the
                            // warning when the reply has exactly five fields.
                            xDoc.SelectSingleNode("//custom").InnerText = data[data.Length - 1];
                        }
                        //NOTE: parsing of fields other than above are not neccessary at the moment
                        return MakeHtmlDocumentNode(xDoc.OuterXml);
                    #endregion

                    #region SHIP_ORDER
                    // Same status codes and field positions as ship-pkg, written into the
                    // return-ship-order template.
                    case "ship-ord":
                        xDoc.LoadXml("<return-ship-order><head><cono></cono><oper></oper><orderno></orderno><ordersuf></ordersuf><codamt></codamt><addonamt></addonamt><warnmsg></warnmsg><errno>1</errno><custom></custom></head></return-ship-order>");
                        if (data.Length >= 4 && string.Compare(data[1].Trim(), "GF", true) == 0)
                        {
                            xDoc.SelectSingleNode("//cono").InnerText = user.Cono;
                            xDoc.SelectSingleNode("//oper").InnerText = user.SxeUserName;
                            xDoc.SelectSingleNode("//errno").InnerText = data[2];
                            xDoc.SelectSingleNode("//warnmsg").InnerText = data[3];
                            xDoc.SelectSingleNode("//custom").InnerText = data[4];

                            return MakeHtmlDocumentNode(xDoc.OuterXml);
                        }
                        else if (data.Length >= 2 && string.Compare(data[1].Trim(), "SA", true) == 0)
                        {
                            if (string.Compare(data[3], "yes", true) == 0)
                            {
                                var codePattern = @"\[([\d]+)\]";
                                // Same bracketed-number rule as ship-pkg: '[42]' gives errno '42',
                                // and no match gives '1'.
                                var errorCode = Regex.Match(data[4], codePattern).Groups[1].Value;

                                xDoc.SelectSingleNode("//cono").InnerText = user.Cono;
                                xDoc.SelectSingleNode("//oper").InnerText = user.SxeUserName;
                                xDoc.SelectSingleNode("//warnmsg").InnerText = data[4];
                                xDoc.SelectSingleNode("//errno").InnerText = string.IsNullOrEmpty(errorCode) ? "1" : errorCode;

                                return MakeHtmlDocumentNode(xDoc.OuterXml);
                            }

                            xDoc.SelectSingleNode("//cono").InnerText = user.Cono;
                            xDoc.SelectSingleNode("//oper").InnerText = user.SxeUserName;
                            xDoc.SelectSingleNode("//orderno").InnerText = orderNumber;
                            xDoc.SelectSingleNode("//ordersuf").InnerText = orderSuffix;
                            xDoc.SelectSingleNode("//codamt").InnerText = data[2];
                            xDoc.SelectSingleNode("//addonamt").InnerText = "0";
                            if (data.Length >= 5)
                            {
                                xDoc.SelectSingleNode("//warnmsg").InnerText = data[4];
                            }

                            xDoc.SelectSingleNode("//errno").InnerText = "0";
                            // custom is the last field, as in ship-pkg.
                            xDoc.SelectSingleNode("//custom").InnerText = data[data.Length - 1];
                        }
                        //NOTE: parsing of fields other than above are not neccessary at the moment
                        return MakeHtmlDocumentNode(xDoc.OuterXml);
                    #endregion

                    #region UNSHIP_PACKAGE
                    // Company, operator and the caller's order number and suffix are filled before
                    // the status is checked, so they appear in both the 'GF' reply and the normal
                    // one.
                    case "unship-pkg":
                        xDoc.LoadXml("<return-unship-pkg><head><cono></cono><oper></oper><orderno></orderno><ordersuf></ordersuf><warnmsg></warnmsg><errno>1</errno><custom></custom></head></return-unship-pkg>");
                        xDoc.SelectSingleNode("//cono").InnerText = user.Cono;
                        xDoc.SelectSingleNode("//oper").InnerText = user.SxeUserName;
                        xDoc.SelectSingleNode("//orderno").InnerText = orderNumber;
                        xDoc.SelectSingleNode("//ordersuf").InnerText = orderSuffix;

                        if (string.Compare(data[1].Trim(), "GF", true) == 0)
                        {
                            xDoc.SelectSingleNode("//errno").InnerText = data[2];
                            xDoc.SelectSingleNode("//warnmsg").InnerText = data[3];
                            xDoc.SelectSingleNode("//custom").InnerText = data[4];
                            return MakeHtmlDocumentNode(xDoc.OuterXml);
                        }
                        // In a non-GF reply, field 3 equal to 'yes' in any case gives errno '1',
                        // and any other value gives '0'. Warning and custom come from fields 4 and
                        // 5 rather than from the last field.
                        xDoc.SelectSingleNode("//errno").InnerText = string.Compare(data[3].Trim(), "yes", true) == 0 ? "1" : "0";
                        xDoc.SelectSingleNode("//warnmsg").InnerText = data[4];
                        xDoc.SelectSingleNode("//custom").InnerText = data[5];

                        return MakeHtmlDocumentNode(xDoc.OuterXml);
                    #endregion

                    #region TOTALIZE
                    // 'GF' is handled as elsewhere. Any other reply with at least two fields is
                    // taken as success without checking its status code. The COD amount comes from
                    // field 2, the warning from field 6 when present, and custom from the last
                    // field.
                    case "totalize":
                        xDoc.LoadXml("<return-totalize><head><cono></cono><oper></oper><orderno></orderno><ordersuf></ordersuf><codamt></codamt><addonamt></addonamt><warnmsg></warnmsg><errno>1</errno><custom></custom></head></return-totalize>");
                        if (data.Length >= 4 && string.Compare(data[1].Trim(), "GF", true) == 0)
                        {
                            xDoc.SelectSingleNode("//cono").InnerText = user.Cono;
                            xDoc.SelectSingleNode("//oper").InnerText = user.SxeUserName;
                            xDoc.SelectSingleNode("//errno").InnerText = data[2];
                            xDoc.SelectSingleNode("//warnmsg").InnerText = data[3];
                            xDoc.SelectSingleNode("//custom").InnerText = data[4];

                            return MakeHtmlDocumentNode(xDoc.OuterXml);
                        }
                        else if (data.Length >= 2)
                        {
                            xDoc.SelectSingleNode("//cono").InnerText = user.Cono;
                            xDoc.SelectSingleNode("//oper").InnerText = user.SxeUserName;
                            xDoc.SelectSingleNode("//orderno").InnerText = orderNumber;
                            xDoc.SelectSingleNode("//ordersuf").InnerText = orderSuffix;
                            xDoc.SelectSingleNode("//codamt").InnerText = data[2];
                            xDoc.SelectSingleNode("//addonamt").InnerText = "0";
                            if (data.Length >= 7)
                            {
                                xDoc.SelectSingleNode("//warnmsg").InnerText = data[6];
                            }

                            xDoc.SelectSingleNode("//errno").InnerText = "0";
                            xDoc.SelectSingleNode("//custom").InnerText = data[data.Length - 1];
                        }
                        //NOTE: parsing of fields other than above are not neccessary at the moment
                        return MakeHtmlDocumentNode(xDoc.OuterXml);
                    #endregion

                    // Names are lower-cased before matching, so 'LOGIN' also works. Any name
                    // without a case, including 'get-transfer', throws ArgumentException.
                    default:
                        throw new ArgumentException("Unknown TWL request", "requestName");
                }
            }
        }

        /// <summary>
        /// Each key is an opening tag, and inserting a slash after its first character makes the
        /// matching closing tag. An entry for the cono tag with value '1' is written as a cono
        /// element holding 1. Entries appear between header and footer in the dictionary's
        /// enumeration order.
        /// </summary>
        private HtmlNode MakeMarkUp(IDictionary<string, string> TWLDictionary, string header, string footer)
        {
            var sb = new StringBuilder();
            
            sb.Append(header);
            foreach (var item in TWLDictionary)
            {
                sb.Append(item.Key);
                sb.Append(item.Value);
                sb.Append(item.Key.Insert(1, "/"));
            }
            sb.Append(footer);

            return MakeHtmlDocumentNode(sb.ToString());
        }

        /// <summary>
        /// The default delimiter '~' is the separator used in TWL label data.
        /// </summary>
        private NameValueCollection SplitMultiField(string item)
        {
            return SplitMultiField(item, '~');
        }

        /// <summary>
        /// Null or empty input gives an empty collection, and pieces without '=' are skipped. Keys
        /// and values are trimmed, and for 'a=b=c' only 'b' is kept as the value of 'a'.
        /// NameValueCollection.Add appends repeated keys, so 'pono=1~pono=2' reads back as '1,2'.
        /// An absent key reads as null.
        /// </summary>
        private NameValueCollection SplitMultiField(string item, char delimiter)
        {
            NameValueCollection collection = new NameValueCollection();
            if (item == null || item.Length == 0)
                return collection;

            string[] elements = item.Split(delimiter);
            if (elements.Length == 0)
                return collection;
            for (int i = 0; i < elements.Length; i++)
            {
                if (elements[i].IndexOf("=") > -1)
                {
                    string[] paire = elements[i].Split('=');
                    collection.Add(paire[0].Trim(), paire[1].Trim());
                }
            }
            return collection;
        }

        /// <summary>
        /// Optional lookup: a position past the end yields an empty string.
        /// </summary>
        private string GetDataElement(string[] data, int index)
        {
            return GetDataElement(data, index, false);
        }

        /// <summary>
        /// Null data, or an index at or beyond the length, yields an empty string, or an
        /// ArgumentException naming the index when required is true. Present fields are returned
        /// trimmed.
        /// </summary>
        private string GetDataElement(string[] data, int index, bool required)
        {
            if (data == null || index >= data.Length)
            {
                if (required)
                    throw new ArgumentException(string.Format("Required data element for index: {0} is missing.", index));

                return string.Empty;
            }
            return data[index].Trim();
        }

        /// <summary>
        /// Joins with '|' and adds a trailing '|', so 'a' and 'b' become 'a|b|'.
        /// </summary>
        private static string MakePipeDelimitedAndPipeTerminated(string[] items)
        {
            return string.Join("|", items) + "|";
        }

        /// <summary>
        /// HtmlAgilityPack parses leniently and returns the document root. Both host markup and the
        /// filled XML templates are therefore handed on as HTML nodes.
        /// </summary>
        private HtmlNode MakeHtmlDocumentNode(string markup)
        {
            var htmlDocument = new HtmlDocument();
            htmlDocument.LoadHtml(markup);
            return htmlDocument.DocumentNode;
        }

        #region Class Members

        /// <summary>
        /// Supplies the company number, operator name and authentication state used by requests,
        /// file names, log entries and TWL templates.
        /// </summary>
        readonly IDorverenUser user;
        const string fileHeader = "<xml version=1.0>";
        /// <summary>
        /// Obtained once per object from MessageBroker.GetMessageBroker for this user. Its Path is
        /// the folder for request file names, and its Send carries every request.
        /// </summary>
        private readonly MessageBroker broker;
        /// <summary>
        /// Fixed in the constructor. In FormatResponse it chooses between direct markup parsing and
        /// the TWL field mapping.
        /// </summary>
        private readonly bool isTwl;

        #endregion
    }
}
