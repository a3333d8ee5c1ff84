/*
 * Checks a username and password through the login plugin that LoginPluginFinder returns, and
 * records whether the account has the MasterAdmin role.
 */
using System;
using WeltaZo.Plugins;

namespace WeltaZo.ManagementConsole.Components
{
    class LoginHelper
    {
        private bool isAuthenticatedField;
        protected readonly string username;
        protected readonly string password;
        public LoginHelper(string username, string password)
        {
            this.username = username;
            this.password = password;

            this.isAuthenticatedField = false;
        }

        public bool IsAuthenticated
        {
            get { return this.isAuthenticatedField; }
            private set { this.isAuthenticatedField = value; }
        }

        /// <summary>
        /// IsAuthenticated stays false until this runs. All login outputs except role are
        /// discarded, and any role other than MasterAdmin leaves it false. With no plugin available
        /// it throws InvalidOperationException.
        /// </summary>
        public void Authenticate()
        {
            ILoginPlugin loginPlugin = LoginPluginFinder.GetLoginPlugin();

            if (loginPlugin != null)
            {
                string internalIdentifier;
                bool isMasterAccount;
                string companyId, WarehouseId, UserId;
                LoginRole role;
                loginPlugin.Login(username, password, out internalIdentifier, out isMasterAccount, out companyId, out role, out WarehouseId, out UserId);
                this.IsAuthenticated = role == LoginRole.MasterAdmin;
            }
            else
            {
                throw new InvalidOperationException();
            }
        }
    }
}
