/*
 * Holds one user's connection, host-login and shipping settings as strings, filled either by
 * property setters or from an XML element whose child element names match the property names.
 * Login sends a login request through HostRequest with a supplied request builder and records
 * whether the host accepted it. The request builder reads these values into each request it
 * formats.
 */
using System;
using System.Reflection;
using System.Web;
using System.Xml;
using System.Security.Principal;

namespace WeltaZo.Dorveren.Services
{
    /// <summary>
    /// Container class for representing an Dorveren User and their associated data
    /// </summary>
    public class DorverenUser : IDorverenUser
    {
        // authentication
        private bool isAuthenticated;

        /// <summary>
        /// Every setting starts as an empty string, so any setting the XML does not supply reads
        /// back as empty rather than null.
        /// </summary>
        private string userName = string.Empty;
        private string rcmType = string.Empty;
        private string mappedDrive = string.Empty;
        private string pollDirectory = string.Empty;
        private string ftpUser = string.Empty;
        private string ftpPwd = string.Empty;
        private string serverName = string.Empty;
        private string warehouse = string.Empty;
        private string pollDelay = string.Empty;
        private string pollTo = string.Empty;
        private string sxeUserName = string.Empty;
        private string sxePassword = string.Empty;
        private string printer = string.Empty;
        private string sxeTwl = string.Empty;
        private string pakFlag = string.Empty;
        private string declFlag = string.Empty;
        private string debugLevel = string.Empty;
        private string debugDirectory = string.Empty;
        private string cono = string.Empty;
        private string printFlag = string.Empty;
        private string updateOnRecord = string.Empty;
        private string printTime = string.Empty;
        private string chgCodFlag = string.Empty;
        private string oneCodTag = string.Empty;
        private string fromCompany = string.Empty;
        private string fromAddress1 = string.Empty;
        private string fromCity = string.Empty;
        private string fromState = string.Empty;
        private string fromZip = string.Empty;
        private string custom = string.Empty;
        /// <summary>
        /// Initializes a new instance of the <see cref="DorverenUser" /> class.
        /// </summary>
        public DorverenUser()
        {

        }

