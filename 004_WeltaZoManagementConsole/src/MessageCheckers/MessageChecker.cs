/*
 * Collects the CarrierMessages shown for one carrier. GetMessages asks GetAccounts for the
 * carrier's accounts and runs GetMessagesForAccount on each one. That method fetches
 * MessageProperties through GetMessageProperties, which skips inactive accounts, and converts each
 * record with ToCarrierMessage. Carrier-wide entries from GetAdditionalSystemMessages are added
 * last, and only DALSALOR has any: a pending-shipper query against the database. Most steps are
 * virtual, so a subclass such as DalsalorMessageChecker can replace how accounts and messages are
 * matched. The CarrierAbbreviation passed to the constructor is the shared state these steps read.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Linq;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Resources.DataSources;
using WeltaZo.Integration.Resources.Logging;
using WeltaZo.ManagementConsole.Components;

namespace WeltaZo.ManagementConsole.MessageCheckers
{
    public class MessageChecker : IMessageChecker
    {
        #region Public Properties

        /// <summary>
        /// Set by the constructor. GetAccounts, GetMessages and the string overload of
        /// GetMessagesForAccount all read it, so a subclass fixes its carrier through base(...).
        /// </summary>
        public string CarrierAbbreviation { get; set; }

        #endregion

        #region Constructor

        public MessageChecker(string carrierAbbreviation)
        {
            CarrierAbbreviation = carrierAbbreviation;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Walks every account from GetAccounts and appends each account's messages, then the
        /// carrier's system messages. The base GetMessagesForAccount turns a per-account failure
        /// into a placeholder entry. Exceptions from GetAccounts or from the system-message query
        /// reach the caller.
        /// </summary>
        public virtual IEnumerable<CarrierMessage> GetMessages()
        {
            List<CarrierMessage> messages = new List<CarrierMessage>();

            IEnumerable<Account> accounts = GetAccounts();
            foreach (Account account in accounts)
            {
                IEnumerable<CarrierMessage> accountMessages = GetMessagesForAccount(account);
                messages.AddRange(accountMessages);
            }

            IEnumerable<CarrierMessage> systemMessages = GetAdditionalSystemMessages(CarrierAbbreviation);
            // This check lets an override return null instead of an empty sequence.
            if(systemMessages != null)
            {
                messages.AddRange(systemMessages);
            }

            return messages;
        }

        /// <summary>
        /// Keeps only non-null conversions, so unhandled payload types and filtered FDX notices
        /// drop out without any entry.
        /// </summary>
        public virtual IEnumerable<CarrierMessage> GetMessagesForAccount(Account account)
        {
            try
            {
                List<CarrierMessage> carrierMessages = new List<CarrierMessage>();

                IEnumerable<MessageProperties> messages = GetMessageProperties(account);
                foreach(MessageProperties message in messages)
                {
                    CarrierMessage carrierMessage = message.ToCarrierMessage(account);
                    if(carrierMessage != null)
                    {
                        carrierMessages.Add(carrierMessage);
                    }
                }

                return carrierMessages;
            }
            catch(Exception ex)
            {
                SimpleLogging logger = new SimpleLogging();
                logger.Log(ex);

                // Any exception while fetching or converting is logged and replaced by one
                // placeholder row. As a result, one failing account does not stop GetMessages from
                // covering the rest.
                return new CarrierMessage[]
                {
                    new CarrierMessage
                    {
                        MessageKey = "000000",      // This means that the error message can never be marked processed.
                        AccountName = account.AccountName,
                        AccountNumber = account.AccountNumber,
                        SiteName = account.SiteName,
                        Carrier = account.CarrierAbbreviation,
                        Processed = true,   // Always 'Processed' so it will not show up in the in-progress/completed lists.
                        Type = "Error",
                        Message = $"Unable to process messages for {account.CarrierAbbreviation} account {account.AccountNumber}"
                    }
                };
            }
        }

        /// <summary>
        /// Hook for carrier-wide messages that belong to no single account. The base version
        /// delegates to GetAccountsPendingMessage.
        /// </summary>
        public virtual IEnumerable<CarrierMessage> GetAdditionalSystemMessages(string carrierAbbreviation)
        {
            return GetAccountsPendingMessage(carrierAbbreviation);
        }

        /// <summary>
        /// Builds a bare Account from the three identifying values and this checker's carrier.
        /// IsActive is not set here, and GetMessageProperties returns no messages unless it is
        /// true.
        /// </summary>
        public virtual IEnumerable<CarrierMessage> GetMessagesForAccount(string accountName, string accountNumber, string siteName)
        {
            Account account = new Account
            {
                CarrierAbbreviation = CarrierAbbreviation,
                AccountName = accountName,
                AccountNumber = accountNumber,
                SiteName = siteName
            };

            return GetMessagesForAccount(account);
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// Only "DALSALOR" has pending system messages; the match is exact and case-sensitive.
        /// </summary>
        protected virtual IEnumerable<CarrierMessage> GetAccountsPendingMessage(string carrierAbbreviation)
        {
            if(carrierAbbreviation == "DALSALOR")
            {
                return GetDalsalorAddShipperPending();
            }

            // Other carriers get an empty array rather than null.
            return new CarrierMessage[0];
        }

        /// <summary>
        /// Lists at most 25 DALSALOR accounts whose CommissionStatus is 'P' as "ADD SHIPPER RESPONSE
        /// PENDING" entries.
        /// </summary>
        protected virtual IEnumerable<CarrierMessage> GetDalsalorAddShipperPending()
        {
            // Joins sites, site accounts and the DALSALOR detail table, keeping rows whose
            // CommissionStatus is 'P'. There is no ORDER BY, so which 25 rows come back is not
            // fixed. The nolock hints read without waiting on shared locks.
            string command =
@"select top 25 
	SiteName,
	AccountName, 
	AccountNumber, 
	'DALSALOR' as CarrierAbbreviation,
    ShipperNumber
from 
	rstSites (nolock) 
	inner join rstSiteAccounts (nolock) on SiteID = Site_ID 
	inner join rstSiteAccountDALSALOR (nolock) on SiteAccountID = SiteAccount_ID and CommissionStatus = 'P'";


            // The nested using blocks close the reader, command and connection even though the
            // list is returned from inside them. The list is fully built before that happens.
            using (OleDbConnection conn = new OleDbConnection(DataSources.WeltaZo))
            {
                conn.Open();

                using (OleDbCommand cmd = new OleDbCommand(command, conn))
                {
                    using (OleDbDataReader reader = cmd.ExecuteReader())
                    {
                        List<CarrierMessage> messages = new List<CarrierMessage>();

                        while (reader.Read())
                        {
                            // Each row becomes a processed Outbound entry with the fixed key
                            // 000001. ToString on each column turns a database null into an empty
                            // string.
                            messages.Add(new CarrierMessage
                            {
                                MessageKey = "000001",      // Key is set so the user cannot mark it as processed.
                                AccountName = reader["AccountName"].ToString(),
                                AccountNumber = reader["AccountNumber"].ToString(),
                                SiteName = reader["SiteName"].ToString(),
                                Carrier = "DALSALOR",
                                Processed = true,
                                Type = "Outbound",  // Type is always Outbound, because it came from SQL.
                                Message = "ADD SHIPPER RESPONSE PENDING - " + reader["ShipperNumber"].ToString()
                            });
                        }

                        return messages;
                    }
                }
            }

        }

        private IEnumerable<CarrierMessage> GetMockMessages(Account account)
        {
            List<CarrierMessage> messages =
                new List<CarrierMessage>
                {
                    new CarrierMessage
                    {
                        MessageKey = "0000001",
                        AccountName = account.AccountName,
                        AccountNumber = account.AccountNumber,
                        SiteName = account.SiteName,
                        Carrier = account.CarrierAbbreviation,
                        Processed = true,
                        Type = "Type 1",
                        Message = "A message from the carrier"
                    },
                    new CarrierMessage
                    {
                        MessageKey = "0000002",
                        AccountName = account.AccountName,
                        AccountNumber = account.AccountNumber,
                        SiteName = account.SiteName,
                        Carrier = account.CarrierAbbreviation,
                        Processed = true,
                        Type = "Type 1",
                        Message = "A message from the carrier"
                    },
                    new CarrierMessage
                    {
                        MessageKey = "0000003",
                        AccountName = account.AccountName,
                        AccountNumber = account.AccountNumber,
                        SiteName = account.SiteName,
                        Carrier = account.CarrierAbbreviation,
                        Processed = false,
                        Type = "Type 2",
                        Message = "Message Three"
                    },
                    new CarrierMessage
                    {
                        MessageKey = "0000004",
                        AccountName = account.AccountName,
                        AccountNumber = account.AccountNumber,
                        SiteName = account.SiteName,
                        Carrier = account.CarrierAbbreviation,
                        Processed = false,
                        Type = "Type 2",
                        Message = "Message Four"
                    }
                    ,
                    new CarrierMessage
                    {
                        MessageKey = "0000005",
                        AccountName = account.AccountName,
                        AccountNumber = account.AccountNumber,
                        SiteName = account.SiteName,
                        Carrier = account.CarrierAbbreviation,
                        Processed = true,
                        Type = "Type 3",
                        Message = "Message Five"
                    }
                };

            return messages;
        }

        #endregion


        #region Private Methods

        /// <summary>
        /// A null result from ServiceHelper.GetCarrierAccounts becomes an empty list, so
        /// GetMessages and overrides can enumerate it without a null check.
        /// </summary>
        protected virtual IEnumerable<Account> GetAccounts()
        {
            IEnumerable<Account> accounts = ServiceHelper.GetCarrierAccounts(CarrierAbbreviation);
            if(accounts == null)
            {
                accounts = new List<Account>();
            }

            return accounts;
        }

        protected virtual IEnumerable<MessageProperties> GetMessageProperties(Account account)
        {
            // Inactive accounts are not queried at all and yield an empty array.
            if (!account.IsActive)
            {
                return new MessageProperties[0];
            }

            MessageProperties[] messages = ServiceHelper.GetMessages(account.CarrierAbbreviation, account.AccountName, account.AccountNumber, account.SiteName);
            // A null service result becomes an empty array so callers can enumerate it directly.
            if (messages == null)
            {
                messages = new MessageProperties[0];
            }

            return messages;
        }
        #endregion
    }
}
