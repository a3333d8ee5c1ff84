using System;
using System.Data;
using System.Runtime.Serialization;

namespace WeltaZo.Plugins.dsBaseClass
{
    /// <summary>
    /// The other addresses of a shipment (bill-to and the like), one row a reference type.
    /// </summary>
    [Serializable]
    public class ReferenceAddressDataSet : TypedDataSet<ReferenceAddressDataSet.ReferenceAddressTableDataTable>
    {
        public ReferenceAddressDataSet() : base("ReferenceAddressDataSet")
        {
        }

        protected ReferenceAddressDataSet(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public ReferenceAddressTableDataTable ReferenceAddressTable
        {
            get { return Table; }
        }

        [Serializable]
        public class ReferenceAddressTableDataTable : TypedDataTable<ReferenceAddressTableRow>
        {
            public ReferenceAddressTableDataTable() : base("ReferenceAddressTable",
                "AddressLine1", typeof(string), "AddressLine2", typeof(string),
                "AddressLine3", typeof(string), "City", typeof(string), "Company", typeof(string),
                "Contact", typeof(string), "CountryName", typeof(string), "Customer", typeof(string),
                "EmailAddress", typeof(string), "FaxNumber", typeof(string), "PhoneNumber", typeof(string),
                "PostalCode", typeof(string), "ReferenceNumber", typeof(string),
                "ReferenceType", typeof(string), "State", typeof(string))
            {
            }

            public ReferenceAddressTableRow NewReferenceAddressTableRow()
            {
                return (ReferenceAddressTableRow)NewRow();
            }

            public void AddReferenceAddressTableRow(ReferenceAddressTableRow row)
            {
                Rows.Add(row);
            }

            public void RemoveReferenceAddressTableRow(ReferenceAddressTableRow row)
            {
                Rows.Remove(row);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new ReferenceAddressTableRow(builder);
            }
        }

        public class ReferenceAddressTableRow : TypedDataRow
        {
            internal ReferenceAddressTableRow(DataRowBuilder builder) : base(builder)
            {
            }

            public string AddressLine1 { get { return Get<string>("AddressLine1"); } set { this["AddressLine1"] = value; } }
            public string AddressLine2 { get { return Get<string>("AddressLine2"); } set { this["AddressLine2"] = value; } }
            public string AddressLine3 { get { return Get<string>("AddressLine3"); } set { this["AddressLine3"] = value; } }
            public string City { get { return Get<string>("City"); } set { this["City"] = value; } }
            public string Company { get { return Get<string>("Company"); } set { this["Company"] = value; } }
            public string Contact { get { return Get<string>("Contact"); } set { this["Contact"] = value; } }
            public string CountryName { get { return Get<string>("CountryName"); } set { this["CountryName"] = value; } }
            public string Customer { get { return Get<string>("Customer"); } set { this["Customer"] = value; } }
            public string EmailAddress { get { return Get<string>("EmailAddress"); } set { this["EmailAddress"] = value; } }
            public string FaxNumber { get { return Get<string>("FaxNumber"); } set { this["FaxNumber"] = value; } }
            public string PhoneNumber { get { return Get<string>("PhoneNumber"); } set { this["PhoneNumber"] = value; } }
            public string PostalCode { get { return Get<string>("PostalCode"); } set { this["PostalCode"] = value; } }
            public string ReferenceNumber { get { return Get<string>("ReferenceNumber"); } set { this["ReferenceNumber"] = value; } }
            public string ReferenceType { get { return Get<string>("ReferenceType"); } set { this["ReferenceType"] = value; } }
            public string State { get { return Get<string>("State"); } set { this["State"] = value; } }
        }
    }
}
