/*
 * Starts the program named by the first argument with the remaining arguments, waits for it to
 * exit, and returns its exit code.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;

namespace Run
{
    class Program
    {
        static int Main()
        {
            // Index 0 holds this executable's own name, so the target program is at index 1.
            var args = Environment.GetCommandLineArgs();
            if (args.Length < 2)
                return 0;

            var program = args[1];

            var arguments = new StringBuilder();
            for (int i = 2; i < args.Length; i++)
            {
                // Arguments containing a space get quotes, so "b c" stays one argument.
                arguments.AppendFormat(args[i].Contains(" ") ? "\"{0}\" " : "{0} ", args[i]);
            }
            var process = Process.Start(program, arguments.ToString());

            process.WaitForExit();
            return process.ExitCode;
        }
    }
}
