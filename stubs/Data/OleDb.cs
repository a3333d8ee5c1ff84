// Stand-in for System.Data.OleDb (see README, "Stand-ins"): Mono does not implement OLE DB, and the SQL Server that
// the SQLOLEDB connection strings name cannot be had. These classes, compiled as source into each part that uses
// them, hand the work on to MariaDB through SqlServerStandIn and MySqlConnector; "?" markers bind by position.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using MySqlConnector;
using SqlServerStandIn;

namespace System.Data.OleDb
{
    public sealed class OleDbConnection : StandInConnection, ICloneable
    {
        public OleDbConnection() { }

        public OleDbConnection(string connectionString) : base(connectionString) { }

        internal override IErrorMapper Errors { get { return OleDbErrors.Instance; } }

        public new OleDbTransaction BeginTransaction() { return (OleDbTransaction)base.BeginTransaction(); }

        public new OleDbTransaction BeginTransaction(IsolationLevel isolationLevel) { return (OleDbTransaction)base.BeginTransaction(isolationLevel); }

        public new OleDbCommand CreateCommand() { return new OleDbCommand { Connection = this }; }

        protected override DbCommand CreateDbCommand() { return CreateCommand(); }

        internal override DbTransaction NewTransaction(MySqlTransaction transaction) { return new OleDbTransaction(this, transaction); }

        object ICloneable.Clone() { return new OleDbConnection(ConnectionString); }
    }

    public sealed class OleDbTransaction : StandInTransaction
    {
        internal OleDbTransaction(OleDbConnection connection, MySqlTransaction inner) : base(connection, inner) { }

        public new OleDbConnection Connection { get { return (OleDbConnection)DbConnection; } }
    }

    public sealed class OleDbCommand : StandInCommand, ICloneable
    {
        readonly OleDbParameterCollection parameters = new OleDbParameterCollection();

        public OleDbCommand() { }

        public OleDbCommand(string cmdText) { CommandText = cmdText; }

        public OleDbCommand(string cmdText, OleDbConnection connection) { CommandText = cmdText; Connection = connection; }

        public OleDbCommand(string cmdText, OleDbConnection connection, OleDbTransaction transaction) : this(cmdText, connection) { Transaction = transaction; }

        internal override bool Positional { get { return true; } }

        public new OleDbConnection Connection
        {
            get { return (OleDbConnection)DbConnection; }
            set { DbConnection = value; }
        }

        public new OleDbTransaction Transaction
        {
            get { return (OleDbTransaction)DbTransaction; }
            set { DbTransaction = value; }
        }

        public new OleDbParameterCollection Parameters { get { return parameters; } }

        protected override DbParameterCollection DbParameterCollection { get { return parameters; } }

        public new OleDbParameter CreateParameter() { return new OleDbParameter(); }

        protected override DbParameter CreateDbParameter() { return CreateParameter(); }

        public new OleDbDataReader ExecuteReader() { return (OleDbDataReader)base.ExecuteReader(); }

        public new OleDbDataReader ExecuteReader(CommandBehavior behavior) { return (OleDbDataReader)base.ExecuteReader(behavior); }

        internal override DbDataReader NewReader(StandInReader reader) { return new OleDbDataReader(reader); }

        public OleDbCommand Clone()
        {
            var copy = new OleDbCommand(CommandText, Connection, Transaction) { CommandType = CommandType, CommandTimeout = CommandTimeout };
            foreach (DbParameter p in parameters.Items) copy.Parameters.Add(((ICloneable)p).Clone());
            return copy;
        }

        object ICloneable.Clone() { return Clone(); }
    }

    public sealed class OleDbParameter : StandInParameter, ICloneable
    {
        OleDbType? oleDbType;

        public OleDbParameter() { }

        public OleDbParameter(string name, object value) { ParameterName = name; Value = value; }

        public OleDbParameter(string name, OleDbType dataType) { ParameterName = name; OleDbType = dataType; }

        public OleDbParameter(string name, OleDbType dataType, int size) : this(name, dataType) { Size = size; }

        public OleDbParameter(string name, OleDbType dataType, int size, string srcColumn) : this(name, dataType, size) { SourceColumn = srcColumn; }

        public OleDbType OleDbType
        {
            get { return oleDbType ?? OleDbType.VarWChar; }
            set { oleDbType = value; DbType = ToDbType(value); }
        }

        static DbType ToDbType(OleDbType type)
        {
            switch (type) {
                case OleDbType.Boolean: return DbType.Boolean;
                case OleDbType.TinyInt: case OleDbType.UnsignedTinyInt: return DbType.Byte;
                case OleDbType.SmallInt: return DbType.Int16;
                case OleDbType.Integer: return DbType.Int32;
                case OleDbType.BigInt: return DbType.Int64;
                case OleDbType.Decimal: case OleDbType.Numeric: case OleDbType.Currency: return DbType.Decimal;
                case OleDbType.Double: return DbType.Double;
                case OleDbType.Single: return DbType.Single;
                case OleDbType.Date: case OleDbType.DBDate: case OleDbType.DBTimeStamp: case OleDbType.Filetime: return DbType.DateTime;
                case OleDbType.DBTime: return DbType.Time;
                case OleDbType.Guid: return DbType.Guid;
                case OleDbType.Binary: case OleDbType.VarBinary: case OleDbType.LongVarBinary: return DbType.Binary;
                case OleDbType.Char: case OleDbType.VarChar: case OleDbType.LongVarChar: return DbType.AnsiString;
                default: return DbType.String;
            }
        }