        /// <summary>
        /// Walks every public property by reflection and copies the text of the child element with
        /// the same name. Child elements that match no property are ignored.
        /// </summary>
        public DorverenUser(XmlNode node)
        {
            try
            {
                PropertyInfo[] infos = this.GetType().GetProperties();
                foreach (PropertyInfo info in infos)
                {
                    // The lookup is a relative XPath on the property name, so it is case-sensitive
                    // and takes only the first matching child. An element named IsAuthenticated
                    // would fail here, because that property has no setter.
                    XmlNode curNode = node.SelectSingleNode(info.Name);
                    if (curNode != null)
                    {
                        // Custom keeps the element's inner markup, so nested elements survive as
                        // text. Every other property gets plain inner text with the tags removed.
                        if (info.Name == "Custom")
                            info.SetValue(this, curNode.InnerXml, null);
                        else
                            info.SetValue(this, curNode.InnerText, null);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a reflection error on a read-only property, surfaces as
                // this ArgumentException with the original as its inner exception.
                throw new ArgumentException("Unexpected or invalid xml", "node", ex);
            }
        }


        #region IDorverenUser Members

        /// <summary>
        /// Authenticates the user with the host.
        /// </summary>
        /// <param name="requestBuilder">The request builder.</param>
        public void Authenticate(IRequestBuilder requestBuilder)
        {
            // The host response is discarded. Callers who need it should call Login directly.
            Login(requestBuilder);
        }

        /// <summary>
        /// logins the user. throws an exception if the login fails.
        /// </summary>
        /// <param name="requestBuilder">The request builder.</param>
        /// <returns></returns>
        public IHostResponse Login(IRequestBuilder requestBuilder)
        {
            // Passes this user to the request, so the host sees whatever settings are current at
            // the time of the call.
            HostRequest request = new HostRequest(this) { RequestBuilder = requestBuilder };

            IHostResponse response = request.Login();

            // Set before the throw, so a rejected login leaves IsAuthenticated false and any
            // earlier success is cleared. Only an error number of zero counts as success.
            isAuthenticated = response.ErrorNumber == 0;

            if (!this.isAuthenticated)
                throw new Exception("User name or password rejected by host system.");

            return response;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is authenticated.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is authenticated; otherwise, <c>false</c>.
        /// </value>
        public bool IsAuthenticated
        {
            get { return isAuthenticated; }
        }

        /// <summary>
        /// Gets or sets the name of the user.
        /// </summary>
        /// <value>The name of the user.</value>
        public string User
        {
            get { return userName; }
            set { userName = value; }
        }

        /// <summary>
        /// Gets or sets the type of Radio Comm (RCM) interface. Valid values are:
        /// SOCKET, FTP, FILE, RTF, HTCOM
        /// For SX.e use FILE
        /// </summary>
        /// <value>The type of the RCM.</value>
        public string RCMType
        {
            get { return rcmType; }
            set { rcmType = value; }
        }

        /// <summary>
        /// Mapped drive to an ftp site that polls the host
        /// </summary>
        /// <value>The mapped drive.</value>
        public string MappedDrive
        {
            get { return mappedDrive; }
            set { mappedDrive = value; }
        }

        public string PollDirectory
        {
            get { return pollDirectory; }
            set { pollDirectory = value; }
        }

        /// <summary>
        /// Lower-case first letter, so the XML element must be spelled ftpUserName exactly for the
        /// constructor to fill it. The same applies to ftpPassword.
        /// </summary>
        public string ftpUserName
        {
            get { return ftpUser; }
            set { ftpUser = value; }
        }

        public string ftpPassword
        {
            get { return ftpPwd; }
            set { ftpPwd = value; }
        }

        public string ServerName
        {
            get { return serverName; }
            set { serverName = value; }
        }

        public string Warehouse
        {
            get { return warehouse; }
            set { warehouse = value; }
        }

        public string PollDelay
        {
            get { return pollDelay; }
            set { pollDelay = value; }
        }

        public string PollTo
        {
            get { return pollTo; }
            set { pollTo = value; }
        }

        /// <summary>
        /// Sent as the oper value in the head of every SX.e request that SxeRequestBuilder formats.
        /// </summary>
        public string SxeUserName
        {
            get { return sxeUserName; }
            set { sxeUserName = value; }
        }

        /// <summary>
        /// Appears only in the login request, as the pw value.
        /// </summary>
        public string SxePassword
        {
            get { return sxePassword; }
            set { sxePassword = value; }
        }

        /// <summary>
        /// Sent as printernm in the ship-package and ship-order requests.
        /// </summary>
        public string Printer
        {
            get { return printer; }
            set { printer = value; }
        }

        public string SxeTwl
        {
            get { return sxeTwl; }
            set { sxeTwl = value; }
        }

        public string PakFlag
        {
            get { return pakFlag; }
            set { pakFlag = value; }
        }

        public string DeclFlag
        {
            get { return declFlag; }
            set { declFlag = value; }
        }

        public string DebugLevel
        {
            get { return debugLevel; }
            set { debugLevel = value; }
        }

        /// <summary>
        /// UserInfo overwrites any value loaded from XML with a debug folder under the application
        /// base directory.
        /// </summary>
        public string DebugDirectory
        {
            get { return debugDirectory; }
            set { debugDirectory = value; }
        }

        /// <summary>
        /// Sent as cono, the first value in every SX.e request head.
        /// </summary>
        public string Cono
        {
            get { return cono; }
            set { cono = value; }
        }

        public string PrintFlag
        {
            get { return printFlag; }
            set { printFlag = value; }
        }

        public string UpdateOnRecord
        {
            get { return updateOnRecord; }
            set { updateOnRecord = value; }
        }

        public string PrintTime
        {
            get { return printTime; }
            set { printTime = value; }
        }

        /// <summary>
        /// SxeRequestBuilder sends this value as chgcodfl in the ship and totalize requests,
        /// whatever the caller passes for charging COD.
        /// </summary>
        public string ChgCodFlag
        {
            get { return chgCodFlag; }
            set { chgCodFlag = value; }
        }

        public string OneCODTag
        {
            get { return oneCodTag; }
            set { oneCodTag = value; }
        }

        public string FromCompany
        {
            get { return fromCompany; }
            set { fromCompany = value; }
        }

        public string FromAddress1
        {
            get { return fromAddress1; }
            set { fromAddress1 = value; }
        }

        public string FromCity
        {
            get { return fromCity; }
            set { fromCity = value; }
        }

        public string FromState
        {
            get { return fromState; }
            set { fromState = value; }
        }

        public string FromZip
        {
            get { return fromZip; }
            set { fromZip = value; }
        }

        /// <summary>
        /// When loaded from XML this holds raw inner markup. The login request inserts it unchanged
        /// into its custom element.
        /// </summary>
        public string Custom
        {
            get { return custom; }
            set { custom = value; }
        }
        #endregion
    }
}
