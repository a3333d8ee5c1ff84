using System;
using System.Data;
using System.Runtime.Serialization;

namespace WeltaZo.Plugins.dsBaseClass
{
    /// <summary>
    /// The orders shipped together in one package (ship-with-other-goods), one row an order.
    /// </summary>
    [Serializable]
    public class SwogDataSet : TypedDataSet<SwogDataSet.SwogTableDataTable>
    {
        public SwogDataSet() : base("SwogDataSet")
        {
        }

        protected SwogDataSet(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public SwogTableDataTable SwogTable
        {
            get { return Table; }
        }

        [Serializable]
        public class SwogTableDataTable : TypedDataTable<SwogTableRow>
        {
            public SwogTableDataTable() : base("SwogTable",
                "OrderNumber", typeof(string), "ProductCode", typeof(string), "PackageNumber", typeof(int),
                "CreatedDateTime", typeof(string), "MasterOrderNumber", typeof(string),
                "ShipmentNumber", typeof(string), "SiteName", typeof(string), "SwogRef1", typeof(string),
                "SwogRef2", typeof(string), "SwogRef3", typeof(string), "SwogRef4", typeof(string))
            {
                PrimaryKey = Key("OrderNumber", "ProductCode", "PackageNumber");
            }

            public SwogTableRow NewSwogTableRow()
            {
                return (SwogTableRow)NewRow();
            }

            public void AddSwogTableRow(SwogTableRow row)
            {
                Rows.Add(row);
            }

            public SwogTableRow FindByOrderNumberProductCodePackageNumber(string orderNumber, string productCode, int packageNumber)
            {
                return (SwogTableRow)Rows.Find(new object[] { orderNumber, productCode, packageNumber });
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new SwogTableRow(builder);
            }
        }

        public class SwogTableRow : TypedDataRow
        {
            internal SwogTableRow(DataRowBuilder builder) : base(builder)
            {
            }

            public string OrderNumber { get { return Get<string>("OrderNumber"); } set { this["OrderNumber"] = value; } }
            public string ProductCode { get { return Get<string>("ProductCode"); } set { this["ProductCode"] = value; } }
            public int PackageNumber { get { return Get<int>("PackageNumber"); } set { this["PackageNumber"] = value; } }
            public string CreatedDateTime { get { return Get<string>("CreatedDateTime"); } set { this["CreatedDateTime"] = value; } }
            public string MasterOrderNumber { get { return Get<string>("MasterOrderNumber"); } set { this["MasterOrderNumber"] = value; } }
            public string ShipmentNumber { get { return Get<string>("ShipmentNumber"); } set { this["ShipmentNumber"] = value; } }
            public string SiteName { get { return Get<string>("SiteName"); } set { this["SiteName"] = value; } }
            public string SwogRef1 { get { return Get<string>("SwogRef1"); } set { this["SwogRef1"] = value; } }
            public string SwogRef2 { get { return Get<string>("SwogRef2"); } set { this["SwogRef2"] = value; } }
            public string SwogRef3 { get { return Get<string>("SwogRef3"); } set { this["SwogRef3"] = value; } }
            public string SwogRef4 { get { return Get<string>("SwogRef4"); } set { this["SwogRef4"] = value; } }
        }
    }
}
