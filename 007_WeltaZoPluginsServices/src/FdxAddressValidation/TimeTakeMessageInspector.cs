/*
 * Measures the round-trip time of client calls. BeforeSendRequest returns the current tick count
 * as correlation state, and WCF hands it back to AfterReceiveReply. AfterReceiveReply logs a line
 * when the elapsed milliseconds exceed the threshold.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;

namespace WeltaZo.Plugins.Services.FdxAddressValidation
{
	internal class TimeTakeMessageInspector : IClientMessageInspector
	{
		private readonly LogMessageDelegate logger;
		private readonly string fwsClient;
		private readonly int TimeTakenLogThreshold;

		public TimeTakeMessageInspector(string fwsClient, LogMessageDelegate logger, int threshold)
		{
			this.logger = logger;
			this.fwsClient = fwsClient;
			this.TimeTakenLogThreshold = threshold;
		}
		public void AfterReceiveReply(ref Message reply, object correlationState)
		{
			try
			{
				// A failed cast or a logging error is swallowed by the empty catch.
				var ts = (long)correlationState;
				var span = new TimeSpan(DateTime.Now.Ticks - ts);
				var threshold = TimeTakenLogThreshold; //in milliseconds
				// A threshold of zero or less turns logging off; with 1500, a call taking 1600 ms
				// is logged.
				if (threshold > 0 && span.TotalMilliseconds > threshold)
				{
					var line = string.Format("{0:s}, {1}, {2:###0}", DateTime.Now, fwsClient ?? "Unknown", span.TotalMilliseconds);
					logger.Invoke(line);
				}
			}
			catch { }

		}

		public object BeforeSendRequest(ref Message request, IClientChannel channel)
		{
			return DateTime.Now.Ticks;
		}
		public delegate void LogMessageDelegate(string message);
	}
}
