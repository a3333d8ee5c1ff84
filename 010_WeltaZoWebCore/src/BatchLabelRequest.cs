using System;
using System.Linq;
using System.Xml.Serialization;

namespace WeltaZo.Web.Core
{
	/// <summary>
	/// One label print request and its outcome, with Action, Success and Message inherited from
	/// BatchActionResult.
	/// </summary>
	public class BatchLabelRequest : BatchActionResult
	{
		// used for ClientManger, not needed for batch processor action
		public string EndPointUrl { get; set; }

		public string WorkstationName { get; set; }

		// used for ClientManger, not needed for batch processor action
		public string Port { get; set; }
		public string PeripheralName { get; set; }

		public string SiteName { get; set; }
		public string OrderNumber { get; set; }
		public string ShipmentNumber { get; set; }
		public string PackageNumber { get; set; }

		public string CustomPrefix { get; set; }
		public string CustomSuffix { get; set; }

		// desc received from user control. used to determine how many labels to print
		public string LabelQuantity { get; set; }

		// this is a result set
		public int Progress { get; set; }

		// indicates if there is another file for batch processor
		public bool HasMore { get; set; }

		// used when sending a request from the web client to the phyhical clientmanager
		// NOT USED for batch processor request.
		public bool HasNext { get; set; }

		public bool HasLabel { get; set; }

		public string PrintPath { get; set; }	// pdup label file format

		// used when sending a Label request from the web client to the physical clientmanger
		public string Base64LabelContent { get; set; }

		public int NumberOfCopies { get; set; }  // used by both batch processor and client manager
		public string ContentType { get; set; } // used by both batch processor and client manager

		public BatchLabelRequest()
		{ }
	}
}
