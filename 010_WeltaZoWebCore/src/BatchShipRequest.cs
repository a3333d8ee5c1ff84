/*
 * Builds a shipment's batch-shipping context from a master record at construction. It records the
 * site/order/shipment identifier, any batch import details, package counts, label and print
 * settings, the ship date and the next shipment number. It also records the workstation's label
 * printer when the peripheral lookup reports one added. The constructor calls the virtual
 * InitBatch, so a subclass override runs before that subclass's own constructor body. IsBatch
 * rests only on ImportId being non-empty, and Mode is looked up from the batch format only when it
 * is.
 */
using System;
using WeltaZo.Integration.Database;
using WeltaZo.Web.Core.Extensions.BatchShipping;

namespace WeltaZo.Web.Core
{
	[Serializable]
	public class BatchShipRequest
	{
		protected bool allMasterPackagesShippedField;
		[NonSerialized]
		protected DataServices dataServices = new DataServices();
		/// <summary>
		/// Field initializers do not run when a serialized copy is restored, so this is null on
		/// such a copy; it is only used inside InitBatch.
		/// </summary>
		[NonSerialized]
		protected Engine.dsPeripherals peripherals = new Engine.dsPeripherals();

		public bool AllMasterPackagesShipped
		{
			get
			{
				return allMasterPackagesShippedField;
			}
			set
			{
				allMasterPackagesShippedField = value;
			}
		}

		public BatchShipRequest(WeltaZo.Plugins.dsBaseClass.dsBaseClass master)
		{
			InitBatch(master);
		}

		protected virtual void InitBatch(WeltaZo.Plugins.dsBaseClass.dsBaseClass master)
		{
			Identifier = new BatchIdentifier
			{
				SiteName = master.SiteName,
				OrderNumber = master.OrderNumber,
				ShipmentNumber = master.ShipmentNumber
			};
			// Import details are copied only when the master carries a batch request extension;
			// otherwise ImportId stays null and IsBatch is false.
			if(master.Extensions != null
			   && master.Extensions.BatchRequest != null)
			{
				ImportId = master.Extensions.BatchRequest.ImportId;
				Source = master.Extensions.BatchRequest.Source;
				Format = master.Extensions.BatchRequest.Format;
			}
			TotalPackageCount = master.TotalPackages;
			CurrentPackageIndicator = master.CurrentPackage;
			LabelQuantity = master.LabelQuantity;
			Prefix = master.CustomPrefix;
			Suffix = master.CustomSuffix;
			// DateTime.Parse uses the current culture and throws on a null or unparsable ship
			// date, which aborts construction.
			ShipDate = DateTime.Parse(master.ShipDate);
			NextShipmentNumber = Plugins.Helpers.ShipmentNumberHelper.GetNext(Identifier.SiteName, Identifier.OrderNumber);
			var labelPrinter = peripherals.GetLabelPrinter(master.SiteName, master.WorkstationName);
			// Without an added printer, PeripheralName, RawPort and Port all stay null.
			if(labelPrinter.PeripheralAdded)
			{
				PeripheralName = labelPrinter.PeripheralName;
				RawPort = labelPrinter.Port;
				Port = labelPrinter.Port;
			}
			WorkstaionName = master.WorkstationName;
			LabelPrintEnabled = master.LabelPrintEnabled;
			LabelPrintToFile = master.LabelPrintToFile;

			// Mode is only set for explicit batches
			if(IsBatch)
			{
				// A null format lookup leaves Mode at its enum default.
				var app = BatchAddressFormatModifier.GetFormat(Format);
				if(app != null)
				{
					Mode = app.BatchMode;
				}
			}
		}

		public virtual bool IsBatch
		{
			get
			{
				// If it has an ID, then it was retreived from the database
				// and is a batch
				return !string.IsNullOrEmpty(ImportId);
			}
		}

		public string ImportId
		{
			get;
			private set;
		}

		public string Source
		{
			get;
			private set;
		}

		public string Format
		{
			get;
			private set;
		}

		public BatchMode Mode
		{
			get;
			private set;
		}

		public BatchIdentifier Identifier
		{
			get;
			private set;
		}

		public int TotalPackageCount
		{
			get;
			private set;
		}

		public int CurrentPackageIndicator
		{
			get;
			set;
		}

		public int NextShipmentNumber
		{
			get;
			set;
		}

		public int LabelQuantity
		{
			get;
			set;
		}

		public string Prefix
		{
			get;
			set;
		}
		public string Suffix
		{
			get;
			set;
		}

		public string PeripheralName
		{
			get;
			set;
		}

		public string Port
		{
			get;
			set;
		}

		/// <summary>
		/// Holds the printer port found at construction; unlike Port, it cannot be reassigned from
		/// outside.
		/// </summary>
		public string RawPort
		{
			get;
			private set;
		}

		public string EndPointUrl
		{
			get;
			set;
		}


		public string WorkstaionName {
			get; 
			set; 
		}

		public bool LabelPrintEnabled
		{
			get;
			set;
		}

		public bool LabelPrintToFile
		{
			get;
			set;
		}

		public DateTime ShipDate
		{
			get;
			private set;
		}

		protected bool HasBatchAddressExtension
		{
			get;set;
		}

		protected bool HasBatchAddresses
		{
			get;
			set;
		}

	}
}
