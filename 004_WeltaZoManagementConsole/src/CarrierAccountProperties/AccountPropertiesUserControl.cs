/*
 * Base class for per-carrier account-settings user controls. The page assigns AccountProperties
 * and Account, each subclass builds its own object in GetAccountProperties, and Validate and
 * ShowSaveButton default to valid input and a visible save button. It also provides a host-local
 * URL check and Base64 helpers for transaction messages.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.WebPages;
using WeltaZo.Integration.DataObjects.Management;

namespace WeltaZo.ManagementConsole.CarrierAccountProperties
{
    // ReSharper disable once CheckNamespace
    public abstract class AccountPropertiesUserControl : UserControl
    {
        public enum TransactionIdType
        {
            DEFAULT,
            CPP
        }

        public AccountProperties AccountProperties { get; set; }

        public Account Account { get; set; }

        public virtual bool IsValid { get; set; }

        /// <summary>
        /// Accepts any input by default; subclasses override it to set IsValid false.
        /// </summary>
        public virtual void Validate()
        {
            IsValid = true;
        }

        public abstract object GetAccountProperties();

        public virtual bool ShowSaveButton
        {
            get { return true; }
        }

        /// <summary>
        /// Null or empty is rejected. An absolute URL passes when its host equals the request host
        /// ignoring case, whatever its scheme or port.
        /// </summary>
        public bool IsLocalUrl(string url)
        {
            if (String.IsNullOrEmpty(url))
            {
                return false;
            }

            // Accept path-based (~/ or /) or relative (../) URLs that are for the same host as this request.
            if (new HttpRequestWrapper(Request).IsUrlLocalToHost(url))
            {
                return true;
            }

            // Accept absolute URLs that are for the same host as this request.
            Uri absoluteUri;
            if (Uri.TryCreate(url, UriKind.Absolute, out absoluteUri))
            {
                return String.Equals(Request.Url.Host, absoluteUri.Host, StringComparison.OrdinalIgnoreCase);
            }

            // Otherwise only a well-formed relative URI that does not start with http: or https:
            // passes.
            return !url.StartsWith("http:", StringComparison.OrdinalIgnoreCase)
                && !url.StartsWith("https:", StringComparison.OrdinalIgnoreCase)
                && Uri.IsWellFormedUriString(url, UriKind.Relative);
        }

        /// <summary>
        /// UTF-8 bytes then Base64, so "hi" becomes "aGk=".
        /// </summary>
        public static string EncodeTransactionMessage(string message)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(message));
        }

        /// <summary>
        /// Null or non-Base64 input yields an empty string instead of an exception.
        /// </summary>
        public static string DecodeTransactionMessage(string encodedMessage)
        {
            try
            {
                var encodedBytes = Convert.FromBase64String(encodedMessage);
                return Encoding.UTF8.GetString(encodedBytes);
            }
            catch
            {
                return string.Empty;
            }
        }
    }
}
