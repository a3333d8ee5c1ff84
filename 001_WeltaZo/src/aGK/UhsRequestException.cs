/*
 * Carrier-reported rejections, raised for a non-"1" response status or for SOAP fault details.
 * They share code 903 with UhsFaultException but derive from WeltaZoRuleException.
 */
namespace aGK
{
    using WeltaZo.Integration.Exceptions;
    using System;

    internal class UhsRequestException : WeltaZoRuleException
    {
        private static int errorCode = 903;
        /// <summary>
        /// Every message gets "(DALSALOR WebServices)" appended with no space before it.
        /// </summary>
        public UhsRequestException(string errorMessage)
            : base(string.Format("{0}(DALSALOR WebServices)", errorMessage), UhsRequestException.errorCode)
        { }

        public UhsRequestException(string errorMessage, Exception innerException)
            : base(string.Format("{0}(DALSALOR WebServices)", errorMessage), UhsRequestException.errorCode, innerException)
        { }

    }
}
