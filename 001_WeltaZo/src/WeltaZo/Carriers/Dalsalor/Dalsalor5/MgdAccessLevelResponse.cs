/*
 * Turns a loaded LouResponse back into an info message: a {shipper=name} line, then every
 * installation pair and every shipper pair as key=value lines. The header uses the same
 * 74-character layout as AddShipperRequest.
 */
namespace WeltaZo.Carriers.Dalsalor.Dalsalor5
{
    using System.Collections.Generic;
    using System.Text;

    internal sealed class MgdAccessLevelResponse : anP
    {
        private readonly string mailboxId;
        private readonly LouResponse response;
        public MgdAccessLevelResponse(string mailboxId, LouResponse response)
            : base()
        {
            this.mailboxId = mailboxId;
            this.response = response;
        }
        public string BuildMessage()
        {
            StringBuilder t = new StringBuilder();
            t = new StringBuilder();

            t.AppendLine("{shipper=" + this.response.Shipper + "}");

            foreach (KeyValuePair<string, string> keyValue in response.InstallationProperties)
            {
                t.AppendFormat("{0}={1}{2}", keyValue.Key, keyValue.Value, System.Environment.NewLine);
            }
            // Installation pairs are written before shipper pairs, so a key present in both maps
            // appears twice.
            foreach (KeyValuePair<string, string> keyValue in response.ShipperProperties)
            {
                t.AppendFormat("{0}={1}{2}", keyValue.Key, keyValue.Value, System.Environment.NewLine);
            }
            string body = t.ToString();

            t = new StringBuilder();
            t.Append("0000" + "Info".PadRight(15) + System.DateTime.Today.ToString("yyyyMMdd"));
            // Formats 2048 as fifteen digits, 000000000002048.
            t.Append(string.Format("{0:000000000000000}", 2048));
            // A null mailbox id passed to the constructor throws here at PadRight.
            t.Append(this.mailboxId.PadRight(24));
            t.Append(string.Format("{0:00000000}", body.Length));
            t.Append(body);
            return t.ToString();
        }
    }
}
