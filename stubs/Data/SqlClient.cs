// Stand-in for System.Data.SqlClient (see README, "Stand-ins"): the SQL Server that the connection strings name
// cannot be had. These classes, compiled as source into each part that uses them, hand the work on to MariaDB through
// SqlServerStandIn and MySqlConnector; @name parameters bind by name, SqlDbType.Structured tables are loaded into a
// temporary table of the parameter's name, and SqlBulkCopy inserts rows in batches. SqlConnectionStringBuilder,
// SqlDbType and SqlBulkCopyOptions are the framework's.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using MySqlConnector;
using SqlServerStandIn;

namespace System.Data.SqlClient
{
    public sealed class SqlConnection : StandInConnection, ICloneable
    {
        public SqlConnection() { }

        public SqlConnection(string connectionString) : base(connectionString) { }

        internal override IErrorMapper Errors { get { return SqlErrors.Instance; } }

        public new SqlTransaction BeginTransaction() { return (SqlTransaction)base.BeginTransaction(); }

        public new SqlTransaction BeginTransaction(IsolationLevel iso) { return (SqlTransaction)base.BeginTransaction(iso); }

        public new SqlCommand CreateCommand() { return new SqlCommand { Connection = this }; }

        protected override DbCommand CreateDbCommand() { return CreateCommand(); }

        internal override DbTransaction NewTransaction(MySqlTransaction transaction) { return new SqlTransaction(this, transaction); }

        object ICloneable.Clone() { return new SqlConnection(ConnectionString); }
    }

    public sealed class SqlTransaction : StandInTransaction
    {
        internal SqlTransaction(SqlConnection connection, MySqlTransaction inner) : base(connection, inner) { }

        public new SqlConnection Connection { get { return (SqlConnection)DbConnection; } }
    }

    public sealed class SqlCommand : StandInCommand, ICloneable
    {
        readonly SqlParameterCollection parameters = new SqlParameterCollection();

        public SqlCommand() { }

        public SqlCommand(string cmdText) { CommandText = cmdText; }

        public SqlCommand(string cmdText, SqlConnection connection) { CommandText = cmdText; Connection = connection; }

        public SqlCommand(string cmdText, SqlConnection connection, SqlTransaction transaction) : this(cmdText, connection) { Transaction = transaction; }

        internal override bool Positional { get { return false; } }

        public new SqlConnection Connection
        {
            get { return (SqlConnection)DbConnection; }
            set { DbConnection = value; }
        }

        public new SqlTransaction Transaction
        {
            get { return (SqlTransaction)DbTransaction; }
            set { DbTransaction = value; }
        }

        public new SqlParameterCollection Parameters { get { return parameters; } }

        protected override DbParameterCollection DbParameterCollection { get { return parameters; } }

        public new SqlParameter CreateParameter() { return new SqlParameter(); }

        protected override DbParameter CreateDbParameter() { return CreateParameter(); }

        public new SqlDataReader ExecuteReader() { return (SqlDataReader)base.ExecuteReader(); }

        public new SqlDataReader ExecuteReader(CommandBehavior behavior) { return (SqlDataReader)base.ExecuteReader(behavior); }

        internal override DbDataReader NewReader(StandInReader reader) { return new SqlDataReader(reader); }

        public SqlCommand Clone()
        {
            var copy = new SqlCommand(CommandText, Connection, Transaction) { CommandType = CommandType, CommandTimeout = CommandTimeout };
            foreach (DbParameter p in parameters.Items) copy.Parameters.Add(((ICloneable)p).Clone());
            return copy;
        }

        object ICloneable.Clone() { return Clone(); }
    }

    public sealed class SqlParameter : StandInParameter, ICloneable
    {
        SqlDbType? sqlDbType;

        public SqlParameter() { }

        public SqlParameter(string parameterName, object value) { ParameterName = parameterName; Value = value; }

        public SqlParameter(string parameterName, SqlDbType dbType) { ParameterName = parameterName; SqlDbType = dbType; }

