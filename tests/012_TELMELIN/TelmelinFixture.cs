using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using Xunit;

namespace WeltaZo.Tests.Telmelin
{
    /// <summary>
    /// TELMELIN started as the README says (stubs/devices/run-telmelin.sh: the stand-ins, then
    /// the program under xvfb-run), in a process group of its own that is ended afterwards.
    /// </summary>
    public sealed class TelmelinFixture : IDisposable
    {
        public const int Port = 50261;
        public const string RunFolder = "/tmp/telmelin";
        private readonly Process run;

        public TelmelinFixture()
        {
            string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", ".."));
            string script = Path.Combine(root, "stubs", "devices", "run-telmelin.sh");
            run = Process.Start(new ProcessStartInfo("setsid", "bash \"" + script + "\"") { UseShellExecute = false });

            for (DateTime end = DateTime.Now.AddSeconds(60); ; Thread.Sleep(250))
            {
                try
                {
                    using (new TcpClient("127.0.0.1", Port)) break;
                }
                catch (SocketException) when (DateTime.Now < end && !run.HasExited)
                {
                }
            }
        }

        public string Send(string message)
        {
            using (ClientWebSocket socket = new ClientWebSocket())
            {
                socket.ConnectAsync(new Uri("ws://127.0.0.1:" + Port), CancellationToken.None).Wait();
                socket.SendAsync(new ArraySegment<byte>(Encoding.UTF8.GetBytes(message)), WebSocketMessageType.Text, true, CancellationToken.None).Wait();
                byte[] buffer = new byte[65536];
                WebSocketReceiveResult result = socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None).Result;
                socket.CloseAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None).Wait();
                return Encoding.UTF8.GetString(buffer, 0, result.Count);
            }
        }

        public void Dispose()
        {
            Process.Start("bash", "-c \"kill -TERM -- -" + run.Id + "\"").WaitForExit();
            run.WaitForExit(10000);
        }
    }

    [CollectionDefinition("TELMELIN")]
    public class TelmelinCollection : ICollectionFixture<TelmelinFixture>
    {
    }
}
