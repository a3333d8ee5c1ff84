/*
 * Base page whose init runs before each derived page's own logic. It treats a mismatch between the
 * session state and the ASP.NET_SessionId cookie as a lost session, signs the user out and
 * redirects to the login page. It then checks the user group against the feature matching the
 * requested page. It also keeps view state in a hidden "__VSTATE" field, compressed and protected
 * with the machine key.
 */
using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;

using WeltaZo.Web.Components;
using WeltaZo.Web.Support;
using WeltaZo.Plugins.dsUtility;
using System.Web.Security;

namespace WeltaZo.Web
{
    public class BasePage : Page
    {
        public BasePage()
            :base()
        {

        }


        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            if (this.Context.Session != null)
            {
                // A new session while the browser still sends a session cookie means the earlier
                // session ended; Response.Redirect ends the response, so nothing after it runs.
                if (Session.IsNewSession)
                {
                    string cookie = Request.Headers["Cookie"];

                    if ((null != cookie) && (cookie.IndexOf("ASP.NET_SessionId") >= 0))
                    {
                        if (Request.IsAuthenticated)
                        {
                            FormsAuthentication.SignOut();
                        }
                        Response.Redirect("~/Login.aspx?to=1");
                    }
                }
                // An existing session whose request has no session cookie is handled the same way.
                if (!Session.IsNewSession)
                {
                    string cookie = Request.Headers["Cookie"];

                    if ((null == cookie) || (cookie.IndexOf("ASP.NET_SessionId") < 0))
                    {
                        if (Request.IsAuthenticated)
                        {
                            FormsAuthentication.SignOut();
                        }
                        Response.Redirect("~/Login.aspx?to=1");
                    }
                }

                if (Session["UserGroup"] != null && Session["UserGroup"].ToString().Length > 0)
                {
                    var features = AllFeatureReader.Get();

                    // The first feature whose Link starts with the app-relative path wins,
                    // ignoring case; ContainingFeatureCode lets a page without its own link name
                    // one.
                    Feature requestedFeature = features.FirstOrDefault(x => x.Link.StartsWith(Request.AppRelativeCurrentExecutionFilePath, StringComparison.OrdinalIgnoreCase));

                    if (requestedFeature == null && !string.IsNullOrEmpty(ContainingFeatureCode))
                    {
                        requestedFeature = features.FirstOrDefault(x => x.FeatureCode.Equals(ContainingFeatureCode, StringComparison.OrdinalIgnoreCase));
                    }

                    // With no matching feature, no check is made and the page loads.
                    if (requestedFeature != null && IsDenied(requestedFeature, Session["UserGroup"].ToString()) )
                    {
                        Response.Redirect("~/PageNotFound.aspx");
                    }
                }
            }
        }

        protected virtual string ContainingFeatureCode { get; set; }

        /// <summary>
        /// Only the four named groups are checked, ignoring case, and any other group is never
        /// denied. For example, "power user" is denied a feature whose PowerUser flag is false.
        /// </summary>
        protected virtual bool IsDenied(Feature f, string role)
        {
            if(role.Equals("Administrator", StringComparison.InvariantCultureIgnoreCase) && !f.Administrator) return true;
            if(role.Equals("Power User", StringComparison.InvariantCultureIgnoreCase) && !f.PowerUser) return true;
            if(role.Equals("Standard User", StringComparison.InvariantCultureIgnoreCase) && !f.StandardUser) return true;
            if(role.Equals("CSR", StringComparison.InvariantCultureIgnoreCase) && !f.CSR) return true;

            return false;
        }

        protected virtual bool LicenseRequired(Feature f)
        {
            return FeatureFetcher.RequiresLicense(f);
        }


       
        protected override void OnError(EventArgs e)
        {
                // Keeps the exception in application state, shared by all users, before the
                // default error handling runs.
                HttpContext.Current.Application.Add("lastError", Server.GetLastError());

                base.OnError(e);
        }

        protected virtual string CurrentSiteName
        {
            get { return Session["SiteName"] as string ?? string.Empty; }
        }

        protected virtual string CurrentWorkstationName
        {
            get { return Session["WorkstationName"] as string ?? string.Empty; }
        }

        protected virtual string CurrentUserGroup
        {
            get { return Session["UserGroup"] as string ?? string.Empty; }
        }

        protected override object LoadPageStateFromPersistenceMedium()
        {
            // Mirrors the save path in reverse order, and Unprotect needs the same "__VSTATE"
            // purpose and machine key that protected the data.
            byte[] bytes = Convert.FromBase64String(Request.Form["__VSTATE"]);

            // Verify and unwrap the content ...
            bytes = MachineKey.Unprotect(bytes, "__VSTATE");

            // Uncompress the content ...
            bytes = Gzip.Uncompress(bytes);

            LosFormatter formatter = new LosFormatter(true, string.Empty);

            return formatter.Deserialize(Convert.ToBase64String(bytes));
        }

        protected override void SavePageStateToPersistenceMedium(object viewState)
        {
            LosFormatter formatter = new LosFormatter(true, string.Empty);

            StringWriter writer = new StringWriter();

            formatter.Serialize(writer, viewState);

            // LosFormatter produces base64 text, which is decoded so the raw bytes can be
            // compressed before protection.
            byte[] bytes = Convert.FromBase64String(writer.ToString());

            // Compress the content ...
            bytes = Gzip.Compress(bytes);

            // Sign and encrypt the content ...
            bytes = MachineKey.Protect(bytes, "__VSTATE");

            ClientScript.RegisterHiddenField("__VSTATE", Convert.ToBase64String(bytes));
        }

    }
}
