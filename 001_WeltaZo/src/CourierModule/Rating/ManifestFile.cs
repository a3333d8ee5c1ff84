/*
 * Loads the manifest for one site, close number and account into a DataSet, links its tables by
 * ShipmentId and PackageId, and writes it to a file. The constructor does all the loading, so Save
 * can be called right after construction. Dispose releases the DataSet.
 */
using System;
using System.Linq;
using System.IO;
using System.Data;
using WeltaZo.Core.Main;
using WeltaZo.Configuration.Sites;

namespace CourierModule.Rating
{
    internal class ManifestFile : IDisposable
    {
        private string _fileDate;
        private bool disposedValue;
        private readonly int m_closeNumber;
        private readonly DataSet _manifestData = new DataSet();
        private readonly string m_siteName = string.Empty;
        private readonly string m_accountNumber = string.Empty;
        private readonly string m_filename = string.Empty;
        private readonly string m_route = string.Empty;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="siteName"></param>
        /// <param name="closeNumber"></param>
        /// <param name="accountNumber"></param>
        public ManifestFile(string siteName, string closeNumber, string accountNumber)
        {
            m_siteName = siteName;
            m_closeNumber = NumberParser.ToInteger(closeNumber);
            m_accountNumber = accountNumber;
            PopulateManifest();

            // FileDate is a zero-padded two-digit prefix followed by month through milliseconds,
            // 15 characters in all. The prefix is (Year % 2000 + 6) % 100, so when Year % 2000 is
            // 95 it is (95 + 6) % 100 = 1, printed as "01". The prefix reads DateTime.Today and
            // the rest reads DateTime.Now.
            FileDate = string.Format("{0:d2}{1:MMddHHmmssfff}", (DateTime.Today.Year % 2000 + 6) % 100, DateTime.Now);
        }

        public void Save(string path)
        {
            using (StreamWriter writer = new StreamWriter(path, false))
            {
                // The file is overwritten, and tables 0 and 1 are written on their own before the
                // whole set, so the data set must hold at least two tables.
                Utilities.WriteStream(writer, _manifestData.Tables[0], 0, string.Empty);
                Utilities.WriteStream(writer, _manifestData.Tables[1], 0, string.Empty);
                Utilities.WriteStreamData(writer, _manifestData);
            }
        }

        /// <summary>
        /// Populates the data set with the manifest data
        /// </summary>
        private void PopulateManifest()
        {
            ManifestData.GetManifestInfo(_manifestData, m_siteName, m_closeNumber, m_accountNumber);

            // Tables 0 to 2 are skipped, and table 2 is the parent of every ShipmentId relation
            // built below.
            const int index = 3;
            int packageIndex = -1;
            for (int x = index; x < _manifestData.Tables.Count; x++)
            {
                if (_manifestData.Tables[x].Columns.Contains("ShipmentId"))
                {
                    // With createConstraints false, no unique or foreign-key constraints are
                    // added, so rows without a matching parent are still allowed.
                    DataRelation relationShipmentId = new DataRelation(string.Format("Relation{0}", x), _manifestData.Tables[2].Columns["ShipmentId"], _manifestData.Tables[x].Columns["ShipmentId"], false);
                    _manifestData.Relations.Add(relationShipmentId);
                }

                if (_manifestData.Tables[x].Columns.Contains("ShipmentId") && _manifestData.Tables[x].Columns.Contains("PackageId"))
                {
                    // A table holding both ShipmentId and PackageId becomes the parent for later
                    // PackageId tables; if several tables hold both, the last one seen wins.
                    packageIndex = x;
                }

                // packageIndex must already be set when this test is reached, so a table with
                // PackageId has to come after the package table.
                if (_manifestData.Tables[x].Columns.Contains("PackageId") && packageIndex != x)
                {
                    DataRelation relationPackageId = new DataRelation(string.Format("RelationPkg{0}", x), _manifestData.Tables[packageIndex].Columns["PackageId"], _manifestData.Tables[x].Columns["PackageId"], false);
                    _manifestData.Relations.Add(relationPackageId);
                }
            }           
        }

        public string FileDate
        {
            get
            {
                return _fileDate;
            }
            private set
            {
                _fileDate = value;
            }
        }

        #region " IDisposable Support "
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Cleanup
        /// </summary>
        /// <param name="disposing"></param>
        public void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                // Only an explicit Dispose releases the DataSet; the finalizer passes false and
                // leaves it alone.
                if (disposing)
                {
                    using (_manifestData)
                    {
                    }
                }
            }
            this.disposedValue = true;
        }

        ~ManifestFile()
        {
            Dispose(false);
        }
        #endregion
    }
}
