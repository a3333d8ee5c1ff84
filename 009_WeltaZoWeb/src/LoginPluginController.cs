/*
 * Wraps an ILoginPlugin so that failures surface as a TransactionException tagged with the
 * login-plugin source and the method name. Each method forwards its arguments, including out
 * parameters, unchanged to the wrapped plugin. In Login, NotAuthorizedException and LoginException
 * pass through as they are.
 */
using System;
using System.Runtime.Remoting.Contexts;
using System.Web;
using WeltaZo.Plugins;
using WeltaZo.Plugins.dsRateCarriers;
using WeltaZo.Web.Support;

namespace WeltaZo.Web
{
    /// <summary>
    /// Wraps the login plugin and reports its failures as transaction exceptions.
    /// </summary>
    public class LoginPluginController : ILoginPlugin
    {
        /// <summary>
        /// The plugin every call is forwarded to; it is set once in the constructor.
        /// </summary>
        private ILoginPlugin actualPlugin;

        public LoginPluginController(ILoginPlugin actualPlugin)
        {
            this.actualPlugin = actualPlugin;
        }

        public void ChangePassword(string authId, string username, string oldPassword, string newPassword)
        {
            try
            {
                actualPlugin.ChangePassword(authId, username, oldPassword, newPassword);
            }
            catch (Exception e)
            {
                throw new TransactionException(TransactionExceptionSourceType.LoginPlugin, "ChangePassword", e);
            }
        }

        public void GetUserSites(string authId, string appUser, LoginRole role, string[] activeSites, out string[] sites)
        {
            try
            {
                // The out value comes straight from the wrapped plugin.
                actualPlugin.GetUserSites(authId, appUser, role, activeSites, out sites);
            }
            catch (Exception e)
            {
                throw new TransactionException(TransactionExceptionSourceType.LoginPlugin, "GetUserSites", e);
            }
        }

        public void Login(string username, string password, out string authId, out bool mustChangePassword, out string appUser, out LoginRole role, out string defaultSite, out string defaultWorkstation)
        {
            try
            {
                actualPlugin.Login(username, password, out authId, out mustChangePassword, out appUser, out role, out defaultSite, out defaultWorkstation);
            }
            catch (Exception e)
            {
                // A bare throw keeps the original exception and its stack trace, so callers can
                // catch these two types directly; every other failure is wrapped.
                if (e is NotAuthorizedException)
                {
                    throw;
                }

                if (e is LoginException)
                {
                    throw;
                }

                throw new TransactionException(TransactionExceptionSourceType.LoginPlugin, "Login", e);
            }
        }

        public void Logout(string authId)
        {
            try
            {
                actualPlugin.Logout(authId);
            }
            catch (Exception e)
            {
                throw new TransactionException(TransactionExceptionSourceType.LoginPlugin, "Logout", e);
            }
        }
    }
}
