using System;
using System.IO;
using System.Linq;

namespace WeltaZo.Carriers.Dalsalor.Services
{
    /// <summary>
    /// Provides access to a local data file containing a binary representation of the Delivery Area Surcharge (DAS)
    /// for a destination zip code. The file is built from the area surcharge zip codes in the database.
    /// 
    /// An index with the zip was retrieved and if the value defined was a one (1), then the delivery zip code
    /// has a DAS penalty and may incur extra penalty because of the location 'remote'.
    /// </summary>
    internal sealed class LocalCarrierSpecification
    {
        /// <summary>
        /// There is one instance per process, created lazily under a lock on every access.
        /// </summary>
        private static LocalCarrierSpecification _instance;

        private static readonly object SyncRoot = new Object();

        private const string LocalCarrierFileName = "dalsalor.das.ind.dat";

        private const string CarrierSubFolder = "Carrier";

        private readonly string _localFilePath =
            Path.Combine(AppDomain.CurrentDomain.BaseDirectory, CarrierSubFolder, LocalCarrierFileName);

        private LocalCarrierSpecification()
        {
        }

        public static LocalCarrierSpecification Instance
        {
            get
            {
                lock (SyncRoot)
                {
                    if (_instance == null)
                    {
                        _instance = new LocalCarrierSpecification();
                    }
                    return _instance;
                }
            }
        }

        public bool HasDeliveryAreaSurcharge(string destinationZipCode)
        {
            // The file is built on first use. If it already exists, it is never refreshed here,
            // however old it is.
            if (!File.Exists(_localFilePath))
            {
                UpdateLocalFile();
            }

            var zipKeyIndex = GetPacketIndex(destinationZipCode);
            // Zip 00000 and zip 99999 are always reported as having no surcharge, even when they
            // are flagged in the file.
            if (zipKeyIndex > 0 && zipKeyIndex < 99999)
            {
                // Each zip's flag is the ASCII byte at the offset equal to its number. '1' means a
                // surcharge applies.
                return GetPacketValue(zipKeyIndex) > 0;
            }
            return false;
        }

        private int GetPacketValue(int index)
        {
            using (FileStream fileStream = new FileStream(_localFilePath, FileMode.Open, FileAccess.Read))
            {
                var buffer = new byte[1];  // File is a binary string of '0' and '1'
                fileStream.Seek(index, SeekOrigin.Begin);
                fileStream.Read(buffer, 0, 1);
                return int.Parse(global::System.Text.Encoding.ASCII.GetString(buffer, 0, 1));                             
            }
        }

        private int GetPacketIndex(string zipCode)
        {
            if (!string.IsNullOrEmpty(zipCode))
            {
                int zip;
                // Only the first five characters are used, so ZIP+4 such as "12345-6789" reads as
                // 12345. Input that is not numeric gives -1, which means no surcharge.
                return int.TryParse(zipCode.Length <= 5 ? zipCode : zipCode.Substring(0, 5), out zip) ? zip : -1;
            }
            return -1;
        }



        public void UpdateLocalFile()
        {            
            // Load a HashSet of DeliveryZips
            var uniqueZips = GetDeliveryZips();
            
            // Update the Binary Representation (BR) - Index or Address of the zip code in the BR represents the Zip Key
            var freshFile = UpdateBinaryRepresentation(uniqueZips);

            // Write the File Bytes to File
            File.WriteAllBytes(_localFilePath, freshFile);
        }

        private global::System.Collections.Generic.HashSet<string> GetDeliveryZips()
        {
            // Selects the distinct zips for active DALSALOR services (indicator 'D', no expiration)
            // whose surcharge has no end date or has not yet ended.
            var query =
                @"select distinct 
	ShipToZip
from 
	rstAreaSurcharge t
	inner join 	(
	select 
		CarrierServiceID
	from 
		rstCarriers
		inner join rstCarrierServices on 
			CarrierID = Carrier_ID and 
			CarrierAbbreviation = 'DALSALOR' and 
			ServiceIndicator = 'D' and 
			ExpirationDate is null 
	) v on t.CarrierService_Id = v.CarrierServiceID and coalesce(t.EffectiveDateEnd,getdate()) >= getdate()
";
            using (var dataAccess = new Bx.DatabaseClient(Integration.Resources.DataSources.WeltaZo))
            {
                using (var reader = dataAccess.ExecuteReader(query, null))
                {
                    var uniqueZips = new global::System.Collections.Generic.HashSet<string>();
                    while (reader.Read())
                    {
                        // Zips are stored as text exactly as the database returns them. Only
                        // five-digit entries with leading zeros match the index keys below.
                        uniqueZips.Add(reader["ShipToZip"].ToString());
                    }
                    return uniqueZips;
                }
            }
        }

        private byte[] UpdateBinaryRepresentation(global::System.Collections.Generic.HashSet<string> zips)
        {
            // There is one byte per zip from 00000 to 99999, so byte offset n holds the flag for
            // zip n.
            var freshFile = new byte[100000];
            for (var index = 0; index < freshFile.Count(); index++)
            {
                // Flag = '0' (no charge) unless found in HashSet
                var dataFlag = Convert.ToByte('0');
                // The index is padded to five digits, for example 501 becomes "00501", to match
                // the zip text from the database.
                var zipKey = index.ToString("00000");
                if (zips.Contains(zipKey))
                {
                    dataFlag = Convert.ToByte('1');
                }

                // Store the Result
                freshFile[index] = dataFlag;
            }
            return freshFile;
        }
    }
}
