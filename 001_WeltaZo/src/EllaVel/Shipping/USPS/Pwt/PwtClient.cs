/*
 * Builds XML requests for USPS Web Tools rating, label transactions (eVS or its certify variant),
 * SCAN forms and cancellations, sends each one as a GET query through CallWebToolsApi2, and maps
 * the XML reply into a result object. Each public call loads a string template into an
 * XmlDocument, fills elements by tag name, and clones template children for repeated entries
 * before removing the template. It then checks the reply for an Error element before reading any
 * fields. Credentials come from the caller or, when those are empty, from an id:password
 * connection string. One HTTP client per environment is created lazily and kept in static fields,
 * and slow calls are appended to log files that rotate on a configured interval.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Security.AntiXss;
using System.Xml;

using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources;
using bfo;

namespace EllaVel.Shipping.USPS.Pwt
{
    /// <summary>
    /// Static-only helper: every public entry point builds a request document, passes it through
    /// CallWebToolsApi2 and turns the reply into a success or error result without throwing for
    /// service-side errors.
    /// </summary>
    internal class PwtClient
    {
        /// <summary>
        /// Lazily created by GetClient and then reused for every staging call for the life of the
        /// process.
        /// </summary>
        private static HttpClient _stagingClient;
        /// <summary>
        /// Lazily created by GetClient and then reused for every non-staging call; like the staging
        /// client, it keeps the timeout that was read when it was created.
        /// </summary>
        private static HttpClient _productionClient;
        
        #region Constants

        /// <summary>
        /// Base address for the production client; each request appends only a query string
        /// ("?API=...&amp;XML=...") to it.
        /// </summary>
        private static readonly Uri ProductionServiceUri = new Uri("https://secure.shippingapis.com/ShippingAPI.dll");
        private static readonly Uri StagingServiceUri = new Uri("https://stg-secure.shippingapis.com/ShippingAPI.dll");

        /// <summary>
        /// Connection-string name consulted by the string-argument credential overloads, which the
        /// rate call uses when no explicit id or password is given.
        /// </summary>
        private static readonly string PwtConnectionName = "Pwt.Api.Rate";
        /// <summary>
        /// Connection-string name consulted by the PwtAccountProperties credential overloads, which
        /// the transaction, scan and cancel calls use.
        /// </summary>
        private static readonly string PwtConnectionName2 = "Pwt.Api.Ship";

        #endregion
        #region Fields

        /// <summary>
        /// Copied into PwtScanResult.SenderId on each successful scan; it is never sent in a
        /// request by this class.
        /// </summary>
        public static string ApiCredentialId = "PS3152";
        
        #endregion

        /// <summary>
        /// Private so the class cannot be instantiated; every member is reached statically.
        /// </summary>
        private PwtClient()
        {
        }

        #region Static methods
        
        /// <summary>
        /// Passes null credentials, so ValidateWebToolsId/Pw fall back to the "Pwt.Api.Rate"
        /// connection string.
        /// </summary>
        public static PwtRateResult CallRateApiV4(
            PwtRateRequest request,
            PwtPackageDetails piece,
            PwtTransactionMode mode)
        {
            return CallRateApiV4Internal(request, piece, mode, null, null);
        }

        /// <summary>
        /// Uses the account's WebTools id and password; if either is empty, the string overloads
        /// fall back to the "Pwt.Api.Rate" connection string for that value.
        /// </summary>
        public static PwtRateResult CallRateApiV4(
            PwtRateRequest request,
            PwtPackageDetails piece,
            PwtAccountProperties properties)
        {
            return CallRateApiV4Internal(request, piece, properties.TransactionMode, properties.WebToolsID, properties.WebToolsPW);
        }

        /// <summary>
        /// Fills a single-package RateV4 template, calls the service and returns either the first
        /// Error's Number and Description or the first Rate and Zone plus an optional commitment.
        /// </summary>
        private static PwtRateResult CallRateApiV4Internal(
            PwtRateRequest request,
            PwtPackageDetails piece,
            PwtTransactionMode mode,
            string webToolsId,
            string webToolsPw)
        {
            // The SpecialService element is left empty, and Package ID is fixed at 1, so each call
            // rates exactly one piece.
            var xml = "\r\n" +
                      "<RateV4Request USERID=\"\" PASSWORD=\"\">\r\n" +
                      "<Revision>2</Revision>\r\n" +
                      "<Package ID=\"1\">\r\n" +
                      "<Service></Service>\r\n" +
                      "<FirstClassMailType></FirstClassMailType>\r\n" +
                      "<ZipOrigination></ZipOrigination>\r\n" +
                      "<ZipDestination></ZipDestination>\r\n" +
                      "<Pounds></Pounds>\r\n" +
                      "<Ounces></Ounces>\r\n" +
                      "<Container></Container>\r\n" +
                      "<Size></Size>\r\n" +
                      "<Width></Width>\r\n" +
                      "<Length></Length>\r\n" +
                      "<Height></Height>\r\n" +
                      "<Girth></Girth>\r\n" +
                      "<Value></Value>\r\n" +
                      "<SpecialServices>\r\n" +
                      "<SpecialService></SpecialService>\r\n" +
                      "</SpecialServices>\r\n" +
                      "</Package>\r\n" +
                      "</RateV4Request>";

            var doc = new XmlDocument();
            doc.LoadXml(xml);
            // Attribute 0 is USERID and attribute 1 is PASSWORD, in the order they appear in the
            // template.
            doc.FirstChild.Attributes[0].Value = ValidateWebToolsId(webToolsId);
            doc.FirstChild.Attributes[1].Value = ValidateWebToolsPw(webToolsPw);
            // Each GetElementsByTagName(...)[0] relies on the template containing exactly one
            // element with that name.
            doc.GetElementsByTagName("Service")[0].InnerText = request.MailPieceDescription;
            doc.GetElementsByTagName("FirstClassMailType")[0].InnerText = request.MailPieceShape;
            doc.GetElementsByTagName("ZipOrigination")[0].InnerText = request.OriginZip;
            doc.GetElementsByTagName("ZipDestination")[0].InnerText = request.DestinationZip;
            doc.GetElementsByTagName("Pounds")[0].InnerText = piece.WholePounds;
            doc.GetElementsByTagName("Ounces")[0].InnerText = piece.RemainingOunces;
            doc.GetElementsByTagName("Container")[0].InnerText = piece.PriorityShape;
            doc.GetElementsByTagName("Size")[0].InnerText = piece.PackageSize;
            doc.GetElementsByTagName("Width")[0].InnerText = piece.PackageWidth;
            doc.GetElementsByTagName("Length")[0].InnerText = piece.PackageLength;
            doc.GetElementsByTagName("Height")[0].InnerText = piece.PackageHeight;
            doc.GetElementsByTagName("Girth")[0].InnerText = piece.Girth;
            doc.GetElementsByTagName("Value")[0].InnerText = piece.MonetaryValue;

            // A timeout or non-success HTTP status surfaces here as an exception from
            // CallWebToolsApi2 rather than as a failed result.
            XmlDocument result = CallWebToolsApi2(PwtCommand.RateV4, doc, mode);
            // A null reply is turned into an error result with number "-1"; the scan, cancel and
            // transaction calls handle it the same way.
            if (result == null)
            {
                return new PwtRateResult { IsSuccess = false, ErrorNumber = "-1", ErrorDescription = "No response from USPS Web Tools" };
            }

            System.Xml.XmlNodeList errors = result.GetElementsByTagName("Error");
            // An Error anywhere in the reply wins; its first Number and Description are returned,
            // and no rate fields are read.
            if (errors != null && errors.Count > 0)
            {
                return new PwtRateResult { IsSuccess = false, ErrorNumber = result.GetElementsByTagName("Number")[0].InnerText, ErrorDescription = result.GetElementsByTagName("Description")[0].InnerText };
            }

            // Rate and Zone are read unconditionally, so a reply missing either element throws
            // here instead of returning a failed result.
            var pwtResult = new PwtRateResult
            {
                IsSuccess = true,
                TotalPostage = result.GetElementsByTagName("Rate")[0].InnerText,
                Zone = result.GetElementsByTagName("Zone")[0].InnerText
            };

            System.Xml.XmlNodeList commitmentNames = result.GetElementsByTagName("CommitmentName");
            System.Xml.XmlNodeList commitmentDates = result.GetElementsByTagName("CommitmentDate");
            // The commitment is filled only when a CommitmentName exists; its Date stays null when
            // no CommitmentDate is present.
            if (commitmentNames != null && commitmentNames.Count > 0)
            {
                pwtResult.Commitment = new PwtCommitment
                { 
                    Name = commitmentNames[0].InnerText, 
                    Date = commitmentDates != null && commitmentDates.Count > 0 ? commitmentDates[0].InnerText : null 
                };
            }

            return pwtResult;
        }

        /// <summary>
        /// Builds an eVS label request (or eVSCertify in Test mode), adds optional sections by
        /// account type and customs contents, then reads tracking, postage, label images and
        /// per-service fees from the reply.
        /// </summary>
        public static PwtTransactionResult CallTransactionApi(
            Address sender,
            Address from,
            Address to,
            PwtRateRequest request,
            PwtPackageDetails piece,
            PwtAccountProperties properties,
            App.Shipping.Support.ShipmentReferenceLookup accessorial,
            PwtTransactionContents contents)
        {
            // Unlike the other templates, these roots carry an xmlns:xsi declaration as attribute
            // 0, which shifts USERID and PASSWORD to attributes 1 and 2.
            var serviceRequest = "<eVSRequest  xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" USERID=\"\" PASSWORD=\"\">";
            var certifyRequest = "<eVSCertifyRequest  xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" USERID=\"\" PASSWORD=\"\">";

            // Shared body for both root elements; fixed values such as Option, Revision,
            // ReceiptOption, ImageType "None" and HoldForManifest are baked in, and later steps
            // overwrite or remove some of them.
            string transactionCore = "<Option>1</Option>\r\n" +
                                      "  <Revision>2</Revision>\r\n" +
                                      "  <FromName></FromName>\r\n" +
                                      "  <FromFirm></FromFirm>\r\n" +
                                      "  <FromAddress1></FromAddress1>\r\n" +
                                      "  <FromAddress2></FromAddress2>\r\n" +
                                      "  <FromCity></FromCity>\r\n" +
                                      "  <FromState></FromState>\r\n" +
                                      "  <FromZip5></FromZip5>\r\n" +
                                      "  <FromZip4></FromZip4>\r\n" +
                                      "  <FromPhone></FromPhone>\r\n" +
                                      "  <POZipCode></POZipCode>\r\n" +
                                      "  <AllowNonCleansedOriginAddr>true</AllowNonCleansedOriginAddr>\r\n" +
                                      "  <ToName></ToName>\r\n" +
                                      "  <ToFirm></ToFirm>\r\n" +
                                      "  <ToAddress1></ToAddress1>\r\n" +
                                      "  <ToAddress2></ToAddress2>\r\n" +
                                      "  <ToCity></ToCity>\r\n" +
                                      "  <ToState></ToState>\r\n" +
                                      "  <ToZip5></ToZip5>\r\n" +
                                      "  <ToZip4></ToZip4>\r\n" +
                                      "  <ToPhone></ToPhone>\r\n" +
                                      "  <POBox></POBox>\r\n" +
                                      "  <AllowNonCleansedDestAddr>true</AllowNonCleansedDestAddr>\r\n" +
                                      "  <WeightInOunces></WeightInOunces>\r\n" +
                                      "  <ServiceType></ServiceType>\r\n" +
                                      "  <Container></Container>\r\n" +
                                      "  <Width></Width>\r\n" +
                                      "  <Length></Length>\r\n" +
                                      "  <Height></Height>\r\n" +
                                      "  <Machinable></Machinable>\r\n" +
                                      "  <ProcessingCategory></ProcessingCategory>\r\n" +
                                      "  <PriceOptions></PriceOptions>\r\n" +
                                      "  <InsuredAmount></InsuredAmount>\r\n" +
                                      "  <AddressServiceRequested>true</AddressServiceRequested>\r\n" +

                                      "  <ExpressMailOptions>\r\n" +
                                      "    <DeliveryOption></DeliveryOption>\r\n" +
                                      "    <WaiverOfSignature></WaiverOfSignature>\r\n" +
                                      "    <eSOFAllowed></eSOFAllowed>\r\n" +
                                      "  </ExpressMailOptions>\r\n" +

                                      "  <ShipDate></ShipDate>\r\n" +
                                      "  <CustomerRefNo></CustomerRefNo>\r\n" +
                                      "  <CustomerRefNo2></CustomerRefNo2>\r\n" +
                                      "  <ExtraServices>\r\n" +
                                      "    <ExtraService></ExtraService>\r\n" +
                                      "  </ExtraServices>\r\n" +

                                      "  <HoldForPickup></HoldForPickup>\r\n" +
                                      "  <OpenDistribute></OpenDistribute>\r\n" +
                                      "  <PermitNumber></PermitNumber>\r\n" +
                                      "  <PermitZIPCode></PermitZIPCode>\r\n" +
                                      "  <PermitHolderName></PermitHolderName>\r\n" +
                                      "  <CRID></CRID>\r\n" +

                                      "  <VendorCode>8910</VendorCode>\r\n" +
                                      "  <VendorProductVersionNumber>05.02.00</VendorProductVersionNumber>\r\n" +
                                      "  <SenderName></SenderName>\r\n" +
                                      "  <SenderEMail></SenderEMail>\r\n" +
                                      "  <RecipientName></RecipientName>\r\n" +
                                      "  <RecipientEMail></RecipientEMail>\r\n" +

                                      "  <ReceiptOption>None</ReceiptOption>\r\n" +
                                      "  <ImageType>None</ImageType>\r\n" +
                                      "  <HoldForManifest>Y</HoldForManifest>\r\n" +
                                      "  <NineDigitRoutingZip></NineDigitRoutingZip>\r\n" +

                                      "  <Content>\r\n" +
                                      "    <ContentType></ContentType>\r\n" +
                                      "    <ContentDescription></ContentDescription>\r\n" +
                                      "  </Content>\r\n" +

                                      "  <CustomsContentType></CustomsContentType>\r\n" +
                                      "  <ContentComments></ContentComments>\r\n" +
                                      "  <AESITN></AESITN>\r\n" +
                                      "  <ImportersContact></ImportersContact>\r\n" +
                                      "  <ExportersContact></ExportersContact>\r\n" +
                                      "  <LicenseNumber></LicenseNumber>\r\n" +

                                      "  <NonDeliveryOption>RETURN</NonDeliveryOption>\r\n";

            var closeRequest = "</eVSRequest>";
            var closeCertify = "</eVSCertifyRequest>";

            var doc = new XmlDocument();
            // Test mode selects the certify root here and the EVSCertify command below; the two
            // checks must stay in step or the root would not match the API name.
            if (properties.TransactionMode == PwtTransactionMode.Test)
            {
                doc.LoadXml(certifyRequest + transactionCore + closeCertify);
            }
            else
            {
                doc.LoadXml(serviceRequest + transactionCore + closeRequest);
            }

            // Indexes 1 and 2 because attribute 0 is the xsi namespace declaration.
            doc.FirstChild.Attributes[1].Value = ValidateWebToolsId(properties);
            doc.FirstChild.Attributes[2].Value = ValidateWebToolsPw(properties);
            doc.GetElementsByTagName("FromName")[0].InnerText = CleanupString(from.ContactName);
            doc.GetElementsByTagName("FromFirm")[0].InnerText = CleanupString(from.CompanyName);
            // The template's Address1 receives AddressLine2 and Address2 receives AddressLine1;
            // the To block follows the same mapping, while the scan request maps them straight
            // across.
            doc.GetElementsByTagName("FromAddress1")[0].InnerText = CleanupString(from.AddressLine2);
            doc.GetElementsByTagName("FromAddress2")[0].InnerText = CleanupString(from.AddressLine1);
            doc.GetElementsByTagName("FromCity")[0].InnerText = CleanupString(from.City);
            doc.GetElementsByTagName("FromState")[0].InnerText = CleanupString(from.State);
            // Pads short codes and truncates long ones to five characters: "123" becomes "00123",
            // and "12345-6789" becomes "12345".
            doc.GetElementsByTagName("FromZip5")[0].InnerText = CleanupString(from.PostalCode.PadLeft(5, '0').Substring(0, 5));
            // Zip4 is always sent empty, so any plus-four part of PostalCode is dropped by the
            // Substring above.
            doc.GetElementsByTagName("FromZip4")[0].InnerText = string.Empty;
            doc.GetElementsByTagName("FromPhone")[0].InnerText = at.pr.pQ(from.PhoneNumber).pz;
            doc.GetElementsByTagName("ToName")[0].InnerText = CleanupString(to.ContactName);
            doc.GetElementsByTagName("ToFirm")[0].InnerText = CleanupString(to.CompanyName);
            doc.GetElementsByTagName("ToAddress1")[0].InnerText = CleanupString(to.AddressLine2);
            doc.GetElementsByTagName("ToAddress2")[0].InnerText = CleanupString(to.AddressLine1);
            doc.GetElementsByTagName("ToCity")[0].InnerText = CleanupString(to.City);
            doc.GetElementsByTagName("ToState")[0].InnerText = CleanupString(to.State);
            doc.GetElementsByTagName("ToZip5")[0].InnerText = CleanupString(to.PostalCode.PadLeft(5, '0').Substring(0, 5));
            doc.GetElementsByTagName("ToZip4")[0].InnerText = string.Empty;
            // Unlike the rate call, the weight goes out as a single ounce figure rather than split
            // into pounds and ounces.
            doc.GetElementsByTagName("WeightInOunces")[0].InnerText = piece.OunceWeight;
            doc.GetElementsByTagName("ServiceType")[0].InnerText = request.MailPieceDescription;
            doc.GetElementsByTagName("Container")[0].InnerText = piece.Shape;
            doc.GetElementsByTagName("Width")[0].InnerText = piece.PackageWidth;
            doc.GetElementsByTagName("Length")[0].InnerText = piece.PackageLength;
            doc.GetElementsByTagName("Height")[0].InnerText = piece.PackageHeight;
            doc.GetElementsByTagName("Machinable")[0].InnerText = piece.MeetsRequirements;
            doc.GetElementsByTagName("InsuredAmount")[0].InnerText = piece.MonetaryValue;
            doc.GetElementsByTagName("ShipDate")[0].InnerText = request.ShipDate;
            doc.GetElementsByTagName("CustomerRefNo")[0].InnerText = CleanupString(request.CustomerReference);

            // ContentType is copied raw, without CleanupString, unlike the address and reference
            // fields.
            doc.GetElementsByTagName("ContentType")[0].InnerText = request.ContentType;
            //Currently we do not collect any other description than package type when constructing the RateRequest/
            doc.GetElementsByTagName("ContentDescription")[0].InnerText = string.IsNullOrWhiteSpace(request.ContentType) ? "" : "Other";

            // Uses the single empty ExtraService element as a template, clones it once per code,
            // then removes it; with no codes, ExtraServices is left with no children.
            XmlNode extraService = doc.GetElementsByTagName("ExtraServices")[0];
            XmlNode extraServiceTemplate = extraService.FirstChild;
            foreach (string code in request.GetSpecialServiceIds(accessorial))
            {
                XmlNode newExtraServiceCode = extraServiceTemplate.Clone();
                newExtraServiceCode.InnerText = code;
                extraService.AppendChild(newExtraServiceCode);
            }
            //Remove original template
            extraService.RemoveChild(extraServiceTemplate);

            // Only service type "EX" keeps ExpressMailOptions; all three child values come from
            // the accessorial lookup.
            if (request.ServiceType == "EX")
            {
                // DeliveryOption stays empty when no "Delivery Option" entry exists;
                // WaiverOfSignature and eSOFAllowed are always written as the literal "true" or
                // "false".
                App.Shipping.Support.ReferenceValue option = accessorial.FindByName("Delivery Option");
                if (option != null)
                {
                    doc.GetElementsByTagName("DeliveryOption")[0].InnerText = option.FirstValue;
                }
                doc.GetElementsByTagName("WaiverOfSignature")[0].InnerText = accessorial.ContainsName("No Signature Required for Delivery") ? "true" : "false";
                doc.GetElementsByTagName("eSOFAllowed")[0].InnerText = accessorial.ContainsName("Electronic Signature On File Allowed") ? "true" : "false";
            }
            else
            {
                //Remove unused section since PBD does not accept an empty expresmailoption node 
                XmlNodeList nlExpressMailOptions = doc.GetElementsByTagName("ExpressMailOptions");
                if (nlExpressMailOptions != null)
                {
                    nlExpressMailOptions[0].ParentNode.RemoveChild(nlExpressMailOptions[0]);
                }
            }

            // Either a no-postage transaction type or any customs contents triggers the
            // ImageParameters block and switches ImageType from the template's "None" to "PDF".
            if (PwtTransactionTypeMapping.IsNoPostage(properties.TransactionType) || contents != null)
            {
                XmlNode nodeRevisionElements = doc.GetElementsByTagName("Revision")[0];
                XmlDocumentFragment imageParameters = doc.CreateDocumentFragment();
                imageParameters.InnerXml = "<ImageParameters><ImageParameter>4X6ZPL203DPI</ImageParameter><LabelSequence><PackageNumber>1</PackageNumber><TotalPackages>1</TotalPackages></LabelSequence></ImageParameters>";
                // Inserted directly after Revision, so it lands between Revision and FromName in
                // the request.
                doc.DocumentElement.InsertAfter(imageParameters, nodeRevisionElements);
                doc.GetElementsByTagName("ImageType")[0].InnerText = "PDF";
            }

            //ePostage
            if (properties.TransactionType == PwtTransactionType.ePostage)
            {
                // The ePostage block puts the account's CustID into the second customer reference
                // field.
                doc.GetElementsByTagName("CustomerRefNo2")[0].InnerText = CleanupString(properties.CustID);

                string firstName;
                string lastName;
                // Explicit first and last names are passed as null, so the name is always split
                // from sender.ContactName; the boolean result is ignored, and both parts stay
                // empty when the name has no space.
                ParseContactName(sender.ContactName, null, null, out firstName, out lastName);

                XmlDocumentFragment elements = doc.CreateDocumentFragment();
                elements.InnerXml = "<ePostageMailerReporting>1</ePostageMailerReporting><SenderFirstName></SenderFirstName><SenderLastName></SenderLastName><SenderBusinessName></SenderBusinessName><SenderAddress1></SenderAddress1><SenderCity></SenderCity><SenderState></SenderState><SenderZip5></SenderZip5><SenderPhone></SenderPhone>";
                // Appended at the end of the root, after NonDeliveryOption, so the Sender*
                // elements follow all template elements.
                doc.DocumentElement.AppendChild(elements);

                //If there are shipping contents we MUST set this to "empty" and let PWT do the work.
                if (contents != null)
                {
                    doc.GetElementsByTagName("ePostageMailerReporting")[0].InnerText = "";
                }

                // SenderName and SenderEMail already exist in the template; they are filled only
                // for ePostage and stay empty otherwise.
                doc.GetElementsByTagName("SenderName")[0].InnerText = CleanupString(sender.ContactName);
                doc.GetElementsByTagName("SenderEMail")[0].InnerText = CleanupString(sender.EmailAddress);
                doc.GetElementsByTagName("SenderFirstName")[0].InnerText = CleanupString(firstName);
                doc.GetElementsByTagName("SenderLastName")[0].InnerText = CleanupString(lastName);
                doc.GetElementsByTagName("SenderBusinessName")[0].InnerText = CleanupString(sender.CompanyName);
                // Joins both address lines with a space and trims, so "X" with a null second line
                // becomes "X" rather than "X ".
                doc.GetElementsByTagName("SenderAddress1")[0].InnerText = CleanupString((sender.AddressLine1 + " " + (sender.AddressLine2 ?? string.Empty)).Trim());
                doc.GetElementsByTagName("SenderCity")[0].InnerText = CleanupString(sender.City);
                doc.GetElementsByTagName("SenderState")[0].InnerText = CleanupString(sender.State);
                doc.GetElementsByTagName("SenderZip5")[0].InnerText = CleanupString(sender.PostalCode.PadLeft(5, '0').Substring(0, 5));
                // The sender phone is produced by the same call used for FromPhone, applied to
                // sender.PhoneNumber.
                doc.GetElementsByTagName("SenderPhone")[0].InnerText = at.pr.pQ(sender.PhoneNumber).pz;
            }

            // Customs data: one ItemDetail per content entry is built in a fragment and inserted
            // just before CustomsContentType.
            if (contents != null)
            {
                XmlDocumentFragment fragment = doc.CreateDocumentFragment();
                // The single ItemDetail here serves as a clone template and is removed after the
                // loop, leaving only the real entries.
                fragment.InnerXml = "<ShippingContents><ItemDetail><Description></Description><Quantity></Quantity><Value></Value><NetPounds></NetPounds><NetOunces></NetOunces><HSTariffNumber></HSTariffNumber><CountryOfOrigin></CountryOfOrigin></ItemDetail></ShippingContents>";
                XmlNode shippingContents = fragment.FirstChild;
                XmlNode itemDetail = shippingContents.FirstChild;
                foreach (PwtTransactionContent content in contents.Contents)
                {
                    XmlNode newItemDetail = itemDetail.Clone();
                    newItemDetail["Description"].InnerText = content.Description;
                    newItemDetail["Quantity"].InnerText = content.Quantity.ToString();
                    // Line value is quantity times unit value, rounded to cents with halves going
                    // up: 3 × 1.005 = 3.015 becomes 3.02.
                    newItemDetail["Value"].InnerText = Math.Round((decimal)content.Quantity * content.UnitValue, 2, MidpointRounding.AwayFromZero).ToString();
                    newItemDetail["NetPounds"].InnerText = content.NetPounds.ToString();
                    newItemDetail["HSTariffNumber"].InnerText = content.HSTariffNumber;
                    newItemDetail["CountryOfOrigin"].InnerText = content.CountryOfOrigin;
                    shippingContents.AppendChild(newItemDetail);
                }
                shippingContents.RemoveChild(itemDetail);
                XmlNode customsContentType = doc.GetElementsByTagName("CustomsContentType")[0];

                customsContentType.InnerText = contents.CustomsContentType;
                // Inserting the fragment moves ShippingContents into the document, so it sits
                // immediately before the CustomsContentType element that was filled just above.
                doc.DocumentElement.InsertBefore(fragment, customsContentType);

                // ContentComments is written only for a non-empty value, leaving the template's
                // empty element otherwise.
                if (!string.IsNullOrEmpty(contents.CustomsContentComments))
                {
                    doc.GetElementsByTagName("ContentComments")[0].InnerText = contents.CustomsContentComments;
                }

                doc.GetElementsByTagName("AESITN")[0].InnerText = contents.AESITN;
                doc.GetElementsByTagName("ImportersContact")[0].InnerText = at.pr.pQ(to.PhoneNumber).pz;
                doc.GetElementsByTagName("ExportersContact")[0].InnerText = at.pr.pQ(from.PhoneNumber).pz;
                doc.GetElementsByTagName("LicenseNumber")[0].InnerText = contents.CustomsLicense;
            }

            // The API name must match the root element chosen earlier: EVSCertify for the certify
            // root, EVS otherwise.
            XmlDocument result = CallWebToolsApi2(properties.TransactionMode == PwtTransactionMode.Test ? PwtCommand.EVSCertify : PwtCommand.EVS, doc, properties.TransactionMode);
            if (result == null)
            {
                return new PwtTransactionResult { IsSuccess = false, ErrorNumber = "-1", ErrorDescription = "No response from USPS Web Tools" };
            }

            System.Xml.XmlNodeList errors = result.GetElementsByTagName("Error");
            // Error handling matches the rate call: the first Number and Description from the
            // reply become the failed result.
            if (errors != null && errors.Count > 0)
            {
                return new PwtTransactionResult { IsSuccess = false, ErrorNumber = result.GetElementsByTagName("Number")[0].InnerText, ErrorDescription = result.GetElementsByTagName("Description")[0].InnerText };
            }

            // All six elements are read unconditionally; if the reply lacks any of them, this
            // throws rather than returning a failed result.
            var pwtResult = new PwtTransactionResult
            {
                IsSuccess = true,
                TrackingNumber = result.GetElementsByTagName("BarcodeNumber")[0].InnerText,
                PermitNumber = result.GetElementsByTagName("RDC")[0].InnerText,
                TotalPostage = result.GetElementsByTagName("Postage")[0].InnerText,
                Zone = result.GetElementsByTagName("Zone")[0].InnerText,
                CarrierRoute = result.GetElementsByTagName("CarrierRoute")[0].InnerText,
                PermitHolderName = result.GetElementsByTagName("PermitHolderName")[0].InnerText
            };

            ///Label must be decoded into a byte array, then returned as part of the pwtResult
            System.Xml.XmlNodeList labelNodes = result.GetElementsByTagName("LabelImage");
            // Label and continuation images arrive base64-encoded and are decoded into raw bytes;
            // each is left unset when its element is absent.
            if (labelNodes != null && labelNodes.Count > 0)
            {
                pwtResult.LabelBytes = Convert.FromBase64String(labelNodes[0].InnerText);
            }

            XmlNodeList continuationPageNodes = result.GetElementsByTagName("ContinuationPageImage");
            if (continuationPageNodes != null && continuationPageNodes.Count > 0)
            {
                pwtResult.LabelContinuationBytes = Convert.FromBase64String(continuationPageNodes[0].InnerText);
            }

            //PostmarkedPostage.Gross
            if (request.MailPieceShape == "POSTCARD")
            {                
                // For POSTCARD pieces, GrossPostage is the text of the last child of the
                // ExtraService element whose ServiceID is 156.
                System.Xml.XmlNode node = result.SelectSingleNode("//ExtraServices/ExtraService[ServiceID='156']");
                if (node != null && node.HasChildNodes)
                {
                    pwtResult.GrossPostage = node.LastChild.InnerText;
                }
            }

            if (request.MailPieceShape == "LETTER")
            {
                // For LETTER pieces, the same lookup uses ServiceID 119; the two shapes are
                // exclusive, so at most one of these assignments applies.
                System.Xml.XmlNode node = result.SelectSingleNode("//ExtraServices/ExtraService[ServiceID='119']");
                if (node != null && node.HasChildNodes)
                {
                    pwtResult.GrossPostage = node.LastChild.InnerText;
                }
            }

            // These fee lookups run for every shape; each fee stays unset when no ExtraService
            // with that ServiceID exists or the element has no children.
            System.Xml.XmlNode importNode = result.SelectSingleNode("//ExtraServices/ExtraService[ServiceID='190']");
            if (importNode != null && importNode.HasChildNodes)
            {
                pwtResult.ImportComplianceFee = importNode.LastChild.InnerText;
            }

            System.Xml.XmlNode fixedWeightNode = result.SelectSingleNode("//ExtraServices/ExtraService[ServiceID='161']");
            if (fixedWeightNode != null && fixedWeightNode.HasChildNodes)
            {
                pwtResult.FixedNonMachinableSurchargeFee = fixedWeightNode.LastChild.InnerText;
            }

            //Mail Innovation 125|101|100
            string mailInnovationAmount = CollectFirstNonEmptyNode(new XmlNode[] {
                result.SelectSingleNode("//ExtraServices/ExtraService[ServiceID='125']"),
                result.SelectSingleNode("//ExtraServices/ExtraService[ServiceID='101']"),
                result.SelectSingleNode("//ExtraServices/ExtraService[ServiceID='100']") });

            // The candidates are tried in the order 125, 101, 100, and the first one with children
            // wins; an empty result leaves BpmInductionFee unset.
            if (!string.IsNullOrEmpty(mailInnovationAmount))
            {
                pwtResult.BpmInductionFee = mailInnovationAmount;
            }

            return pwtResult;
        }

        /// <summary>
        /// Builds a SCAN request listing every tracking number under one Shipment, stamped with the
        /// close date and time, and returns the SCAN form number and decoded form image.
        /// </summary>
        public static PwtScanResult CallScanApi(
            Address from, 
            IEnumerable<string> trackingNumbers,
            DateTime closeDate,
            PwtAccountProperties properties)
        {
            // The Form value and ImageType "PDF" are fixed; CustomerRefNo and EntryFacility are
            // sent empty.
            string request = "\r\n<SCANRequest USERID=\"\" PASSWORD=\"\">\r\n" +
                             "   <Option>\r\n" +
                             "      <Form>3152</Form>\r\n" +
                             "   </Option>\r\n" +
                             "   <FromName></FromName>\r\n" +
                             "   <FromFirm></FromFirm>\r\n" +
                             "   <FromAddress1></FromAddress1>\r\n" +
                             "   <FromAddress2></FromAddress2>\r\n" +
                             "   <FromCity></FromCity>\r\n" +
                             "   <FromState></FromState>\r\n" +
                             "   <FromZip5></FromZip5>\r\n" +
                             "   <FromZip4></FromZip4>\r\n" +
                             "   <Shipment>\r\n" +
                             "      <PackageDetail>\r\n" +
                             "         <PkgBarcode></PkgBarcode>\r\n" +
                             "      </PackageDetail>\r\n" +
                             "   </Shipment>\r\n" +
                             "   <MailDate></MailDate>\r\n" +
                             "   <MailTime></MailTime>\r\n" +
                             "   <EntryFacility></EntryFacility>\r\n" +
                             "   <ImageType>PDF</ImageType>\r\n" +
                             "   <CustomerRefNo></CustomerRefNo>\r\n" +
                             "</SCANRequest>\r\n";

            var doc = new XmlDocument();
            doc.LoadXml(request);
            // This root has no namespace attribute, so USERID and PASSWORD are attributes 0 and 1.
            doc.FirstChild.Attributes[0].Value = ValidateWebToolsId(properties);
            doc.FirstChild.Attributes[1].Value = ValidateWebToolsPw(properties);
            doc.GetElementsByTagName("FromName")[0].InnerText = CleanupString(from.ContactName);
            doc.GetElementsByTagName("FromFirm")[0].InnerText = CleanupString(from.CompanyName);
            doc.GetElementsByTagName("FromAddress1")[0].InnerText = CleanupString(from.AddressLine1);
            doc.GetElementsByTagName("FromAddress2")[0].InnerText = CleanupString(from.AddressLine2);
            doc.GetElementsByTagName("FromCity")[0].InnerText = CleanupString(from.City);
            doc.GetElementsByTagName("FromState")[0].InnerText = CleanupString(from.State);
            doc.GetElementsByTagName("FromZip5")[0].InnerText = CleanupString(from.PostalCode.PadLeft(5, '0').Substring(0, 5));
            doc.GetElementsByTagName("FromZip4")[0].InnerText = string.Empty;
            // The close time is split into two fields: 14:05:09 on a given day yields MailTime
            // "140509" next to that day's yyyyMMdd MailDate.
            doc.GetElementsByTagName("MailDate")[0].InnerText = closeDate.ToString("yyyyMMdd");
            doc.GetElementsByTagName("MailTime")[0].InnerText = closeDate.ToString("HHmmss");

            // Each tracking number gets a clone of the template PackageDetail, and the template
            // (the first child) is removed afterward; an empty sequence leaves Shipment with no
            // PackageDetail.
            XmlNode packageDetail = doc.GetElementsByTagName("Shipment")[0];
            foreach (string trackingNumber in trackingNumbers)
            {
                var tempPD = packageDetail.FirstChild.Clone();
                tempPD.FirstChild.InnerText = CleanupString(trackingNumber);
                packageDetail.AppendChild(tempPD);
            }
            packageDetail.RemoveChild(packageDetail.FirstChild);

            XmlDocument result = CallWebToolsApi2(PwtCommand.Scan, doc, properties.TransactionMode);
            if (result == null)
            {
                return new PwtScanResult { IsSuccess = false, ErrorNumber = "-1", ErrorDescription = "No response from USPS Web Tools" };
            }

            System.Xml.XmlNodeList errors = result.GetElementsByTagName("Error");
            if (errors != null && errors.Count > 0)
            {
                return new PwtScanResult { IsSuccess = false, ErrorNumber = result.GetElementsByTagName("Number")[0].InnerText, ErrorDescription = result.GetElementsByTagName("Description")[0].InnerText };
            }

            // SCANFormNumber and SCANFormImage are both required here, and the image is
            // base64-decoded into ScanFormBytes.
            var pwtResult = new PwtScanResult
            {
                IsSuccess = true,
                SenderId = ApiCredentialId,
                ScanFormNumber = result.GetElementsByTagName("SCANFormNumber")[0].InnerText,
                ScanFormBytes = Convert.FromBase64String(result.GetElementsByTagName("SCANFormImage")[0].InnerText),
                Status = ScanStatus.Tendered
            };

            return pwtResult;
        }

        /// <summary>
        /// Sends eVSCancel for one barcode and returns an error only when the service does; an
        /// empty or null tracking number skips the call and reports success.
        /// </summary>
        public static PwtCancelResult CallCancelApi(string trackingNumber, PwtAccountProperties properties)
        {
            if (!string.IsNullOrEmpty(trackingNumber))
            {
                // This root carries only USERID and PASSWORD, so they are attributes 0 and 1.
                var request = "<eVSCancelRequest USERID=\"\" PASSWORD=\"\"><BarcodeNumber></BarcodeNumber></eVSCancelRequest>";
                var doc = new XmlDocument();
                doc.LoadXml(request);
                doc.FirstChild.Attributes[0].Value = ValidateWebToolsId(properties);
                doc.FirstChild.Attributes[1].Value = ValidateWebToolsPw(properties);
                doc.GetElementsByTagName("BarcodeNumber")[0].InnerText = CleanupString(trackingNumber);
                XmlDocument result = CallWebToolsApi2(PwtCommand.EVSCancel, doc, properties.TransactionMode);
                if (result == null)
                {
                    return new PwtCancelResult { IsSuccess = false, ErrorNumber = "-1", ErrorDescription = "No response from USPS Web Tools" };
                }

                System.Xml.XmlNodeList errors = result.GetElementsByTagName("Error");
                if (errors != null && errors.Count > 0)
                {
                    return new PwtCancelResult { IsSuccess = false, ErrorNumber = result.GetElementsByTagName("Number")[0].InnerText, ErrorDescription = result.GetElementsByTagName("Description")[0].InnerText };
                }
            }
            // Reached either after a reply with no Error element or when no tracking number was
            // given; both cases report IsSuccess true.
            var pwtResult = new PwtCancelResult
            {
                IsSuccess = true
            };

            return pwtResult;
        }

        //This method will attempt to parse given full-name string into first and last. Firstname overrides first parsed section,
        //and LastName overrides second parsed section.
        private static bool ParseContactName(string contactName, string firstName, string lastName, out string fn, out string ln)
        {
            // Both outputs start empty, so a false return always leaves fn and ln as empty
            // strings.
            fn = string.Empty;
            ln = string.Empty;

            if (string.IsNullOrEmpty(firstName) && string.IsNullOrEmpty(lastName))
            {
                // Splits on single spaces and keeps only the first two pieces: "A B C" yields "A"
                // and "B", and "A  B" (two spaces) yields "A" and an empty last name.
                if (contactName.IndexOf(' ') > -1)
                {
                    var names = contactName.Split(' ');
                    fn = names[0];
                    ln = names[1];
                    return true;
                }
            }
            else
            {
                // If either explicit name is given, both are returned as passed, so one of them
                // may be null or empty.
                fn = firstName;
                ln = lastName;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Replaces '&lt;', '&gt;' and '&amp;' with spaces, then passes the text to
        /// AntiXssEncoder.UrlEncode; null or empty input returns an empty string.
        /// </summary>
        private static string CleanupString(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                // Only strings containing one of the three characters go through the regex: "A&B"
                // becomes "A B" before encoding.
                if (value.IndexOfAny(new[] { '<', '>', '&' }) > -1)
                {
                    value = System.Text.RegularExpressions.Regex.Replace(value, @"[<>&]", " ");
                }        
                value = AntiXssEncoder.UrlEncode(value);
                return value;
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the last child's text from the first node that is non-null and has children, so
        /// the caller's array order sets priority; if none qualifies, returns an empty string.
        /// </summary>
        private static string CollectFirstNonEmptyNode(params System.Xml.XmlNode[] nodes)
        {
            if (nodes != null && nodes.Length > 0)
            {
                foreach (XmlNode n in nodes)
                {
                    if (n != null && n.HasChildNodes)
                    {
                        return n.LastChild.InnerText;
                    }
                }
            }

            return string.Empty;
        }

        #region USPS API Exchanging

        /// <summary>
        /// Names of the Web Tools APIs this class calls; CallWebToolsApi2 rejects any other value
        /// before sending.
        /// </summary>
        private static class PwtCommand
        {
            public static string EVSCancel = "eVSCancel";
            public static string RateV4 = "RateV4";
            public static string Scan = "SCAN";
            public static string EVS = "eVS";
            public static string EVSCertify = "eVSCertify";

            /// <summary>
            /// The comparison is case-sensitive, so "scan" is rejected even though "SCAN" is
            /// accepted.
            /// </summary>
            public static bool IsValidCommand(string cmd)
            {
                return string.Compare(EVS, cmd, false) == 0
                    || string.Compare(EVSCertify, cmd, false) == 0
                    || string.Compare(RateV4, cmd, false) == 0
                    || string.Compare(Scan, cmd, false) == 0
                    || string.Compare(EVSCancel, cmd, false) == 0;
            }
        }

        /// <summary>
        /// Sends one command and returns the parsed response. Timeouts are thrown as
        /// PwtCarrierTimeoutException, and a non-success HTTP status is thrown as PwtApiException.
        /// </summary>
        private static XmlDocument CallWebToolsApi2(string cmd, XmlDocument content, PwtTransactionMode mode)
        {
            // An unknown command throws before any client is created or any request is sent.
            if (!PwtCommand.IsValidCommand(cmd))
            {
                throw new PwtApiException("Transaction failed. Unkown command");
            }

            // With XmlResolver set to null, loading the reply does not fetch external DTDs or
            // entities.
            var xmlDoc = new XmlDocument { XmlResolver = null };
                        
            // Picks the staging or production client, creating it on first use.
            var client = GetClient(mode);
            try
            {
                var startTicks = DateTime.Now.Ticks;
                // The whole request document goes out as the XML query parameter appended to the
                // client's base address; Task.Run starts the async call on the thread pool, and
                // Wait then blocks until it completes.
                Task<HttpResponseMessage> t = Task.Run(() => client.GetAsync("?API=" + cmd + "&XML=" + content.InnerXml));
                // Any fault in the task, including an HttpClient timeout, which surfaces as
                // TaskCanceledException, is rethrown by Wait as an AggregateException and handled
                // by the catch blocks below.
                t.Wait();

                using (HttpResponseMessage resp = t.Result)
                {
                    // A non-success status throws PwtApiException inside the try; neither catch
                    // clause matches that type, so it reaches the caller unchanged.
                    if (!resp.IsSuccessStatusCode)
                    {
                        throw new PwtApiException("Transaction failed. " + ((int)resp.StatusCode).ToString() + " " + resp.StatusCode.ToString());
                    }

                    Task<string> t2 = Task.Run(() => resp.Content.ReadAsStringAsync());
                    t2.Wait();

                    // A body that is not well-formed XML makes LoadXml throw XmlException, which
                    // is not caught here.
                    xmlDoc.LoadXml(t2.Result);
                }

                // Elapsed time is measured with wall-clock ticks from before the request until
                // after the body is parsed.
                var timeTaken = new TimeSpan(DateTime.Now.Ticks - startTicks);
                // Logging failures are swallowed so that a problem writing the log never fails an
                // otherwise successful call.
                try
                {
                    var logThresholdMilliseconds = TimeTakenLogThreshold;
                    // A threshold of 0 (the default) turns logging off; with a threshold of 2000,
                    // a 2500 ms call writes a line such as "<sortable time>, RateV4, 2500".
                    if (logThresholdMilliseconds > 0 && timeTaken.TotalMilliseconds > logThresholdMilliseconds)
                    {
                        PwtLogger.LogTimeTaken(string.Format(@"{0:s}, {1}, {2:###0}", DateTime.Now, cmd, timeTaken.TotalMilliseconds));
                    }
                }
                catch { /* ignored */ }

                return xmlDoc;
            }
            catch (WebException webEx)
            {
                // Only a timeout status is translated into the carrier timeout exception; other
                // web failures are rethrown as they are.
                if (webEx.Status == WebExceptionStatus.Timeout)
                {
                    throw new WeltaZo.Integration.Carriers.PwtCarrierTimeoutException();
                }
                throw;
            }
            catch (AggregateException aEx)
            {
                // A TaskCanceledException among the inner exceptions is treated as a timeout; any
                // other aggregate is rethrown unchanged.
                if (aEx.InnerExceptions.Any(x => x is TaskCanceledException))
                {
                    throw new WeltaZo.Integration.Carriers.PwtCarrierTimeoutException();
                }
                throw;
            }
        }

        #endregion

        /// <summary>
        /// An explicit id wins; otherwise the part of the "Pwt.Api.Rate" connection string before
        /// the first ':' is used, and an empty string if that entry is missing.
        /// </summary>
        private static string ValidateWebToolsId(string webToolsId)
        {
            if (!string.IsNullOrEmpty(webToolsId))
            {
                return webToolsId;
            }
            var connectionString = ConfigurationManager.ConnectionStrings[PwtConnectionName];
            if (connectionString != null && !string.IsNullOrEmpty(connectionString.ConnectionString))
            {
                return connectionString.ConnectionString.Split(':')[0];
            }

            return string.Empty;
        }

        /// <summary>
        /// The password is the second ':'-separated piece of the connection string, so "a:b:c"
        /// yields "b", and a string with no ':' yields an empty password.
        /// </summary>
        private static string ValidateWebToolsPw(string webToolsPw)
        {
            if (!string.IsNullOrEmpty(webToolsPw))
            {
                return webToolsPw;
            }
            var connectionString = ConfigurationManager.ConnectionStrings[PwtConnectionName];
            if (connectionString != null && !string.IsNullOrEmpty(connectionString.ConnectionString))
            {
                var connString = connectionString.ConnectionString.Split(':');
                if (connString.Length > 1)
                {
                    return connString[1];
                }
                return string.Empty;
            }

            return string.Empty;
        }

        /// <summary>
        /// Same rules as the string overload, but it reads the account's WebToolsID, accepts a null
        /// properties object, and falls back to the "Pwt.Api.Ship" connection string.
        /// </summary>
        private static string ValidateWebToolsId(PwtAccountProperties properties)
        {
            if (properties != null && !string.IsNullOrEmpty(properties.WebToolsID))
            {
                return properties.WebToolsID;
            }
            var connectionString = ConfigurationManager.ConnectionStrings[PwtConnectionName2];
            if (connectionString != null && !string.IsNullOrEmpty(connectionString.ConnectionString))
            {
                return connectionString.ConnectionString.Split(':')[0];
            }

            return string.Empty;
        }

        /// <summary>
        /// Same rules as ValidateWebToolsPw(string), with the account's WebToolsPW first and the
        /// "Pwt.Api.Ship" connection string as the fallback.
        /// </summary>
        private static string ValidateWebToolsPw(PwtAccountProperties properties)
        {
            if (properties != null && !string.IsNullOrEmpty(properties.WebToolsPW))
            {
                return properties.WebToolsPW;
            }
            var connectionString = ConfigurationManager.ConnectionStrings[PwtConnectionName2];
            if (connectionString != null && !string.IsNullOrEmpty(connectionString.ConnectionString))
            {
                var connString = connectionString.ConnectionString.Split(':');
                if (connString.Length > 1)
                {
                    return connString[1];
                }
                return string.Empty;
            }

            return string.Empty;
        }

        #region HttpClient Setup

        /// <summary>
        /// Staging is chosen when the mode says so or when the PWT certification entry is enabled,
        /// so an enabled certification sends even production-mode calls to the staging URI.
        /// </summary>
        private static HttpClient GetClient(PwtTransactionMode mode)
        {
            if (mode == PwtTransactionMode.Staging || IsStagingServerTransaction())
            {
                // Each client is built once; its timeout comes from RequestTimeout at that moment,
                // so later changes to the setting do not reach an existing client.
                if (_stagingClient == null)
                {
                    // The handler is wrapped in DecompressionMessageHandler, and a Cache-Control:
                    // no-cache default header is added to every request from this client.
                    _stagingClient = new HttpClient(new DecompressionMessageHandler(new HttpClientHandler()))
                    {
                        BaseAddress = StagingServiceUri,
                        Timeout = TimeSpan.FromMilliseconds(RequestTimeout)
                    };
                    _stagingClient.DefaultRequestHeaders.Add("Cache-Control", @"no-cache");
                }
                return _stagingClient;
            }
            else
            {
                if (_productionClient == null)
                {
                    _productionClient = new HttpClient(new DecompressionMessageHandler(new HttpClientHandler()))
                    {
                        BaseAddress = ProductionServiceUri,
                        Timeout = TimeSpan.FromMilliseconds(RequestTimeout)
                    };
                    _productionClient.DefaultRequestHeaders.Add("Cache-Control", @"no-cache");
                }
                return _productionClient;
            }
        }

        private static bool IsStagingServerTransaction()
        {
            // Looks up the certification entry by abbreviation "PWT", ignoring case; a missing or
            // disabled entry means no staging override.
            var certInfo = WeltaZoConfig.GetCertificationInfo().FirstOrDefault(c => c.Abbreviation.Equals(@"PWT", StringComparison.CurrentCultureIgnoreCase));
            if (certInfo != null && certInfo.Enabled)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Reads "PwtRequestTimeout" in milliseconds on each access; a missing or non-numeric value
        /// gives 60000, which is 60 seconds.
        /// </summary>
        private static int RequestTimeout
        {
            get
            {
                var value = ConfigurationManager.AppSettings["PwtRequestTimeout"];
                int requestTimeout;
                if (!string.IsNullOrEmpty(value) && int.TryParse(value, out requestTimeout))
                {
                    return requestTimeout;
                }
                return 60000;
            }
        }

        /// <summary>
        /// Appends time-taken lines to text files under the application's Log\PWT\TT folder, with
        /// the file name chosen by the configured rotation interval.
        /// </summary>
        internal class PwtLogger
        {
            public enum LogFileInterval
            {
                QuarterHour,
                HalfHour,
                Hour,
                Day,
                Week,
                Month,
                Year
            }

            /// <summary>
            /// A missing or empty "PwtTimeTakenLogFileInterval" gives Week; a present value is
            /// handed to ParseEnum along with Day.
            /// </summary>
            private static LogFileInterval LogIntervalKind
            {
                get
                {
                    var interval = ConfigurationManager.AppSettings["PwtTimeTakenLogFileInterval"];
                    if (!string.IsNullOrEmpty(interval))
                    {
                        return App.Shipping.Support.ShipmentHelpers.ParseEnum<LogFileInterval>(interval, LogFileInterval.Day);
                    }

                    return LogFileInterval.Week;
                }
            }
            /// <summary>
            /// Recomputed on every log call, so lines start going to a new file once the current
            /// period changes.
            /// </summary>
            private static string LogFileName
            {
                get
                {
                    switch (LogIntervalKind)
                    {
                        case LogFileInterval.QuarterHour:
                            // The 15-minute variant formats the value returned for DateTime.Now
                            // and a 15-minute span as yyyyMMdd-HH_mm, giving names such as
                            // PwtTimeTaken.<date>-<HH>_<mm>.txt.
                            var truncatedQuarterHourDateTime = App.Shipping.Support.ShipmentHelpers.gj(DateTime.Now, TimeSpan.FromMinutes(15));
                            return "PwtTimeTaken." + truncatedQuarterHourDateTime.ToString("yyyyMMdd-HH_mm") + ".txt";

                        case LogFileInterval.HalfHour:
                            var truncatedHalfHourDateTime = App.Shipping.Support.ShipmentHelpers.gj(DateTime.Now, TimeSpan.FromMinutes(30));
                            return "PwtTimeTaken." + truncatedHalfHourDateTime.ToString("yyyyMMdd-HH_mm") + ".txt";

                        case LogFileInterval.Hour:
                            // One file per clock hour, named with the current date and a two-digit
                            // hour.
                            return "PwtTimeTaken." + DateTime.Now.ToString("yyyyMMdd-HH") + ".txt";

                        case LogFileInterval.Day:
                            return "PwtTimeTaken." + DateTime.Today.ToString("yyyyMMdd") + ".txt";

                        case LogFileInterval.Week:
                            // Year plus zero-padded week number, so week 7 gives "...07.txt"; the
                            // year comes from today, not from the week calculation.
                            return "PwtTimeTaken." + DateTime.Today.ToString("yyyy") + GetIso8601WeekOfYear(DateTime.Today).ToString().PadLeft(2, '0') + ".txt";

                        case LogFileInterval.Month:
                            return "PwtTimeTaken." + DateTime.Today.ToString("yyyyMM") + ".txt";

                        case LogFileInterval.Year:
                            return "PwtTimeTaken." + DateTime.Today.ToString("yyyy") + ".txt";

                        default:
                            // Unreachable for the seven declared values; it repeats the Week
                            // naming for any other enum value.
                            return "PwtTimeTaken." + DateTime.Today.ToString("yyyy") + GetIso8601WeekOfYear(DateTime.Today).ToString().PadLeft(2, '0') + ".txt";
                    }
                }
            }

            /// <summary>
            /// Shifts to the Thursday of the Monday-to-Sunday week and derives the week from that
            /// Thursday's day of year: a Sunday on day 10 gives day index 6 and moves back 3 days
            /// to day 7, and (7-1)/7+1 = 1.
            /// </summary>
            private static int GetIso8601WeekOfYear(DateTime dt)
            {
                var day = (int)dt.DayOfWeek;
                // Maps DayOfWeek so that Monday is 0 and Sunday is 6, making Thursday (index 3)
                // the anchor that the line below moves to.
                if (--day < 0) day = 6; // make sunday the last day of the week, not the first
                // When the Thursday falls in the next or previous year, its DayOfYear belongs to
                // that year, so late-December days can yield 1 and early-January days 52 or 53.
                var week = (dt.AddDays(3 - day).DayOfYear - 1) / 7 + 1;

                return week;
            }

            /// <summary>
            /// Creates the log folder if it is missing and appends one line per call; with
            /// FileShare.ReadWrite, other handles may read or write the file while it is open.
            /// </summary>
            public static void LogTimeTaken(string message)
            {
                var logFolder = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Log\PWT\TT");
                if (!System.IO.Directory.Exists(logFolder))
                {
                    System.IO.Directory.CreateDirectory(logFolder);
                }
                var filePath = System.IO.Path.Combine(logFolder, LogFileName);
                // Locking on the interned path string makes all writers in this process that
                // target the same file take turns, while different files do not block each other.
                lock (string.Intern(filePath))
                {
                    using (var fileStream = new System.IO.FileStream(filePath, System.IO.FileMode.Append, System.IO.FileAccess.Write, System.IO.FileShare.ReadWrite))
                    {
                        using (var sw = new System.IO.StreamWriter(fileStream))
                        {
                            sw.WriteLine(message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Milliseconds above which CallWebToolsApi2 writes a time-taken line; a missing or
        /// unparseable "PwtTimeTakenLogThreshold" gives 0, which disables logging.
        /// </summary>
        private static int TimeTakenLogThreshold
        {
            get
            {
                var value = ConfigurationManager.AppSettings["PwtTimeTakenLogThreshold"];
                int timeTakenLogThreshold;
                if (!string.IsNullOrEmpty(value) && int.TryParse(value, out timeTakenLogThreshold))
                {
                    return timeTakenLogThreshold;
                }
                return 0;
            }
        }

        #endregion

        #endregion
    }
}
