using WeltaZo.Dorveren.Services;
using WeltaZo.Integration.RequestBuilders.Dorveren;
using WeltaZo.Plugins.dsBaseClass;
using System;
using System.IO;

namespace WeltaZo.Dorveren
{
    public class AuthenticateDorverenUser
    {
        public AuthenticateDorverenUser() { }

        public virtual void Authenticate(string userName)
        {
            IDorverenUser efUser = UserInfo.GetUserInfo(userName);

            // Debug output goes into an "Dorveren\debug" folder under the application base directory.
            // It is set before the request builder is made from this user.
            efUser.DebugDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Dorveren\\debug");
            var url = DorverenHelper.GetRequestBuilder(efUser);
            efUser.Authenticate(url);

        }
    }
}
