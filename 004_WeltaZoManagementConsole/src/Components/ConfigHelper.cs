/*
 * Setup checks and configuration for the management console. It confirms that the management
 * service answers and that an administrator user exists, creates an administrator, and rewrites
 * the service locations in web.config to a new virtual directory. The checks report failure by
 * throwing ServiceNotFoundException or AdministratorNotFoundException rather than returning a
 * flag.
 */
using System;
using System.Configuration;
using System.Net;
using System.Web.Configuration;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Resources;
using WeltaZo.ManagementConsole.Components;

// ReSharper disable once CheckNamespace
namespace WeltaZo.ManagementConsole.Components
{
    internal sealed class ConfigHelper
    {
        /// <summary>
        /// Skipped entirely when AppHelper.IsExpress is true. A null response, or one with no
        /// ManagementResponse, counts as unavailable. A WebException is wrapped with the configured
        /// location, and other exceptions propagate unchanged.
        /// </summary>
        public static void TestManagementServiceLocation()
        {
            if (AppHelper.IsExpress) { return; }            
            try
            {
                GetCompanyResponse res = ServiceHelper.ManagementService.GetCompany();
                if (res == null || res.ManagementResponse == null)
                    throw new ServiceNotFoundException(string.Format("Service not available at {0}", ServiceLocator.ManagingServiceLocation));
            }
            catch (WebException wex)
            {
                throw new ServiceNotFoundException(string.Format("Service not available at {0}", ServiceLocator.ManagingServiceLocation), wex);
            }
        }

        public static void TestAdminExists()
        {
            // The arguments are passed to pelreto_FindUsers as search type, search value and active
            // type; at least one matching row is required.
            if (UserHelper.GetUsersFiltered(7,"Administrator", 1).Count == 0)
                throw new AdministratorNotFoundException("Administrator account not found");
        }

        /// <summary>
        /// Creates an active user in the Administrator group. The password is passed in plain text
        /// and hashed inside UserHelper.AddUser, and MustChangePassword is left false.
        /// </summary>
        public static void CreateAdminUser(string userName, string password, string firstName, string lastName, string email)
        {
            UserHelper.AddUser(
                new ManagementUser
                    {                        
                        UserName = userName,
                        Password = password,
                        FirstName = firstName,
                        LastName = lastName,
                        EmailAddress = email,
                        IsActive = true,
                        UserGroup = "Administrator"
                    });
        }

        public static void SetServiceLocation(string virdir)
        {
            if (!virdir.EndsWith("/"))
                virdir += "/";
            var configuration = WebConfigurationManager.OpenWebConfiguration("~");
            var section = configuration.GetSection("weltaZo/service.config");
            var services = (ConfigurationElementCollection)section.ElementInformation.Properties["services"].Value;
            foreach (ConfigurationElement service in services)
            {
                var uri = new Uri(service.ElementInformation.Properties["location"].Value.ToString());
                service.ElementInformation.Properties["location"].Value = virdir + uri.Segments[2] + uri.Segments[3];
            }
            // ForceSave makes the section be written even if it is not seen as changed, and Save
            // then writes web.config.
            section.SectionInformation.ForceSave = true;
            configuration.Save(ConfigurationSaveMode.Modified);
        }
    }
}
