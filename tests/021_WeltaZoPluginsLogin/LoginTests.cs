using System;
using System.Data.OleDb;
using WeltaZo.Plugins;
using WeltaZo.Plugins.Login;
using WeltaZo.Tests.Database;
using Xunit;

namespace WeltaZo.Tests.Login
{
    /// <summary>
    /// Logins against the database (MariaDB, started by database/start.sh), each test with its own user, site and
    /// workstation rows.
    /// </summary>
    public class LoginTests
    {
        readonly string user = "u" + Guid.NewGuid().ToString("N").Substring(0, 12);

        public LoginTests()
        {
            ClientConfiguration.Restore();
            Execute(@"insert into rstUserGroups (UserGroupName) select 'administrator' from dual where not exists (select 1 from rstUserGroups where UserGroupName = 'administrator');
                insert into rstSites (SiteName, Active) values (?, 1);
                insert into rstWorkstations (WorkstationName, Active) values (?, 1);
                insert into rstUsers (UserName, Active, MustChangePassword, UserGroup_ID)
                    select ?, 1, 1, UserGroupID from rstUserGroups where UserGroupName = 'administrator';
                insert into rstSiteWorkstations (Site_Id, Workstation_Id) select SiteID, WorkstationID from rstSites, rstWorkstations where SiteName = ? and WorkstationName = ?;
                insert into rstUserSites (Site_Id, User_Id) select SiteID, UserID from rstSites, rstUsers where SiteName = ? and UserName = ?;
                insert into rstUserWorkstations (Workstation_Id, User_Id) select WorkstationID, UserID from rstWorkstations, rstUsers where WorkstationName = ? and UserName = ?;",
                "S-" + user, "W-" + user, user, "S-" + user, "W-" + user, "S-" + user, user, "W-" + user, user);
            new BasicLoginPlugin().ChangePassword(user, user, null, "Secret123");
        }

        [Fact]
        public void LoginGivesTheRoleAndTheOnlySiteAndWorkstation()
        {
            string authId, appUser, site, workstation;
            bool mustChange;
            LoginRole role;

            new BasicLoginPlugin().Login(user, "Secret123", out authId, out mustChange, out appUser, out role, out site, out workstation);

            Assert.Equal(LoginRole.MasterAdmin, role);
            Assert.False(mustChange);
            Assert.Equal("S-" + user, site);
            Assert.Equal("W-" + user, workstation);
        }

        [Fact]
        public void FailedLoginsSetTheUserInactive()
        {
            var plugin = new BasicLoginPlugin();
            string authId, appUser, site, workstation;
            bool mustChange;
            LoginRole role;

            for (int i = 1; i < 5; i++)
                Assert.Equal("User name or password is not valid", Assert.Throws<LoginException>(() =>
                    plugin.Login(user, "wrong", out authId, out mustChange, out appUser, out role, out site, out workstation)).Message);
            var last = Assert.Throws<LoginException>(() => plugin.Login(user, "wrong", out authId, out mustChange, out appUser, out role, out site, out workstation));

            Assert.Contains("now set to inactive", last.Message);
        }

        [Fact]
        public void TheChangedPasswordIsTheOneThatLogsIn()
        {
            var plugin = new BasicLoginPlugin();
            string authId, appUser, site, workstation;
            bool mustChange;
            LoginRole role;

            plugin.ChangePassword(user, user, "Secret123", "Another456");

            plugin.Login(user, "Another456", out authId, out mustChange, out appUser, out role, out site, out workstation);
            Assert.Equal(user, appUser);
            Assert.Throws<LoginException>(() => plugin.Login(user, "Secret123", out authId, out mustChange, out appUser, out role, out site, out workstation));
        }

        static void Execute(string sql, params object[] values)
        {
            using (var connection = new OleDbConnection(WeltaZo.Plugins.Connections.WeltaZo))
            {
                connection.Open();
                var command = new OleDbCommand(sql, connection);
                foreach (object value in values) command.Parameters.AddWithValue("p", value);
                command.ExecuteNonQuery();
            }
        }
    }
}
