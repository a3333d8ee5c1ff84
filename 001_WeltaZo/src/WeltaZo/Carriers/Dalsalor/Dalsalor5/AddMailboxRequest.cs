/*
 * Serializes one mailbox-installation record as a single fixed-width line with no separators. All
 * values are fixed in the constructor, and BuildMessage joins them in a set order: record version,
 * distribution id, received and installed timestamps, a three-digit status, code, version, a
 * one-character flag and eleven blank filler runs. The getters only return stored or constant
 * values, so BuildMessage gives the same result every time it is called.
 */
namespace WeltaZo.Carriers.Dalsalor.Dalsalor5
{
    using System.Text;

    internal sealed class AddMailboxRequest : anP
    {
        private readonly string distributionId;
        private readonly string code;
        private readonly string version;
        private readonly System.DateTime received;
        private readonly System.DateTime installed;
        private readonly aml status;
        /// <summary>
        /// Stamps both received and installed with the local clock; DateTime.Now is read once for
        /// each argument, so the two values can differ by a tick.
        /// </summary>
        public AddMailboxRequest(string distributionId, string code, string version, aml status) : this(distributionId, code, version, status, System.DateTime.Now, System.DateTime.Now) { }
        public AddMailboxRequest(string distributionId, string code, string version, aml status, System.DateTime recieved, System.DateTime installed)
            : base()
        {
            this.distributionId = distributionId;
            this.code = code;
            this.version = version;
            this.received = recieved;
            this.installed = installed;
            this.status = status;
        }
        public string RecordVersion
        {
            get { return "0002"; }
        }
        public string DistributionId
        {
            get { return this.distributionId; }
        }
        public string StatusCode
        {
            get
            {
                // Maps the status to its three-digit code: aml.amm gives "001", aml.amn gives
                // "002", and every other value gives "003".
                if (this.status == aml.amm)
                {
                    return "001";
                }
                if (this.status == aml.amn)
                {
                    return "002";
                }
                return "003";
            }
        }
        public string Code
        {
            get { return this.code; }
        }
        public string Version
        {
            get { return this.version; }
        }
        public System.DateTime Received
        {
            get { return this.received; }
        }
        public System.DateTime Installed
        {
            get { return this.installed; }
        }
        public string Flag
        {
            get { return "N"; }
        }
        /// <summary>
        /// The eleven fillers add 295 spaces (50+30+50+50+50+30+5+11+3+14+2) to the end of the
        /// record.
        /// </summary>
        public string Filler1
        {
            get { return new string(' ', 50); }
        }
        public string Filler2
        {
            get { return new string(' ', 30); }
        }
        public string Filler3
        {
            get { return new string(' ', 50); }
        }
        public string Filler4
        {
            get { return new string(' ', 50); }
        }
        public string Filler5
        {
            get { return new string(' ', 50); }
        }
        public string Filler6
        {
            get { return new string(' ', 30); }
        }
        public string Filler7
        {
            get { return new string(' ', 5); }
        }
        public string Filler8
        {
            get { return new string(' ', 11); }
        }
        public string Filler9
        {
            get { return new string(' ', 3); }
        }
        public string Filler10
        {
            get { return new string(' ', 14); }
        }
        public string Filler11
        {
            get { return new string(' ', 2); }
        }
        /// <summary>
        /// The record is 351 characters plus the length of Code when the distribution id and
        /// version each fit in 10 characters: 4 + 10 + 14 + 14 + 3 + 10 + 1 + 295. A null
        /// DistributionId or Version throws at PadRight, while a null Code appends nothing.
        /// </summary>
        public string BuildMessage()
        {
            StringBuilder formattedResponse = new StringBuilder();//We will create a formattern response of add_mailbox like iws would do.
            formattedResponse.Append(this.RecordVersion);
            // PadRight only widens, so an id longer than 10 characters is written whole and shifts
            // every later field.
            formattedResponse.Append(this.DistributionId.PadRight(10, ' '));
            // Each timestamp takes 14 characters: an 8-digit date followed by a 6-digit 24-hour
            // time.
            formattedResponse.Append(this.Received.ToString("yyyyMMdd"));
            formattedResponse.Append(this.Received.ToString("HHmmss"));
            formattedResponse.Append(this.Installed.ToString("yyyyMMdd"));
            formattedResponse.Append(this.Installed.ToString("HHmmss"));
            formattedResponse.Append(this.StatusCode);
            // Code is written without padding or trimming, so its width decides where the version
            // field starts.
            formattedResponse.Append(this.Code);
            formattedResponse.Append(this.Version.PadRight(10, ' '));
            formattedResponse.Append(this.Flag);
            formattedResponse.Append(this.Filler1);
            formattedResponse.Append(this.Filler2);
            formattedResponse.Append(this.Filler3);
            formattedResponse.Append(this.Filler4);
            formattedResponse.Append(this.Filler5);
            formattedResponse.Append(this.Filler6);
            formattedResponse.Append(this.Filler7);
            formattedResponse.Append(this.Filler8);
            formattedResponse.Append(this.Filler9);
            formattedResponse.Append(this.Filler10);
            formattedResponse.Append(this.Filler11);
            return formattedResponse.ToString();
        }
    }
}
