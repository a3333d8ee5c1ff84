/*
 * Plain holder for one row of GetActiveFsmsServers: host, port, version and meter number, all kept
 * as strings exactly as read, with no validation or conversion.
 */
namespace DSFdx
{
    class ServerQueryResult
    {
        private string serverHostName;
        private string serverPort;
        private string serverVersion;
        private string meterNumber;

        /// <summary>
        /// The parameterless constructor lets the object initializer in GetActiveFsmsServers set
        /// each property.
        /// </summary>
        public ServerQueryResult()
        {
        }

        public string ServerHostName
        {
            get { return serverHostName; }
            set { serverHostName = value; }
        }

        public string ServerPort
        {
            get { return serverPort; }
            set { serverPort = value; }
        }

        public string ServerVersion
        {
            get { return serverVersion; }
            set { serverVersion = value; }
        }

        public string MeterNumber
        {
            get { return meterNumber; }
            set { meterNumber = value; }
        }

    }
}
