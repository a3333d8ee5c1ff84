/*
 * Holds the object tree that XmlSerializer fills from a DALSALOR error reply. Errors wraps one
 * ErrorDetail. The primary and sub error codes share CodeType, the location uses LocationType, and
 * the additional information nests an AdditionalCodeDescType inside AdditionalInfoType. Every
 * class has only plain get/set properties with no checks. Any element missing from the reply
 * leaves its property null.
 */
using System;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Upg
{
    /// <summary>
    /// Deserializes the DALSALOR XOLTWS error envelope. Property names must match the element names in
    /// that namespace, or the fields stay null.
    /// </summary>
    [XmlRoot(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Error/v1.1")]
    public class Errors
    {
        /// <summary>
        /// Stays null when the reply carries no ErrorDetail element, so callers must check it
        /// before reading the code or description.
        /// </summary>
        public ErrorDetail ErrorDetail {
            get;
            set;
        }
    }

    public class ErrorDetail
    {
        private string severityField;
        private CodeType primaryErrorCodeField;
        private string minimumRetrySecondsField;
        private LocationType locationField;
        private CodeType subErrorCodeField;
        private AdditionalInfoType additionalInformationField;

        public string Severity
        {
            get { return severityField; }
            set { severityField = value; }
        }

        /// <summary>
        /// PrimaryErrorCode and SubErrorCode share CodeType, so the code, description and digest
        /// are read the same way for both.
        /// </summary>
        public CodeType PrimaryErrorCode
        {
            get { return primaryErrorCodeField; }
            set { primaryErrorCodeField = value; }
        }

        /// <summary>
        /// Kept as text. Callers that need a number must parse it and handle an empty or
        /// non-numeric value.
        /// </summary>
        public string MinimumRetrySeconds
        {
            get { return minimumRetrySecondsField; }
            set { minimumRetrySecondsField = value; }
        }

        public LocationType Location
        {
            get { return locationField; }
            set { locationField = value; }
        }

        public CodeType SubErrorCode
        {
            get { return subErrorCodeField; }
            set { subErrorCodeField = value; }
        }

        public AdditionalInfoType AdditionalInformation
        {
            get { return additionalInformationField; }
            set { additionalInformationField = value; }
        }
    }

    public class CodeType
    {
        private string codeField;
        private string descriptionField;
        private string digestField;

        public string Code
        {
            get { return codeField; }
            set { codeField = value; }
        }

        public string Description
        {
            get { return descriptionField; }
            set { descriptionField = value; }
        }

        public string Digest
        {
            get { return digestField; }
            set { digestField = value; }
        }
    }

    public class LocationType
    {
        private string locationElementNameField;
        private string xPathOfElementField;
        private string originalValueField;

        public string LocationElementName
        {
            get { return locationElementNameField; }
            set { locationElementNameField = value; }
        }

        /// <summary>
        /// Only a string is stored here. Nothing in these types evaluates it as an XPath.
        /// </summary>
        public string XPathOfElement
        {
            get { return xPathOfElementField; }
            set { xPathOfElementField = value; }
        }

        public string OriginalValue
        {
            get { return originalValueField; }
            set { originalValueField = value; }
        }
    }

    public class AdditionalInfoType
    {
        private string typeField;
        private AdditionalCodeDescType valueField;

        public string Type
        {
            get { return typeField; }
            set { typeField = value; }
        }

        /// <summary>
        /// Value is a nested object, not text. Its code and description live in
        /// AdditionalCodeDescType and are null when the reply omits them.
        /// </summary>
        public AdditionalCodeDescType Value
        {
            get { return valueField; }
            set { valueField = value; }
        }
    }

    public class AdditionalCodeDescType
    {
        private string codeField;
        private string descriptionField;

        public string Code
        {
            get { return codeField; }
            set { codeField = value; }
        }

        public string Description
        {
            get { return descriptionField; }
            set { descriptionField = value; }
        }
    }
}
