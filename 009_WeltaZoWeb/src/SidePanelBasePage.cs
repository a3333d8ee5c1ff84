/*
 * Variant of BasePage for content shown in a side panel. A lost session or a page error writes a
 * short text message instead of redirecting, and errors add a Close link that calls
 * parent.HidePanel().
 */
using System;
using System.Web;
using System.Web.Security;
using WeltaZo.Web.Support;

namespace WeltaZo.Web
{
    public class SidePanelBasePage : BasePage
    {
        public SidePanelBasePage()
            :base()
        {

        }

        protected override void OnInit(EventArgs e)
        {
            // A new session with a cookie, or an existing one without, stops the request with a
            // "440" message. BasePage.OnInit runs only in the else branch, where the request has
            // no session state.
            if (this.Context.Session != null)
            {
                if (Session.IsNewSession)
                {
                    string cookie = Request.Headers["Cookie"];

                    if ((null != cookie) && (cookie.IndexOf("ASP.NET_SessionId") >= 0))
                    {
                        Response.Write("Request could not be completed (440).");
                        Response.End();
                    }
                }
                if (!Session.IsNewSession)
                {
                    string cookie = Request.Headers["Cookie"];

                    if ((null == cookie) || (cookie.IndexOf("ASP.NET_SessionId") < 0))
                    {
                        Response.Write("Request could not be completed (440).");
                        Response.End();
                        return;
                    }

                }
            }
            else
            {
                base.OnInit(e);
            }
        }

        protected override void OnError(EventArgs e)
        {
            Exception serverException = Server.GetLastError();

            // Unhandled page exceptions get only a generic message; other errors are logged first,
            // and a failure while logging is ignored.
            if (serverException is HttpUnhandledException)
            {
                Response.Write("Request could not be completed. An unexpected error occurred on this page");
            }
            else
            {
                try
                {
                    TransactionException exp = new TransactionException(TransactionExceptionSourceType.Application, "Shipment Content", serverException);

                    new TransactionExceptionLogger().Log(exp);
                }
                catch
                {

                }

                Response.Write("Request could not be completed. An unexpected error occurred");
            }

            string lnk = "<p><a href=\"javascript:void(0);\" onclick=\"if(parent){parent.HidePanel();}\">Close</a></p>";

            Response.Write(lnk);

            // Clearing the error keeps ASP.NET from its own error page, and base.OnError is not
            // called, so "lastError" is not recorded.
            Server.ClearError();
        }

    }
}
