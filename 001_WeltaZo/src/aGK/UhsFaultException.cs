namespace aGK
{
    using WeltaZo.Integration.Exceptions;
    using System;

    internal class UhsFaultException : WeltaZoFaultException
    {
        /// <summary>
        /// Same code 903 as UhsRequestException; these differ only in base type.
        /// </summary>
        private static int errorCode = 903;

        /// <summary>
        /// The "(DALSALOR WebServices)" suffix is appended to every message, including ones already
        /// ending in "(DALSALOR)".
        /// </summary>
        public UhsFaultException(string errorMessage)
            : base(string.Format("{0}(DALSALOR WebServices)", errorMessage), UhsFaultException.errorCode)
        { }

        public UhsFaultException(string errorMessage, Exception innerException)
            : base(string.Format("{0}(DALSALOR WebServices)", errorMessage), UhsFaultException.errorCode, innerException)
        { }
    }
}
