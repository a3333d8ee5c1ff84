/*
 * Provides plain message logging for the carrier integration. Logger appends text to Log\Fxf.log
 * under the application base directory, but only when the LogFxfMessages app setting is true.
 * RawMessageEndpointBehavior is attached to a WCF client endpoint, and when the client runtime is
 * built it adds a RawMessageInspector. That inspector passes the full text of every outgoing
 * request and incoming reply to the delegate given to the behavior.
 */
using System;
using System.IO;
using System.Configuration;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace WeltaZo.Integration.BusinessObjects.Carriers.Fedex
{
    internal class Logger
    {
        private static readonly object SyncLock = new object();

        /// <summary>
        /// An absent or empty setting means disabled. "true" or "false", in any letter case, parse
        /// as expected. Any other text makes Convert.ToBoolean throw FormatException on every read.
        /// </summary>
        public static bool LogEnabled
        {
            get
            {
                string logFxfMessages = ConfigurationManager.AppSettings["LogFxfMessages"];
                return !(String.IsNullOrEmpty(logFxfMessages) || Convert.ToBoolean(logFxfMessages) == false);
            }
        }

        /// <summary>
        /// Every read checks for the Log folder, creates it if it is missing, and returns a new
        /// FileInfo for Fxf.log inside it.
        /// </summary>
        public static FileInfo LogInfo
        {
            get
            {
                string weltaZoLogPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
                if (!Directory.Exists(weltaZoLogPath))
                {
                    Directory.CreateDirectory(weltaZoLogPath);
                }
                return new FileInfo(Path.Combine(weltaZoLogPath, "Fxf.log"));
            }
        }

        public static void WriteMessage(string message)
        {
            if (LogEnabled)
            {
                // The lock stops threads in this process from writing at the same time, so each
                // message lands as a whole line.
                lock (SyncLock)
                {
                    if (!LogInfo.Directory.Exists)
                    {
                        Directory.CreateDirectory(LogInfo.Directory.FullName);
                    }
                    // FileMode.Append creates the file if it is missing and positions writes at
                    // the end. FileShare.ReadWrite lets other handles open the file while this
                    // write is in progress.
                    using (FileStream fileStream = new FileStream(LogInfo.FullName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
                    {
                        using (StreamWriter streamWriter = new StreamWriter(fileStream))
                        {
                            streamWriter.WriteLine(message);
                        }
                    }
                }
            }
        }
    }

    internal class RawMessageEndpointBehavior : IEndpointBehavior
    {
        private RawMessageInspector.LogMessageDelegate Logger;
        public RawMessageEndpointBehavior(RawMessageInspector.LogMessageDelegate logger)
        {
            Logger = logger;
        }
        public void AddBindingParameters(System.ServiceModel.Description.ServiceEndpoint serviceEndpoint, System.ServiceModel.Channels.BindingParameterCollection bindingParameters)
        {
        }

        /// <summary>
        /// The only hook that does anything: each client runtime built with this behavior gets its
        /// own inspector sharing the same delegate. The dispatch and validation hooks are left
        /// empty.
        /// </summary>
        public void ApplyClientBehavior(System.ServiceModel.Description.ServiceEndpoint serviceEndpoint, ClientRuntime behavior)
        {
            behavior.MessageInspectors.Add(new RawMessageInspector(Logger));
        }

        public void ApplyDispatchBehavior(System.ServiceModel.Description.ServiceEndpoint serviceEndpoint, EndpointDispatcher endpointDispatcher)
        {
        }

        public void Validate(System.ServiceModel.Description.ServiceEndpoint serviceEndpoint)
        {
        }
    }

    internal class RawMessageInspector : IClientMessageInspector
    {
        private LogMessageDelegate Logger;
        public RawMessageInspector(LogMessageDelegate logger)
        {
            Logger = logger;
        }

        /// <summary>
        /// Message.ToString renders the whole reply as XML text, headers included, before handing
        /// it to the delegate.
        /// </summary>
        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
            Logger.Invoke(reply.ToString());
        }

        public object BeforeSendRequest(ref Message request, System.ServiceModel.IClientChannel channel)
        {
            Logger.Invoke(request.ToString());
            // Returning null means AfterReceiveReply receives a null correlationState, because no
            // state needs to be passed between request and reply.
            return null;
        }

        public delegate void LogMessageDelegate(String message);
    }
}
