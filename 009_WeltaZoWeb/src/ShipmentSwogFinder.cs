/*
 * Lists the SWOG records tied to a master order and shipment. History.ListSwogByMaster fetches the
 * rows, and each row's columns are copied as text into a ShipmentSwog. A missing dataset, missing
 * table or empty table gives an empty list. The site, order and shipment values on each result
 * come from the row, not from the arguments.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using WeltaZo.Web.Core;

namespace WeltaZo.Web
{
    /// <summary>
    /// Holds only static members; the only state is the shared History instance.
    /// </summary>
    public sealed class ShipmentSwogFinder
    {
        /// <summary>
        /// One instance, created when the type initializes, is shared by every call in the process.
        /// </summary>
        private static History history = new WeltaZo.Web.Core.History();
        
        /// <summary>
        /// Throws ArgumentNullException when siteName or orderNumber is null or empty.
        /// </summary>
        public static List<ShipmentSwog> Get(string siteName,
                                             string orderNumber,
                                             string shipmentNumber)
        {
            // Validate parameters
            if (String.IsNullOrEmpty(siteName))
            {
                throw new ArgumentNullException("SiteName");
            }
            if (String.IsNullOrEmpty(orderNumber))
            {
                throw new ArgumentNullException("OrderNumber");
            }
            if (String.IsNullOrEmpty(siteName))
            {
                throw new ArgumentNullException("ShipmentNumber");
            }

            var shipmentSwogs = new List<ShipmentSwog>();

            DataSet ds = history.ListSwogByMaster(siteName,
                                                  orderNumber,
                                                  shipmentNumber);

            // Returns the empty list when there is no dataset, no table or no rows.
            if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
            {
                return shipmentSwogs;
            }

            // Empty filter and sort strings keep every current row in table order. A DBNull cell
            // becomes an empty string through ToString.
            var sortedView = new DataView(ds.Tables[0],
                                          string.Empty, string.Empty,
                                          DataViewRowState.CurrentRows);
            foreach (DataRowView eachRow in sortedView)
            {
                var swog = new ShipmentSwog
                            {
                                PackageNumber = eachRow["PackageNumber"].ToString(),

                                // SWOG fields
                                SiteName = eachRow["SiteName"].ToString(),
                                MasterOrderNumber = eachRow["MasterOrderNumber"].ToString(),
                                OrderNumber = eachRow["OrderNumber"].ToString(),
                                ShipmentNumber = eachRow["ShipmentNumber"].ToString(),
                                ProductCode = eachRow["ProductCode"].ToString(),
                                SwogRef1 = eachRow["SwogRef1"].ToString(),
                                SwogRef2 = eachRow["SwogRef2"].ToString(),
                                SwogRef3 = eachRow["SwogRef3"].ToString(),
                                SwogRef4 = eachRow["SwogRef4"].ToString()
                            };
                shipmentSwogs.Add(swog);
            }

            return shipmentSwogs;
        }
    }

    public class ShipmentSwog
    {
        public string SiteName { get; set; }
        public string MasterOrderNumber { get; set; }
        public string OrderNumber { get; set; }
        public string ShipmentNumber { get; set; }
        public string ProductCode { get; set; }
        public string PackageNumber { get; set; }

        /// <summary>
        /// For example "Package #2". It reads "Package #" when PackageNumber is empty.
        /// </summary>
        public string PackageNumberLabel
        {
            get { return string.Format("{0} #{1}", "Package", PackageNumber); }
        }

        public string SwogRef1 { get; set; }
        public string SwogRef2 { get; set; }
        public string SwogRef3 { get; set; }
        public string SwogRef4 { get; set; }
    }
}
