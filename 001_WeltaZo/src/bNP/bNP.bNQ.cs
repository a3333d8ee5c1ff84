namespace bNP
{
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
    using bQt;
#endif
    using WeltaZo.Carriers.Pbi.Api.ContainerLabel.Request;
    using WeltaZo.Carriers.Pbi.Api.ContainerLabel.Response;
    using WeltaZo.Core.Resources;
    using WeltaZo.Integration.DataObjects.Shipping;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// Supplies the closeout documents for the carrier: a PDF scan form and a ZPL container label,
    /// chosen by the requested close document type.
    /// </summary>
    internal class PbiCloseDocumentProvider : WeltaZo.Component.System.CloseDocumentBase
    {
        public static class CloseDocuments
        {
            /// <summary>
            /// The close document SCAN_FORM
            /// </summary>
            public const string SCAN_FORM = "SCAN Form";
            /// <summary>
            /// The close document CONTAINER_LABEL
            /// </summary>
            public const string CONTAINER_LABEL = "PBS Container Label";
        }

        public PbiCloseDocumentProvider() { }
        /// <summary>
        /// A Both request yields only the scan form; the container label is built only when the
        /// type is Other, so the list holds at most one document.
        /// </summary>
        protected override IEnumerable<CloseCarrierDocument> GetCloseDocuments(CloseSummary summary, CloseDocumentType closeDocumentType, IEnumerable<DocumentParameter> documentParameters)
        {
            var closeDocuments = new List<CloseCarrierDocument>();

            if (closeDocumentType == CloseDocumentType.ScanForm || closeDocumentType == CloseDocumentType.Both)
            {
                closeDocuments.Add(new CloseCarrierDocument()
                {
                    CloseSummary = summary,
                    DocumentName = CloseDocuments.SCAN_FORM,
                    Encoding = DocumentEncoding.Base64Pdf,
                    Document = this.GetScanForm(summary) ?? new byte[0]
                });
            }

            if (closeDocumentType == CloseDocumentType.Other)
            {
                closeDocuments.Add(new CloseCarrierDocument()
                {
                    CloseSummary = summary,
                    DocumentName = CloseDocuments.CONTAINER_LABEL,
                    Encoding = DocumentEncoding.ZplText,
                    Document = this.CreateContainerLabel(summary, closeDocumentType, documentParameters)
                });
            }

            return closeDocuments;
        }

        /// <summary>
        /// Creates the container label.
        /// </summary>
        /// <param name="summary">The summary.</param>
        /// <param name="closeDocumentType">Type of the close document.</param>
        /// <param name="documentParameters">The document parameters.</param>
        protected byte[] CreateContainerLabel(CloseSummary summary, CloseDocumentType closeDocumentType, IEnumerable<DocumentParameter> documentParameters)
        {
            var containerType = this.GetContainerType(documentParameters);

            // GetContainerType falls back to "Carton", so this empty check only trips if that
            // default is changed.
            if (string.IsNullOrEmpty(containerType))
            {
                return new byte[0];
            }

            var accountIdentifier = new AccountIdentifier()
            {
                SiteName = summary.SiteName,
                CarrierAbbreviation = summary.CarrierAbbreviation,
                SiteAccountNumber = summary.AccountNumber
            };

            var account = at.dD.dK.eA(summary.SiteName).GetAccount(accountIdentifier);

            // When the account's stored properties are not the carrier-specific type, they are
            // loaded through a separate lookup instead.
            var accountProps = account.AccountProperties.Item as WeltaZo.Integration.DataObjects.Management.PbiAccountProperties;

            if (accountProps == null)
            {
                accountProps = PbiCarrier.Data.PbiAccountData.GetAccountProperties(account);
            }

            var request = new ContainerLabelRequest()
            {
                Carrier = "PBCS",
                ContainerType = containerType,
                Documents = new List<Document>()
                {
                    new Document
                    {
                        FileFormat = "ZPL",
                        Resolution = "DPI_203 ",
                        Size = "DOC_4X4"
                    }
                },
                Parameters = new List<Parameter>()
                {
                    new Parameter
                    {
                        Name = "CARRIER_FACILITY_ID",
                        Value = accountProps.ClientFacilityID
                    },
                    new Parameter
                    {
                        Name = "CARRIER_GATEWAY_FACILITY_ID",
                        Value = accountProps.CarrierGatewayFacilityID
                    },
                    new Parameter
                    {
                        Name = "CLIENT_ID",
                        Value = accountProps.ClientID
                    },
                    new Parameter
                    {
                        Name = "SHIP_DATE",
                        Value = summary.CloseDateTime.ToString("yyyy-MM-dd")
                    }
                }
            };

            // Optional parameters go after the four required ones; each is added only when present
            // and non-empty.
            this.AddOptionalParameters(request.Parameters, documentParameters);

            var apiClient = new WeltaZo.Carriers.Pbi.Api.PbiApiClient(accountProps.TransactionMode);

            // A fresh transaction id per request, so repeated label calls are not tied together.
            ShortGuid transactionId = new ShortGuid(Guid.NewGuid());

            var response = apiClient.ContainerLabel(request, transactionId);

            if (response != null && response.Data != null && !string.IsNullOrEmpty(response.Data.LabelData))
            {
                return Encoding.ASCII.GetBytes(response.Data.LabelData);
            }

            return new byte[0];
        }

        /// <summary>
        /// Looks up each known document parameter by name, ignoring case, and maps it to the
        /// carrier's parameter name. With duplicate names only the first is used.
        /// </summary>
        protected void AddOptionalParameters(List<Parameter> parameters, IEnumerable<DocumentParameter> documentParameters)
        {
            if (documentParameters == null || documentParameters.Count() == 0)
            {
                return;
            }

            var containerId = documentParameters.FirstOrDefault(x => string.Compare("ContainerId", x.Name, true) == 0);

            if (containerId != null && !string.IsNullOrEmpty(containerId.Value))
            {
                parameters.Add(new Parameter()
                {
                    Name = "CLIENT_CONTAINER_ID",
                    Value = containerId.Value
                });
            }

            var containerNumber = documentParameters.FirstOrDefault(x => string.Compare("ContainerNumber", x.Name, true) == 0);

            if (containerNumber != null && !string.IsNullOrEmpty(containerNumber.Value))
            {
                parameters.Add(new Parameter()
                {
                    Name = "CURRENT_CONTAINER",
                    Value = containerNumber.Value
                });
            }

            var estimatedArrivalDate = documentParameters.FirstOrDefault(x => string.Compare("EstimatedArrivalDate", x.Name, true) == 0);

            if (estimatedArrivalDate != null && !string.IsNullOrEmpty(estimatedArrivalDate.Value))
            {
                // An arrival date that cannot be parsed is dropped silently rather than failing
                // the label request.
                var arrivalDate = this.FormatDate(estimatedArrivalDate.Value);

                if (!string.IsNullOrEmpty(arrivalDate))
                {
                    parameters.Add(new Parameter()
                    {
                        Name = "ESTIMATED_ARRIVAL_DATE",
                        Value = arrivalDate
                    });
                }
            }

            var instructions = documentParameters.FirstOrDefault(x => string.Compare("Instructions", x.Name, true) == 0);

            if (instructions != null && !string.IsNullOrEmpty(instructions.Value))
            {
                parameters.Add(new Parameter()
                {
                    Name = "PRINT_CUSTOM_MESSAGE_1",
                    Value = instructions.Value
                });
            }

            var referenceNumber = documentParameters.FirstOrDefault(x => string.Compare("ReferenceNumber", x.Name, true) == 0);

            if (referenceNumber != null && !string.IsNullOrEmpty(referenceNumber.Value))
            {
                parameters.Add(new Parameter()
                {
                    Name = "SHIPMENT_REFERENCE_NUMBER",
                    Value = referenceNumber.Value
                });
            }

            var totalContainers = documentParameters.FirstOrDefault(x => string.Compare("TotalContainers", x.Name, true) == 0);

            if (totalContainers != null && !string.IsNullOrEmpty(totalContainers.Value))
            {
                parameters.Add(new Parameter()
                {
                    Name = "TOTAL_CONTAINER_COUNT",
                    Value = totalContainers.Value
                });
            }

            var packageCount = documentParameters.FirstOrDefault(x => string.Compare("PackageCount", x.Name, true) == 0);

            if (packageCount != null && !string.IsNullOrEmpty(packageCount.Value))
            {
                parameters.Add(new Parameter()
                {
                    Name = "PACKAGE_COUNT",
                    Value = packageCount.Value
                });
            }
        }

        /// <summary>
        /// Reformats any date DateTime.TryParse accepts under the current culture to yyyy-MM-dd,
        /// e.g. "3/7/2024" becomes "2024-03-07" under a US culture; returns null when parsing
        /// fails.
        /// </summary>
        protected string FormatDate(string date)
        {
            DateTime value;

            if (DateTime.TryParse(date, out value))
            {
                return value.ToString("yyyy-MM-dd");
            }

            return null;
        }

        /// <summary>
        /// Returns the ContainerType parameter value, matched case-insensitively, or "Carton" when
        /// the parameters are null or the value is absent or empty.
        /// </summary>
        protected string GetContainerType(IEnumerable<DocumentParameter> documentParameters)
        {
            if (documentParameters != null)
            {
                var containerType = documentParameters.FirstOrDefault(x => string.Compare("ContainerType", x.Name, true) == 0);

                if (containerType != null && !string.IsNullOrEmpty(containerType.Value))
                {
                    return containerType.Value;
                }
            }

            return "Carton";
        }

        protected byte[] GetScanForm(CloseSummary summary)
        {
            // The client is disposed as soon as the scan form bytes are returned.
            using (var client = new WeltaZo.DataAccess.ClosingDocumentCollection())
            {
                return client.ReceiveClosingDocument(summary.SiteName, summary.AccountNumber, App.Shipping.Support.ShipmentHelpers.fr(summary.CloseNumber), EllaVel.Shipping.USPS.Pwt.PwtScanResult.DocumentName);
            }
        }
    }
}
