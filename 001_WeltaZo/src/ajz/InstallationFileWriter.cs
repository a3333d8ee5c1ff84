/*
 * Produces the text of an installation file: a body of key=value lines under an {installation}
 * heading, preceded by a fixed-width header.
 */
using System;
using System.Text;

namespace ajz
{
    internal sealed class InstallationFileWriter : anQ
    {
        private string fileName;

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

        public string akg()
        {
            var text = new StringBuilder();
            text.AppendLine("{installation}");
            text.AppendLine("systemVendor=" + amf.alp);
            text.AppendLine("systemModel=" + amf.alm);
            text.AppendLine("shippingSoftwareVersion=" + amf.akO);
            text.AppendLine("commSoftwareVersion=" + aqW.arw());

            var buffer = text.ToString();

            var file = new StringBuilder();
            // The header holds "0000", "Set" padded to 15, today's local date as yyyyMMdd, 2048 as
            // 15 digits, ajK padded to 24 and the body length in characters as 8 digits. PadRight
            // never truncates, so a longer name shifts the later fields.
            file.Append("0000" + "Set".PadRight(15) + DateTime.Today.ToString("yyyyMMdd"));
            file.Append(string.Format("{0:000000000000000}", 2048));
            file.Append(ajK.PadRight(24));
            file.Append(string.Format("{0:00000000}", buffer.Length));
            file.Append(buffer);

            return file.ToString();
        }
    }
}
