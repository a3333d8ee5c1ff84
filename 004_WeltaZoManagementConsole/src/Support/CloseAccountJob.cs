/*
 * Serializable records for account-close jobs; the derived type adds the close number and search
 * dates needed to resend one close.
 */
using System;

namespace WeltaZo.ManagementConsole.Support
{
    [Serializable()]
    public class CloseAccountJob
    {
        public DateTime CloseDate { get; set; }
        /// <summary>
        /// CloseDay uses the current culture's short date pattern; CloseTime is 24-hour, e.g.
        /// 14:05:09.
        /// </summary>
        public string CloseDay { get { return this.CloseDate.ToShortDateString(); } }
        public string CloseTime { get { return this.CloseDate.ToString("HH:mm:ss"); } }
        public string SiteName { get; set; }
        public string CarrierAbbreviation { get; set; }
        public string AccountNumber { get; set; }
        public string LastStep { get; set; }
        public ClosingAccountJobStatus Status { get; set; }
        public string Message { get; set; }
    }

    [Serializable()]
    public class TransmitClosedAccountJob : CloseAccountJob
    {
        public string CloseNumber { get; set; }
        public string SearchBeginDate { get; set; }
        public string SearchEndDate { get; set; }
    }
}
