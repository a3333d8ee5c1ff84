/*
 * Abstract base for the carrier's service providers, holding account credentials, the service
 * address and two header values. The header values are loaded once, in this constructor, from an
 * application setting. Subclass constructors run afterwards and set UserName, Password and
 * ServiceUri, so those three are still null while the header values are being loaded.
 */
using System;
using System.Configuration;
using System.Collections.Specialized;
using System.Text;
using System.Web;

namespace WeltaZo.Carrier.Dhl
{
    internal abstract class DhlProvider
    {
        #region constructors
        public DhlProvider()
        {
            // LoadXmlPiToken is virtual, so an override runs before the subclass constructor body
            // and sees the credentials and address still unset.
            LoadXmlPiToken();
        }
        #endregion

        #region protected methods
        protected virtual void LoadXmlPiToken()
        {
            string piToken = ConfigurationManager.AppSettings["DhlXmlPiToken"];
            if (!string.IsNullOrEmpty(piToken))
            {
                // The setting holds Base64 of a UTF-8 query string, so a decoded
                // "HeaderSiteId=a&HeaderPassword=b" yields "a" and "b". Invalid Base64 makes
                // FromBase64String throw out of the constructor.
                NameValueCollection piTokenValues = HttpUtility.ParseQueryString(Encoding.UTF8.GetString(Convert.FromBase64String(piToken)));
                // A key that is missing or empty leaves its property null rather than empty; only
                // a missing setting sets both values to empty strings.
                if (!string.IsNullOrEmpty(piTokenValues["HeaderSiteId"]))
                {
                    HeaderSiteId = piTokenValues["HeaderSiteId"] ?? string.Empty;
                }
                if (!string.IsNullOrEmpty(piTokenValues["HeaderPassword"]))
                {
                    HeaderPassword = piTokenValues["HeaderPassword"] ?? string.Empty;
                }
            }
            else
            {
                HeaderSiteId = string.Empty;
                HeaderPassword = string.Empty;
            }
        }
        private string userName;
		public string UserName
		{
			get
			{
				return userName;
			}
			set
			{
				userName = value;
			}
		}
        private string password;
		public string Password
		{
			get
			{
				return password;
			}
			set
			{
				password = value;
			}
		}
        private string serviceUri;
		/// <summary>
		/// Fully qualified uri to web service
		/// </summary>
		public string ServiceUri
		{
			get
			{
				return serviceUri;
			}
			set
			{
				serviceUri = value;
			}
		}
        private string headerSiteId;
		public string HeaderSiteId
		{
			get
			{
				return headerSiteId;
			}
			private set
			{
				headerSiteId = value;
			}
		}
        private string headerPassword;
		public string HeaderPassword
		{
			get
			{
				return headerPassword;
			}
			private set
			{
				headerPassword = value;
			}
		}
        #endregion

    }
}
