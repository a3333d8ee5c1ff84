/*
 * Supplies the console's login plugin: the first public class implementing ILoginPlugin found in a
 * DLL under Plugins\Login, or else a built-in fallback. The fallback checks a hashed password from
 * UserHelper's user record and maps the user's group text to a LoginRole.
 */
using WeltaZo.Plugins;
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace WeltaZo.ManagementConsole.Components
{
    internal class LoginPluginFinder
    {
        /// <summary>
        /// Resolved from the application base directory, so the lookup does not depend on the
        /// working directory.
        /// </summary>
        private static readonly string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Plugins\Login");

        public static ILoginPlugin GetLoginPlugin()
        {
            if (Directory.Exists(path))
            {
                var dlls = Directory.GetFiles(path, "*.dll");
                // The first matching class wins, and no further DLLs are loaded after it.
                foreach (var dll in dlls)
                {
                    var assembly = Assembly.LoadFile(dll);
                    foreach (var type in assembly.GetTypes())
                    {
                        if(type.IsClass && !type.IsNotPublic && type.GetInterfaces().Contains(typeof(ILoginPlugin)))
                        {
                            // Passing null arguments selects the parameterless constructor, and
                            // true makes the type-name lookup ignore case.
                            return (ILoginPlugin)assembly.CreateInstance(type.FullName, true, BindingFlags.CreateInstance, null, null, null, null);
                        }
                    }
                }
            }
            // Reached when the folder is missing or no DLL holds a matching class.
            return new DsmcLoginPlugin();
        }
    }

    internal class DsmcLoginPlugin :  ILoginPlugin
    {
        public void ChangePassword(string authId, string username, string oldPassword, string newPassword)
        {
            throw new System.NotSupportedException();
        }

        public void GetUserSites(string authId, string appUser, LoginRole role, string[] activeSites, out string[] sites)
        {
            sites = new string[0];
        }

        public void Login(string username, string password, out string authId, out bool mustChangePassword, out string appUser, out LoginRole role, out string defaultSite, out string defaultWorkstation)
        {
            var user = UserHelper.GetUser(username);
            if (user == null)
                throw new NotAuthorizedException();
            // An unknown user and a wrong password raise the same exception.
            if (!System.Web.Helpers.Crypto.VerifyHashedPassword(user.Password, password))
                throw new NotAuthorizedException();
            authId = user.UserName;
            mustChangePassword = false;
            appUser = user.UserName;
            role = ConvertToLoginRole(user.UserGroup);
            defaultSite = null;
            defaultWorkstation = null;
        }

        public void Logout(string authId)
        {
        }

        /// <summary>
        /// Compares each enum field's first LoginRoleAttribute Value to the group text, ignoring
        /// case; with no match, it returns the enum's zero value.
        /// </summary>
        private LoginRole ConvertToLoginRole(string role)
        {
            var fields = typeof(LoginRole).GetFields();
            foreach (var field in fields)
            {
                var attributes = field.GetCustomAttributes(typeof(LoginRoleAttribute), false);
                if (attributes != null && attributes.Length > 0 && string.Compare((attributes.First() as LoginRoleAttribute).Value, role, true) == 0)
                {
                    return (LoginRole)field.GetValue(null);
                }
            }
            return default(LoginRole);
        }
    }
}
