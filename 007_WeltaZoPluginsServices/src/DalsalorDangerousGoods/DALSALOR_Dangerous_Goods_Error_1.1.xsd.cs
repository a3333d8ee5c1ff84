/*
 * Classes that map an error document. Errors is the root and wraps one ErrorDetail, which carries
 * a severity, primary and sub error codes, a retry hint, the location of the offending element and
 * extra coded information.
 */
namespace WeltaZo.Plugins.Services.DalsalorDangerousGoods
{
    using System.Xml.Serialization;

    /// <summary>
    /// XmlSerializer uses this attribute to give the root element its namespace.
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Error/v1.1")]
    public class Errors
    {

        public ErrorDetail ErrorDetail { get; set; }
    }

    public class ErrorDetail
    {

        public string Severity { get; set; }

        /// <summary>
        /// CodeType is shared by the primary and sub error codes, so both carry a code, a
        /// description and a digest.
        /// </summary>
        public CodeType PrimaryErrorCode { get; set; }

        /// <summary>
        /// This is kept as text, so callers must parse it before waiting that many seconds.
        /// </summary>
        public string MinimumRetrySeconds { get; set; }

        public LocationType Location { get; set; }

        public CodeType SubErrorCode { get; set; }

        public AdditionalInfoType AdditionalInformation { get; set; }
    }


    public class CodeType
    {
        public string Code { get; set; }

        public string Description { get; set; }

        public string Digest { get; set; }
    }

    public class LocationType
    {

        public string LocationElementName { get; set; }

        /// <summary>
        /// Together with OriginalValue, this identifies the input element that failed and the value
        /// that was sent.
        /// </summary>
        public string XPathOfElement { get; set; }

        public string OriginalValue { get; set; }
    }

    public class AdditionalInfoType
    {

        public string Type { get; set; }

        public AdditionalCodeDescType Value { get; set; }
    }

    public class AdditionalCodeDescType
    {

        public string Code { get; set; }

        public string Description { get; set; }
    }
}