        public SqlParameter(string parameterName, SqlDbType dbType, int size) : this(parameterName, dbType) { Size = size; }

        public SqlParameter(string parameterName, SqlDbType dbType, int size, string sourceColumn) : this(parameterName, dbType, size) { SourceColumn = sourceColumn; }

        public SqlDbType SqlDbType
        {
            get { return sqlDbType ?? SqlDbType.NVarChar; }
            set { sqlDbType = value; DbType = ToDbType(value); }
        }

        static DbType ToDbType(SqlDbType type)
        {
            switch (type) {
                case SqlDbType.Bit: return DbType.Boolean;
                case SqlDbType.TinyInt: return DbType.Byte;
                case SqlDbType.SmallInt: return DbType.Int16;
                case SqlDbType.Int: return DbType.Int32;
                case SqlDbType.BigInt: return DbType.Int64;
                case SqlDbType.Decimal: case SqlDbType.Money: case SqlDbType.SmallMoney: return DbType.Decimal;
                case SqlDbType.Float: return DbType.Double;
                case SqlDbType.Real: return DbType.Single;
                case SqlDbType.DateTime: case SqlDbType.SmallDateTime: case SqlDbType.DateTime2: case SqlDbType.Date: return DbType.DateTime;
                case SqlDbType.Time: return DbType.Time;
                case SqlDbType.UniqueIdentifier: return DbType.Guid;
                case SqlDbType.Binary: case SqlDbType.VarBinary: case SqlDbType.Image: case SqlDbType.Timestamp: return DbType.Binary;
                case SqlDbType.Char: case SqlDbType.VarChar: case SqlDbType.Text: return DbType.AnsiString;
                case SqlDbType.Structured: case SqlDbType.Variant: return DbType.Object;
                default: return DbType.String;
            }
        }

        object ICloneable.Clone()
        {
            var copy = new SqlParameter(ParameterName, Value) { Direction = Direction, Size = Size, SourceColumn = SourceColumn };
            if (sqlDbType.HasValue) copy.SqlDbType = sqlDbType.Value;
            return copy;
        }
    }

    public sealed class SqlParameterCollection : StandInParameterCollection
    {
        internal SqlParameterCollection() { }

        public new SqlParameter this[int index]
        {
            get { return (SqlParameter)GetParameter(index); }
            set { SetParameter(index, value); }
        }

        public new SqlParameter this[string parameterName]
        {
            get { return (SqlParameter)GetParameter(parameterName); }
            set { SetParameter(parameterName, value); }
        }

        public SqlParameter Add(SqlParameter value) { base.Add(value); return value; }

        public SqlParameter Add(string parameterName, SqlDbType sqlDbType) { return Add(new SqlParameter(parameterName, sqlDbType)); }

        public SqlParameter Add(string parameterName, SqlDbType sqlDbType, int size) { return Add(new SqlParameter(parameterName, sqlDbType, size)); }

        public SqlParameter AddWithValue(string parameterName, object value) { return Add(new SqlParameter(parameterName, value)); }
    }

    public sealed class SqlDataReader : DbDataReader
    {
        readonly StandInReader reader;

        internal SqlDataReader(StandInReader reader) { this.reader = reader; }

