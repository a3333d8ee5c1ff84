using System.Diagnostics;
using System.IO;
using Xunit;

namespace WeltaZo.Tests.Run
{
    public class RunTests
    {
        static int Launch(string arguments)
        {
            var launcher = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Run.exe");
            var start = new ProcessStartInfo("mono", "\"" + launcher + "\" " + arguments) { UseShellExecute = false };
            using (var process = Process.Start(start))
            {
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        [Fact]
        public void PassesQuotedArgumentsAndReturnsTheExitCode()
        {
            // "exit 7" holds a space: unquoted, sh would run a bare exit and return 0.
            Assert.Equal(7, Launch("/bin/sh -c \"exit 7\""));
        }

        [Fact]
        public void ReturnsZeroWithoutArguments()
        {
            Assert.Equal(0, Launch(""));
        }
    }
}
