/*
 * Holds five plain string values (version, mailbox id, effective date, description and path) with
 * no parsing or checks; each property stores whatever the caller assigns, null included.
 */
namespace WeltaZo.Carriers.Dalsalor.Dalsalor5
{
    using System;

    internal class MailboxInfo
    {
        private string version;
        private string mailboxId;
        private string effectiveDate;
        private string description;
        private string path;

        public string Version
        {
            get { return version; }
            set { version = value; }
        }

        public string MailboxId
        {
            get { return mailboxId; }
            set { mailboxId = value; }
        }

        public string EffectiveDate
        {
            get { return effectiveDate; }
            set { effectiveDate = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public string Path
        {
            get { return path; }
            set { path = value; }
        }
    }
}
