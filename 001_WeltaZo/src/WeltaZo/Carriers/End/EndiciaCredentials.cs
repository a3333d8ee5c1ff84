using System;
using System.Configuration;
using System.Linq;
using WeltaZo.Integration.Resources;

namespace WeltaZo.Carriers.End
{
    /// <summary>
    /// The credentials and label service address an Endicia account uses. When the END
    /// certification entry is enabled, the test service and the entry's account and pass phrase are
    /// used and the arguments are ignored; otherwise the live service with the given ones. The
    /// addresses and the requester id are the settings EndiciaLabelServiceUrl,
    /// EndiciaLabelServiceTestUrl, EndiciaRequesterID and EndiciaSignupUrl.
    /// </summary>
    internal class EndiciaCredentials
    {
        public string AccountID { get; set; }

        public string PassPhrase { get; set; }

        public string RequesterID { get; set; }

        public string ServiceUrl { get; set; }

        public string SignupEndPoint { get; set; }

        public static EndiciaCredentials Create(string accountId, string passPhrase)
        {
            var credentials = new EndiciaCredentials
            {
                AccountID = accountId,
                PassPhrase = passPhrase,
                RequesterID = ConfigurationManager.AppSettings["EndiciaRequesterID"],
                ServiceUrl = ConfigurationManager.AppSettings["EndiciaLabelServiceUrl"],
                SignupEndPoint = ConfigurationManager.AppSettings["EndiciaSignupUrl"]
            };

            CertificationInfo config = WeltaZoConfig.GetCertificationInfo().SingleOrDefault(c => c.Abbreviation.Equals("END", StringComparison.CurrentCultureIgnoreCase));
            if (config != null && config.Enabled)
            {
                credentials.AccountID = config.Uid;
                credentials.PassPhrase = config.Pwd;
                credentials.ServiceUrl = ConfigurationManager.AppSettings["EndiciaLabelServiceTestUrl"];
            }

            return credentials;
        }
    }
}
