using System.IO;
using System.Net.Sockets;
using System.Text.RegularExpressions;

namespace TELMELIN.Resources
{
    /// <summary>
    /// Sends raw label data (ZPL and the like) to a printer, once per copy. A printer is either a
    /// network printer given as "host:port", or a path that takes the bytes as they are: a
    /// printer device, a shared printer or a file.
    /// </summary>
    internal static class PrintHelper
    {
        private static readonly Regex networkPrinterRegex = new Regex(@"^(?<host>[^\\/:]+):(?<port>\d+)$");

        public static void Print(string printerPath, byte[] data, int copies)
        {
            Match networkPrinter = networkPrinterRegex.Match(printerPath);
            if (networkPrinter.Success)
            {
                using (TcpClient client = new TcpClient(networkPrinter.Groups["host"].Value, int.Parse(networkPrinter.Groups["port"].Value)))
                {
                    Write(client.GetStream(), data, copies);
                }
                return;
            }

            using (FileStream stream = new FileStream(printerPath, FileMode.OpenOrCreate, FileAccess.Write, FileShare.ReadWrite))
            {
                if (stream.CanSeek)
                {
                    stream.Seek(0, SeekOrigin.End);
                }
                Write(stream, data, copies);
            }
        }

        private static void Write(Stream stream, byte[] data, int copies)
        {
            for (int copy = 0; copy < copies; copy++)
            {
                stream.Write(data, 0, data.Length);
            }
            stream.Flush();
        }
    }
}
