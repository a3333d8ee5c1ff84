/*
 * Serves AJAX calls from the shipments page, dispatching on the action parameter compared without
 * regard to case. One set of actions handles shipping notes: they are listed as JSON after
 * ShippingNotesFormatter cleans their text, or their checked state is updated. Other actions
 * report a setting, clear the UnlockControls session flag, or store a raw request body in session
 * for later order lookups. Any other action is an unlock attempt: the supplied credentials go
 * through the login plugin, and only an Admin or Manager login sets UnlockControls and records the
 * reason in rstErrorLog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web.UI;
using System.Data.SqlClient;
using System.Web.Security;

using WeltaZo.Web.Controls;
using System.Data;
using System.IO;
using System.Web;
using WeltaZo.Integration.Resources;
using Newtonsoft.Json;
using WeltaZo.Web.Components;
using WeltaZo.Plugins;
using WeltaZo.Plugins.Data;

namespace WeltaZo.Web.Extensions
{
    public class ShipmentsPageUnlock : Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Response.Clear();
            Response.Buffer = false;
            Response.ClearContent();
            Response.ClearHeaders();
            // Replies default to plain text; only the note list switches to JSON.
            Response.ContentType = "application/text";

            string action = Request["action"] ?? string.Empty;
            
            if (string.Compare(action, "LoadShippingNotes", true) == 0)
            {
                Response.ContentType = "application/json";

                var notes = new ShippingNotesWrapper().Select();
                var retNotes = new List<CheckableShippingNote>();

                // Each note is copied into a string-only shape, so the serialized keys are the
                // lower-case property names and the checked flag is "True" or "False".
                foreach(var note in notes)
                {
                    var retNote = new CheckableShippingNote
                    {
                        noteId = note.ID,
                        noteType = note.ShippingNoteType.ToString(),
                        noteTitle = ShippingNotesFormatter.Format(note.Title),
                        noteMessage = ShippingNotesFormatter.Format(note.Message),
                        isChecked = note.IsChecked.ToString()
                    };

                    retNotes.Add(retNote);
                }

                Response.Write(JsonConvert.SerializeObject(retNotes));
                return;
            }
            if(string.Compare(action, "UpdateShippingNoteState", true) == 0)
            {
                string id = Request["id"] ?? string.Empty;
                // Only a case-insensitive "true" counts as checked; a missing or different value
                // unchecks the note.
                bool isChecked = string.Compare(Request["checked"] ?? string.Empty, "TRUE", true) == 0;
                ShippingNotesWrapper.UpdateNotes(id, isChecked); 
                return;
            }
            if (string.Compare(action, "DisableRequireClearShippingNotes", true) == 0)
            {
                // Writes True or False depending on whether the application setting equals
                // bool.TrueString.
                Response.Write(SettingsHelper.ApplicationSettingEquals("DisableRequireClearShippingNotes", bool.TrueString));
                return;
            }

            if (string.Compare(action, "Reset", true) == 0)
            {
                // Removing the flag that a successful unlock sets locks the controls again for
                // this session.
                Session.Remove("UnlockControls");

                // The confirmation is skipped when the client has already disconnected.
                if(Response.IsClientConnected)
                {
                    Response.Write(true);
                }
                return;
            }
            if (string.Compare(action, "get_order", true) == 0)
            {
                // The whole request body is stored unparsed in session; get_order and
                // swog_get_order differ only in the session key used.
                using (StreamReader sr = new StreamReader(Request.InputStream))
                {
                    string serialized = sr.ReadToEnd();
                    System.Web.HttpContext.Current.Session["DSHC-GetOrder"] = serialized;
                    Response.Write(true);
                }
                return;
            }
            if (string.Compare(action, "swog_get_order", true) == 0)
            {
                using (StreamReader sr = new StreamReader(Request.InputStream))
                {
                    string serialized = sr.ReadToEnd();
                    System.Web.HttpContext.Current.Session["DSHC-GetOrderSwog"] = serialized;
                    Response.Write(true);
                }
                return;
            }
            else
            {

                // Every action not matched above falls through to here and is treated as an unlock
                // request.
                string reason = Request["reason"] ?? string.Empty;
                string username = Request["username"] ?? string.Empty;
                string password = Request["password"] ?? string.Empty;
                string orderNumber = Request["ordernumber"] ?? string.Empty;
                string shipmentNumber = Request["shipmentnumber"] ?? string.Empty;


                bool isAdmin = false;
                string displayName;
                string userCode;
                LoginRole loginRole;
                string loginDetail1;
                string loginDetail2;

                var pl = AppHelper.LoginPlugin;
                // A login call that throws is answered with False instead of surfacing the
                // exception.
                try
                {
                    pl.Login(username, password, out displayName, out isAdmin, out userCode, out loginRole, out loginDetail1, out loginDetail2);
                }
                catch (Exception)
                {
                    Response.Write(false);
                    return;
                }

                // The login must produce both a display name and a user code, and the role must be
                // Admin or Manager; any failed check answers False.
                if (string.IsNullOrEmpty(displayName))
                {
                    Response.Write(false);
                    return;
                }

                if (string.IsNullOrEmpty(userCode))
                {
                    Response.Write(false);
                    return;
                }
                else if ((loginRole != LoginRole.Admin) && (loginRole != LoginRole.Manager))
                {
                    Response.Write(false);
                    return;
                }
                else
                {
                    // The reason is logged before the session flag is set, and Response.End stops
                    // the request right after True is written.
                    LogUnlockReason(username, reason, orderNumber, shipmentNumber);
                    Session.Add("UnlockControls", bool.TrueString);
                    Response.Write(true);
                    Response.End();
                }
            }
        }

        /// <summary>
        /// Records an unlock as one row in rstErrorLog: the session's site, user and workstation
        /// identify whose page was unlocked, the unlocking user and reason go into the message
        /// columns, and both date columns take the server's GETDATE(). Any exception is swallowed,
        /// so a logging failure does not change the unlock answer.
        /// </summary>
        private void LogUnlockReason(string unlockedBy, string reason, string orderNumber, string shipmentNumber)
        {
            try
            {
                // Session values that are missing or not strings are logged as empty.
                string sessSiteName = (Session["SiteName"] as string) ?? string.Empty;
                string sessUserName = (Session["UserName"] as string) ?? string.Empty;
                string sessWorkStation = (Session["WorkstationName"] as string) ?? string.Empty;

                var connStr = DataSources.WeltaZo.ToSqlConnectionString();
                
                using (var conn = new SqlConnection(connStr))
                {
                    conn.Open();
                    using (var cmd = new SqlCommand("INSERT INTO rstErrorLog (ErrorDate, ErrorTime, SiteName, OrderNumber, ShipmentNumber, ErrorSource, ErrorMessage,ErrorDescription,Workstation)" +
                        " VALUES (GETDATE(),GETDATE(),@siteName,@orderNumber, @shipmentNumber,'Shipments page unlocked',@unlockReason,@unlockFor,@unlockedBy);", conn))
                    {
                        cmd.CommandType = CommandType.Text;
                        // Values are bound as parameters rather than spliced into the SQL text.
                        cmd.Parameters.Add(new SqlParameter("@siteName", SqlDbType.VarChar) { Value = sessSiteName });
                        cmd.Parameters.Add(new SqlParameter("@orderNumber", SqlDbType.VarChar) { Value = orderNumber });
                        cmd.Parameters.Add(new SqlParameter("@shipmentNumber", SqlDbType.VarChar) { Value = shipmentNumber });
                        // By column position, ErrorMessage gets the reason, ErrorDescription the
                        // affected user and workstation, and the Workstation column the unlocking
                        // user.
                        cmd.Parameters.Add(new SqlParameter("@unlockReason", SqlDbType.VarChar) { Value = "Unlock reason: " + reason });
                        cmd.Parameters.Add(new SqlParameter("@unlockFor", SqlDbType.VarChar) { Value = "Unlocked for user " + sessUserName + " at workstation " + sessWorkStation });
                        cmd.Parameters.Add(new SqlParameter("@unlockedBy", SqlDbType.VarChar) { Value = "Unlocked by " + unlockedBy });
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch
            { }
        }
    }

    /// <summary>
    /// Serialization shape for one note in the LoadShippingNotes reply; every field is a string and
    /// the lower-case property names become the JSON keys.
    /// </summary>
    internal sealed class CheckableShippingNote
    {
        public string noteId
        {
            get;
            set;
        }

        public string noteType
        {
            get;
            set;
        }

        public string noteTitle
        {
            get;
            set;
        }

        public string noteMessage
        {
            get;
            set;
        }

        public string isChecked
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Static-only cleaner that turns note titles and messages into single-line printable ASCII
    /// text; the private constructor keeps it from being instantiated.
    /// </summary>
    internal sealed class ShippingNotesFormatter
    {
        static ShippingNotesFormatter()
        { }
        private ShippingNotesFormatter()
        { }

        public static string Format(string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                return string.Empty;
            }

            // Text with any character above 128 goes through Unicode decomposition first, so
            // accented letters can keep their base letter; plain text skips that step.
            if (input.Any(x => x > 128))
            {
                return NormailzeAndFormat(input);
            }

            return TextFormat(input);
        }

        private static string NormailzeAndFormat(string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                return string.Empty;
            }

            // FormD splits a letter such as é into e plus a combining accent; the accent is a
            // NonSpacingMark and is skipped below, so "café" becomes "cafe".
            var normalizeInput = input.Normalize(NormalizationForm.FormD);

            var buffer = new StringBuilder(normalizeInput.Length);
            bool isInspace = false;

            for (int i = 0; i < normalizeInput.Length; i++)
            {
                char c = normalizeInput[i];

                if (System.Globalization.CharUnicodeInfo.GetUnicodeCategory(c) != System.Globalization.UnicodeCategory.NonSpacingMark)
                {
                    // Line breaks and tabs count as spaces, and a run of spaces collapses to one
                    // because only the first space of a run is appended.
                    switch (c)
                    {
                        case '\n':
                        case '\r':
                        case '\t':
                            c = ' ';
                            break;
                        default:
                            break;
                    }

                    if (isInspace)
                    {
                        if (c != ' ')
                        {
                            isInspace = false;
                            AppendText(buffer, c);
                        }
                    }
                    else
                    {
                        if (c == ' ')
                        {
                            isInspace = true;
                            AppendText(buffer, c);
                        }
                        else
                        {
                            AppendText(buffer, c);
                        }
                    }
                }
            }

            return ToStringTrimEnd(buffer);
        }

        /// <summary>
        /// Same whitespace collapsing without decomposition; e.g. "  a\r\n\tb  " becomes "a b".
        /// AppendText drops the leading space because the buffer is empty, the \r\n\t run becomes
        /// one space, and ToStringTrimEnd removes the trailing space.
        /// </summary>
        private static string TextFormat(string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                return string.Empty;
            }

            var buffer = new StringBuilder(input.Length);
            bool isInspace = false;

            for (int i = 0; i < input.Length; i++)
            {
                char c = input[i];

                switch (c)
                {
                    case '\n':
                    case '\r':
                    case '\t':
                        c = ' ';
                        break;
                    default:
                        break;
                }

                if (isInspace)
                {
                    if (c != ' ')
                    {
                        isInspace = false;
                        AppendText(buffer, c);
                    }
                }
                else
                {
                    if (c == ' ')
                    {
                        isInspace = true;
                        AppendText(buffer, c);
                    }
                    else
                    {
                        AppendText(buffer, c);
                    }
                }
            }

            return ToStringTrimEnd(buffer);
        }

        /// <summary>
        /// Final filter for every character: control characters below 32, characters above 128 and
        /// backslashes are dropped. A double quote or backtick is written as an apostrophe, and a
        /// space is never written at the start.
        /// </summary>
        private static void AppendText(StringBuilder buffer, char c)
        {
            if (buffer == null)
            {
                return;
            }

            if (c < 32 || c > 128)
            {
                return;
            }

            if (c == '\\')
            {
                return;
            }

            switch (c)
            {
                case '"':
                case '`':
                case '’':
                case '‘':
                case '”':
                case '“':
                    buffer.Append('\'');
                    return;
                default:
                    break;
            }

            if (c == ' ' && buffer.Length == 0)
            {
                return;
            }

            buffer.Append(c);
        }

        /// <summary>
        /// Scans back from the end to the last non-whitespace character and shortens the buffer in
        /// place; an all-whitespace buffer ends at index -1 and yields an empty string.
        /// </summary>
        private static string ToStringTrimEnd(StringBuilder buffer)
        {
            if (buffer == null || buffer.Length == 0)
            {
                return string.Empty;
            }

            int i = buffer.Length - 1;
            for (; i >= 0; i--)
            {
                if (char.IsWhiteSpace(buffer[i]) == false)
                {
                    break;
                }
            }

            if (i < buffer.Length - 1)
            {
                buffer.Length = i + 1;
            }

            return buffer.ToString();
        }
    }
}