        object ICloneable.Clone()
        {
            var copy = new OleDbParameter(ParameterName, Value) { Direction = Direction, Size = Size, SourceColumn = SourceColumn };
            if (oleDbType.HasValue) copy.OleDbType = oleDbType.Value;
            return copy;
        }
    }

    public sealed class OleDbParameterCollection : StandInParameterCollection
    {
        internal OleDbParameterCollection() { }

        public new OleDbParameter this[int index]
        {
            get { return (OleDbParameter)GetParameter(index); }
            set { SetParameter(index, value); }
        }

        public new OleDbParameter this[string parameterName]
        {
            get { return (OleDbParameter)GetParameter(parameterName); }
            set { SetParameter(parameterName, value); }
        }

        public OleDbParameter Add(OleDbParameter value) { base.Add(value); return value; }

        public OleDbParameter Add(string parameterName, OleDbType oleDbType) { return Add(new OleDbParameter(parameterName, oleDbType)); }

        public OleDbParameter Add(string parameterName, OleDbType oleDbType, int size) { return Add(new OleDbParameter(parameterName, oleDbType, size)); }

        public OleDbParameter AddWithValue(string parameterName, object value) { return Add(new OleDbParameter(parameterName, value)); }
    }

    public sealed class OleDbDataReader : DbDataReader
    {
        readonly StandInReader reader;

        internal OleDbDataReader(StandInReader reader) { this.reader = reader; }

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

    public sealed class OleDbDataAdapter : DbDataAdapter
    {
        public OleDbDataAdapter() { }

        public OleDbDataAdapter(OleDbCommand selectCommand) { SelectCommand = selectCommand; }

        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection) { SelectCommand = new OleDbCommand(selectCommandText, selectConnection); }

        public OleDbDataAdapter(string selectCommandText, string selectConnectionString) : this(selectCommandText, new OleDbConnection(selectConnectionString)) { }

        public new OleDbCommand SelectCommand
        {
            get { return (OleDbCommand)base.SelectCommand; }
            set { base.SelectCommand = value; }
        }

        public new OleDbCommand InsertCommand
        {
            get { return (OleDbCommand)base.InsertCommand; }
            set { base.InsertCommand = value; }
        }

        public new OleDbCommand UpdateCommand
        {
            get { return (OleDbCommand)base.UpdateCommand; }
            set { base.UpdateCommand = value; }
        }

        public new OleDbCommand DeleteCommand
        {
            get { return (OleDbCommand)base.DeleteCommand; }
            set { base.DeleteCommand = value; }
        }
    }

    public sealed class OleDbConnectionStringBuilder : DbConnectionStringBuilder
    {
        public OleDbConnectionStringBuilder() { }

        public OleDbConnectionStringBuilder(string connectionString) { ConnectionString = connectionString; }

        public string Provider
        {
            get { object value; return TryGetValue("Provider", out value) ? (string)value : string.Empty; }
            set { this["Provider"] = value; }
        }

        public string DataSource
        {
            get { object value; return TryGetValue("Data Source", out value) ? (string)value : string.Empty; }
            set { this["Data Source"] = value; }
        }
    }

    public sealed class OleDbError
    {
        internal OleDbError(string message, int nativeError, string source, string sqlState)
        {
            Message = message;
            NativeError = nativeError;
            Source = source;
            SQLState = sqlState;
        }

        public string Message { get; private set; }

        public int NativeError { get; private set; }

        public string Source { get; private set; }

        public string SQLState { get; private set; }

        public override string ToString() { return Message; }
    }

    public sealed class OleDbErrorCollection : System.Collections.ICollection
    {
        readonly List<OleDbError> errors = new List<OleDbError>();

        internal OleDbErrorCollection(OleDbError error) { errors.Add(error); }

        public OleDbError this[int index] { get { return errors[index]; } }

        public int Count { get { return errors.Count; } }

        bool System.Collections.ICollection.IsSynchronized { get { return false; } }

        object System.Collections.ICollection.SyncRoot { get { return errors; } }

        public void CopyTo(Array array, int index) { ((System.Collections.ICollection)errors).CopyTo(array, index); }

        public System.Collections.IEnumerator GetEnumerator() { return errors.GetEnumerator(); }
    }

    [Serializable]
    public sealed class OleDbException : DbException
    {
        readonly OleDbErrorCollection errors;

        internal OleDbException(string message, Exception inner, int nativeError, string sqlState) : base(message, inner)
        {
            errors = new OleDbErrorCollection(new OleDbError(message, nativeError, "Microsoft OLE DB Provider for SQL Server", sqlState));
            HResult = unchecked((int)0x80040E14);
        }

        public OleDbErrorCollection Errors { get { return errors; } }
    }

    internal sealed class OleDbErrors : IErrorMapper
    {
        public static readonly OleDbErrors Instance = new OleDbErrors();

        public Exception Map(MySqlException e) { return new OleDbException(e.Message, e, ErrorNumbers.ToSqlServer(e), e.SqlState); }
    }
}
