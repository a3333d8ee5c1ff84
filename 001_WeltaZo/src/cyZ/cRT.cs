namespace cyZ
{
    using System;
    using System.Configuration;
    using WeltaZo.Integration.Exceptions;

    /// <summary>
    /// Plain holder; Name is the configuration setting name the host and port were read from.
    /// </summary>
    internal class FsmsConnectionInfo
    {
        private string name;
        private string host;
        private int port;

        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        public string Host
        {
            get { return this.host; }
            set { this.host = value; }
        }

        public int Port
        {
            get { return this.port; }
            set { this.port = value; }
        }
    }

    internal sealed class FsmsConnectionSettings
    {
        private const string DefaultHost = "127.0.0.1";
        private const int DefaultPort = 2000;

        private FsmsConnectionSettings() { }

        public static FsmsConnectionInfo GetConnectionInfo(string instanceNumber)
        {
            string fsmsConnectionString = GetSettingName(instanceNumber);
            string fsmsServerInfo = GetConnectionString(fsmsConnectionString);
            return new FsmsConnectionInfo() { Name = fsmsConnectionString, Host = ParseHost(fsmsServerInfo), Port = ParsePort(fsmsServerInfo) };
        }

        private static string GetSettingName(string instanceNumber)
        {
            // Formatted to at least two digits, so "7" becomes "07". A blank, non-numeric or
            // 100-and-up value falls back to 1 and so to "01".
            string name = GetInstanceNumber(instanceNumber).ToString("00");
            return String.Concat("Fdx.Fsms.", name);
        }

        private static string GetConnectionString(string settingName)
        {
            ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings[settingName];

            if (null == settings
                    || string.IsNullOrWhiteSpace(settings.ConnectionString))
            {
                // Only the "01" setting may be missing, and its empty string then makes both
                // parsers fall back to the defaults. Any other missing or blank setting throws
                // CarrierModuleException.
                return settingName.EndsWith("01") ?
                       string.Empty :
                       throw new CarrierModuleException(string.Format("No FSMS connection info for {0}", settingName));
            }

            return settings.ConnectionString.Trim();
        }

        private static int GetInstanceNumber(string instanceNumber)
        {
            int fsmsNode;

            if (!string.IsNullOrWhiteSpace(instanceNumber)
                    && int.TryParse(instanceNumber, out fsmsNode)
                    && fsmsNode < 100)
            {
                return fsmsNode;
            }

            return 1;
        }

        private static string ParseHost(string value)
        {
            if (string.IsNullOrWhiteSpace(value)
                || value.StartsWith(","))
            {
                return DefaultHost;
            }
            else
            {
                return (value.IndexOf(',') > -1)
                       ? value.Substring(0, value.IndexOf(','))
                       : value;
            }
        }

        private static int ParsePort(string value)
        {
            if (!string.IsNullOrWhiteSpace(value)
                && !value.StartsWith(","))
            {
                if (value.IndexOf(',') > -1)
                {
                    int portNumber;
                    if (int.TryParse(value.Substring(value.IndexOf(',') + 1), out portNumber)) return portNumber;
                }
                else
                {
                    int portNumber;
                    if (int.TryParse(value, out portNumber)) return portNumber;
                }
            }

            return DefaultPort;
        }
    }
}
