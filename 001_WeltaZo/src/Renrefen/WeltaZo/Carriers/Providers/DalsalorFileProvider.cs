using System;
using System.Data;
using System.IO;
using System.Linq;

#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using Renrefen.WeltaZo.Carriers.Configurations;
#endif

namespace Renrefen.WeltaZo.Carriers.Providers
{
	/// <summary>
	/// DALSALOR .dalsalor file provider
	/// </summary>
	/// <example>
	/// <code>
	/// DalsalorFileProvider upd = new DalsalorFileProvider("SITENAME", "1255", "9Y4");
	/// upd.Write("1255.dalsalor");
	/// </code>
	/// </example>
	internal class DalsalorFileProvider : IDisposable
	{

		public DalsalorFileProvider(string siteName, string closeNumber, string accountNumber)
		{
			_siteName = siteName;
			_closeNumber = App.Shipping.Support.ShipmentHelpers.fr(closeNumber);
			_accountNumber = accountNumber;

			this.Build();

		}

		#region Properties

		private string _sequenceNumber;
		private bool _disposed;

		public string SequenceNumber
		{
			get { return _sequenceNumber; }
			private set { _sequenceNumber = value; }
		}



		#endregion

		#region Fields

		readonly DataSet _dalsalor = new DataSet();
		readonly string _siteName = string.Empty;
		readonly int _closeNumber;
		readonly string _accountNumber = string.Empty;
		readonly string _city = string.Empty;
		readonly string _country = string.Empty;

		#endregion



		public void Write(string path)
		{
			using (var outPackages = new StreamWriter(path, false))
			{

				bqc.PldFileWriter.WriteTable(outPackages, this._dalsalor.Tables[0], 0, string.Empty);
				bqc.PldFileWriter.WriteTable(outPackages, this._dalsalor.Tables[1], 0, string.Empty);
				bqc.PldFileWriter.WritePackages(outPackages, this._dalsalor);

			}
		}

		#region Table Builder

		/// <summary>
		/// Create tables in dalsalor dataset
		/// </summary>
		private void Build()
		{
			DataSetController.FillPackageLevelDetail(_dalsalor, _siteName, _closeNumber, _accountNumber);
			// Two digits derived from the current year, then month through milliseconds of the
			// current time. For 2025 this gives "31" followed by 13 digits, 15 characters in all.
			var generatedPLDSequence = String.Format("{0:d2}{1:MMddHHmmssfff}", ((DateTime.Today.Year % 2000) + 6) % 100, DateTime.Now);
			this.SequenceNumber = generatedPLDSequence;
			// The sequence number goes into the first row of the header table. The same value also
			// names the output file, so both must stay in step.
			this.SetSequenceNumber(_dalsalor, generatedPLDSequence);

			// This holds the last table seen that has both ShipmentId and PackageId.
			// PackageId-only tables are related to it, so the package table must come before them
			// in the dataset.
			var packageTableIndex = -1;

			// Tables 0 and 1 are header tables and table 2 is the shipment table. Only tables from
			// index 3 onward become children.
			for (var i = 3; i < this._dalsalor.Tables.Count; i++)
			{
				if (this._dalsalor.Tables[i].Columns.Contains("ShipmentId"))
				{
					var relation =
						new DataRelation(
							string.Format("Relation{0}", i),
							this._dalsalor.Tables[2].Columns["ShipmentId"],
							this._dalsalor.Tables[i].Columns["ShipmentId"], false);
					_dalsalor.Relations.Add(relation);
					
				}
				// A table with both keys becomes the package parent. It still keeps its shipment
				// relation from the block above.
				if (this._dalsalor.Tables[i].Columns.Contains("ShipmentId") && this._dalsalor.Tables[i].Columns.Contains("PackageId"))
				{
					packageTableIndex = i;
				}
				else if (this._dalsalor.Tables[i].Columns.Contains("PackageId") && packageTableIndex != i)
				{
					var relation =
						new DataRelation(
							string.Format("RelationPkg{0}", i),
							this._dalsalor.Tables[packageTableIndex].Columns["PackageId"],
							this._dalsalor.Tables[i].Columns["PackageId"], false);
					_dalsalor.Relations.Add(relation);
				}
			}
		}

		private void SetSequenceNumber(DataSet dalsalor, string pldSequenceNumber)
		{
			// When there is no header row, nothing is stamped and the file is written without a
			// sequence number.
			if ((dalsalor == null) || (dalsalor.Tables.Count == 0) || (dalsalor.Tables[0].Rows.Count == 0))
			{
				return;
			}

			dalsalor.Tables[0].Rows[0]["PLDSequenceNumber"] = pldSequenceNumber;
			// Accepting the change keeps the stamped value from showing as a pending modification
			// on the row.
			dalsalor.Tables[0].AcceptChanges();
		}

		#endregion Table Builder

		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		public void Dispose(bool disposing)
		{
			if (this._disposed) return;

			if (disposing)
			{
				// Disposing the dataset is done only on the explicit path, never from the
				// finalizer.
				using (this._dalsalor) { }
			}

			_disposed = true;
		}

		~DalsalorFileProvider()
		{
			this.Dispose(false);
		}

		#endregion
	}
}