        public override object this[int ordinal] { get { return reader[ordinal]; } }
        public override object this[string name] { get { return reader[name]; } }
        public override int Depth { get { return reader.Depth; } }
        public override int FieldCount { get { return reader.FieldCount; } }
        public override bool HasRows { get { return reader.HasRows; } }
        public override bool IsClosed { get { return reader.IsClosed; } }
        public override int RecordsAffected { get { return reader.RecordsAffected; } }
        public override bool GetBoolean(int ordinal) { return reader.GetBoolean(ordinal); }
        public override byte GetByte(int ordinal) { return reader.GetByte(ordinal); }
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { return reader.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override char GetChar(int ordinal) { return reader.GetChar(ordinal); }
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { return reader.GetChars(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override string GetDataTypeName(int ordinal) { return reader.GetDataTypeName(ordinal); }
        public override DateTime GetDateTime(int ordinal) { return reader.GetDateTime(ordinal); }
        public override decimal GetDecimal(int ordinal) { return reader.GetDecimal(ordinal); }
        public override double GetDouble(int ordinal) { return reader.GetDouble(ordinal); }
        public override System.Collections.IEnumerator GetEnumerator() { return new DbEnumerator(this); }
        public override Type GetFieldType(int ordinal) { return reader.GetFieldType(ordinal); }
        public override float GetFloat(int ordinal) { return reader.GetFloat(ordinal); }
        public override Guid GetGuid(int ordinal) { return reader.GetGuid(ordinal); }
        public override short GetInt16(int ordinal) { return reader.GetInt16(ordinal); }
        public override int GetInt32(int ordinal) { return reader.GetInt32(ordinal); }
        public override long GetInt64(int ordinal) { return reader.GetInt64(ordinal); }
        public override string GetName(int ordinal) { return reader.GetName(ordinal); }
        public override int GetOrdinal(string name) { return reader.GetOrdinal(name); }
        public override DataTable GetSchemaTable() { return reader.GetSchemaTable(); }
        public override string GetString(int ordinal) { return reader.GetString(ordinal); }
        public override object GetValue(int ordinal) { return reader.GetValue(ordinal); }
        public override int GetValues(object[] values) { return reader.GetValues(values); }
        public override bool IsDBNull(int ordinal) { return reader.IsDBNull(ordinal); }
        public override bool NextResult() { return reader.NextResult(); }
        public override bool Read() { return reader.Read(); }
        public override void Close() { reader.Close(); }
    }

    public sealed class SqlDataAdapter : DbDataAdapter
    {
        public SqlDataAdapter() { }

        public SqlDataAdapter(SqlCommand selectCommand) { SelectCommand = selectCommand; }

        public SqlDataAdapter(string selectCommandText, SqlConnection selectConnection) { SelectCommand = new SqlCommand(selectCommandText, selectConnection); }

        public SqlDataAdapter(string selectCommandText, string selectConnectionString) : this(selectCommandText, new SqlConnection(selectConnectionString)) { }

        public new SqlCommand SelectCommand
        {
            get { return (SqlCommand)base.SelectCommand; }
            set { base.SelectCommand = value; }
        }

        public new SqlCommand InsertCommand
        {
            get { return (SqlCommand)base.InsertCommand; }
            set { base.InsertCommand = value; }
        }

        public new SqlCommand UpdateCommand
        {
            get { return (SqlCommand)base.UpdateCommand; }
            set { base.UpdateCommand = value; }
        }

        public new SqlCommand DeleteCommand
        {
            get { return (SqlCommand)base.DeleteCommand; }
            set { base.DeleteCommand = value; }
        }
    }

    /// <summary>
    /// Copies rows into a table in batches of INSERT statements. Without column mappings, as in SqlBulkCopy, source
    /// column i goes to the table's column i; an identity column takes a generated value.
    /// </summary>
    public sealed class SqlBulkCopy : IDisposable
    {
        readonly SqlConnection connection;
        readonly SqlTransaction transaction;
        readonly SqlBulkCopyOptions options;

        public SqlBulkCopy(SqlConnection connection) : this(connection, SqlBulkCopyOptions.Default, null) { }

        public SqlBulkCopy(SqlConnection connection, SqlBulkCopyOptions copyOptions, SqlTransaction externalTransaction)
        {
            this.connection = connection;
            options = copyOptions;
            transaction = externalTransaction;
        }

        public string DestinationTableName { get; set; }

        public int BulkCopyTimeout { get; set; } = 30;

        public int BatchSize { get; set; }

        public void WriteToServer(DataTable table)
        {
            Write(table.Columns.Count, table.Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted).Select(r => r.ItemArray));
        }

        public void WriteToServer(IDataReader reader)
        {
            Write(reader.FieldCount, Rows(reader));
        }

        static IEnumerable<object[]> Rows(IDataReader reader)
        {
            while (reader.Read()) {
                var values = new object[reader.FieldCount];
                reader.GetValues(values);
                yield return values;
            }
        }

        void Write(int sourceColumns, IEnumerable<object[]> rows)
        {
            MySqlConnection inner = connection.Inner;
            MySqlTransaction tx = transaction != null ? transaction.Inner : null;
            string table = SqlRewriter.ObjectName(DestinationTableName);
            var columns = new List<string>();
            var used = new List<int>();
            using (var cmd = inner.CreateCommand()) {
                cmd.Transaction = tx;
                cmd.CommandText = "SELECT COLUMN_NAME, EXTRA FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = @table ORDER BY ORDINAL_POSITION";
                cmd.Parameters.AddWithValue("@table", table);
                using (var reader = cmd.ExecuteReader()) {
                    for (int i = 0; reader.Read() && i < sourceColumns; i++) {
                        bool identity = reader.GetString(1).IndexOf("auto_increment", StringComparison.OrdinalIgnoreCase) >= 0;
                        if (identity && (options & SqlBulkCopyOptions.KeepIdentity) == 0) continue;
                        columns.Add("`" + reader.GetString(0) + "`");
                        used.Add(i);
                    }
                }
            }
            if (columns.Count == 0) {
                // A temporary table is not listed in information_schema: its columns follow the source's order.
                for (int i = 0; i < sourceColumns; i++) used.Add(i);
                columns = null;
            }
            try {
                BulkInsert.Insert(inner, tx, "`" + table + "`", columns ?? Describe(inner, tx, table), rows.Select(r => used.Select(i => r[i]).ToArray()), BulkCopyTimeout);
            } catch (MySqlException e) {
                throw SqlErrors.Instance.Map(e);
            }
        }

        static List<string> Describe(MySqlConnection inner, MySqlTransaction tx, string table)
        {
            var columns = new List<string>();
            using (var cmd = inner.CreateCommand()) {
                cmd.Transaction = tx;
                cmd.CommandText = "SELECT * FROM `" + table + "` LIMIT 0";
                using (var reader = cmd.ExecuteReader()) {
                    for (int i = 0; i < reader.FieldCount; i++) columns.Add("`" + reader.GetName(i) + "`");
                }
            }
            return columns;
        }

        public void Close() { }

        void IDisposable.Dispose() { }
    }

    public sealed class SqlError
    {
        internal SqlError(int number, string message, byte state)
        {
            Number = number;
            Message = message;
            State = state;
        }

        public int Number { get; private set; }

        public string Message { get; private set; }

        public byte State { get; private set; }

        public override string ToString() { return Message; }
    }

    public sealed class SqlErrorCollection : System.Collections.ICollection
    {
        readonly List<SqlError> errors = new List<SqlError>();

        internal SqlErrorCollection(SqlError error) { errors.Add(error); }

        public SqlError this[int index] { get { return errors[index]; } }

        public int Count { get { return errors.Count; } }

        bool System.Collections.ICollection.IsSynchronized { get { return false; } }

        object System.Collections.ICollection.SyncRoot { get { return errors; } }

        public void CopyTo(Array array, int index) { ((System.Collections.ICollection)errors).CopyTo(array, index); }

        public System.Collections.IEnumerator GetEnumerator() { return errors.GetEnumerator(); }
    }

    [Serializable]
    public sealed class SqlException : DbException
    {
        readonly SqlErrorCollection errors;

        internal SqlException(string message, Exception inner, int number) : base(message, inner)
        {
            errors = new SqlErrorCollection(new SqlError(number, message, 1));
            HResult = unchecked((int)0x80131904);
        }

        public SqlErrorCollection Errors { get { return errors; } }

        public int Number { get { return errors[0].Number; } }
    }

    internal sealed class SqlErrors : IErrorMapper
    {
        public static readonly SqlErrors Instance = new SqlErrors();

        public Exception Map(MySqlException e) { return new SqlException(e.Message, e, ErrorNumbers.ToSqlServer(e)); }
    }
}
