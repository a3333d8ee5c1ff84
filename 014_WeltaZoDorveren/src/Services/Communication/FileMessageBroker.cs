/*
 * Exchanges one request and response with a host through files on a mapped drive. Send writes a
 * request file, then polls for a matching return file until the timeout passes, reads it and
 * deletes it. The polling settings and the save, write, read and delete helpers come from the
 * MessageBroker base.
 */
using System;
using System.Data.OleDb;
using System.IO;

namespace WeltaZo.Dorveren.Services.Communication
{

    internal class FileMessageBroker : MessageBroker
    {
        private readonly string mappedDrive;

        public FileMessageBroker(string MappedDrive, string PollDelay, string PollTo, string debugLevel, string logDirectory) : base(PollDelay, PollTo, debugLevel, logDirectory)
        {
            mappedDrive = MappedDrive;
        }

        public override string Send(string requestFile, string request)
        {
            string response = string.Empty;

            if (!RemoveFiles)
                SaveMessage(requestFile, request);

            // Replaces the last four characters with the new extension. For example, ORD1.xml
            // gives ORD1.req here and ORD1.ret below; a name shorter than four characters makes
            // Substring throw.
            string reqFile = requestFile.Substring(0, requestFile.Length - 4) + ".req";
            WriteRequest(reqFile, request);

            string retFile = requestFile.Substring(0, requestFile.Length - 4) + ".ret";

            double totalDelay = 0;      // counter to check against timeout

            // Waits before each check. With pollDelay 500 and pollTo 1000, the file is checked
            // after 500, 1000 and 1500 of accumulated wait, and then the loop ends.
            while (totalDelay <= pollTo)
            {
                Wait(pollDelay);
                if (File.Exists(retFile))
                {
                    response = ReadResponse(retFile);
                    break;
                }
                totalDelay += pollDelay;
            }

            // A return file that exists but is empty raises the same timeout error as a missing
            // one.
            if (response == null || response.Length == 0)
                throw new Exception("Communication error. Timeout waiting for response from file server.");

            if (!RemoveFiles)
                SaveMessage(retFile, response);
            DeleteFiles(new[] { retFile });

            return response;

        }
        public override string Path
        {
            get { return mappedDrive; }
        }
    }
}
