/*
 * Authenticates users against the WeltaZo database over OleDb by comparing the entered password
 * with a stored hash. It then decides whether the user must change the password, which role they
 * hold and which site and workstation they default to. Login runs these steps in order and throws
 * LoginException at the first failure. GetUserSites lists the active sites a user is tied to, and
 * ChangePassword checks a new password against rules before storing its hash. The password rules
 * and the expiry period come from the nested ConfigurationReader, which reads a separate config
 * file each time it is constructed, so edits to that file apply on the next login or password
 * change.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web.Helpers;
using Plugins = WeltaZo.Plugins;

namespace WeltaZo.Web.Components
{
    /// <summary>
    /// Login plugin that checks credentials against the WeltaZo database using hashed
    /// passwords, configurable password rules and per-user site lists.
    /// </summary>
    public class BasicLoginPlugin : Plugins.ILoginPlugin
    {
        private Plugins.Logger logger = new Plugins.Logger();


        public BasicLoginPlugin()
        {
        }

        /// <summary>
        /// Every out value is set only after the password matches. The method throws LoginException
        /// for a bad password or for a group that maps to no role, so callers must treat any
        /// exception as a failed login.
        /// </summary>
        public void Login(string username, string password, out string authId, out bool mustChangePassword, out string appUser,out Plugins.LoginRole role, out string defaultSite, out string defaultWorkstation)
        {
            // Verify the password against the stored hash
            var userInfo = this.GetUserInfo(username);
            // An unknown user comes back from GetUserInfo with an empty stored hash, which does
            // not verify, so it fails here with the same message as a wrong password.
            var passwordIsValid = Crypto.VerifyHashedPassword(userInfo.Password, password);
            if (!passwordIsValid)
            {
                throw new Plugins.LoginException("User name or password is not valid");
            }
            appUser = username;
            //We are just using User name as the auth id
            authId = username;
            //If MustChangePassword is set to TRUE the calling code will redirect to the Change Password page
            mustChangePassword = userInfo.MustChangePassword;
            // The expiry check runs only when the database flag is not already set, and it can
            // only raise the flag, never clear it.
            if (!mustChangePassword)
            {
                // Check if the user's password has to be updated
                if (userInfo.PasswordChanged.HasValue)
                {
                    // The reader loads the config file in its constructor; a missing file leaves
                    // DaysUntilMustChangePassword null, which skips expiry.
                    using (var configurationManager = new ConfigurationReader())
                    {
                        //check if config exists and the date password was changed is exceding set amount
                        if (configurationManager.DaysUntilMustChangePassword.HasValue)
                        {
                            var today = DateTime.Today;
                            var daysLater = userInfo.PasswordChanged.Value;
                            // Expiry is strict: with a change at midnight on the 1st and 90 days
                            // configured, the deadline is the 91st. A login on the 91st therefore
                            // passes, and one on the 92nd is forced to change the password.
                            if (today.CompareTo(daysLater.AddDays(configurationManager.DaysUntilMustChangePassword.Value)) > 0)
                            {
                                mustChangePassword = true;
                            }
                        }
                    }
                }
            }

            //DS-7635 DSAdmin/DSLite naming convention
            role = this.ConvertToLoginRole(userInfo.UserRole);
            // ConvertToLoginRole returns None for any group name that matches no attribute, so
            // such users are refused even with a correct password.
            if(role == Plugins.LoginRole.None)
                throw new Plugins.LoginException("User has not been asssigned a role");
            
            // The default site and workstation are empty strings unless the user has exactly one
            // active pairing; see SelectUserSiteWorkstationInfo.
            var siteWorkstation = this.SelectUserSiteWorkstationInfo(username);
            defaultSite = siteWorkstation.SiteName;
            defaultWorkstation = siteWorkstation.WorkstationName;
        }

        /// <summary>
        /// Maps a group name to a LoginRole by reading the LoginRoleAttribute on each enum field
        /// and comparing its Value without regard to case. A group stored in lower case therefore
        /// still matches an attribute written in mixed case. Fields without the attribute are
        /// skipped, and the first match found is returned.
        /// </summary>
        public Plugins.LoginRole ConvertToLoginRole(string role)
        {
            foreach (var value in typeof(Plugins.LoginRole).GetFields())
            {
                var attributes = value.GetCustomAttributes(typeof(Plugins.LoginRoleAttribute), false);
                if (attributes != null && attributes.Length > 0)
                {
                    if (string.Compare((attributes.First() as Plugins.LoginRoleAttribute).Value, role, true) == 0)
                    {
                        // Enum members are static fields, so GetValue takes null as the instance.
                        return (Plugins.LoginRole)value.GetValue(null);
                    }
                }
            }
            return Plugins.LoginRole.None;
        }

        public void GetUserSites(string authId, string appUser, Plugins.LoginRole role, string[] activeSites, out string[] sites)
        {
            sites = this.ListSites(appUser);
            // ListSites throws ArgumentNullException for an empty name before this check is
            // reached.
            if(sites.Length == 0)
            {
                throw new Plugins.LoginException("No sites associated to this user");
            }

            // DS-7635 DSAdmin/DSLite naming convention
            // DS-7538 remove hardocoded SOLMEREN Rating
            if (sites.Contains("SOLMEREN Rating", StringComparer.InvariantCultureIgnoreCase)) {
                // The empty check ran before this filter, so a user tied only to that site gets an
                // empty array rather than an exception. The comparison ignores case, matching the
                // Contains test above.
                sites = sites.Where(x => string.Compare(x, "SOLMEREN Rating", true) != 0).ToArray();
            }            
        }        

        
        /// <summary>
        /// Returns null for a null or empty name. Otherwise it never returns null, and both names
        /// are empty strings when no row matches.
        /// </summary>
        private UserSiteWorkstationInfo SelectUserSiteWorkstationInfo(string userName)
        {
            if (string.IsNullOrEmpty(userName))
            {
                return null;
            }
            //note THIS query can be downgraded to an ANSI query because the @ parameter is not already ADO.NET or Numbered params
            //the ? is the default. This sample is ajusted for ADO.NET parameter process (which we do not use). 
            string sqlText = @"select top 1 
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
order by 
	RowNum desc
                            ";

            // The query numbers every matching site-workstation pair and, ordered by that number
            // descending, returns only the last one. RowNum therefore equals the number of
            // matches: with three pairs it is 3.
            using (var connection = new OleDbConnection(Plugins.Connections.WeltaZo))
            {
                connection.Open();

                using (var command = new OleDbCommand(sqlText, connection))
                {
                    // OleDb binds parameters by position to the ? marker, so the name given here
                    // is not what links the value to the query.
                    command.Parameters.AddWithValue("@username", userName);

                    using (var reader = command.ExecuteReader())
                    {
                        var result = new UserSiteWorkstationInfo{ExactlyOne = false, SiteName = string.Empty, WorkstationName = string.Empty};

                        if (reader.Read())
                        {
                            // A RowNum of 1 means the user has exactly one pairing, and only then
                            // are the names read. With three pairings RowNum is 3 and both names
                            // stay empty.
                            result.ExactlyOne = "1" == reader["RowNum"].ToString();
                            if (result.ExactlyOne)
                            {
                                result.SiteName = reader["SiteName"].ToString();
                                result.WorkstationName = reader["WorkstationName"].ToString();
                            }
                        }

                        return result;
                    }
                }
            }
        }

        
        /// <summary>
        /// Returns the names of active sites linked to an active user, or an empty array when none
        /// match. The query has no ORDER BY, so the database decides the order.
        /// </summary>
        private string[] ListSites(string username)
        {
            if (string.IsNullOrEmpty(username))
            {
                throw new ArgumentNullException("userName");
            }

            // NOTE: This is user has to be tied to a predefined site manually via DS tables DS-7635
            string sqlText = @"
                            SELECT SiteName FROM rstSites
                            inner JOIN rstUserSites on SiteID = Site_ID
                            inner join rstUsers on UserID = User_ID
                            WHERE UserName = ? and
                            rstUsers.Active = 1 and
                            rstSites.Active = 1
                            ";

            using (var connection = new OleDbConnection(Plugins.Connections.WeltaZo))
            {
                connection.Open();

                using (var command = new OleDbCommand(sqlText, connection))
                {
                    // Bound by position to the single ? marker, as in
                    // SelectUserSiteWorkstationInfo.
                    command.Parameters.AddWithValue("@Username", username);

                    using (var reader = command.ExecuteReader())
                    {
                        var result = new List<string>();

                        while (reader.Read())
                        {
                            result.Add(reader["SiteName"].ToString());
                        }

                        return result.ToArray();
                    }
                }
            }
        }


        /// <summary>
        /// Checks newPassword against the configured rules and stores its hash for appUser only if
        /// every check passes. The first failing rule throws LoginException with its own message,
        /// so later rules are not reported. With Mode None, or with no config file, no rule applies
        /// and any new password is stored.
        /// </summary>
        public void ChangePassword(string authId, string appUser, string oldPassword, string newPassword)
        {

            using (var configurationManager = new ConfigurationReader())
            {
                if (configurationManager.Mode == ConfigurationReader.PasswordStrengthMode.Simple || configurationManager.Mode == ConfigurationReader.PasswordStrengthMode.All)
                {
                    // MinimumLength is nullable; when it is null the lifted comparison is false
                    // and no length limit applies.
                    if (newPassword.Length < configurationManager.MinimumLength)
                    {
                        throw new Plugins.LoginException(string.Format("Password length must be at least {0} characters", configurationManager.MinimumLength));
                    }
                    if (configurationManager.MinimumUniqueLetters != null)
                    {
                        // Counts distinct letter characters case-sensitively: "aAb1" has three and
                        // "aaa1" has one.
                        if (newPassword.Where(x=>char.IsLetter(x)).Distinct().Count() < configurationManager.MinimumUniqueLetters.Value)
                        {
                            throw new Plugins.LoginException(string.Format("Password must contain at least {0} different letters", configurationManager.MinimumUniqueLetters.Value));
                        }
                    }
                    if (configurationManager.MinimumUniqueNumbers != null)
                    {
                        // Counts distinct digits, so "1123" counts as three.
                        if (newPassword.Where(x=>char.IsDigit(x)).Distinct().Count() < configurationManager.MinimumUniqueNumbers.Value)
                        {
                            throw new Plugins.LoginException(string.Format("Password must contain at least {0} different number digits", configurationManager.MinimumUniqueNumbers.Value));
                        }
                    }
                    if (configurationManager.NumericCharacterRequired)
                    {
                        if (!newPassword.Any(x => char.IsDigit(x)))
                        {
                            throw new Plugins.LoginException("Password must contain at least one numeric digit");
                        }
                    }
                    if (configurationManager.MixedCaseRequired)
                    {
                        if (!newPassword.Any(x => char.IsUpper(x)) || !newPassword.Any(x => char.IsLower(x)))
                        {
                            throw new Plugins.LoginException("Password must contain both uppercase and lowercase characters");
                        }
                    }
                    if (configurationManager.SpecialCharacterRequired)
                    {
                        // Any character that is neither a letter nor a digit counts, including
                        // spaces and punctuation.
                        if (!newPassword.Any(x => !char.IsLetterOrDigit(x)))
                        {
                            throw new Plugins.LoginException("Password must contain at least one special character");
                        }
                    }
                }
                // In All mode the simple rules run first, so the regex only sees passwords that
                // passed them.
                if (configurationManager.Mode == ConfigurationReader.PasswordStrengthMode.Regex || configurationManager.Mode == ConfigurationReader.PasswordStrengthMode.All)
                {
                    // The pattern is matched without regard to case and may match anywhere in the
                    // password unless it is anchored with ^ and $. An empty pattern skips this
                    // check.
                    if (!string.IsNullOrEmpty(configurationManager.Regex) && !Regex.Match(newPassword, configurationManager.Regex, RegexOptions.IgnoreCase).Success)
                    {
                        throw new Plugins.LoginException(configurationManager.RegexErrorMessage);
                    }
                }
            }

            // Update the User's password
            this.ChangeUserPassword(appUser, newPassword);
        }

        /// <summary>
        /// Reads the user through the pelreto_getuser stored procedure; a missing user gives an empty
        /// password and null role fields.
        /// </summary>
        private UserInfo GetUserInfo(string username)
        {
            var sql = "pelreto_getuser";
            using (var connection = new OleDbConnection(Plugins.Connections.WeltaZo))
            {
                connection.Open();
                using (var command = new OleDbCommand(sql, connection))
                {
                    command.CommandType = System.Data.CommandType.StoredProcedure;
                    command.Parameters.AddWithValue("@Username", username);

                    using (var reader = command.ExecuteReader())
                    {
                        var result = new UserInfo();

                        if (!reader.Read())
                        {
                            return new UserInfo { Password = string.Empty };
                        }

                        result.UserName = reader["UserName"].ToString();
                        result.Password = reader["Password"].ToString();
                        // A NULL MustChangePassword reads as false and a NULL PasswordChanged as
                        // null, which skips the expiry check in Login.
                        result.MustChangePassword = (reader["MustChangePassword"] != DBNull.Value && reader.GetBoolean(reader.GetOrdinal("MustChangePassword")));
                        result.PasswordChanged = reader["PasswordChanged"] != DBNull.Value ? reader.GetDateTime(reader.GetOrdinal("PasswordChanged")) : (DateTime?)null;
                        // The role text comes from the UserGroupName column and is later mapped by
                        // ConvertToLoginRole.
                        result.UserRole = reader["UserGroupName"].ToString();

                        return result;
                    }
                }
            }
        }

        /// <summary>
        /// Hashes the plain password with Crypto.HashPassword, which produces a salted hash in the
        /// format VerifyHashedPassword expects, and passes the user name and hash to the stored
        /// procedure.
        /// </summary>
        private void ChangeUserPassword(string username, string password)
        {
            var sql = "pelreto_UserChangePassword";

            using (var connection = new OleDbConnection(Plugins.Connections.WeltaZo))
            {
                connection.Open();

                using (var command = new OleDbCommand(sql, connection))
                {
                    // Hash the new password
                    string hashedPassword = Crypto.HashPassword(password);

                    command.CommandType = System.Data.CommandType.StoredProcedure;
                    command.Parameters.AddWithValue("@Username", username);
                    command.Parameters.AddWithValue("@Password", hashedPassword);

                    command.ExecuteNonQuery();
                }
            }
        }


        public void Logout(string authId)
        {
            // Don't need to do anything here to logout
        }

        #region Classes

        /// <summary>
        /// Holds one row from GetUserInfo; Password holds the stored hash, not plain text.
        /// </summary>
        private class UserInfo
        {
            public string UserName { get; set; }
            public string Password { get; set; }
            public bool MustChangePassword { get; set; }
            public DateTime? PasswordChanged { get; set; }
            public string UserRole { get; set; }
        }

        /// <summary>
        /// ExactlyOne is true only when the user maps to a single active site-workstation pairing,
        /// and the names are filled only then.
        /// </summary>
        private class UserSiteWorkstationInfo
        {
            public bool ExactlyOne { get; set; }
            public string SiteName { get; set; }
            public string WorkstationName { get; set; }
        }
               

        /// <summary>
        /// Loads the password rules and the expiry period from LoginPlugin.Config under the
        /// application's Plugins\Login folder, once, in the constructor. Login and ChangePassword
        /// each create their own short-lived instance.
        /// </summary>
        public class ConfigurationReader : IDisposable
        {
            private bool disposed = false;

            private string regexErrorMessage;

            public ConfigurationReader()
            {
                // A missing file is not an error: every property keeps its default, so Mode is
                // None, the booleans are false and the nullable limits are null.
                if (File.Exists(ConfigurationFilePath))
                {
                    try
                    {
                        var configuration = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = ConfigurationFilePath }, ConfigurationUserLevel.None);
                        if (configuration != null)
                        {
                            var section = configuration.GetSection("appSettings") as AppSettingsSection;
                            // Settings are read only when appSettings has at least one entry. Keys
                            // absent from it come back null from GetSetting and convert to the
                            // same defaults.
                            if (section != null && section.Settings != null && section.Settings.Count > 0)
                            {
                                Mode = this.ToPasswordMode(GetSetting(section.Settings, "Mode"));
                                Regex = GetSetting(section.Settings, "Regex");
                                RegexErrorMessage = GetSetting(section.Settings, "RegexErrorMessage");
                                MinimumUniqueLetters = this.ToNullabelInt(GetSetting(section.Settings, "MinimumUniqueLetters"));
                                MinimumUniqueNumbers = this.ToNullabelInt(GetSetting(section.Settings, "MinimumUniqueNumbers"));
                                MinimumLength = this.ToNullabelInt(GetSetting(section.Settings, "MinimumLength"));
                                MixedCaseRequired = this.ToBoolean(GetSetting(section.Settings, "MixedCaseRequired"));
                                NumericCharacterRequired = this.ToBoolean(GetSetting(section.Settings, "NumericCharacterRequired"));
                                SpecialCharacterRequired = this.ToBoolean(GetSetting(section.Settings, "SpecialCharacterRequired"));
                                DaysUntilMustChangePassword = this.ToNullabelInt(GetSetting(section.Settings, "DaysUntilMustChangePassword"));
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure while opening or parsing the file surfaces as a
                        // LoginException, so Login and ChangePassword fail at that point.
                        throw new Plugins.LoginException("Transaction failed", ex);
                    }
                }
            }
            private static string GetSetting(KeyValueConfigurationCollection collection, string key)
            {
                var item = collection[key];
                if (item == null)
                {
                    return null;
                }
                else
                {
                    return item.Value;
                }
            }
            static string ConfigurationFilePath { get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Plugins\Login\LoginPlugin.Config"); } }

            public string RegexErrorMessage
            {
                get
                {
                    // Null or empty text falls back to a fixed message, so a regex failure always
                    // has text to show.
                    if (string.IsNullOrEmpty(this.regexErrorMessage))
                    {
                        return "Password is too weak";
                    }
                    else
                    {
                        return this.regexErrorMessage;
                    }
                }
                set
                {
                    this.regexErrorMessage = value;
                }
            }

            public PasswordStrengthMode ToPasswordMode(string value)
            {
                if (!string.IsNullOrEmpty(value))
                {
                    var result = PasswordStrengthMode.None;
                    // Parsing ignores case and also accepts numeric text, so "all" and "3" both
                    // give All; unparseable text gives None.
                    if (Enum.TryParse(value, true, out result))
                    {
                        return result;
                    }
                }
                return PasswordStrengthMode.None;
            }

            public bool ToBoolean(string value)
            {
                if (!string.IsNullOrEmpty(value))
                {
                    // Only True, T, 1, YES or Y count as true, after trimming and in any case;
                    // "false", "no" or any other text gives false.
                    if (new string[] { bool.TrueString, "T", "1", "YES", "Y" }.Contains(value.Trim(), StringComparer.InvariantCultureIgnoreCase))
                    {
                        return true;
                    }
                } 
                return false;
            }

            public int? ToNullabelInt(string value)
            {
                if (!string.IsNullOrEmpty(value))
                {
                    var result = Int32.MinValue;
                    // Non-numeric or out-of-range text returns null, which turns the related rule
                    // off.
                    if (Int32.TryParse(value, out result))
                    {
                        return result;
                    }
                }
                return null;
            }

            #region Properties
            /// <summary>
            /// Defaults to None when not configured, which disables every rule in ChangePassword.
            /// </summary>
            public PasswordStrengthMode Mode { get; set; }
            public string Regex { get; set; }
            

            public bool MixedCaseRequired { get; set; }
            public bool NumericCharacterRequired { get; set; }
            public bool SpecialCharacterRequired { get; set; }

            public int? MinimumUniqueLetters { get; set; }
            public int? MinimumUniqueNumbers { get; set; }

            public int? MinimumLength { get; set; }

            public int? DaysUntilMustChangePassword { get; set; }
            #endregion

            public enum PasswordStrengthMode
            {
                None = 0,
                Simple = 1,
                Regex = 2,
                All = 3
            }

            /// <summary>
            /// Only sets the disposed flag; no other state is released.
            /// </summary>
            public void Dispose()
            {
                this.Dispose(true);
                GC.SuppressFinalize(this);
            }

            private void Dispose(bool disposing)
            {
                if (this.disposed)
                    return;

                disposed = true;
            }

            ~ConfigurationReader()
            {
                this.Dispose(false);
            }
        }
        #endregion
    }
}
