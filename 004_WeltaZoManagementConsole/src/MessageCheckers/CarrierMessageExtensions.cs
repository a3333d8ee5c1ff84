/*
 * Maps a MessageProperties record and its Account onto the flat CarrierMessage that users see.
 * ToCarrierMessage picks a builder by the runtime type of message.Item. Each builder starts from
 * CarrierMessageFromAccount for the account columns, then fills in the key, text and processed
 * flag from the carrier payload. A null result means the message is not shown, and
 * MessageChecker.GetMessagesForAccount drops such results.
 */
using System;
using System.Collections.Specialized;
using System.Web;
using WeltaZo.Integration.DataObjects.Management;

namespace WeltaZo.ManagementConsole.MessageCheckers
{
    public static class CarrierMessageExtensions
    {
        /// <summary>
        /// Returns null when message or its Item is null, when Item is none of the four handled
        /// payload types, or when the FDX builder rejects the text. The type checks run in order
        /// and the first match wins.
        /// </summary>
        public static CarrierMessage ToCarrierMessage(this MessageProperties message, Account account)
        {
            if(message == null || message.Item == null)
            {
                return null;
            }

            if(message.Item is DalsalorMessageProperties)
            {
                return CarrierMessageFromDalsalor(account, message.Item as DalsalorMessageProperties);
            }

            if (message.Item is MexMessageProperties)
            {
                return CarrierMessageFromMex(account, message.Item as MexMessageProperties);
            }
            
            if(message.Item is FdxMessageProperties)
            {
                return CarrierMessageFromFdx(account, message.Item as FdxMessageProperties);
            }
             
            if(message.Item is ErrorMessageProperties)
            {
                return CarrierMessageFromError(account, message.Item as ErrorMessageProperties);
            }

            return null;
        }

        /// <summary>
        /// Copies only the account columns, and account must not be null because its properties are
        /// read directly. Processed starts false, and Type, Message and MessageKey start null until
        /// a builder sets them.
        /// </summary>
        private static CarrierMessage CarrierMessageFromAccount(Account account)
        {
            return new CarrierMessage
            {
                Carrier = account.CarrierAbbreviation,
                AccountName = account.AccountName,
                AccountNumber = account.AccountNumber,
                SiteName = account.SiteName
            };
        }

        /// <summary>
        /// The DALSALOR reference number becomes the key, and the processed flag, type and text are
        /// taken straight from the payload.
        /// </summary>
        private static CarrierMessage CarrierMessageFromDalsalor(Account account, DalsalorMessageProperties properties)
        {
            CarrierMessage message = CarrierMessageFromAccount(account);
            message.MessageKey = properties.ReferenceNumber;
            message.Processed = properties.IsProcessed;
            message.Type = properties.Type;
            message.Message = properties.Message;

            return message;
        }

        /// <summary>
        /// Only the key and text are set, so MEX messages keep Processed false and Type null.
        /// </summary>
        private static CarrierMessage CarrierMessageFromMex(Account account, MexMessageProperties properties)
        {
            CarrierMessage message = CarrierMessageFromAccount(account);
            message.MessageKey = properties.SortCodeVersion;
            message.Message = properties.Message;

            return message;
        }

        private static CarrierMessage CarrierMessageFromFdx(Account account, FdxMessageProperties properties)
        {
            // An empty parse result, as for an Import notice, drops the whole message by returning
            // null.
            string message = ParseMessageFromFdx(properties);
            if (string.IsNullOrEmpty(message))
            {
                return null;
            }

            CarrierMessage carrierMessage = CarrierMessageFromAccount(account);
            carrierMessage.MessageKey = string.Empty;   // We currently don't use this with FDX.
            carrierMessage.Message = message;
            carrierMessage.Processed = true;    // Currently, all FDX messages are dispalyed to the user as 'Processed'.

            return carrierMessage;            
        }

        private static string ParseMessageFromFdx(FdxMessageProperties properties)
        {
            // The stored text is read as a query string. For example, Type=Link&Status=Linked
            // yields Linked, and Type=Link&Description=Failed yields Failed. Status wins over
            // Description, Type is compared with Import ignoring case, and both lookups need a
            // non-empty Type. Anything else falls through to the raw text.
            NameValueCollection collection = HttpUtility.ParseQueryString(properties.Message);
            if(collection.HasKeys() && !string.IsNullOrEmpty(collection["Type"]))
            {
                // If it is just an account link and re-link message change, then we do not want to display the message.
                if(string.Compare(collection["Type"], "Import", true) == 0)
                {
                    return string.Empty;
                }

                // Display a carrier link message appropriatley.
                if(!string.IsNullOrEmpty(collection["Status"]))
                {
                    return collection["Status"];
                }

                // Display a carrier link error message appropriatley.
                if(!string.IsNullOrEmpty(collection["Description"]))
                {
                    return collection["Description"];
                }
            }

            // As a last resort, display the message as it is in the database.
            return properties.Message;
        }

        /// <summary>
        /// Error payloads carry only text, so Type stays null.
        /// </summary>
        private static CarrierMessage CarrierMessageFromError(Account account, ErrorMessageProperties properties)
        {
            CarrierMessage message = CarrierMessageFromAccount(account);
            message.MessageKey = string.Empty;  // We currently don't use this with Error messages.
            message.Message = properties.Message;
            message.Processed = true;    // Currently, all error messages are dispalyed to the user as 'Processed'.

            return message;
        }
    }
}
