using System;
using System.Data.OleDb;
using System.Linq;
using System.Text;

namespace WeltaZo.Integration.Database {
	#region QueryBuilder Class

	/// <summary>
	/// The old DSIntegration classes make use of a QueryBuilder class for appending sql queries together in a string and
	/// passing them to a method that executes the query.  This prepares the query for the database parameters that were appended.
	/// </summary>
	[System.Obsolete("This class should no longer be used. Referencing application should use SqlClient directly or a new package")]
	public class QueryBuilder {
		#region Fields

		/// <summary>
		/// Buffer to hold the query
		/// </summary>
		protected readonly StringBuilder buffer;
		/// <summary>
		/// Parameters for the query
		/// </summary>
		protected readonly QueryParameters parametersField;

		#endregion
		
		#region Constructors

		public QueryBuilder() {
			this.buffer		= new StringBuilder();
			this.parametersField	= new QueryParameters();
		}

		#endregion

		#region Methods

		/// <summary>
		/// Uses ";" as the terminator; the result ends with a line break after each statement.
		/// </summary>
		public virtual void Append(string query, QueryParameters parameters) {
			this.Append(query, ";", parameters);
		}

		public virtual void Append(string query, string terminator, QueryParameters parameters) {
			// Empty or null queries are skipped along with their parameters.
			if (string.IsNullOrEmpty(query)) {
				return;
			}
			// Trailing separators are trimmed before the terminator is added, so a query that
			// already ends in ";" does not come out with two.
			this.buffer.Append(QueryBuilder.FormatQueryString(query));
			this.buffer.AppendLine(terminator);

			if (parameters != null) {
				// Parameters are copied by value in append order, with no check for duplicate
				// names, so the order across every appended query is kept for positional OLE DB
				// binding.
				this.parametersField.AddRange(parameters.Items);
			}
		}

		#endregion

		#region Properties
		/// <summary>
		/// Built Query
		/// </summary>
		public virtual string Query {
			get { return this.buffer.ToString(); }
		}
		/// <summary>
		/// True if there is contents in the buffer
		/// </summary>
		public virtual bool HasQuery {
			// True once any non-empty query was appended, since each append at least writes the
			// terminator's line break.
			get { return this.buffer.Length > 0; }
		}
		/// <summary>
		/// Parameters to be used with the query
		/// </summary>
		public virtual QueryParameters Parameters {
			get { return this.parametersField; }
		}

		#endregion

		#region Helper Methods

		/// <summary>
		/// Removes trailing characters from the query until a letter, digit, quote, closing parenthesis
		/// or parameter marker is reached.
		/// </summary>
		/// <param name="query">Query to format</param>
		/// <returns>Formatted string</returns>
		protected static string FormatQueryString(string query) {
			if (string.IsNullOrEmpty(query)) {
				return string.Empty;
			}
			StringBuilder text = new StringBuilder(query);

			int index = text.Length - 1;
			// The loop stops at index 0, so the first character is never trimmed; a query made
			// only of punctuation keeps one character. Trimming ends at a letter, digit, quote,
			// closing parenthesis or '?' marker, e.g. "SELECT 1 ;\r\n" becomes "SELECT 1".
			while (index > 0) {
				if (char.IsLetterOrDigit(text[index])) {
					break;
				} else if (text[index].Equals('\'')) {
					break;
				} else if (text[index].Equals(')')) {
					break;
				} else if (text[index].Equals('?')) {
					break;
				}
				text.Remove(index, 1);
				index--;
			}

			return text.ToString();
		}

		#endregion
	}

	#endregion

	#region QueryParameter

	/// <summary>
	/// Named parameters for a query
	/// </summary>
	public class QueryParameter {
		#region Properties

		public string Name;
		public object Value;
		public System.Type Type;

		#endregion
	}

	#endregion

	#region QueryParameters

	/// <summary>
	/// Adds named parameters to a query
	/// </summary>
	public class QueryParameters {
		#region Fields

		/// <summary>
		/// List of parameters
		/// </summary>
		protected System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, QueryParameter>> parameters;
		/// <summary>
		/// Map used to convert types to an OleDBType
		/// </summary>
		private static System.Collections.Generic.Dictionary<System.Type, System.Data.OleDb.OleDbType> map;

		#endregion
		
		#region Constructors

		/// <summary>
		/// Types map to OleDbType by exact match, so derived or nullable types fall back to
		/// VarChar.
		/// </summary>
		static QueryParameters() {
			map = new System.Collections.Generic.Dictionary<System.Type, System.Data.OleDb.OleDbType>();

			map.Add(typeof(string),		OleDbType.VarChar);
			map.Add(typeof(DateTime),	OleDbType.Date);
			map.Add(typeof(int),		OleDbType.Integer);
			map.Add(typeof(decimal),	OleDbType.Decimal);
			map.Add(typeof(bool),		OleDbType.Boolean);
			map.Add(typeof(byte[]),		OleDbType.VarBinary);
			map.Add(typeof(float),		OleDbType.Single);
		}

