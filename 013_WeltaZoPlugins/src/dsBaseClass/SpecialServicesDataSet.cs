using System;
using System.Data;
using System.Runtime.Serialization;

namespace WeltaZo.Plugins.dsBaseClass
{
    /// <summary>
    /// The special services chosen for a shipment record, one row a service and package;
    /// a shipment-level service has ShipmentPackageFlag "S".
    /// </summary>
    [Serializable]
    public class SpecialServicesDataSet : TypedDataSet<SpecialServicesDataSet.SpecialServicesTableDataTable>
    {
        public SpecialServicesDataSet() : base("SpecialServicesDataSet")
        {
        }

        protected SpecialServicesDataSet(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public SpecialServicesTableDataTable SpecialServicesTable
        {
            get { return Table; }
        }

        [Serializable]
        public class SpecialServicesTableDataTable : TypedDataTable<SpecialServicesTableRow>
        {
            public SpecialServicesTableDataTable() : base("SpecialServicesTable",
                "SpecialServiceName", typeof(string), "CurrentPackage", typeof(int),
                "Amount", typeof(decimal), "RefAddrDesc", typeof(string), "RefAddrRule", typeof(string),
                "ShipmentNumber", typeof(string), "ShipmentPackageFlag", typeof(string),
                "SpecialServiceTypeValue", typeof(string), "SSAmountDesc", typeof(string),
                "SSAmountRule", typeof(string), "SSTypeDesc", typeof(string), "SSTypeRule", typeof(string),
                "SSValue1Desc", typeof(string), "SSValue1Rule", typeof(string),
                "SSValue2Desc", typeof(string), "SSValue2Rule", typeof(string),
                "SSValue3Desc", typeof(string), "SSValue3Rule", typeof(string), "Value1", typeof(string),
                "Value2", typeof(string), "Value3", typeof(string))
            {
                PrimaryKey = Key("SpecialServiceName", "CurrentPackage");
            }

            public SpecialServicesTableRow NewSpecialServicesTableRow()
            {
                return (SpecialServicesTableRow)NewRow();
            }

            public void AddSpecialServicesTableRow(SpecialServicesTableRow row)
            {
                Rows.Add(row);
            }

            public void RemoveSpecialServicesTableRow(SpecialServicesTableRow row)
            {
                Rows.Remove(row);
            }

            public DataColumn AmountColumn
            {
                get { return Columns["Amount"]; }
            }

            public DataColumn CurrentPackageColumn
            {
                get { return Columns["CurrentPackage"]; }
            }

            public DataColumn SpecialServiceNameColumn
            {
                get { return Columns["SpecialServiceName"]; }
            }

            public SpecialServicesTableRow FindBySpecialServiceNameCurrentPackage(string specialServiceName, int currentPackage)
            {
                return (SpecialServicesTableRow)Rows.Find(new object[] { specialServiceName, currentPackage });
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new SpecialServicesTableRow(builder);
            }
        }

        public class SpecialServicesTableRow : TypedDataRow
        {
            internal SpecialServicesTableRow(DataRowBuilder builder) : base(builder)
            {
            }

            public string SpecialServiceName { get { return Get<string>("SpecialServiceName"); } set { this["SpecialServiceName"] = value; } }
            public int CurrentPackage { get { return Get<int>("CurrentPackage"); } set { this["CurrentPackage"] = value; } }
            public decimal Amount { get { return Get<decimal>("Amount"); } set { this["Amount"] = value; } }
            public string RefAddrDesc { get { return Get<string>("RefAddrDesc"); } set { this["RefAddrDesc"] = value; } }
            public string RefAddrRule { get { return Get<string>("RefAddrRule"); } set { this["RefAddrRule"] = value; } }
            public string ShipmentNumber { get { return Get<string>("ShipmentNumber"); } set { this["ShipmentNumber"] = value; } }
            public string ShipmentPackageFlag { get { return Get<string>("ShipmentPackageFlag"); } set { this["ShipmentPackageFlag"] = value; } }
            public string SpecialServiceTypeValue { get { return Get<string>("SpecialServiceTypeValue"); } set { this["SpecialServiceTypeValue"] = value; } }
            public string SSAmountDesc { get { return Get<string>("SSAmountDesc"); } set { this["SSAmountDesc"] = value; } }
            public string SSAmountRule { get { return Get<string>("SSAmountRule"); } set { this["SSAmountRule"] = value; } }
            public string SSTypeDesc { get { return Get<string>("SSTypeDesc"); } set { this["SSTypeDesc"] = value; } }
            public string SSTypeRule { get { return Get<string>("SSTypeRule"); } set { this["SSTypeRule"] = value; } }
            public string SSValue1Desc { get { return Get<string>("SSValue1Desc"); } set { this["SSValue1Desc"] = value; } }
            public string SSValue1Rule { get { return Get<string>("SSValue1Rule"); } set { this["SSValue1Rule"] = value; } }
            public string SSValue2Desc { get { return Get<string>("SSValue2Desc"); } set { this["SSValue2Desc"] = value; } }
            public string SSValue2Rule { get { return Get<string>("SSValue2Rule"); } set { this["SSValue2Rule"] = value; } }
            public string SSValue3Desc { get { return Get<string>("SSValue3Desc"); } set { this["SSValue3Desc"] = value; } }
            public string SSValue3Rule { get { return Get<string>("SSValue3Rule"); } set { this["SSValue3Rule"] = value; } }
            public string Value1 { get { return Get<string>("Value1"); } set { this["Value1"] = value; } }
            public string Value2 { get { return Get<string>("Value2"); } set { this["Value2"] = value; } }
            public string Value3 { get { return Get<string>("Value3"); } set { this["Value3"] = value; } }

            public bool IsAmountNull() { return IsNull("Amount"); }
            public bool IsRefAddrDescNull() { return IsNull("RefAddrDesc"); }
            public bool IsRefAddrRuleNull() { return IsNull("RefAddrRule"); }
            public bool IsSpecialServiceTypeValueNull() { return IsNull("SpecialServiceTypeValue"); }
            public bool IsSSAmountDescNull() { return IsNull("SSAmountDesc"); }
            public bool IsSSTypeDescNull() { return IsNull("SSTypeDesc"); }
            public bool IsSSValue1DescNull() { return IsNull("SSValue1Desc"); }
            public bool IsSSValue2DescNull() { return IsNull("SSValue2Desc"); }
            public bool IsSSValue3DescNull() { return IsNull("SSValue3Desc"); }
            public bool IsValue1Null() { return IsNull("Value1"); }
            public bool IsValue2Null() { return IsNull("Value2"); }
            public bool IsValue3Null() { return IsNull("Value3"); }
        }
    }
}
