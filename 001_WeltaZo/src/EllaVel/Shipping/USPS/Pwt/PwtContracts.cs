using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;

namespace EllaVel.Shipping.USPS.Pwt
{
    /// <summary>
    /// What every Web Tools call answers: success, or the error it reported.
    /// </summary>
    internal abstract class PwtResult
    {
        public bool IsSuccess { get; set; }

        public string ErrorNumber { get; set; }

        public string ErrorDescription { get; set; }
    }

    internal class PwtRateResult : PwtResult
    {
        public string TotalPostage { get; set; }

        public string Zone { get; set; }

        public PwtCommitment Commitment { get; set; }
    }

    internal class PwtCommitment
    {
        public string Name { get; set; }

        public string Date { get; set; }

        /// <summary>
        /// The days of the commitment ("2-Day" gives 2); 0 when its name starts with no number.
        /// </summary>
        public int Days
        {
            get { return int.TryParse(new string((this.Name ?? string.Empty).TakeWhile(char.IsDigit).ToArray()), out int days) ? days : 0; }
        }
    }

    internal class PwtTransactionResult : PwtResult
    {
        public string TrackingNumber { get; set; }

        public string PermitNumber { get; set; }

        public string TotalPostage { get; set; }

        public string GrossPostage { get; set; }

        public string Zone { get; set; }

        public string CarrierRoute { get; set; }

        public string PermitHolderName { get; set; }

        public byte[] LabelBytes { get; set; }

        public byte[] LabelContinuationBytes { get; set; }

        public string ImportComplianceFee { get; set; }

        public string FixedNonMachinableSurchargeFee { get; set; }

        public string BpmInductionFee { get; set; }
    }

    internal enum ScanStatus
    {
        Tendered
    }

    internal class PwtScanResult : PwtResult
    {
        /// <summary>
        /// The name the SCAN form is stored under with the close.
        /// </summary>
        public const string DocumentName = "SCAN Form";

        public string SenderId { get; set; }

        public string ScanFormNumber { get; set; }

        public byte[] ScanFormBytes { get; set; }

        public ScanStatus Status { get; set; }
    }

    internal class PwtCancelResult : PwtResult
    {
        public string Status { get; set; }

        public string Reason { get; set; }
    }

    /// <summary>
    /// The customs contents of an international package: its commodities and the export's
    /// declarations.
    /// </summary>
    internal class PwtTransactionContents
    {
        public PwtTransactionContents(ShipmentExport export, IEnumerable<PackageCommodity> commodities)
        {
            this.Contents = commodities.Select(x => new PwtTransactionContent
            {
                Description = x.CommodityDesc,
                Quantity = x.CommodityQuantity,
                UnitValue = x.CommodityValue,
                NetPounds = x.CommodityWeight,
                HSTariffNumber = x.HarmonizedCode,
                CountryOfOrigin = x.CommodityCONumber
            }).ToList();
            this.CustomsContentType = export.IsDocumentsOnly ? "DOCUMENTS" : string.IsNullOrEmpty(export.ReasonForExport) ? "MERCHANDISE" : export.ReasonForExport.ToUpper();
            this.CustomsContentComments = export.DescriptionOfGoods;
            this.AESITN = export.AESTransNumber;
            this.CustomsLicense = export.FTSRExcemptionNumber;
        }

        public List<PwtTransactionContent> Contents { get; private set; }

        public string CustomsContentType { get; private set; }

        public string CustomsContentComments { get; private set; }

        public string AESITN { get; private set; }

        public string CustomsLicense { get; private set; }
    }

    internal class PwtTransactionContent
    {
        public string Description { get; set; }

        public int Quantity { get; set; }

        public decimal UnitValue { get; set; }

        public decimal NetPounds { get; set; }

        public string HSTariffNumber { get; set; }

        public string CountryOfOrigin { get; set; }
    }

    internal static class PwtTransactionTypeMapping
    {
        /// <summary>
        /// The transactions whose label carries no postage: the carrier prints the label image.
        /// </summary>
        public static bool IsNoPostage(PwtTransactionType transactionType)
        {
            return transactionType == PwtTransactionType.EOM || transactionType == PwtTransactionType.None;
        }
    }

    internal class PwtApiException : WeltaZoRuleException
    {
        public PwtApiException(string message)
            : base(message, 900)
        {
        }
    }

    /// <summary>
    /// Unpacks gzip and deflate answers.
    /// </summary>
    internal class DecompressionMessageHandler : DelegatingHandler
    {
        public DecompressionMessageHandler(HttpClientHandler innerHandler)
            : base(innerHandler)
        {
            innerHandler.AutomaticDecompression = System.Net.DecompressionMethods.GZip | System.Net.DecompressionMethods.Deflate;
        }
    }
}
