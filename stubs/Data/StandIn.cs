// Stand-in for SQL Server (see README, "Stand-ins"): the work shared by the System.Data.OleDb and
// System.Data.SqlClient stand-ins beside this file. A connection string of the SQLOLEDB or SqlClient form is mapped
// to the MariaDB server it names, commands are rewritten (SqlRewriter) and handed on to MySqlConnector, stored
// procedures are called with their input, output and return values, and results come back as SQL Server gives them.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Text;
using MySqlConnector;

namespace SqlServerStandIn
{
    internal static class ConnectionStrings
    {
        static readonly ConcurrentDictionary<string, string> cache = new ConcurrentDictionary<string, string>();

        /// <summary>
        /// "Provider=SQLOLEDB;server=127.0.0.1;database=WeltaZo;User ID=u;Password=p;" (or Data Source, Initial Catalog)
        /// names the MariaDB server, database and user. A SQL Server instance or port (host\SQLEXPRESS, host,1433) is left
        /// out; "(local)" and "." are this machine. Integrated security logs in as the current user.
        /// </summary>
        public static string ToMySql(string connectionString)
        {
            return cache.GetOrAdd(connectionString ?? string.Empty, s => {
                var source = new DbConnectionStringBuilder { ConnectionString = s };
                string server = Get(source, "server", "Data Source", "Address", "Addr", "Network Address");
                server = server.Replace("tcp:", "");
                int cut = server.IndexOfAny(new[] { '\\', ',' });
                if (cut >= 0) server = server.Substring(0, cut);
                if (server.Length == 0 || server == "." || server.Equals("(local)", StringComparison.OrdinalIgnoreCase)) server = "127.0.0.1";
                var target = new MySqlConnectionStringBuilder {
                    Server = server,
                    Database = Get(source, "database", "Initial Catalog"),
                    AllowUserVariables = true,
                    IgnoreCommandTransaction = true,
                    ConvertZeroDateTime = true,
                    SslMode = MySqlSslMode.None,
                };
                string user = Get(source, "User ID", "UID", "User");
                target.UserID = user.Length > 0 ? user : Environment.UserName;
                target.Password = Get(source, "Password", "PWD");
                string timeout = Get(source, "Connect Timeout", "Connection Timeout");
                if (timeout.Length > 0) target.ConnectionTimeout = uint.Parse(timeout, CultureInfo.InvariantCulture);
                return target.ConnectionString;
            });
        }

        static string Get(DbConnectionStringBuilder b, params string[] keys)
        {
            foreach (string key in keys) {
                object value;
                if (b.TryGetValue(key, out value) && value != null && value.ToString().Length > 0) return value.ToString();
            }
            return string.Empty;
        }
    }

    /// <summary>Turns MariaDB's errors into the provider's exception, with SQL Server's numbers where the code tests them.</summary>
    internal interface IErrorMapper
    {
        Exception Map(MySqlException e);
    }

    internal static class ErrorNumbers
    {
        public static int ToSqlServer(MySqlException e)
        {
            switch (e.Number) {
                case 1062: return e.Message.IndexOf("PRIMARY", StringComparison.OrdinalIgnoreCase) >= 0 ? 2627 : 2601; // duplicate key
                case 1213: return 1205;  // deadlock
                case 1205: return -2;    // lock wait timeout
                case 1146: return 208;   // no such table
                case 1054: return 207;   // no such column
                case 1305: return 2812;  // no such procedure
                case 1451: case 1452: return 547;  // foreign key
                case 1048: return 515;   // null into a not-null column
                case 1406: return 8152;  // string too long
                default: return e.Number;
            }
        }
    }

    public abstract class StandInConnection : DbConnection
    {
        string connectionString;
        MySqlConnection inner;

        protected StandInConnection() { }

        protected StandInConnection(string connectionString) { this.connectionString = connectionString; }

        internal MySqlConnection Inner { get { return inner; } }

        internal abstract IErrorMapper Errors { get; }

        public override string ConnectionString
        {
            get { return connectionString; }
            set { connectionString = value; }
        }

        public override string Database { get { return new MySqlConnectionStringBuilder(ConnectionStrings.ToMySql(connectionString)).Database; } }

        public override string DataSource { get { return new MySqlConnectionStringBuilder(ConnectionStrings.ToMySql(connectionString)).Server; } }

