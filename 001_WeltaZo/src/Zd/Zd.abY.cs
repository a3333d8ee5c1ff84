/*
 * Exposes one comma-separated surcharge file as a forward-only IDataReader so it can be streamed
 * into a bulk copy. The constructor picks a fixed column schema from the file name, opens the file
 * with the configured encoding and consumes the header line, taking its last field as Version.
 * Each Read splits one more line into _fields, and the typed getters parse those strings on
 * demand. The schema table supplies the column names, the ordinals and FieldCount.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

namespace Zd
{
    class DalsalorPssFileReader : IDataReader
    {
        public enum PssFileType
        {
            DATES,
            RATES,
        }

        bool _disposed = false;

        ~DalsalorPssFileReader()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// The stream and schema table are released only when this is called from Dispose; the
        /// finalizer path touches neither. _disposed is set either way, so a second call does
        /// nothing.
        /// </summary>
        public void Dispose(bool disposing)
        {
            if(!_disposed)
            {
                if (disposing)
                {
                    _reader?.Dispose();
                    _table?.Dispose();
                }
            }
            _disposed = true;
        }

        bool _isClosed;
        DataTable _table;
        PssFileType _fileType;
        StreamReader _reader;
        string[] _fields;
        string _version = "NA";

        public DalsalorPssFileReader(FileInfo data)
        {
            // The match is exact and case-sensitive, unlike the file lookup in the importer, so a
            // file whose name differs only in case is rejected with NotSupportedException.
            switch (data.Name)
            {
                case "PeakSeasonSurchargeDateRanges.txt":
                    _fileType = PssFileType.DATES;
                    _table = this.CreateDatesTable();
                    break;
                case "PeakSeasonSurchargeRate.txt":
                    _fileType = PssFileType.RATES;
                    _table = this.CreateRatesTable();
                    break;
                default: throw new NotSupportedException("PSS File not supported");
            }

            Encoding encoding = GetFileEncoding();

            _reader = new StreamReader(data.FullName, encoding);

            // The header line is read as if it were a record. Split always returns at least one
            // element, so Version takes the header's last field even when that field is empty, and
            // the "NA" default is replaced.
            Read(); // skip column header
            this.Version = _fields.LastOrDefault();
        }

        /// <summary>
        /// Only the stream is closed; the schema table remains until Dispose.
        /// </summary>
        public void Close()
        {
            if(_reader != null)
            {
                _reader.Close();
            }

            IsClosed = true;
        }

        public int Depth => 0;

        public DataTable GetSchemaTable()
        {
            return _table;
        }

        public PssFileType FileType => _fileType;

        public string Version
        {
            get { return _version; }
            private set { _version = value; }
        }

        public bool IsClosed
        {
            get
            {
                return _isClosed;
            }
            private set { _isClosed = value; }
        }

        public bool NextResult()
        {
            return false;
        }

        /// <summary>
        /// Returns true while the stream has data and leaves _fields unchanged once the stream
        /// ends. A blank line still counts as a record, holding one empty field.
        /// </summary>
        public bool Read()
        {
            if (!_reader.EndOfStream)
            {
                // Each call builds a fresh iterator over the shared StreamReader and takes its
                // first item, so exactly one line is consumed per Read.
                _fields = ReadLines(_reader).FirstOrDefault();
                return true;
            }

            return false;
        }

        static IEnumerable<string[]> ReadLines(StreamReader reader)
        {
            while (!reader.EndOfStream)
            {
                // Every comma separates fields, including a comma inside quotes.
                yield return reader.ReadLine().Split(',');
            }
        }

        public int RecordsAffected => -1;

        /// <summary>
        /// The count comes from the schema, not from the current line: 8 for the dates file and 18
        /// for the rates file. A line with fewer fields makes getters for the missing ordinals
        /// throw IndexOutOfRangeException.
        /// </summary>
        public int FieldCount
        {
            get { return _table.Columns.Count; }
        }

        public bool GetBoolean(int i)
        {
            return Boolean.Parse(_fields[i]);
        }

        public byte GetByte(int i)
        {
            return Byte.Parse(_fields[i]);
        }

        public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length)
        {
            throw new NotImplementedException();
        }

        public char GetChar(int i)
        {
            return Char.Parse(_fields[i]);
        }

        public long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length)
        {
            throw new NotImplementedException();
        }

        public IDataReader GetData(int i)
        {
            throw new NotImplementedException();
        }

        public string GetDataTypeName(int i)
        {
            throw new NotImplementedException();
        }

        public DateTime GetDateTime(int i)
        {
            // DateTime.Parse and the numeric parsers in these getters read the text using the
            // current thread culture.
            return DateTime.Parse(_fields[i]);
        }

        public decimal GetDecimal(int i)
        {
            return Decimal.Parse(_fields[i]);
        }

        public double GetDouble(int i)
        {
            return Double.Parse(_fields[i]);
        }

        public Type GetFieldType(int i)
        {
            throw new NotImplementedException();
        }

        public float GetFloat(int i)
        {
            return float.Parse(_fields[i]);
        }

        public Guid GetGuid(int i)
        {
            return Guid.Parse(_fields[i]);
        }

        public short GetInt16(int i)
        {
            return Int16.Parse(_fields[i]);
        }

        public int GetInt32(int i)
        {
            return Int32.Parse(_fields[i]);
        }

        public long GetInt64(int i)
        {
            return long.Parse(_fields[i]);
        }

        public string GetName(int i)
        {
            return _table.Columns[i].ColumnName;
        }

        public int GetOrdinal(string name)
        {
            return _table.Columns[name].Ordinal;
        }

        public string GetString(int i)
        {
            return _fields[i];
        }

        /// <summary>
        /// Returns the raw string with no conversion, matching the schema, which declares every
        /// column as string.
        /// </summary>
        public object GetValue(int i)
        {
           return _fields[i];
        }

        public int GetValues(object[] values)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Empty or whitespace-only text counts as null, so a field made of spaces is reported as
        /// DB null rather than as a string.
        /// </summary>
        public bool IsDBNull(int i)
        {
            return string.IsNullOrWhiteSpace(_fields[i]);
        }

        /// <summary>
        /// The ordinal comes from the schema by column name. An unknown name makes the column
        /// lookup return null, which leads to a NullReferenceException.
        /// </summary>
        public object this[string name]
        {
            get
            {
                return _fields[GetOrdinal(name)];
            }
        }

        public object this[int i]
        {
            get
            {
                return GetValue(i);
            }
        }

        /// <summary>
        /// The finalizer is suppressed because the managed resources have already been released.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The column order must match the field order in each line, because values are read by
        /// position.
        /// </summary>
        DataTable CreateDatesTable()
        {
            var table = new DataTable
            {
                Columns =
                {
                    new DataColumn("OrigGprCode", typeof(string)),
                    new DataColumn("DestGprCode", typeof(string)),
                    new DataColumn("MovementDirectionCode", typeof(string)),
                    new DataColumn("SDomainCode", typeof(string)),
                    new DataColumn("XDomainCode" , typeof(string)),
                    new DataColumn("CalculationMethod" , typeof(string)),
                    new DataColumn("StartDateRange" , typeof(string)),
                    new DataColumn("EndDateRange" , typeof(string))
                }
            };

            return table;
        }

        DataTable CreateRatesTable()
        {
            var table = new DataTable
            {
                Columns =
                {
                    new DataColumn("AccessoryCode" , typeof(string)),
                    new DataColumn("orig_IATA" , typeof(string)),
                    new DataColumn("dest_IATA" , typeof(string)),
                    new DataColumn("Service" , typeof(string)),
                    new DataColumn("Container" , typeof(string)),
                    new DataColumn("MovementDirection" , typeof(string)),
                    new DataColumn("MeasurementUnit" , typeof(string)),
                    new DataColumn("AccessoryName" , typeof(string)),
                    new DataColumn("CalculationMethod" , typeof(string)),
                    new DataColumn("StartWeightRange" , typeof(string)),
                    new DataColumn("EndWeightRange" , typeof(string)),
                    new DataColumn("FlatRate" , typeof(string)),
                    new DataColumn("MultiplierRate" , typeof(string)),
                    new DataColumn("MinimumRate" , typeof(string)),
                    new DataColumn("MaximumRate" , typeof(string)),
                    new DataColumn("StartDate" , typeof(string)),
                    new DataColumn("EndDate" , typeof(string)),
                    new DataColumn("WRO" , typeof(string)),
                }
            };

            return table;
        }

        /// <summary>
        /// Only "UTF-8", in any letter case, selects UTF-8. A missing value or any other name uses
        /// code page 1252.
        /// </summary>
        static Encoding GetFileEncoding()
        {
            string encodingName = ConfigurationManager.AppSettings["DalsalorPssFileEncoding"];

            if(!string.IsNullOrEmpty(encodingName) && encodingName.Equals("UTF-8", StringComparison.OrdinalIgnoreCase))
            {
                return Encoding.UTF8;
            }

            return Encoding.GetEncoding(1252);
        }
    }
}
