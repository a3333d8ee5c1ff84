/*
 * Static helpers for Web Forms pages. They read numbers from text boxes and strings using
 * current-culture parsing and return a default instead of throwing. They also select, remove and
 * bind DropDownList items, disable a LinkButton, and convert enums and booleans to and from
 * strings. SetExceptionMessage and SetManagementResponseMessage log through SimpleLogging and then
 * show only HTML-encoded friendly or response text in a label. No state is kept between calls, so
 * the methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Web.Security.AntiXss;
using System.Web.UI.WebControls;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Resources.Logging;

namespace WeltaZo.ManagementConsole.Components
{
    public sealed class FormHelper
    {
        /// <summary>
        /// Shown by SetExceptionMessage when no friendly text is given, and by
        /// SetManagementResponseMessage when a failed response has no usable error description.
        /// </summary>
        public const string GENERAL_ERROR_MESSAGE = "Operation failed. An unexpected error occurred.";
        private FormHelper()
        {
        }
        public static decimal GetNumber(TextBox tb)
        {
            return GetNumber(tb, 0);
        }
        /// <summary>
        /// A null text box yields the default; otherwise the integer rules of GetNumber(string,
        /// int) apply and the int is widened to decimal. So "12.00" gives 12, but "12.5" fails and
        /// gives defaultValue, because an int accepts a decimal point only with a zero fraction.
        /// </summary>
        public static decimal GetNumber(TextBox tb, int defaultValue)
        {
            if (tb == null)
            {
                return defaultValue;
            }

            return GetNumber(tb.Text, defaultValue);
        }

        public static int GetNumber(string value)
        {
            return GetNumber(value, 0);
        }
        public static int GetNumber(string value, int defaultValue)
        {
            if (string.IsNullOrEmpty(value))
            {
                return defaultValue;
            }

            int result;
            // NumberStyles.Any in the current culture accepts sign, thousands separators, currency
            // symbol and surrounding white space, so under en-US "$1,234" gives 1234. Unparsable
            // text, or a value outside the int range, returns defaultValue.
            if (int.TryParse(value, NumberStyles.Any, CultureInfo.CurrentCulture, out result))
            {
                return result;
            }

            return defaultValue;
        }

        /// <summary>
        /// Null and DBNull.Value both map to null, so empty database fields become an empty int?.
        /// Any other object is parsed from its ToString text.
        /// </summary>
        public static int? GetOptionalNumber(object value)
        {
            if (value == null || value == DBNull.Value)
            {
                return null;
            }

            return GetOptionalNumber(value.ToString());
        }

        /// <summary>
        /// Unlike GetNumber there is no default, so a caller can tell a missing or unparsable value
        /// from zero.
        /// </summary>
        public static int? GetOptionalNumber(string value)
        {
            int result;
            if (string.IsNullOrEmpty(value) || !int.TryParse(value, NumberStyles.Any, CultureInfo.CurrentCulture, out result))
                return null;
            return result;
        }

        public static decimal GetDecimalValue(TextBox tb)
        {
            return GetDecimalValue(tb, decimal.Zero);
        }
        public static decimal GetDecimalValue(TextBox tb, decimal defaultValue)
        {
            if (tb == null)
            {
                return defaultValue;
            }

            return GetDecimalValue(tb.Text, defaultValue);
        }

        public static decimal GetDecimalValue(string value)
        {
            return GetDecimalValue(value, decimal.Zero);
        }
        public static decimal GetDecimalValue(string value, decimal defaultValue)
        {
            if (string.IsNullOrEmpty(value))
            {
                return defaultValue;
            }

            decimal result;

            // Fractions are kept: under en-US "1,234.56" gives 1234.56, while text that fails to
            // parse gives defaultValue.
            if (Decimal.TryParse(value, NumberStyles.Any, CultureInfo.CurrentCulture, out result))
            {
                return result;
            }

            return defaultValue;
        }
        /// <summary>
        /// Same parse as GetDecimalValue(input) with zero as the fallback. NumberStyles.Any lets a
        /// currency symbol through, so "$5.00" under en-US gives 5.00.
        /// </summary>
        public static decimal GetMoneyAmount(string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                return decimal.Zero;
            }

            decimal amount;

            if (decimal.TryParse(input, NumberStyles.Any, CultureInfo.CurrentCulture, out amount))
            {
                return amount;
            }

            return decimal.Zero;
        }

        public static void SetListSelectionByText(DropDownList list, string text)
        {
            if (list == null)
            {
                return;
            }

            if (text == null)
            {
                return;
            }

            if (list.Items.Count == 0)
            {
                return;
            }

            // Selection is cleared before the search, so when no item has this text, this call
            // leaves no item marked selected.
            list.ClearSelection();

            ListItem item = list.Items.FindByText(text);

            if (item != null)
            {
                item.Selected = true;
            }
        }
        /// <summary>
        /// Matches on value.ToString(), so an enum or number selects the item whose Value is its
        /// text form. Selection is cleared only after a match, so unlike SetListSelectionByValue a
        /// miss keeps the current selection.
        /// </summary>
        public static void SetListSelection<T>(DropDownList list, T value)
        {
            if (list == null)
            {
                return;
            }

            ListItem item = list.Items.FindByValue(value.ToString());
            if (item != null)
            {
                list.ClearSelection();
                item.Selected = true;
            }
        }
        public static void SetListSelectionByValue(DropDownList list, string value)
        {
            if (list == null)
            {
                return;
            }

            if (value == null)
            {
                return;
            }

            if (list.Items.Count == 0)
            {
                return;
            }

            list.ClearSelection();

            ListItem item = list.Items.FindByValue(value);

            if (item != null)
            {
                item.Selected = true;
            }
        }
        /// <summary>
        /// Tries the string as an item Value first, then as item Text when no item ends up
        /// selected.
        /// </summary>
        public static void SetListSelectionByValueOrText(DropDownList list, string value)
        {
            SetListSelectionByValue(list, value);

            if (list.SelectedItem == null)
            {
                SetListSelectionByText(list, value);
            }
        }

        /// <summary>
        /// FindByText returns the first match, so only one item is removed even when several share
        /// the text.
        /// </summary>
        public static void RemoveListItemByText(DropDownList list, string value)
        {
            if (list == null)
            {
                return;
            }

            if (value == null)
            {
                return;
            }

            if (list.Items.Count == 0)
            {
                return;
            }

            ListItem item = list.Items.FindByText(value);

            if (item == null)
            {
                return;
            }

            list.Items.Remove(item);
        }
        public static void RemoveListItemByValue(DropDownList list, string value)
        {
            if (list == null)
            {
                return;
            }

            if (value == null)
            {
                return;
            }

            if (list.Items.Count == 0)
            {
                return;
            }

            ListItem item = list.Items.FindByValue(value);

            if (item == null)
            {
                return;
            }

            list.Items.Remove(item);
        }

        /// <summary>
        /// Removing href and clearing OnClientClick stops the rendered link from navigating or
        /// running client script. The gray colour, default cursor and missing underline make it
        /// look inactive. A null button is ignored.
        /// </summary>
        public static void DisableLinkButton(LinkButton linkButton)
        {
            if (linkButton != null)
            {
                linkButton.Attributes.Remove("href");
                linkButton.Attributes.CssStyle[System.Web.UI.HtmlTextWriterStyle.Color] = "gray";
                linkButton.Attributes.CssStyle[System.Web.UI.HtmlTextWriterStyle.Cursor] = "default";
                linkButton.Attributes.CssStyle[System.Web.UI.HtmlTextWriterStyle.TextDecoration] = "none";
                if (linkButton.Enabled)
                {
                    linkButton.Enabled = false;
                }
                if (linkButton.OnClientClick != null)
                {
                    linkButton.OnClientClick = null;
                }
            }
        }

        /// <summary>
        /// Each item's Text and Value are both an enum member name, so StringToEnum can turn a
        /// selected value back into the enum.
        /// </summary>
        public static void BindEnumItems(DropDownList list, Type enumType)
        {
            if (list == null)
            {
                return;
            }

            if (enumType == null)
            {
                return;
            }

            list.DataSource = Enum.GetNames(enumType);
            list.DataBind();
        }

        public static bool IsDate(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return false;
            }

            DateTime result;
            return DateTime.TryParse(value, out result);
        }

        /// <summary>
        /// Uses default decimal styles rather than NumberStyles.Any, so under en-US "$5" fails here
        /// yet parses in GetMoneyAmount.
        /// </summary>
        public static bool IsDecimal(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return false;
            }

            decimal result;
            return decimal.TryParse(value, out result);
        }

        /// <summary>
        /// Enum.Parse is case-sensitive here and throws ArgumentException for a name that is not a
        /// member; names from BindEnumItems round-trip.
        /// </summary>
        public static T StringToEnum<T>(string value)
        {
            return (T)Enum.Parse(typeof(T), value);
        }

        /// <summary>
        /// A null value gives "False", the same text as false, so the output does not distinguish
        /// the two.
        /// </summary>
        public static string BoolToString(bool? value)
        {
            if (value == null)
            {
                return bool.FalseString;
            }

            return value.Value.ToString();
        }

        public static void SetExceptionMessage(Label label, Exception exception)
        {
            SetExceptionMessage(label, exception, FormHelper.GENERAL_ERROR_MESSAGE);
        }
        /// <summary>
        /// Logging and display are independent: a null exception still shows the message, and a
        /// null label still logs. The label shows only the encoded friendly text, never exception
        /// details.
        /// </summary>
        public static void SetExceptionMessage(Label label, Exception exception, string friendlyMessage)
        {
            if (exception != null)
            {
                SimpleLogging simpleLogging = new SimpleLogging();
                simpleLogging.Log(exception);
            }

            if (label != null)
            {
                label.Text = AntiXssEncoder.HtmlEncode(friendlyMessage, false);
                label.Visible = true;
            }
        }

        /// <summary>
        /// On success the label is cleared and the method returns before Visible is set, so
        /// visibility is left as it was. On failure the last Error message with a description is
        /// shown; for messages [Error "x", Info "y"] the label shows "x". Otherwise the last
        /// message's description is logged and the general message shown, as also happens when
        /// Messages is null or empty. A null label or response does nothing.
        /// </summary>
        public static void SetManagementResponseMessage(Label label, ManagementResponse response)
        {
            if (label != null && response != null)
            {
                if (response.Result)
                {
                    label.Text = string.Empty;
                    return;
                }
                else
                {
                    if (response.Messages != null && response.Messages.Count() > 0)
                    {
                        Message errorMessage = response.Messages.LastOrDefault(x => x.Type == MessageType.Error);
                        if (errorMessage != null && !string.IsNullOrEmpty(errorMessage.Description))
                        {
                            label.Text = FormatMessage(errorMessage.Description);
                        }
                        else
                        {
                            SimpleLogging simpleLogging = new SimpleLogging();
                            simpleLogging.Log(response.Messages.Last().Description, EventLogEntryType.Error);

                            label.Text = FormatMessage(GENERAL_ERROR_MESSAGE);
                        }
                    }
                    else
                    {
                        label.Text = FormatMessage(GENERAL_ERROR_MESSAGE);
                    }
                }

                label.Visible = true;
            }
        }

        /// <summary>
        /// Encodes markup characters so the message displays as text in a label instead of being
        /// rendered as HTML.
        /// </summary>
        public static string FormatMessage(string message)
        {
            return AntiXssEncoder.HtmlEncode(message, false);
        }

        public static string FormatParameter(string message)
        {
            return AntiXssEncoder.UrlEncode(message);
        }
    }
}