		public QueryParameters() {
			this.parameters = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, QueryParameter>>();
		}

		public QueryParameters(int capacity) {
			this.parameters = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, QueryParameter>>(capacity);
		}

		#endregion

		#region Methods

		/// <summary>
		/// Adds a new query parameter with the given id.
		/// </summary>
		/// <param name="name">The id.</param>
		/// <param name="value">The value.</param>
		public virtual void Add(string name, object value) {
			// Null and DBNull are stored as an empty string, so the parameter is typed VarChar and
			// sent as "" rather than as a database null.
			if (value == null || value == System.DBNull.Value) {
				value = string.Empty;
			}

			System.Type type = value.GetType();
			System.Collections.Generic.KeyValuePair<string, QueryParameter> kvp = new System.Collections.Generic.KeyValuePair<string, QueryParameter>(name, new QueryParameter() { Name = name, Type = type, Value = value });

			parameters.Add(kvp);
		}

		/// <summary>
		/// Adds a new query parameter with the given id.
		/// </summary>
		/// <param name="name">The id.</param>
		/// <param name="value">The value.</param>
		/// <param name="type">The type.</param>
		public virtual void Add(string name, object value, System.Type type) {
			// Unlike the two-argument Add, this keeps a null value and the caller's type as given;
			// a null type makes the map lookup in GetOleDbParameters throw.
			System.Collections.Generic.KeyValuePair<string, QueryParameter> kvp = new System.Collections.Generic.KeyValuePair<string, QueryParameter>(name, new QueryParameter() { Name = name, Type = type, Value = value });

			parameters.Add(kvp);
		}

		/// <summary>
		/// Clears this instance.
		/// </summary>
		public virtual void Clear() {
			parameters.Clear();
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the count.
		/// </summary>
		/// <value>The count.</value>
		public virtual int Count {
			get { return parameters.Count; }
		}

		/// <summary>
		/// Determines whether the specified name contains the parameter.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <returns>
		/// 	<c>true</c> if the specified name contains parameter; otherwise, <c>false</c>.
		/// </returns>
		public virtual bool Contains(string name) {
			// Only reports whether a name is present; duplicates are allowed, so several entries
			// may share it.
			return (-1 < parameters.FindIndex(0, kvp => kvp.Key == name));
		}

		/// <summary>
		/// Gets the ole DB parameters.
		/// </summary>
		/// <returns></returns>
		public System.Data.OleDb.OleDbParameter[] GetOleDbParameters() {
			System.Collections.Generic.List<OleDbParameter> list = parameters.ConvertAll(
				delegate(
					System.Collections.Generic.KeyValuePair<string, QueryParameter> kvp) {
						OleDbParameter parameter = new OleDbParameter();
						parameter.ParameterName = kvp.Key;

						if (map.ContainsKey(kvp.Value.Type)) {
							parameter.OleDbType = map[kvp.Value.Type];
						} else {
							// Any type missing from the map, such as long or double, is sent as
							// VarChar.
							parameter.OleDbType = System.Data.OleDb.OleDbType.VarChar;
						}

						parameter.Value = kvp.Value.Value;

						return parameter;
					}
				);

			return list.ToArray();
		}

		/// <summary>
		/// Converts the parameters stored to a list of name/value pairs
		/// </summary>
		/// <value>The items.</value>
		protected internal System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, object>> Items {
			get {
				// Drops the stored Type; AddRange re-derives it from each value's runtime type.
				return parameters.Select(x => new System.Collections.Generic.KeyValuePair<string, object>(x.Key, x.Value.Value)).ToList();
			}
		}

		/// <summary>
		/// Adds a bunch of parameters at once
		/// </summary>
		/// <param name="parameters">The parameters to add</param>
		protected internal void AddRange(System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, object>> parameters) {
			var paramsWithInfo =
				from q in parameters
				select new System.Collections.Generic.KeyValuePair<string, QueryParameter>(q.Key, new QueryParameter() { Name = q.Key, Type = q.Value.GetType(), Value = q.Value });

			this.parameters.AddRange(paramsWithInfo);
		}

		/// <summary>
		/// Gets the max date.
		/// </summary>
		/// <value>The max date.</value>
		public static DateTime MaxDate {
			// Parsed with the current culture, so the month and day order follows the machine's
			// settings; this string reads the same either way. A new value is parsed on every
			// call.
			get { return DateTime.Parse("1/1/2200").Date; }
		}

		/// <summary>
		/// Gets the min date.
		/// </summary>
		/// <value>The min date.</value>
		public static DateTime MinDate {
			get { return DateTime.Parse("1/1/1900").Date; }
		}

		#endregion
	}

	#endregion
}
