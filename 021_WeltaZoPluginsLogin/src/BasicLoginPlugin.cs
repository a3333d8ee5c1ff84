/*
 * Authenticates users against password hashes and account rows read over OLE DB, and reports each
 * user's role, sites and default workstation. Login is the entry point: it verifies the password,
 * records the outcome through stored procedures, applies password-expiry and role rules, and then
 * loads the user's site and workstation rows. That load also fills a per-instance set of site
 * names, and ListSites returns that set instead of querying again, so the order Login, then
 * GetUserSites, matters on a shared instance. ChangePassword checks a new password against rules
 * read from a configuration file by the nested ConfigurationReader, then stores a salted hash.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Configuration;
using System.Data.OleDb;
using System.Linq;
using System.Web.Helpers;

namespace WeltaZo.Plugins.Login
{
    /// <summary>
    /// Implements the login plugin contract with database-backed accounts; instances keep per-call
    /// state in setOfSitesNameForUser, so results depend on which user was loaded last.
    /// </summary>
    public class BasicLoginPlugin : ILoginPlugin
    {
        #region ILoginPlugin Members
        /// <summary>
        /// Distinct site names from the most recent SelectUserSiteWorkstationInfo call; it is null
        /// until that method runs and is replaced on each run, not keyed by user name.
        /// </summary>
        private HashSet<string> setOfSitesNameForUser;
        private Logger logger = new Logger();
        public BasicLoginPlugin() { }

        /// <summary>
        /// Sets every out value or throws LoginException; callers get either a fully populated
        /// result or an exception, never partial output.
        /// </summary>
        public virtual void Login(string username, string password, out string authId,
                        out bool mustChangePassword, out string appUser, out LoginRole role, out string defaultSite, out string defaultWorkstation)
        {
            // For a user name with no row, GetUserInfo returns a UserInfo whose Password is empty
            // rather than null, so the hash check below still runs instead of failing on a missing
            // record.
            var info = GetUserInfo(username);
            if (!Crypto.VerifyHashedPassword(info.Password, password))
            {
                // Runs before the generic exception so that the failure is counted first; if the
                // account gets disabled, HandleFailedLoginAttempts throws its own more specific
                // message and the next line is not reached.
                HandleFailedLoginAttempts(username);
                throw new LoginException("User name or password is not valid");
            }

            //Passed check; reset failed login count, etc.
            LogSuccessfulLogin(username);

            // The user name serves as both the application user and the authentication token; no
            // separate session id is generated here.
            appUser = username;
            authId = username;
            mustChangePassword = info.MustChangePassword;

            // Expiry is checked only when the stored flag has not already forced a change and a
            // last-change time exists; a null PasswordChanged never expires.
            if (!mustChangePassword && info.PasswordChanged.HasValue)
            {                
                using (ConfigurationReader configuration = new ConfigurationReader())
                {
                    if (configuration.DaysUntilMustChangePassword.HasValue)
                    {
                        DateTime now = DateTime.Today;
                        DateTime expiry = info.PasswordChanged.Value;
                        // The comparison is strict and uses today's date at midnight, so with a
                        // 90-day setting a password changed at any time on day D is first flagged
                        // on day D+91.
                        if (now.CompareTo(expiry.AddDays(configuration.DaysUntilMustChangePassword.Value)) > 0)
                        {
                            mustChangePassword = true;
                        }
                    }
                }
            }
            // Role matching happens after the successful login has been logged, so a user without
            // a recognised role is still recorded as logged in before this throws.
            role = ConvertToLoginRole(info.UserRole);
            if (role == LoginRole.None)
            {
                throw new LoginException("User has not been asssigned a role");
            }

            // Must run before GetUserSites on this instance, because it fills
            // setOfSitesNameForUser, which ListSites reuses.
            UserSiteWorkstationInfo userSiteWorkstationInfo = SelectUserSiteWorkstationInfo(username);
            defaultSite = userSiteWorkstationInfo.SiteName;
            defaultWorkstation = userSiteWorkstationInfo.WorkstationName;
        }

        /// <summary>
        /// Scans the public fields of LoginRole for a LoginRoleAttribute whose Value equals the
        /// given text, ignoring case, and returns that field's enum value; the first match in field
        /// order wins, and no match (including null text) yields LoginRole.None.
        /// </summary>
        public LoginRole ConvertToLoginRole(string role)
        {
            var fields = typeof(LoginRole).GetFields();

            foreach (var field in fields)
            {
                var attr = field.GetCustomAttributes(typeof(LoginRoleAttribute), false);
                if (attr != null && attr.Length > 0)
                {
                    var loginRoleAttribute = attr.First() as LoginRoleAttribute;
                    if (string.Compare(loginRoleAttribute.Value, role, true) == 0)
                    {
                        return (LoginRole)field.GetValue(null);
                    }
                }
            }

            return LoginRole.None;
        }

        /// <summary>
        /// When more than 120 active sites are supplied, a copy of that array is returned as is,
        /// and neither the database nor the site-name filtering below is used; otherwise the user's
        /// own sites are loaded.
        /// </summary>
        public virtual void GetUserSites(string authId, string appUser, LoginRole role, string[] activeSites,
            out string[] sites)
        {
            if (activeSites != null && activeSites.Length > 120)
            {
                sites = new string[activeSites.Length];
                Array.Copy(activeSites, sites, activeSites.Length);
                return;
            }
            sites = ListSites(appUser);
            // An empty list is an error here, so callers never receive an empty sites array from
            // this path.
            if (sites.Length == 0)
            {
                throw new LoginException("No sites associated to this user");
            }
            // Removes every entry equal to this fixed site name, ignoring case, while keeping the
            // order of the rest; if it was the only site, an empty array is returned without the
            // exception above.
            if (sites.Contains("SOLMEREN Rating", StringComparer.InvariantCultureIgnoreCase))
            {
                sites = sites.Where(x => string.Compare(x, "SOLMEREN Rating", true) != 0).ToArray();
            }
        }

        //This gets the site, workstation, and the number of sites this user is assigned to.
        //If the user is asssigned to more than 1 site, then the site and workstation are set to string.empty
        protected UserSiteWorkstationInfo SelectUserSiteWorkstationInfo(string userName)
        {
            // Returns null for a null or empty name without touching the database.
            if (string.IsNullOrEmpty(userName))
            {
                return null;
            }

            // Numbers the user's active site and workstation pairs by site then workstation id,
            // keeps those numbered below 120, and returns them highest number first. The first row
            // read therefore carries the total count: with 3 pairs it has RowNum 3, with a single
            // pair RowNum 1.
            string sql = @"select 
	v.*
from 
(
	select
		ROW_NUMBER() OVER (order by SiteID, WorkstationID) as RowNum,  
		SiteName,
		WorkstationName
	from 
		rstSites 
		inner join rstSiteWorkstations on SiteID = rstSiteWorkstations.Site_Id 
		inner join rstWorkstations on WorkstationID = rstSiteWorkstations.Workstation_Id
		inner join rstUserSites on SiteID = rstUserSites.Site_ID 
		inner join rstUserWorkstations on WorkstationID = rstUserWorkstations.Workstation_ID
		inner join rstUsers on rstUsers.UserID = rstUserWorkstations.[User_ID] and rstUsers.UserID = rstUserSites.[User_ID]
	WHERE 
		UserName = ? and
		rstWorkstations.Active = 1 and 
		rstUsers.Active = 1 and
		rstSites.Active = 1 
) v 
where 
	v.RowNum < 120 
order by 
	v.RowNum desc
;
                            ";

            using (OleDbConnection conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();

                using (OleDbCommand cmd = new OleDbCommand(sql, conn))
                {
                    // OLE DB binds parameters by position to the ? marker, so the parameter name
                    // here is only a label.
                    cmd.Parameters.AddWithValue("@username", userName);
                    using (OleDbDataReader rdr = cmd.ExecuteReader())
                    {
                        // Defaults returned when there are no rows or more than one: ExactlyOne
                        // false and both names empty.
                        UserSiteWorkstationInfo result = new UserSiteWorkstationInfo()
                        {
                            ExactlyOne = false,
                            SiteName = string.Empty,
                            WorkstationName = string.Empty
                        };

                        // Only marks whether the first row has been handled; its value is not
                        // returned.
                        bool? exactlyOne = null;
                        setOfSitesNameForUser = new HashSet<string>();
                        while (rdr.Read())
                        {
                            if (!exactlyOne.HasValue)
                            {
                                exactlyOne = true;
                                // Because rows arrive in descending RowNum order, the first row
                                // has RowNum 1 only when exactly one pair exists, and only then
                                // are the site and workstation names taken.
                                result.ExactlyOne = ("1" == rdr["RowNum"].ToString());

                                if (result.ExactlyOne)
                                {
                                    result.SiteName = rdr["SiteName"].ToString();
                                    result.WorkstationName = rdr["WorkstationName"].ToString();
                                }
                            }
                            // Every row adds its site name once, so a site paired with several
                            // workstations appears a single time in the set.
                            if (!setOfSitesNameForUser.Contains(rdr["SiteName"].ToString()))
                            {
                                setOfSitesNameForUser.Add(rdr["SiteName"].ToString());
                            }
                        }
                        return result;
                    }
                }
            }
        }

        /// <summary>
        /// Throws for both null and empty names, although the exception type names only the null
        /// case.
        /// </summary>
        protected string[] ListSites(string username)
        {
            if (string.IsNullOrEmpty(username))
            {
                throw new ArgumentNullException("userName");
            }

            // Reuses the site set loaded by SelectUserSiteWorkstationInfo whenever it holds any
            // name, regardless of which user it was loaded for; the query below runs only when the
            // set is null or empty.
            if (setOfSitesNameForUser != null && setOfSitesNameForUser.Count > 0)
            {
                return setOfSitesNameForUser.Select(x => x).ToArray<string>();
            }

            // Unlike the workstation query, this lists sites linked to the user directly, without
            // requiring an active workstation, and has no row limit.
            string sql = @"
                            SELECT SiteName FROM rstSites
                            inner JOIN rstUserSites on SiteID = Site_ID
                            inner join rstUsers on UserID = User_ID
                            WHERE UserName = ? and
                            rstUsers.Active = 1 and
                            rstSites.Active = 1
                            ";

            using (OleDbConnection conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();

                using (OleDbCommand cmd = new OleDbCommand(sql, conn))
                {
                    cmd.Parameters.AddWithValue("@Username", username);

                    using (OleDbDataReader rdr = cmd.ExecuteReader())
                    {
                        List<string> sites = new List<string>();
                        while (rdr.Read())
                        {
                            sites.Add(rdr["SiteName"].ToString());
                        }
                        return sites.ToArray();
                    }
                }
            }
        }

        /// <summary>
        /// Validation runs in two independent stages chosen by the configured Mode: Simple and All
        /// apply the character rules, Regex and All apply the pattern, and None skips both, so any
        /// password is accepted. The first rule that fails throws LoginException, and nothing is
        /// stored.
        /// </summary>
        public virtual void ChangePassword(string authId, string appUser, string oldPassword, string newPassword)
        {
            // Passed on as the history flag, so the new hash is recorded in history only when
            // unique passwords are required.
            bool isUnique = false;
            using (ConfigurationReader configuration = new ConfigurationReader())
            {
                if (configuration.Mode == ConfigurationReader.PasswordStrengthMode.All || configuration.Mode == ConfigurationReader.PasswordStrengthMode.Simple)
                {
                    // MinimumLength is nullable; when it is unset the comparison with null is
                    // false, so no length limit applies.
                    if (newPassword.Length < configuration.MinimumLength)
                    {
                        throw new LoginException(string.Format("Password length must be at least {0} characters", configuration.MinimumLength));
                    }
                    if (configuration.UniquePasswordRequired)
                    {
                        // With uniqueness required but no count configured, no history check is
                        // made, yet isUnique is still set and the password is still recorded in
                        // history.
                        if (configuration.UniquePasswordCount != null)
                        {
                            if (!VerifyUniquePassword(newPassword, GetUserPasswords(appUser, configuration.UniquePasswordCount.Value)))
                            {
                                throw new LoginException(string.Format("Password has been previously used"));
                            }
                        }
                        isUnique = true;
                    }
                    if (configuration.MinimumUniqueLetters != null)
                    {
                        // Counts distinct letters case-sensitively: for "aAbb1" the letters a, A
                        // and b give 3.
                        if ((from x in newPassword where Char.IsLetter(x) select x).Distinct().Count() < configuration.MinimumUniqueLetters.Value)
                        {
                            throw new LoginException(string.Format("Password must contain at least {0} different letters", configuration.MinimumUniqueLetters.Value));
                        }
                    }
                    if (configuration.MinimumUniqueNumbers != null)
                    {
                        if ((from x in newPassword where Char.IsDigit(x) select x).Distinct().Count() < configuration.MinimumUniqueNumbers.Value)
                        {
                            throw new LoginException(string.Format("Password must contain at least {0} different number digits", configuration.MinimumUniqueNumbers.Value));
                        }
                    }
                    if (configuration.NumericCharacterRequired && newPassword.Any(x => Char.IsDigit(x)) == false)
                    {
                        throw new LoginException(string.Format("Password must contain at least one numeric digit"));
                    }
                    if (configuration.MixedCaseRequired)
                    {
                        if (newPassword.Any(x => Char.IsUpper(x)) == false || newPassword.Any(x => Char.IsLower(x)) == false)
                        {
                            throw new LoginException(string.Format("Password must contain both uppercase and lowercase characters"));
                        }
                    }
                    // Any character that is neither a letter nor a digit counts as special,
                    // including spaces and punctuation.
                    if (configuration.SpecialCharacterRequired && newPassword.Any(x => !Char.IsLetterOrDigit(x)) == false)
                    {
                        throw new LoginException(string.Format("Password must contain at least one special character"));
                    }
                    if (configuration.MinimumUniqueSpecialCharacters != null)
                    {
                        if ((from x in newPassword where !Char.IsLetterOrDigit(x) select x).Distinct().Count() < configuration.MinimumUniqueSpecialCharacters.Value)
                        {
                            throw new LoginException(string.Format("Password must contain at least {0} different special characters", configuration.MinimumUniqueSpecialCharacters.Value));
                        }
                    }
                }
                if (configuration.Mode == ConfigurationReader.PasswordStrengthMode.All || configuration.Mode == ConfigurationReader.PasswordStrengthMode.Regex)
                {
                    if (!string.IsNullOrEmpty(configuration.Regex))
                    {
                        // Regex.Match succeeds on a match anywhere in the text, so a pattern must
                        // use its own anchors to constrain the whole password.
                        if (!System.Text.RegularExpressions.Regex.Match(newPassword, configuration.Regex).Success)
                        {
                            throw new LoginException(configuration.RegexErrorMessage);
                        }
                    }
                }
            }
            ChangeUserPassword(appUser, newPassword, isUnique);
        }

        protected UserInfo GetUserInfo(string username)
        {
            // Reads one user through a stored procedure; only the first row returned is used.
            string sql = "pelreto_getuser";
            using (OleDbConnection conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (OleDbCommand cmd = new OleDbCommand(sql, conn))
                {
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@Username", username);
                    using (OleDbDataReader rdr = cmd.ExecuteReader())
                    {
                        UserInfo info = new UserInfo();
                        if (!rdr.Read())
                        {
                            // The not-found result has an empty Password, no role text and both
                            // flags false.
                            return new UserInfo { Password = string.Empty };
                        }
                        info.UserName = rdr["UserName"].ToString();
                        info.Password = rdr["Password"].ToString();
                        // Nullable columns are mapped to defaults: a NULL MustChangePassword or
                        // Active becomes false, and a NULL PasswordChanged stays null so that
                        // expiry is skipped.
                        info.MustChangePassword = rdr["MustChangePassword"] != DBNull.Value ? rdr.GetBoolean(rdr.GetOrdinal("MustChangePassword")) : false;
                        info.PasswordChanged = rdr["PasswordChanged"] != DBNull.Value ? (DateTime?)rdr.GetDateTime(rdr.GetOrdinal("PasswordChanged")) : null;
                        info.UserRole = rdr["UserGroupName"].ToString();
                        info.Active = rdr["Active"] != DBNull.Value ? rdr.GetBoolean(rdr.GetOrdinal("Active")) : false;
                        return info;
                    }
                }
            }
        }

        /// <summary>
        /// Checks the plain password against each stored hash and returns false at the first match;
        /// an empty history list returns true.
        /// </summary>
        protected bool VerifyUniquePassword(string password, List<string> passwords)
        {
            foreach (var oldPassword in passwords)
            {
                if (Crypto.VerifyHashedPassword(oldPassword, password))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns at most count stored hashes, newest change first. Because the break only fires
        /// when the list size equals count, a count of zero or less never matches, and every
        /// history row is returned.
        /// </summary>
        protected List<string> GetUserPasswords(string username, int count)
        {
            List<string> result = new List<string>();
            string sql = "select * from rstUserHistory where [UserName] = ? order by [ChangeDate] desc";
            using (OleDbConnection conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (OleDbCommand cmd = new OleDbCommand(sql, conn))
                {
                    cmd.Parameters.AddWithValue("@UserName", username);
                    using (OleDbDataReader rdr = cmd.ExecuteReader())
                    {
                        while (rdr.Read())
                        {
                            string oldPassword = rdr["Password"].ToString();
                            result.Add(oldPassword);
                            if (result.Count == count)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            return result;
        }

        protected void ChangeUserPassword(string username, string newPassword, bool storeInHistory)
        {
            string sql = "pelreto_UserChangePassword";
            using (OleDbConnection conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (OleDbCommand cmd = new OleDbCommand(sql, conn))
                {
                    // Crypto.HashPassword produces a salted hash, so the same password gives a
                    // different stored value on each change; comparisons must go through
                    // VerifyHashedPassword.
                    string passwordHash = Crypto.HashPassword(newPassword);
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@Username", username);
                    cmd.Parameters.AddWithValue("@Password", passwordHash);
                    cmd.Parameters.AddWithValue("@History", storeInHistory);
                    cmd.ExecuteNonQuery();
                }
            }
        }


        /// <summary>
        /// Counts the failure only when both the attempt limit and the time window are configured
        /// as positive values; otherwise the call does nothing and Login throws its generic
        /// message.
        /// </summary>
        private void HandleFailedLoginAttempts(string username)
        {
            int? windowInMinutes = null;
            int? maxAllowedfailedAttempts = null;
            using (ConfigurationReader configuration = new ConfigurationReader())
            {
                if (configuration.DisableUserFailedAttempts != null && configuration.DisableUserFailedAttempts > 0)
                {
                    maxAllowedfailedAttempts = configuration.DisableUserFailedAttempts.Value;
                }
                if (configuration.FailedAttemptsWindowInMinutes != null && configuration.FailedAttemptsWindowInMinutes > 0)
                {
                    windowInMinutes = configuration.FailedAttemptsWindowInMinutes.Value;
                }
            }
            if (windowInMinutes != null && maxAllowedfailedAttempts != null)
            {
                // The stored procedure's result is compared with 1, and anything greater raises
                // the account-disabled message instead of the generic one.
                if (ProcessFailedLoginAttempt(username, maxAllowedfailedAttempts.Value, windowInMinutes.Value) > 1)
                {
                    throw new LoginException("User name or password is not valid. User is now set to inactive.");
                }
            }
        }

        /// <summary>
        /// The window is turned into an absolute cutoff in local time; for a 15-minute window the
        /// procedure receives now minus 15 minutes. It returns the procedure's scalar as an int, or
        /// 0 when there is no value or a NULL.
        /// </summary>
        protected int ProcessFailedLoginAttempt(string username, int maxAllowedfailedAttempts, int windowInMinutes)
        {
            string sql = "pelreto_ProcessFailedLogin";
            using (OleDbConnection conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (OleDbCommand cmd = new OleDbCommand(sql, conn))
                {
                    DateTime cutoffDate = DateTime.Now.AddMinutes(-1 * windowInMinutes);
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@username", username);
                    cmd.Parameters.AddWithValue("@maxFailedAttempts", maxAllowedfailedAttempts);
                    // Added with an explicit Date type so the provider sends a date value instead
                    // of inferring it.
                    cmd.Parameters.Add(new OleDbParameter("@cutoffDate", System.Data.OleDb.OleDbType.Date) { Value = cutoffDate });
                    object scalar = cmd.ExecuteScalar();
                    if (scalar != null && scalar != DBNull.Value)
                    {
                        return (int)scalar;
                    }
                    return 0;
                }
            }
        }

        /// <summary>
        /// Called only after the password is verified, and before the expiry and role checks in
        /// Login.
        /// </summary>
        protected void LogSuccessfulLogin(string username)
        {
            string sql = "pelreto_ProcessSuccessfulLogin";
            using (OleDbConnection conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (OleDbCommand cmd = new OleDbCommand(sql, conn))
                {
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@Username", username);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Nothing is released on logout because this plugin keeps no session state keyed by
        /// authId.
        /// </summary>
        public virtual void Logout(string authId)
        {

        }

        #endregion

        #region Helper classes

        /// <summary>
        /// Row shape returned by GetUserInfo; UserRole holds the group name text that
        /// ConvertToLoginRole maps to an enum value.
        /// </summary>
        protected class UserInfo
        {
            public string UserName { get; set; }
            public string Password { get; set; }
            public bool MustChangePassword { get; set; }
            public DateTime? PasswordChanged { get; set; }
            public string UserRole { get; set; }
            public bool Active { get; set; }
        }

        /// <summary>
        /// Site and workstation names are filled only when ExactlyOne is true; otherwise both stay
        /// empty.
        /// </summary>
        protected class UserSiteWorkstationInfo
        {
            public bool ExactlyOne { get; set; }
            public string SiteName { get; set; }
            public string WorkstationName { get; set; }
        }

        /// <summary>
        /// Loads password and lockout settings from LoginPlugin.Config under the application's
        /// Plugins\Login folder. A new reader is built for each use, so changes to the file apply
        /// to later calls. When the file is missing or has no appSettings entries, every property
        /// keeps its default: Mode None, flags false and numbers null.
        /// </summary>
        public class ConfigurationReader : IDisposable
        {
            private bool disposed = false;

            public ConfigurationReader()
            {
                if (File.Exists(ConfigurationFilePath))
                {
                    try
                    {
                        ExeConfigurationFileMap fileMap = new ExeConfigurationFileMap();
                        fileMap.ExeConfigFilename = ConfigurationFilePath;
                        System.Configuration.Configuration configuration = System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(fileMap, System.Configuration.ConfigurationUserLevel.None);
                        if (configuration != null)
                        {
                            System.Configuration.AppSettingsSection section = configuration.GetSection("appSettings") as System.Configuration.AppSettingsSection;
                            if (section != null && section.Settings != null && section.Settings.Count > 0)
                            {
                                this.Mode = ToPasswordMode(GetSetting(section.Settings, "Mode"));
                                this.Regex = GetSetting(section.Settings, "Regex");
                                this.RegexErrorMessage = GetSetting(section.Settings, "RegexErrorMessage");
                                this.AllowUserToChangePassword = ToNullableBoolean(GetSetting(section.Settings, "AllowUserToChangePassword"));
                                this.MinimumUniqueLetters = ToNullableInt(GetSetting(section.Settings, "MinimumUniqueLetters"));
                                this.MinimumUniqueNumbers = ToNullableInt(GetSetting(section.Settings, "MinimumUniqueNumbers"));
                                this.MinimumUniqueSpecialCharacters = ToNullableInt(GetSetting(section.Settings, "MinimumUniqueSpecialCharacters"));
                                this.MinimumLength = ToNullableInt(GetSetting(section.Settings, "MinimumLength"));
                                this.MixedCaseRequired = ToBoolean(GetSetting(section.Settings, "MixedCaseRequired"));
                                this.NumericCharacterRequired = ToBoolean(GetSetting(section.Settings, "NumericCharacterRequired"));
                                this.SpecialCharacterRequired = ToBoolean(GetSetting(section.Settings, "SpecialCharacterRequired"));
                                this.DaysUntilMustChangePassword = ToNullableInt(GetSetting(section.Settings, "DaysUntilMustChangePassword"));
                                this.UniquePasswordRequired = ToBoolean(GetSetting(section.Settings, "UniquePasswordRequired"));
                                this.UniquePasswordCount = ToNullableInt(GetSetting(section.Settings, "UniquePasswordCount"));
                                this.DisableUserFailedAttempts = ToNullableInt(GetSetting(section.Settings, "DisableUserFailedAttempts"));
                                this.FailedAttemptsWindowInMinutes = ToNullableInt(GetSetting(section.Settings, "FailedAttemptsWindowInMinutes"));
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure while reading the file, including one from the converters,
                        // is rethrown as a LoginException with the original as its inner
                        // exception.
                        throw new LoginException("Transaction failed", ex);
                    }
                }
            }

            /// <summary>
            /// Returns null for a missing key, which each converter below maps to its "unset"
            /// result.
            /// </summary>
            private static string GetSetting(System.Configuration.KeyValueConfigurationCollection collection, string key)
            {
                System.Configuration.KeyValueConfigurationElement element = collection[key];
                if (element == null)
                {
                    return null;
                }
                return element.Value;
            }

            private static string ConfigurationFilePath
            {
                get
                {
                    return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Plugins", "Login", "LoginPlugin.Config");
                }
            }

            public enum PasswordStrengthMode
            {
                None, Simple, Regex, All
            }
            public PasswordStrengthMode Mode { get; set; }
            public string Regex { get; set; }

            private string regexErrorMessage;
            public string RegexErrorMessage
            {
                get
                {
                    if (string.IsNullOrEmpty(regexErrorMessage))
                    {
                        // Falls back to a fixed message when no text is configured, so the regex
                        // stage always has something to show.
                        return "Password is too weak";
                    }
                    return regexErrorMessage;
                }
                set
                {
                    regexErrorMessage = value;
                }
            }

            public bool MixedCaseRequired { get; set; }
            public bool NumericCharacterRequired { get; set; }
            public bool SpecialCharacterRequired { get; set; }
            public bool UniquePasswordRequired { get; set; }

            public bool? AllowUserToChangePassword { get; set; }
            public int? MinimumUniqueLetters { get; set; }
            public int? MinimumUniqueNumbers { get; set; }
            public int? MinimumUniqueSpecialCharacters { get; set; }

            public int? MinimumLength { get; set; }
            public int? DaysUntilMustChangePassword { get; set; }
            public int? UniquePasswordCount { get; set; }

            public int? DisableUserFailedAttempts { get; set; }
            public int? FailedAttemptsWindowInMinutes { get; set; }


            /// <summary>
            /// Parses the mode name ignoring case; null, empty or unrecognised text gives None.
            /// Enum.TryParse also accepts numbers, so "3" yields All.
            /// </summary>
            public PasswordStrengthMode ToPasswordMode(string value)
            {
                if (string.IsNullOrEmpty(value) == false)
                {
                    PasswordStrengthMode result = PasswordStrengthMode.None;
                    if (Enum.TryParse<PasswordStrengthMode>(value, true, out result))
                    {
                        return result;
                    }
                }
                return PasswordStrengthMode.None;
            }
            /// <summary>
            /// Accepts True, T, 1, YES and Y, ignoring case and surrounding spaces; anything else,
            /// including null, is false.
            /// </summary>
            public bool ToBoolean(string value)
            {
                string[] trueValues = { bool.TrueString, "T", "1", "YES", "Y" };
                if (string.IsNullOrEmpty(value) == false && trueValues.Contains(value.Trim(), StringComparer.InvariantCultureIgnoreCase))
                {
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Same accepted values as ToBoolean, but null or empty text gives null so that "not
            /// configured" can be told apart from false.
            /// </summary>
            public bool? ToNullableBoolean(string value)
            {
                string[] trueValues = { bool.TrueString, "T", "1", "YES", "Y" };
                if (string.IsNullOrEmpty(value) == false)
                {
                    if (trueValues.Contains(value.Trim(), StringComparer.InvariantCultureIgnoreCase))
                    {
                        return true;
                    }
                    return false;
                }
                return null;
            }

            /// <summary>
            /// Returns null for null, empty or non-numeric text, so for example "ten" leaves the
            /// setting unset instead of zero.
            /// </summary>
            public int? ToNullableInt(string value)
            {
                if (string.IsNullOrEmpty(value) == false)
                {
                    int result = 0;
                    if (int.TryParse(value, out result))
                    {
                        return result;
                    }
                }
                return null;
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            /// <summary>
            /// Only records that disposal happened; the reader holds nothing else to release, so
            /// the using blocks around it free no other resources.
            /// </summary>
            private void Dispose(bool disposing)
            {
                if (!this.disposed)
                {
                    
                }

                disposed = true;
            }

            /// <summary>
            /// Runs only if Dispose was never called, because Dispose suppresses finalization.
            /// </summary>
            ~ConfigurationReader()
            {
                Dispose(false);
            }

        }
        #endregion
    }
}
