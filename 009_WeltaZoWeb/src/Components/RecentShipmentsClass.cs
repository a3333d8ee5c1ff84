/*
 * Keeps a newest-first list of shipments, with one entry per site, order and shipment and at most
 * nine entries across all sites. The list can be written to JSON or base64-encoded BSON with
 * Json.NET and read back. RecentShipmentInfo holds the fields of one shipment and derives two
 * billing labels from BillingType. RecentShipments adds, removes and filters these entries.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;


namespace WeltaZo.Web.Components
{
    [Serializable()]
    class RecentShipmentInfo
    {
        public RecentShipmentInfo()
        {

        }

        public string SiteName { get; set; }

        public string OrderNumber { get; set; }

        public string ShipmentNumber { get; set; }

        public string CarrierAbbreviation { get; set; }

        public string ServiceCode { get; set; }

        public string BillingType { get; set; }

        /// <summary>
        /// Only the first character is checked, and the check is case-sensitive. "Prepaid" or "P"
        /// gives "Prepaid", "Third Party" gives "Third Party", "prepaid" or any other leading
        /// letter gives "Billing Options", and null or empty gives "".
        /// </summary>
        public string BillingTypeDescription
        {
            get
            {
                if (!string.IsNullOrEmpty(BillingType))
                {
                    switch (BillingType.First())
                    {
                        case 'C':
                            return "Collect";
                        case 'P':
                            return "Prepaid";
                        case 'R':
                            return "Recipient";
                        case 'T':
                            return "Third Party";
                        default:
                            return "Billing Options";
                    }
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// The whole string is compared, so only exactly "Prepaid" gives "Prepaid". "P" or
        /// "prepaid" gives "Billing Options", and null or empty gives "".
        /// </summary>
        public string BillingTypeSimple
        {
            get
            {
                if (!string.IsNullOrEmpty(BillingType))
                {
                    if (BillingType == "Prepaid")
                    {
                        return "Prepaid";
                    }
                    else
                    {
                        return "Billing Options";
                    }
                }
                return string.Empty;
            }
        }

        public int CurrentPackage { get; set; }

        public decimal TotalPubRate { get; set; }

        public decimal TotalNegRate { get; set; }

        public int TotalPackages { get; set; }

        public DateTime LastAccess { get; set; }
    }

    [Serializable()]
    class RecentShipments
    {
        /// <summary>
        /// Items returns at most TAKE_SIZE entries for one site, while the list as a whole holds at
        /// most MAX_SIZE entries across all sites.
        /// </summary>
        private readonly int TAKE_SIZE = 3;
        private readonly int MAX_SIZE = 9;

        private readonly List<RecentShipmentInfo> recent = new List<RecentShipmentInfo>();

        public RecentShipments()
        {

        }

        /// <summary>
        /// Adding a shipment that is already listed moves it to the front instead of adding a
        /// duplicate. For example, a new shipment added to a full list of nine grows it to ten, and
        /// the oldest entry, now at index 9, is dropped.
        /// </summary>
        public void Add(RecentShipmentInfo item)
        {
            Remove(item);

            recent.Insert(0, item);

            if(recent.Count > MAX_SIZE)
            {
                recent.RemoveRange(MAX_SIZE, recent.Count - MAX_SIZE);
            }
        }

        public void Clear()
        {
            recent.Clear();
        }

        public void Remove(RecentShipmentInfo item)
        {
            // Entries match on site name, order number and shipment number only, and only the
            // first match is removed.
            int index = recent.FindIndex(x => x.SiteName == item.SiteName && x.OrderNumber == item.OrderNumber && x.ShipmentNumber == item.ShipmentNumber);
            if (index > -1)
            {
                RemoveAt(index);
            }
        }

        public void RemoveAt(int index)
        {
            // An index at or past the end is ignored instead of throwing.
            if (index < recent.Count)
            {
                recent.RemoveAt(index);
            }
        }

        /// <summary>
        /// Because the list is newest first, this yields up to the three most recent entries for
        /// the site. The query is lazy and reads the list only when it is enumerated.
        /// </summary>
        public IEnumerable<RecentShipmentInfo> Items(string siteName)
        {
            return recent.Where(x => x.SiteName == siteName).Take(TAKE_SIZE);
        }

        public IEnumerable<RecentShipmentInfo> AllItems
        {
            get
            {
                return recent;
            }
        }

        /// <summary>
        /// The writer is disposed before ToArray so that the BSON bytes are written into the
        /// stream; ToArray still works on a MemoryStream after it is closed.
        /// </summary>
        public string ToBase64()
        {
            using (MemoryStream mem = new MemoryStream())
            {
                using (BsonDataWriter writer = new BsonDataWriter(mem))
                {
                    JsonSerializer ser = new JsonSerializer();
                    ser.Serialize(writer, this);
                }

                return Convert.ToBase64String(mem.ToArray());
            }
        }

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }

        public static RecentShipments FromJson(string data)
        {
            return JsonConvert.DeserializeObject<RecentShipments>(data);
        }

        /// <summary>
        /// Input that is not valid base64 makes Convert.FromBase64String throw a FormatException
        /// before any BSON is read.
        /// </summary>
        public static RecentShipments FromBase64(string data)
        {
            using (var mem = new MemoryStream(Convert.FromBase64String(data)))
            {
                using (var reader = new BsonDataReader(mem))
                {
                    JsonSerializer ser = new JsonSerializer();
                    return ser.Deserialize<RecentShipments>(reader);
                }
            }
        }
    }
}
