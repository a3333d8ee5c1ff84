#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Integration.Constants;
#endif
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;

namespace drE
{
    /// <summary>
    /// Rule exception raised by the carrier's rating service
    /// </summary>
    internal class dti : WeltaZoRuleException
    {
        /// <summary>
        /// Error number
        /// </summary>
        private const int ErrorNumber = 903;

        /// <summary>
        /// Initializes a new instance of the <see cref="dti"/> class.
        /// </summary>
        /// <param name="errorMessage">The error message.</param>
        public dti(string errorMessage)
            : base(errorMessage + "(Cal)", ErrorNumber)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="dti"/> class.
        /// </summary>
        /// <param name="errorMessage">The error message.</param>
        /// <param name="innerException">The inner exception.</param>
        public dti(string errorMessage, System.Exception innerException)
            : base(errorMessage + "(Cal)", ErrorNumber, innerException)
        {
        }
    }
}
