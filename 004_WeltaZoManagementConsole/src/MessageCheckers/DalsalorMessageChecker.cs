using System.Collections.Generic;
using System.Linq;
using WeltaZo.Integration.DataObjects.Management;

namespace WeltaZo.ManagementConsole.MessageCheckers
{
    /// <summary>
    /// DALSALOR messages may arrive on the master account, so both the master's and the account's
    /// messages are read and kept only where the DALSALOR account number matches.
    /// </summary>
    public class DalsalorMessageChecker : MessageChecker
    {
        #region Contructor

        public DalsalorMessageChecker() : base("DALSALOR")
        {
        }

        #endregion

        #region Public Methods
        public override IEnumerable<CarrierMessage> GetMessagesForAccount(Account account)
        {
            List<CarrierMessage> carrierMessages = new List<CarrierMessage>();

            // Find the master account.
            Account masterAccount = GetAccounts().FirstOrDefault(a => (a.AccountProperties.Item as DalsalorAccountProperties).CommissionStatus == "Master");
            if(masterAccount == null)
            {
                // Without a master account no messages are returned, not even the account's own.
                return carrierMessages; // No master
            }

            // Get messages for the master account.
            List<MessageProperties> messages = GetMessageProperties(masterAccount).ToList();
            // Get messages for the passed in account.
            messages.AddRange(GetMessageProperties(account));

            foreach(MessageProperties messageProperties in messages)
            {
                // Every message must hold DalsalorMessageProperties, or this cast gives null and
                // throws.
                if((messageProperties.Item as DalsalorMessageProperties).AccountNumber == account.AccountNumber)
                {
                    // Unlike the base class, nothing here is caught and null results are not
                    // filtered out.
                    carrierMessages.Add(messageProperties.ToCarrierMessage(account));
                }
            }

            return carrierMessages;
        }
        #endregion
    }
}
