/*
 * A string query parameter for Dapper that sets ANSI or Unicode, fixed or variable length, and
 * size. AddParameter builds it on the given command and sends DBNull for a null value.
 */
using System.Data;

namespace WeltaZo.Plugins.Data.Dapper {
    public sealed class DbString : SqlMapper.ICustomQueryParameter {
        public DbString() {
            Length = -1;
        }
        public bool IsAnsi { get; set; }
        public bool IsFixedLength { get; set; }
        /// <summary>
        /// Length: -1 for max
        /// </summary>
        public int Length { get; set; }
        public string Value { get; set; }
        public void AddParameter(IDbCommand command, string name) {
            // A fixed length needs a real size, since -1 means max.
            if (this.IsFixedLength && Length == -1) {
                throw new System.InvalidOperationException("If specifying IsFixedLength,  a Length must also be specified");
            }
            var param = command.CreateParameter();
            param.ParameterName = name;
            param.Value = (object)Value ?? System.DBNull.Value;

            // With max length, a non-null value of up to 4000 characters gets size 4000; a
            // 10-character value, for example, still gets 4000. Longer or null values keep -1.
            if (Length == -1 && Value != null && Value.Length <= 4000) {
                param.Size = 4000;
            }
            else {
                param.Size = Length;
            }
            param.DbType =
                IsAnsi ?
                    (IsFixedLength ? DbType.AnsiStringFixedLength : DbType.AnsiString)
                    : (IsFixedLength ? DbType.StringFixedLength : DbType.String);
            command.Parameters.Add(param);
        }
    }
}
