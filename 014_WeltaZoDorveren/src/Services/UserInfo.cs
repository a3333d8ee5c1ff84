/*
 * Finds a user's settings in Dorveren.xml under the application base directory and builds a
 * DorverenUser from them. The file is loaded again on every call. The first User element whose
 * text matches the requested name, ignoring case, selects the XML element whose children become
 * the user's properties.
 */
using System;
using System.Linq;
using System.Web;
using System.Security.Principal;
using System.Xml;
using System.IO;
using WeltaZo.Plugins;
using HtmlAgilityPack;

namespace WeltaZo.Dorveren.Services
{
    public sealed class UserInfo
    {
        private UserInfo() { }
        public static IDorverenUser GetUserInfo(string userName) { return GetUserInfoFromFile(userName); }

        private static readonly string userDataFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Dorveren\Dorveren.xml");

        private static IDorverenUser GetUserInfoFromFile(string UserName)
        {
            // reads directly from the user data file, without caching
            string fn = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Dorveren\Dorveren.xml");
            XmlDocument xml = new XmlDocument();
            try
            {
                xml.Load(fn);
                // Only the requested name is trimmed. A stored User value with surrounding spaces
                // never matches.
                string un = (UserName ?? string.Empty).Trim().ToLower();

                XmlNode un_xml = null;
                foreach (XmlNode userNode in xml.SelectNodes("DorverenUserInfo/Dorveren/User"))
                {
                    if (userNode.InnerText.ToLower() == un)
                    {
                        un_xml = userNode;
                        break;
                    }
                }
                if (un_xml == null)
                    throw new Exception("User name not found.");

                // Passes the parent element, so User and its sibling elements all map to
                // properties.
                DorverenUser user = new DorverenUser(un_xml.ParentNode);
                user.DebugDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                        @"Dorveren\debug");

                return user;
            }
            catch (XmlException ex)
            {
                // Only malformed XML is logged and replaced with a general error. A missing file
                // and the not-found error propagate unchanged.
                logger.Log("WeltaZoEnterprise", string.Format("Error reading Dorveren.xml{0}{1}", Environment.NewLine, ex.Message), System.Diagnostics.EventLogEntryType.Error);
                throw new Exception(
                    "GetUserInfo failed. Unable to retrieve user information");
            }
        }

        private static readonly System.Web.Caching.Cache theCache = System.Web.HttpRuntime.Cache;
        private static readonly Logger logger = new Logger();
    }
}
