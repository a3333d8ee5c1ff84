/*
 * Produces the text of a file that sets a shipper's sequence values: a {shipper=...} heading with
 * lwsMailerID, lwsStartSeqNum and lwsEndSeqNum lines, behind the same fixed-width header that
 * InstallationFileWriter writes. The properties have to be set before akg is called, because akg
 * only reads them. A null mailer ID or sequence value is written as an empty value after its
 * equals sign.
 */
using System;
using System.Text;

namespace ajz
{
    internal sealed class ShipperSequenceInstallationFileWriter : anQ
    {
        private string shipper;
        private string fileName;
        private string mailerId;
        private string startSequence;
        private string endSequence;

        public ShipperSequenceInstallationFileWriter()
        {

        }

        public string Shipper
        {
            get
            {
                return shipper;
            }
            set
            {
                shipper = value;
            }
        }

        public string ajK
        {
            get
            {
                return fileName;
            }
            set
            {
                fileName = value;
            }
        }

        /// <summary>
        /// @return The mailer ID
        /// </summary>
        public string MailerId
        {
            get
            {
                return mailerId;
            }
            set
            {
                mailerId = value;
            }
        }

        /// <summary>
        /// @return The start sequence
        /// </summary>
        public string StartSequence
        {
            get
            {
                return startSequence;
            }
            set
            {
                startSequence = value;
            }
        }

        /// <summary>
        /// @return The end sequence
        /// </summary>
        public string EndSequence
        {
            get
            {
                return endSequence;
            }
            set
            {
                endSequence = value;
            }
        }

        public string akg()
        {
            var text = new StringBuilder();
            // The doubled braces give literal braces, so a shipper of X yields the line
            // {shipper=X}.
            text.AppendLine(string.Format("{{shipper={0}}}", Shipper));
            text.AppendLine("lwsMailerID=" + MailerId);
            text.AppendLine("lwsStartSeqNum=" + StartSequence);
            text.AppendLine("lwsEndSeqNum=" + EndSequence);

            // The body is captured before the builder is cleared and reused, so the length field
            // counts only the body, line breaks included.
            var buffer = text.ToString();
            text.Clear();

            // The header holds "0000", "Set" padded to 15, today's local date as yyyyMMdd, 2048 as
            // 15 digits, ajK padded to 24 and the body length as 8 digits. A file name longer than
            // 24 characters is not cut and shifts the fields after it.
            text.Append("0000" + "Set".PadRight(15) + DateTime.Today.ToString("yyyyMMdd"));
            text.Append(string.Format("{0:000000000000000}", 2048));
            text.Append(ajK.PadRight(24));
            text.Append(string.Format("{0:00000000}", buffer.Length));
            text.Append(buffer);

            return text.ToString();
        }
    }
}
