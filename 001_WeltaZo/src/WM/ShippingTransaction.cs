/*
 * Turns the carrier responses gathered by RestClient.Ship into what a caller needs. It takes the
 * bill id and PRO number from the details response, and decodes the label and the bill document
 * into bytes. Each Set method checks every level of its response for null and returns without
 * touching its property when a level is missing. A missing part therefore leaves a null property
 * instead of throwing. All setters are private, so a transaction is fixed once it is constructed.
 */
using System;
using WeltaZo.Carriers.Xpo.Proxy.Create;
using WeltaZo.Carriers.Xpo.Proxy.Get;
using WeltaZo.Carriers.Xpo.Proxy.Label;
using WeltaZo.Carriers.Xpo.Proxy.Report;
using UW;

namespace WM
{
    internal class ShippingTransaction
    {
        private string _bolId;
        private string _pkUpTermSic;
        private string _proNumber;
        private byte[] _label;
        private byte[] _report;

        public ShippingTransaction(CreateBillOfLadingResponse createResponse,WeltaZo.Carriers.Xpo.Proxy.Get.GetBillOfLadingResponse bolResponse, WeltaZo.Carriers.Xpo.Proxy.Label.LabelResponse labelResponse, WeltaZo.Carriers.Xpo.Proxy.Report.ReportResponse reportResponse)
        {
            SetBolDetails(bolResponse);
            SetLabel(labelResponse);
            SetDocument(reportResponse);
        }

        /// <summary>
        /// Copies pkupTrmnlSic into PkUpTermSic only when the response, its data and its bolInfo
        /// are all present.
        /// </summary>
        private void SetPickupTermSic(CreateBillOfLadingResponse createResponse)
        {
            if (createResponse != null
                && createResponse.data != null
                && createResponse.data.bolInfo != null)
            {
                PkUpTermSic = createResponse.data.bolInfo.pkupTrmnlSic;
            }
        }

        private void SetBolDetails(WeltaZo.Carriers.Xpo.Proxy.Get.GetBillOfLadingResponse bolResponse)
        {
            if (bolResponse != null
                && bolResponse.data != null
                && bolResponse.data.billOfLading != null)
            {
                // Null fields become empty strings, so BolId and ProNumber stay null only when the
                // response or one of its levels is missing.
                BolId = bolResponse.data.billOfLading.bolInstId ?? string.Empty;
                ProNumber = bolResponse.data.billOfLading.proNbr ?? string.Empty;
            }
        }

        private void SetLabel(WeltaZo.Carriers.Xpo.Proxy.Label.LabelResponse labelResponse)
        {
            if (labelResponse == null
                || labelResponse.data == null
                || labelResponse.data.shippingLabel == null)
            {
                return;
            }

            // Removes literal backslash-r and backslash-n two-character sequences, not real line
            // breaks, before base64 decoding. For example, a ten-character value with one
            // backslash-n pair becomes eight characters, which decode to six bytes. A null
            // contentType or invalid base64 throws here.
            var cleanedContent = labelResponse.data.shippingLabel.contentType.Replace("\\r", string.Empty).Replace("\\n", string.Empty);
            Label = Convert.FromBase64String(cleanedContent);
        }

        private void SetDocument(WeltaZo.Carriers.Xpo.Proxy.Report.ReportResponse reportResponse)
        {
            if (reportResponse == null
                || reportResponse.data == null
                || reportResponse.data.bolpdf == null)
            {
                return;
            }

            // Applies the same cleanup and decoding as SetLabel to the bill document content.
            var cleanedContent = reportResponse.data.bolpdf.contentType.Replace("\\r", string.Empty).Replace("\\n", string.Empty);
            Document = Convert.FromBase64String(cleanedContent);
        }

        public string BolId
        {
            get { return _bolId; }
            private set { _bolId = value; }
        }

        public string PkUpTermSic
        {
            get { return _pkUpTermSic; }
            private set { _pkUpTermSic = value; }
        }

        public string ProNumber
        {
            get { return _proNumber; }
            private set { _proNumber = value; }
        }

        public byte[] Label
        {
            get { return _label; }
            private set { _label = value; }
        }

        /// <summary>
        /// Document is backed by the _report field.
        /// </summary>
        public byte[] Document
        {
            get { return _report; }
            private set { _report = value; }
        }
    }
}
