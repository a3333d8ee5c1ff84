using System;
using System.Globalization;
using System.IO.Ports;
using TELMELIN.CubiScan.Mt.Client;

namespace TELMELIN.Resources
{
    /// <summary>
    /// What a serial scale read takes: the port settings, the read time and the command, which is
    /// sent as CmdPrefix + Cmd + CmdSuffix.
    /// </summary>
    internal class ReadRequest
    {
        public string PortName { get; set; }
        public int BaudRate { get; set; }
        public int DataBits { get; set; }
        public StopBits StopBits { get; set; }
        public Parity Parity { get; set; }
        public int ReadTimeOut { get; set; }
        public string CmdPrefix { get; set; }
        public string Cmd { get; set; }
        public string CmdSuffix { get; set; }
    }

    /// <summary>
    /// The weight read, in pounds, or the error that stopped the read: WriteError when the port
    /// could not be opened or written, ReadError when no usable reply came back.
    /// </summary>
    internal class ReadResponse
    {
        public bool Success { get; set; }
        public string ReadResult { get; set; }
        public Exception ReadError { get; set; }
        public Exception WriteError { get; set; }
    }

    internal static class SerialHelper
    {
        /// <summary>
        /// Sends the command and reads the reply up to its end of line (CR, LF or ETX) or until
        /// the read time runs out. The reply's weight is read by ScaleWeight.
        /// </summary>
        public static ReadResponse ReadWeight(ReadRequest request)
        {
            ReadResponse response = new ReadResponse();
            SerialPort serialPort = null;
            try
            {
                serialPort = new SerialPort(request.PortName, request.BaudRate, request.Parity, request.DataBits, request.StopBits);
                serialPort.Open();
                serialPort.ReadTimeout = request.ReadTimeOut;
                serialPort.Write(request.CmdPrefix + request.Cmd + request.CmdSuffix);
            }
            catch (Exception exception)
            {
                serialPort?.Dispose();
                response.WriteError = exception;
                return response;
            }

            using (serialPort)
            {
                try
                {
                    response.ReadResult = new ScaleWeight(ReadReply(serialPort, request.ReadTimeOut)).Weight.ToString(CultureInfo.InvariantCulture);
                    response.Success = true;
                }
                catch (Exception exception)
                {
                    response.ReadError = exception;
                }
            }
            return response;
        }

        private static string ReadReply(SerialPort serialPort, int readTimeOut)
        {
            string reply = string.Empty;
            DateTime startTime = DateTime.Now;
            while ((DateTime.Now - startTime).TotalMilliseconds < readTimeOut)
            {
                reply += serialPort.ReadExisting();
                if (reply.Trim('\r', '\n', '\x02', '\x03', ' ').Length > 0 && reply.IndexOfAny(new[] { '\r', '\n', '\x03' }) > -1)
                {
                    return reply;
                }
            }
            if (reply.Length == 0)
            {
                throw new TimeoutException(string.Format("No reply from {0} within {1} ms", serialPort.PortName, readTimeOut));
            }
            return reply;
        }

        /// <summary>
        /// Turns the settings as the pages send them (text) into the serial port's values.
        /// </summary>
        public static class Converters
        {
            private const int DEFAULT_READ_TIMEOUT = 2500;

            /// <summary>
            /// Accepts 0, 1, 1.5 and 2 or the names None, One, OnePointFive and Two.
            /// </summary>
            public static StopBits ToStopBits(string value)
            {
                switch ((value ?? string.Empty).Trim().ToUpper())
                {
                    case "0":
                    case "NONE":
                        return StopBits.None;
                    case "1":
                    case "ONE":
                        return StopBits.One;
                    case "1.5":
                    case "ONEPOINTFIVE":
                        return StopBits.OnePointFive;
                    case "2":
                    case "TWO":
                        return StopBits.Two;
                    default:
                        throw new ArgumentException("Invalid Stopbits", "stopBits");
                }
            }

            public static Parity ToParity(string value)
            {
                Parity parity;
                if (Enum.TryParse((value ?? string.Empty).Trim(), true, out parity) && Enum.IsDefined(typeof(Parity), parity))
                {
                    return parity;
                }
                throw new ArgumentException("Invalid Parity:", "parity");
            }

            /// <summary>
            /// Seconds, as text, to milliseconds: "3" gives 3000. A missing or unusable value gives
            /// 2.5 seconds.
            /// </summary>
            public static int ToReadTimeout(string seconds)
            {
                double value;
                if (double.TryParse(seconds, NumberStyles.Float, CultureInfo.InvariantCulture, out value) && value > 0)
                {
                    return (int)(value * 1000);
                }
                return DEFAULT_READ_TIMEOUT;
            }

            /// <summary>
            /// A ControlValues name (any case) gives its characters, e.g. "CR" gives "\r"; any other
            /// text is sent as it is.
            /// </summary>
            public static string ToControlValue(string value)
            {
                switch ((value ?? string.Empty).ToUpper())
                {
                    case "":
                    case nameof(ControlValues.NONE):
                        return string.Empty;
                    case nameof(ControlValues.STX):
                        return "\x02";
                    case nameof(ControlValues.ETX):
                        return "\x03";
                    case nameof(ControlValues.CR):
                        return "\r";
                    case nameof(ControlValues.LF):
                        return "\n";
                    case nameof(ControlValues.CRLF):
                        return "\r\n";
                    default:
                        return value;
                }
            }
        }
    }
}
