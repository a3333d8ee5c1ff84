using System;
using System.Data;
using System.Runtime.Serialization;

namespace WeltaZo.Plugins.dsBaseClass
{
    /// <summary>
    /// The packages planned for an order before they ship, one row a package.
    /// </summary>
    [Serializable]
    public class OrderPackagesDataSet : TypedDataSet<OrderPackagesDataSet.OrderPackagesTableDataTable>
    {
        public OrderPackagesDataSet() : base("OrderPackagesDataSet")
        {
        }

        protected OrderPackagesDataSet(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public OrderPackagesTableDataTable OrderPackagesTable
        {
            get { return Table; }
        }

        [Serializable]
        public class OrderPackagesTableDataTable : TypedDataTable<OrderPackagesTableRow>
        {
            public OrderPackagesTableDataTable() : base("OrderPackagesTable",
                "DeclaredValue", typeof(decimal), "FreightClass", typeof(string), "Height", typeof(int),
                "Length", typeof(int), "PackageNumber", typeof(int), "ReferenceP1", typeof(string),
                "ReferenceP2", typeof(string), "Unboxed", typeof(bool), "Weight", typeof(decimal),
                "Width", typeof(int))
            {
            }

            public OrderPackagesTableRow NewOrderPackagesTableRow()
            {
                return (OrderPackagesTableRow)NewRow();
            }

            public void AddOrderPackagesTableRow(OrderPackagesTableRow row)
            {
                Rows.Add(row);
            }

            public void RemoveOrderPackagesTableRow(OrderPackagesTableRow row)
            {
                Rows.Remove(row);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new OrderPackagesTableRow(builder);
            }
        }

        public class OrderPackagesTableRow : TypedDataRow
        {
            internal OrderPackagesTableRow(DataRowBuilder builder) : base(builder)
            {
            }

            public decimal DeclaredValue { get { return Get<decimal>("DeclaredValue"); } set { this["DeclaredValue"] = value; } }
            public string FreightClass { get { return Get<string>("FreightClass"); } set { this["FreightClass"] = value; } }
            public int Height { get { return Get<int>("Height"); } set { this["Height"] = value; } }
            public int Length { get { return Get<int>("Length"); } set { this["Length"] = value; } }
            public int PackageNumber { get { return Get<int>("PackageNumber"); } set { this["PackageNumber"] = value; } }
            public string ReferenceP1 { get { return Get<string>("ReferenceP1"); } set { this["ReferenceP1"] = value; } }
            public string ReferenceP2 { get { return Get<string>("ReferenceP2"); } set { this["ReferenceP2"] = value; } }
            public bool Unboxed { get { return Get<bool>("Unboxed"); } set { this["Unboxed"] = value; } }
            public decimal Weight { get { return Get<decimal>("Weight"); } set { this["Weight"] = value; } }
            public int Width { get { return Get<int>("Width"); } set { this["Width"] = value; } }
        }
    }
}
