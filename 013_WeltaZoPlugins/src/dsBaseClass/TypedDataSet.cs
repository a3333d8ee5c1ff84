using System;
using System.Data;
using System.Runtime.Serialization;

namespace WeltaZo.Plugins.dsBaseClass
{
    /// <summary>
    /// Base of the typed DataSets that the shipment record carries. Each holds one typed table,
    /// made in the constructor; a binary copy of the record brings the typed table back with its
    /// rows.
    /// </summary>
    [Serializable]
    public abstract class TypedDataSet<TTable> : DataSet where TTable : DataTable, new()
    {
        protected TypedDataSet(string dataSetName) : base(dataSetName)
        {
            Tables.Add(new TTable());
        }

        protected TypedDataSet(SerializationInfo info, StreamingContext context) : base(info, context, false)
        {
            Tables.Add(new TTable());
            GetSerializationData(info, context);
        }

        protected TTable Table
        {
            get { return (TTable)Tables[0]; }
        }
    }

    /// <summary>
    /// Base of the typed tables: the columns come as name and type pairs; rows are read by index
    /// or enumerated as the typed row.
    /// </summary>
    [Serializable]
    public abstract class TypedDataTable<TRow> : TypedTableBase<TRow> where TRow : DataRow
    {
        protected TypedDataTable(string tableName, params object[] columns)
        {
            TableName = tableName;
            for (int i = 0; i < columns.Length; i += 2)
            {
                Columns.Add((string)columns[i], (Type)columns[i + 1]);
            }
        }

        public int Count
        {
            get { return Rows.Count; }
        }

        public TRow this[int index]
        {
            get { return (TRow)Rows[index]; }
        }

        protected override Type GetRowType()
        {
            return typeof(TRow);
        }

        protected DataColumn[] Key(params string[] columnNames)
        {
            return Array.ConvertAll(columnNames, name => Columns[name]);
        }
    }

    /// <summary>
    /// Base of the typed rows. Reading a column that holds DBNull throws StrongTypingException;
    /// callers check IsXxxNull() first.
    /// </summary>
    public abstract class TypedDataRow : DataRow
    {
        protected TypedDataRow(DataRowBuilder builder) : base(builder)
        {
        }

        protected T Get<T>(string columnName)
        {
            object value = this[columnName];
            if (value == DBNull.Value)
            {
                throw new StrongTypingException(string.Format("The value for column '{0}' in table '{1}' is DBNull.", columnName, Table.TableName), null);
            }
            return (T)value;
        }
    }
}