        public override string ServerVersion { get { return inner != null ? inner.ServerVersion : string.Empty; } }

        public override ConnectionState State { get { return inner == null ? ConnectionState.Closed : inner.State; } }

        public override void Open()
        {
            if (State == ConnectionState.Open) throw new InvalidOperationException("The connection is already open.");
            if (inner != null) inner.Dispose();
            inner = new MySqlConnection(ConnectionStrings.ToMySql(connectionString));
            try {
                inner.Open();
            } catch (MySqlException e) {
                throw Errors.Map(e);
            }
        }

        public override void Close()
        {
            if (inner != null) inner.Close();
        }

        public override void ChangeDatabase(string databaseName)
        {
            inner.ChangeDatabase(databaseName);
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            if (isolationLevel == IsolationLevel.Snapshot) isolationLevel = IsolationLevel.RepeatableRead;
            return NewTransaction(inner.BeginTransaction(isolationLevel));
        }

        internal abstract DbTransaction NewTransaction(MySqlTransaction transaction);

        /// <summary>Only the "Columns" collection: one row a column of a table, as SQL Server names them.</summary>
        public override DataTable GetSchema(string collectionName, string[] restrictionValues)
        {
            var table = new DataTable(collectionName);
            using (var cmd = inner.CreateCommand()) {
                cmd.CommandText = "SELECT TABLE_SCHEMA AS TABLE_CATALOG, 'dbo' AS TABLE_SCHEMA, TABLE_NAME, COLUMN_NAME, ORDINAL_POSITION, COLUMN_DEFAULT, "
                    + "IS_NULLABLE, DATA_TYPE, CHARACTER_MAXIMUM_LENGTH, NUMERIC_PRECISION, NUMERIC_SCALE FROM information_schema.COLUMNS "
                    + "WHERE TABLE_SCHEMA = DATABASE() AND (@table IS NULL OR TABLE_NAME = @table) AND (@column IS NULL OR COLUMN_NAME = @column) "
                    + "ORDER BY TABLE_NAME, ORDINAL_POSITION";
                cmd.Parameters.AddWithValue("@table", restrictionValues != null && restrictionValues.Length > 2 ? (object)restrictionValues[2] : DBNull.Value);
                cmd.Parameters.AddWithValue("@column", restrictionValues != null && restrictionValues.Length > 3 ? (object)restrictionValues[3] : DBNull.Value);
                using (var reader = cmd.ExecuteReader()) table.Load(reader);
            }
            return table;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && inner != null) { inner.Dispose(); inner = null; }
            base.Dispose(disposing);
        }
    }

    public abstract class StandInTransaction : DbTransaction
    {
        readonly StandInConnection connection;

        protected StandInTransaction(StandInConnection connection, object inner)
        {
            this.connection = connection;
            Inner = (MySqlTransaction)inner;
        }

        internal MySqlTransaction Inner { get; private set; }

        protected override DbConnection DbConnection { get { return connection; } }

        public override IsolationLevel IsolationLevel { get { return Inner.IsolationLevel; } }

        public override void Commit() { Inner.Commit(); }

        public override void Rollback() { Inner.Rollback(); }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Inner.Dispose();
            base.Dispose(disposing);
        }
    }

    public abstract class StandInParameter : DbParameter
    {
        string name = string.Empty;
        object value;
        DbType? dbType;
        ParameterDirection direction = ParameterDirection.Input;

        public override DbType DbType
        {
            get { return dbType ?? InferDbType(value); }
            set { dbType = value; }
        }

        public override ParameterDirection Direction { get { return direction; } set { direction = value; } }

        public override bool IsNullable { get; set; }

        public override string ParameterName { get { return name; } set { name = value ?? string.Empty; } }

        public override int Size { get; set; }

        public override string SourceColumn { get; set; }

        public override bool SourceColumnNullMapping { get; set; }

        public override DataRowVersion SourceVersion { get; set; }

        public override object Value { get { return value; } set { this.value = value; } }

        public override void ResetDbType() { dbType = null; }

        internal bool HasDbType { get { return dbType.HasValue; } }

        static DbType InferDbType(object value)
        {
            if (value == null || value is DBNull) return DbType.String;
            switch (Type.GetTypeCode(value.GetType())) {
                case TypeCode.Boolean: return DbType.Boolean;
                case TypeCode.Byte: return DbType.Byte;
                case TypeCode.Int16: return DbType.Int16;
                case TypeCode.Int32: return DbType.Int32;
                case TypeCode.Int64: return DbType.Int64;
                case TypeCode.Decimal: return DbType.Decimal;
                case TypeCode.Double: return DbType.Double;
                case TypeCode.Single: return DbType.Single;
                case TypeCode.DateTime: return DbType.DateTime;
                case TypeCode.String: case TypeCode.Char: return DbType.String;
            }
            if (value is byte[]) return DbType.Binary;
            if (value is Guid) return DbType.Guid;
            return DbType.Object;
        }
    }

    /// <summary>
    /// Holds any DbParameter, so that an array of parameters built by another part's copy of these classes
    /// (QueryParameters.GetOleDbParameters, CP.ToOleDbParameters) can be added too.
    /// </summary>
    public abstract class StandInParameterCollection : DbParameterCollection
    {
        internal readonly List<DbParameter> Items = new List<DbParameter>();

        public override int Count { get { return Items.Count; } }

        public override object SyncRoot { get { return ((ICollection)Items).SyncRoot; } }

        public override int Add(object value) { Items.Add((DbParameter)value); return Items.Count - 1; }

        public override void AddRange(Array values) { foreach (object value in values) Add(value); }

        public override void Clear() { Items.Clear(); }

        public override bool Contains(object value) { return Items.Contains((DbParameter)value); }

        public override bool Contains(string value) { return IndexOf(value) >= 0; }

        public override void CopyTo(Array array, int index) { ((ICollection)Items).CopyTo(array, index); }

        public override IEnumerator GetEnumerator() { return Items.GetEnumerator(); }

        public override int IndexOf(object value) { return Items.IndexOf((DbParameter)value); }

        public override int IndexOf(string parameterName)
        {
            string name = Bare(parameterName);
            return Items.FindIndex(p => string.Equals(Bare(p.ParameterName), name, StringComparison.OrdinalIgnoreCase));
        }

        public override void Insert(int index, object value) { Items.Insert(index, (DbParameter)value); }

        public override void Remove(object value) { Items.Remove((DbParameter)value); }

        public override void RemoveAt(int index) { Items.RemoveAt(index); }

        public override void RemoveAt(string parameterName) { Items.RemoveAt(IndexOf(parameterName)); }

        protected override DbParameter GetParameter(int index) { return Items[index]; }

        protected override DbParameter GetParameter(string parameterName)
        {
            int index = IndexOf(parameterName);
            if (index < 0) throw new IndexOutOfRangeException("No parameter named " + parameterName + ".");
            return Items[index];
        }

        protected override void SetParameter(int index, DbParameter value) { Items[index] = value; }

        protected override void SetParameter(string parameterName, DbParameter value) { Items[IndexOf(parameterName)] = value; }

        internal static string Bare(string name) { return (name ?? string.Empty).TrimStart('@'); }
    }

    public abstract class StandInCommand : DbCommand, IParameterTypes
    {
        static readonly ConcurrentDictionary<string, List<ProcedureParameter>> procedures = new ConcurrentDictionary<string, List<ProcedureParameter>>();

        StandInConnection connection;
        DbTransaction transaction;
        string commandText = string.Empty;
        int commandTimeout = 30;

        /// <summary>OLE DB binds "?" markers and procedure parameters by position, SqlClient by name.</summary>
        internal abstract bool Positional { get; }

        public override string CommandText { get { return commandText; } set { commandText = value ?? string.Empty; } }

        public override int CommandTimeout { get { return commandTimeout; } set { commandTimeout = value; } }

        public override CommandType CommandType { get; set; } = CommandType.Text;

        public override bool DesignTimeVisible { get; set; }

        public override UpdateRowSource UpdatedRowSource { get; set; }

        protected override DbConnection DbConnection
        {
            get { return connection; }
            set { connection = (StandInConnection)value; }
        }

        protected override DbTransaction DbTransaction { get { return transaction; } set { transaction = value; } }

        internal StandInParameterCollection AllParameters { get { return (StandInParameterCollection)DbParameterCollection; } }

        public override void Cancel() { }

        public override void Prepare() { }

        /// <summary>
        /// SQL Server turns an empty string into a date (1900-01-01) or a number (0) where a column takes one; MariaDB in
        /// strict mode refuses it. A text command that passes an empty string runs without strict mode.
        /// </summary>
        public override int ExecuteNonQuery()
        {
            return Run(cmd => {
                bool lenient = CommandType == CommandType.Text && AllParameters.Items.Any(p => p.Direction == ParameterDirection.Input && "".Equals(p.Value));
                if (lenient) Exec(cmd, "SET @standin_mode = @@SESSION.sql_mode, SESSION sql_mode = REPLACE(REPLACE(@@SESSION.sql_mode, 'STRICT_TRANS_TABLES', ''), 'STRICT_ALL_TABLES', '')");
                try {
                    int rows = cmd.ExecuteNonQuery();
                    CopyOutputs(cmd);
                    return rows;
                } finally {
                    if (lenient) Exec(cmd, "SET SESSION sql_mode = @standin_mode");
                }
            });
        }

        public override object ExecuteScalar()
        {
            using (DbDataReader reader = ExecuteDbDataReader(CommandBehavior.Default)) {
                object value = null;
                do {
                    if (reader.FieldCount > 0) {
                        if (reader.Read()) value = reader.GetValue(0);
                        break;
                    }
                } while (reader.NextResult());
                return value;
            }
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return Run(cmd => NewReader(new StandInReader(cmd.ExecuteReader(behavior), this, cmd)));
        }

        internal abstract DbDataReader NewReader(StandInReader reader);

        T Run<T>(Func<MySqlCommand, T> execute)
        {
            if (connection == null || connection.State != ConnectionState.Open) throw new InvalidOperationException("The command's connection is not open.");
            try {
                MySqlCommand cmd = Build();
                return execute(cmd);
            } catch (MySqlException e) {
                throw connection.Errors.Map(e);
            }
        }

        MySqlCommand Build()
        {
            MySqlConnection inner = connection.Inner;
            var cmd = inner.CreateCommand();
            cmd.CommandTimeout = commandTimeout;
            var standInTransaction = transaction as StandInTransaction;
            if (standInTransaction != null) cmd.Transaction = standInTransaction.Inner;
            LoadTables(cmd);
            procedureBinding = null;
            if (CommandType == CommandType.StoredProcedure) {
                BindProcedure(cmd);
            } else {
                cmd.CommandText = SqlRewriter.Rewrite(commandText, this);
                BindText(cmd);
                foreach (MySqlParameter mp in cmd.Parameters) mp.Value = DateText(mp.Value);
            }
            return cmd;
        }

        void BindText(MySqlCommand cmd)
        {
            int position = 0;
            var outputs = new StringBuilder();
            foreach (DbParameter p in AllParameters.Items) {
                if (p.Direction == ParameterDirection.ReturnValue) continue;
                if (Positional) {
                    cmd.Parameters.Add(ToMySql(p, SqlRewriter.PositionalPrefix + (position++).ToString(CultureInfo.InvariantCulture), p.Direction));
                } else if (p.Value is DataTable) {
                    continue;
                } else if (p.Direction == ParameterDirection.Input) {
                    cmd.Parameters.Add(ToMySql(p, "@" + StandInParameterCollection.Bare(p.ParameterName), ParameterDirection.Input));
                } else {
                    // An output parameter of a batch is a user variable, set before and read after.
                    string name = "@" + StandInParameterCollection.Bare(p.ParameterName);
                    var setup = cmd.Connection.CreateCommand();
                    setup.Transaction = cmd.Transaction;
                    setup.CommandText = "SET " + name + " = @v";
                    setup.Parameters.Add(ToMySql(p, "@v", ParameterDirection.Input));
                    if (p.Direction == ParameterDirection.Output) setup.Parameters[0].Value = DBNull.Value;
                    setup.ExecuteNonQuery();
                    outputs.Append(outputs.Length == 0 ? "SELECT " : ", ").Append(name);
                }
            }
            textOutputs = outputs.ToString();
        }

        string textOutputs;

        /// <summary>Reads the values of a batch's output parameters back after it ran.</summary>
        internal void CopyTextOutputs(MySqlConnection inner, MySqlTransaction tx)
        {
            if (string.IsNullOrEmpty(textOutputs) || inner == null || inner.State != ConnectionState.Open) return;
            using (var cmd = inner.CreateCommand()) {
                cmd.Transaction = tx;
                cmd.CommandText = textOutputs;
                using (var reader = cmd.ExecuteReader()) {
                    if (!reader.Read()) return;
                    int i = 0;
                    foreach (DbParameter p in AllParameters.Items) {
                        if (p.Direction == ParameterDirection.Output || p.Direction == ParameterDirection.InputOutput) p.Value = reader.GetValue(i++);
                    }
                }
            }
            textOutputs = null;
        }

        void BindProcedure(MySqlCommand cmd)
        {
            string name = SqlRewriter.ObjectName(commandText);
            List<ProcedureParameter> declared = Declared(cmd.Connection, name);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = name;
            var given = AllParameters.Items.Where(p => p.Direction != ParameterDirection.ReturnValue && !(p.Value is DataTable)).ToList();
            var bound = new Dictionary<ProcedureParameter, DbParameter>();
            var arguments = declared.Where(d => !d.IsReturnValue).ToList();
            if (Positional) {
                for (int i = 0; i < given.Count && i < arguments.Count; i++) bound[arguments[i]] = given[i];
                if (given.Count > arguments.Count) throw new ArgumentException("Procedure " + name + " has too many arguments specified.");
            } else {
                foreach (DbParameter p in given) {
                    var d = arguments.FirstOrDefault(a => string.Equals(a.Name, StandInParameterCollection.Bare(p.ParameterName), StringComparison.OrdinalIgnoreCase));
                    if (d == null) throw new ArgumentException("Procedure " + name + " has no parameter named " + p.ParameterName + ".");
                    bound[d] = p;
                }
            }
            foreach (ProcedureParameter d in declared) {
                DbParameter p;
                MySqlParameter mp;
                if (d.IsReturnValue) {
                    mp = new MySqlParameter(d.Name, MySqlDbType.Int32) { Direction = ParameterDirection.Output };
                } else if (bound.TryGetValue(d, out p)) {
                    mp = ToMySql(p, d.Name, d.Direction);
                    // An empty string for a number or a date (the code's null) arrives as NULL, which MariaDB's strict mode takes.
                    if (!d.TakesText && "".Equals(mp.Value)) mp.Value = DBNull.Value;
                } else {
                    mp = new MySqlParameter(d.Name, DBNull.Value) { Direction = d.Direction };
                }
                cmd.Parameters.Add(mp);
            }
            procedureBinding = bound;
        }

        Dictionary<ProcedureParameter, DbParameter> procedureBinding;

        /// <summary>Copies a procedure's output and return values to the caller's parameters.</summary>
        internal void CopyOutputs(MySqlCommand cmd)
        {
            if (procedureBinding == null) { CopyTextOutputs(cmd.Connection, cmd.Transaction); return; }
            foreach (MySqlParameter mp in cmd.Parameters) {
                if (mp.Direction == ParameterDirection.Input) continue;
                object value = mp.Value ?? DBNull.Value;
                if (value is long && (long)value >= int.MinValue && (long)value <= int.MaxValue) value = (int)(long)value;
                if (string.Equals(mp.ParameterName, ProcedureParameter.ReturnValueName, StringComparison.OrdinalIgnoreCase)) {
                    foreach (DbParameter p in AllParameters.Items.Where(x => x.Direction == ParameterDirection.ReturnValue)) p.Value = value is DBNull ? 0 : value;
                    continue;
                }
                var pair = procedureBinding.FirstOrDefault(b => string.Equals(b.Key.Name, mp.ParameterName, StringComparison.OrdinalIgnoreCase));
                if (pair.Value != null && pair.Value.Direction != ParameterDirection.Input) pair.Value.Value = value;
            }
            foreach (DbParameter p in AllParameters.Items.Where(x => x.Direction == ParameterDirection.ReturnValue && x.Value == null)) p.Value = 0;
        }

        static readonly System.Text.RegularExpressions.Regex UsDateText = new System.Text.RegularExpressions.Regex(
            @"^\s*\d{1,2}/\d{1,2}/\d{4}(\s+\d{1,2}:\d{2}(:\d{2}(\.\d{1,7})?)?(\s*[AaPp][Mm])?)?\s*$");

        /// <summary>
        /// A date that a command passes as text in SQL Server's month/day/year form (which SQL Server reads where a date
        /// is taken) is passed in the form MariaDB reads.
        /// </summary>
        static object DateText(object value)
        {
            var text = value as string;
            DateTime date;
            if (text == null || !UsDateText.IsMatch(text) || !DateTime.TryParse(text, CultureInfo.GetCultureInfo("en-US"), DateTimeStyles.None, out date)) return value;
            return date.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
        }

        static MySqlParameter ToMySql(DbParameter p, string name, ParameterDirection direction)
        {
            object value = p.Value ?? DBNull.Value;
            if (value is char) value = value.ToString();
            if (value is Guid) value = value.ToString();
            if (value is Enum) value = Convert.ChangeType(value, Enum.GetUnderlyingType(value.GetType()), CultureInfo.InvariantCulture);
            var mp = new MySqlParameter { ParameterName = name, Value = value, Direction = direction };
            var standIn = p as StandInParameter;
            if (value is DBNull && (standIn == null || standIn.HasDbType)) mp.DbType = p.DbType;
            if (p.Size > 0) mp.Size = p.Size;
            return mp;
        }

        /// <summary>
        /// A table-valued parameter (SqlDbType.Structured, a DataTable) is loaded into a temporary table of the parameter's
        /// name, which the procedure reads.
        /// </summary>
        void LoadTables(MySqlCommand cmd)
        {
            foreach (DbParameter p in AllParameters.Items) {
                var table = p.Value as DataTable;
                if (table == null) continue;
                string name = "`" + StandInParameterCollection.Bare(p.ParameterName) + "`";
                var columns = table.Columns.Cast<DataColumn>().ToList();
                Exec(cmd, "DROP TEMPORARY TABLE IF EXISTS " + name);
                Exec(cmd, "CREATE TEMPORARY TABLE " + name + " (" + string.Join(", ", columns.Select(c => "`" + c.ColumnName + "` " + ColumnType(c.DataType))) + ")");
                BulkInsert.Insert(cmd.Connection, cmd.Transaction, name, columns.Select(c => "`" + c.ColumnName + "`").ToList(),
                    table.Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted).Select(r => r.ItemArray), cmd.CommandTimeout);
            }
        }

        internal static string ColumnType(Type type)
        {
            switch (Type.GetTypeCode(type)) {
                case TypeCode.Boolean: return "TINYINT(1)";
                case TypeCode.Byte: case TypeCode.Int16: case TypeCode.Int32: return "INT";
                case TypeCode.Int64: return "BIGINT";
                case TypeCode.Decimal: return "DECIMAL(19,4)";
                case TypeCode.Double: case TypeCode.Single: return "DOUBLE";
                case TypeCode.DateTime: return "DATETIME(3)";
            }
            if (type == typeof(byte[])) return "LONGBLOB";
            return "LONGTEXT";
        }

        static void Exec(MySqlCommand like, string sql)
        {
            using (var cmd = like.Connection.CreateCommand()) {
                cmd.Transaction = like.Transaction;
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
            }
        }

        static List<ProcedureParameter> Declared(MySqlConnection inner, string name)
        {
            string key = inner.ConnectionString + "|" + inner.Database + "|" + name.ToLowerInvariant();
            List<ProcedureParameter> known;
            if (procedures.TryGetValue(key, out known)) return known;
            {
                var list = new List<ProcedureParameter>();
                using (var cmd = inner.CreateCommand()) {
                    cmd.CommandText = "SELECT PARAMETER_NAME, PARAMETER_MODE, DATA_TYPE FROM information_schema.PARAMETERS WHERE SPECIFIC_SCHEMA = DATABASE() "
                        + "AND SPECIFIC_NAME = @name AND ROUTINE_TYPE = 'PROCEDURE' ORDER BY ORDINAL_POSITION";
                    cmd.Parameters.AddWithValue("@name", name);
                    using (var reader = cmd.ExecuteReader()) {
                        while (reader.Read()) {
                            string mode = reader.GetString(1);
                            list.Add(new ProcedureParameter {
                                Name = reader.GetString(0),
                                Direction = mode == "OUT" ? ParameterDirection.Output : mode == "INOUT" ? ParameterDirection.InputOutput : ParameterDirection.Input,
                                TakesText = reader.GetString(2).IndexOf("char", StringComparison.OrdinalIgnoreCase) >= 0 || reader.GetString(2).IndexOf("text", StringComparison.OrdinalIgnoreCase) >= 0,
                            });
                        }
                    }
                }
                // A procedure without parameters is looked up again next time, as it may not have been created yet.
                if (list.Count > 0) procedures[key] = list;
                return list;
            }
        }

        bool IParameterTypes.IsStringPositional(int index)
        {
            var items = AllParameters.Items.Where(p => p.Direction != ParameterDirection.ReturnValue).ToList();
            return index < items.Count && IsString(items[index]);
        }

        bool IParameterTypes.IsStringNamed(string name)
        {
            int index = AllParameters.IndexOf(name);
            return index >= 0 && IsString(AllParameters.Items[index]);
        }

        static bool IsString(DbParameter p)
        {
            if (p.Value is string || p.Value is char) return true;
            if (p.Value != null && !(p.Value is DBNull)) return false;
            DbType type = p.DbType;
            return type == DbType.String || type == DbType.AnsiString || type == DbType.StringFixedLength || type == DbType.AnsiStringFixedLength;
        }
    }

    internal sealed class ProcedureParameter
    {
        /// <summary>A procedure gives T-SQL's RETURN value through an OUT parameter of this name.</summary>
        public const string ReturnValueName = "ReturnValue";

        public string Name;
        public ParameterDirection Direction;
        public bool TakesText;

        public bool IsReturnValue { get { return Direction == ParameterDirection.Output && string.Equals(Name, ReturnValueName, StringComparison.OrdinalIgnoreCase); } }
    }

    /// <summary>
    /// Reads MariaDB's results as SQL Server gives them: a computed integer (COUNT, SUM of ints) is an int, not a long.
    /// </summary>
    public sealed class StandInReader : DbDataReader
    {
        readonly MySqlDataReader inner;
        readonly StandInCommand command;
        readonly MySqlCommand innerCommand;
        bool[] narrow;

        internal StandInReader(MySqlDataReader inner, StandInCommand command, MySqlCommand innerCommand)
        {
            this.inner = inner;
            this.command = command;
            this.innerCommand = innerCommand;
        }

        bool Narrow(int i)
        {
            if (narrow == null) {
                narrow = new bool[inner.FieldCount];
                if (inner.FieldCount > 0) {
                    var columns = inner.GetColumnSchema();
                    for (int c = 0; c < columns.Count; c++)
                        narrow[c] = columns[c].DataType == typeof(long) && string.IsNullOrEmpty(columns[c].BaseTableName) || columns[c].DataType == typeof(ulong);
                }
            }
            return narrow[i];
        }

        public override object this[int ordinal] { get { return GetValue(ordinal); } }

        public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }

        public override int Depth { get { return inner.Depth; } }

        public override int FieldCount { get { return inner.FieldCount; } }

        public override bool HasRows { get { return inner.HasRows; } }

        public override bool IsClosed { get { return inner.IsClosed; } }

        public override int RecordsAffected { get { return inner.RecordsAffected; } }

        public override bool GetBoolean(int ordinal) { return Convert.ToBoolean(GetValue(ordinal), CultureInfo.InvariantCulture); }

        public override byte GetByte(int ordinal) { return Convert.ToByte(GetValue(ordinal), CultureInfo.InvariantCulture); }

        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { return inner.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length); }

        public override char GetChar(int ordinal) { return inner.GetChar(ordinal); }

        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { return inner.GetChars(ordinal, dataOffset, buffer, bufferOffset, length); }

        public override string GetDataTypeName(int ordinal) { return inner.GetDataTypeName(ordinal); }

        public override DateTime GetDateTime(int ordinal) { return inner.GetDateTime(ordinal); }

        public override decimal GetDecimal(int ordinal) { return Convert.ToDecimal(GetValue(ordinal), CultureInfo.InvariantCulture); }

        public override double GetDouble(int ordinal) { return Convert.ToDouble(GetValue(ordinal), CultureInfo.InvariantCulture); }

        public override IEnumerator GetEnumerator() { return new DbEnumerator(this); }

        public override Type GetFieldType(int ordinal) { return Narrow(ordinal) ? typeof(int) : inner.GetFieldType(ordinal); }

        public override float GetFloat(int ordinal) { return Convert.ToSingle(GetValue(ordinal), CultureInfo.InvariantCulture); }

        public override Guid GetGuid(int ordinal) { return inner.GetGuid(ordinal); }

        public override short GetInt16(int ordinal) { return Convert.ToInt16(GetValue(ordinal), CultureInfo.InvariantCulture); }

        public override int GetInt32(int ordinal) { return Convert.ToInt32(GetValue(ordinal), CultureInfo.InvariantCulture); }

        public override long GetInt64(int ordinal) { return Convert.ToInt64(GetValue(ordinal), CultureInfo.InvariantCulture); }

        public override string GetName(int ordinal) { return inner.GetName(ordinal); }

        public override int GetOrdinal(string name) { return inner.GetOrdinal(name); }

        public override string GetString(int ordinal) { return inner.GetString(ordinal); }

        public override object GetValue(int ordinal)
        {
            object value = inner.GetValue(ordinal);
            if (Narrow(ordinal) && !(value is DBNull)) {
                decimal number = Convert.ToDecimal(value, CultureInfo.InvariantCulture);
                if (number >= int.MinValue && number <= int.MaxValue) return (int)number;
                return (long)number;
            }
            return value;
        }

        public override int GetValues(object[] values)
        {
            int count = Math.Min(values.Length, FieldCount);
            for (int i = 0; i < count; i++) values[i] = GetValue(i);
            return count;
        }

        public override bool IsDBNull(int ordinal) { return inner.IsDBNull(ordinal); }

        public override bool NextResult()
        {
            narrow = null;
            try {
                return inner.NextResult();
            } catch (MySqlException e) {
                throw ((StandInConnection)command.Connection).Errors.Map(e);
            }
        }

        public override bool Read()
        {
            try {
                return inner.Read();
            } catch (MySqlException e) {
                throw ((StandInConnection)command.Connection).Errors.Map(e);
            }
        }

        public override DataTable GetSchemaTable()
        {
            DataTable schema = inner.GetSchemaTable();
            if (schema == null) return null;
            for (int i = 0; i < schema.Rows.Count && i < FieldCount; i++) {
                if (Narrow(i)) schema.Rows[i]["DataType"] = typeof(int);
            }
            return schema;
        }

        public override void Close()
        {
            if (inner.IsClosed) return;
            inner.Close();
            command.CopyOutputs(innerCommand);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Close();
            base.Dispose(disposing);
        }
    }

    /// <summary>Inserts rows in batches of parameterised multi-row INSERT statements.</summary>
    internal static class BulkInsert
    {
        public static void Insert(MySqlConnection connection, MySqlTransaction transaction, string table, List<string> columns, IEnumerable<object[]> rows, int timeout)
        {
            const int batch = 200;
            var pending = new List<object[]>();
            foreach (object[] row in rows) {
                pending.Add(row);
                if (pending.Count == batch) { Flush(connection, transaction, table, columns, pending, timeout); pending.Clear(); }
            }
            if (pending.Count > 0) Flush(connection, transaction, table, columns, pending, timeout);
        }

        static void Flush(MySqlConnection connection, MySqlTransaction transaction, string table, List<string> columns, List<object[]> rows, int timeout)
        {
            if (columns.Count == 0) return;
            using (var cmd = connection.CreateCommand()) {
                cmd.Transaction = transaction;
                cmd.CommandTimeout = timeout;
                var sql = new StringBuilder("INSERT INTO ").Append(table).Append(" (").Append(string.Join(", ", columns)).Append(") VALUES ");
                for (int r = 0; r < rows.Count; r++) {
                    sql.Append(r == 0 ? "(" : ", (");
                    for (int c = 0; c < columns.Count; c++) {
                        string name = "@r" + r.ToString(CultureInfo.InvariantCulture) + "c" + c.ToString(CultureInfo.InvariantCulture);
                        sql.Append(c == 0 ? "" : ", ").Append(name);
                        object value = c < rows[r].Length ? rows[r][c] : DBNull.Value;
                        if (value is Guid || value is char) value = value.ToString();
                        cmd.Parameters.AddWithValue(name, value ?? DBNull.Value);
                    }
                    sql.Append(')');
                }
                cmd.CommandText = sql.ToString();
                cmd.ExecuteNonQuery();
            }
        }
    }
}
