using System;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Exceptions;

namespace WeltaZo.TmsPelreto.Roadie
{
    /// <summary>
    /// Each override forwards to baq.YS, so the load and save paths for account properties share
    /// one implementation with GetAccountProperties.
    /// </summary>
    internal class RoadieAccountPropertyCredentialConverter : at.bg
    {
        protected override void bn(WeltaZo.Integration.DataObjects.Management.Account account)
        {
            baq.YS.bas(account);
        }

        protected override void bq(WeltaZo.Integration.DataObjects.Management.Account account)
        {
            baq.YS.bav(account);
        }

        protected override object bo(WeltaZo.Integration.DataObjects.Management.Account account)
        {
            return baq.YS.bar(account);
        }

        public static RsdAccountProperties GetAccountProperties(WeltaZo.Integration.DataObjects.Management.Account account)
        {
            return baq.YS.bar(account);
        }

        protected override void bp(WeltaZo.Integration.DataObjects.Management.Account account)
        {
            baq.YS.bas(account);
        }
    }

    internal class RoadieRuleException : WeltaZoRuleException
    {
        /// <summary>
        /// Every Roadie rule error carries code 903, and each message gets the "(Rsd)" suffix
        /// appended.
        /// </summary>
        private static int _errorCode = 903;

        public RoadieRuleException(string errorMessage)
            : base(string.Format("{0}(Rsd)", errorMessage), _errorCode)
        {
        }

        public RoadieRuleException(string errorMessage, Exception innerException)
            : base(string.Format("{0}(Rsd)", errorMessage), _errorCode, innerException)
        {
        }
    }
}
