using System.Collections.Generic;
using System.Data.OleDb;
using System;
using System.Linq;

namespace WeltaZo.Data
{
    /// <summary>
    /// One named parameter value with the CLR type used to pick its OleDbType.
    /// </summary>
    internal class StatementParameter
    {
        /// <summary>The name of the parameter.</summary>
        public string Name;
        /// <summary>The value of the parameter.</summary>
        public object Value;
        /// <summary>The CLR type of the value.</summary>
        public Type ValueType;

        /// <summary>
        /// Creates a new instance of the class.
        /// </summary>
        public StatementParameter()
        {
        }
    }

    /// <summary>
    /// Ordered list of named parameters. Duplicate names are allowed and kept, since OLE DB binds
    /// by position.
    /// </summary>
    internal class StatementParameters
    {
        /// <summary>Type map for inferring database types from CLR types.</summary>
        private static Dictionary<Type, OleDbType> TypeMap;
        /// <summary>The parameter storage.</summary>
        protected List<KeyValuePair<string, StatementParameter>> items;

        /// <summary>
        /// Initializes static data for the class.
        /// </summary>
        static StatementParameters()
        {
            // Types not listed here, such as long or double, are sent as VarChar.
            TypeMap = new Dictionary<Type, OleDbType>();
            TypeMap.Add(typeof(String), OleDbType.VarChar);
            TypeMap.Add(typeof(System.DateTime), OleDbType.Date);
            TypeMap.Add(typeof(System.Int32), OleDbType.Integer);
            TypeMap.Add(typeof(System.Decimal), OleDbType.Decimal);
            TypeMap.Add(typeof(System.Boolean), OleDbType.Boolean);
            TypeMap.Add(typeof(Byte[]), OleDbType.VarBinary);
            TypeMap.Add(typeof(Single), OleDbType.Single);
        }

        /// <summary>
        /// Creates an instance of the statement parameters object.
        /// </summary>
        public StatementParameters()
        {
            items = new List<KeyValuePair<string, StatementParameter>>();
        }

        /// <summary>
        /// Creates an instance of the statement parameters object.
        /// </summary>
        /// <param name="capacity">The initial size of the parameter array.</param>
        public StatementParameters(int capacity)
        {
            items = new List<KeyValuePair<string, StatementParameter>>(capacity);
        }

        /// <summary>
        /// Adds an item to the parameters.
        /// </summary>
        /// <param name="name">The name of the parameter.</param>
        /// <param name="value">The value of the parameter.</param>
        public virtual StatementParameters Add(string name, object value)
        {
            // Null and DBNull are stored as empty strings, so they are sent as an empty VarChar,
            // not as a database NULL.
            if (value == null || (value.GetType() == typeof(DBNull)))
            {
                value = string.Empty;
            }
            KeyValuePair<string, StatementParameter> kvp = new KeyValuePair<string, StatementParameter>(name, new StatementParameter() { Name = name, ValueType = value.GetType(), Value = value });
            items.Add(kvp);
            return this;
        }

        /// <summary>
        /// Adds an item to the parameters.
        /// </summary>
        /// <param name="name">The name of the parameter.</param>
        /// <param name="value">The value of the parameter.</param>
        /// <param name="type">The type of the parameter.</param>
        public virtual void Add(string name, object value, Type type)
        {
            // Value and type are stored as given. A null type here falls to the VarChar default on
            // conversion.
            KeyValuePair<string, StatementParameter> kvp = new KeyValuePair<string, StatementParameter>(name, new StatementParameter() { Name = name, ValueType = type, Value = value });
            items.Add(kvp);
        }

        /// <summary>
        /// Removes all currently set parameters.
        /// </summary>
        public virtual void Clear()
        {
            items.Clear();
        }

        /// <summary>
        /// Gets the number of parameters currently configured.
        /// </summary>
        /// <value>The number of parameters currently configured.</value>
        public virtual int Count
        {
            get
            {
                return items.Count;
            }
        }

        /// <summary>
        /// Gets whether the parameter with the specified name exists.
        /// </summary>
        /// <value>Whether the specific parameter name exists.</value>
        public virtual bool Contains(string name)
        {
            // Names are compared exactly, with case sensitivity.
            return (-1 < items.FindIndex(0, delegate (KeyValuePair<string, StatementParameter> kvp) { return kvp.Key == name; }));
        }

        /// <summary>
        /// Returns an array of OleDbParameter objects corresponding to the parameters being used.
        /// </summary>
        /// <returns>The result of converting the internal structures to OleDbParameter objects.</returns>
        public OleDbParameter[] ToOleDbParameters()
        {
            Converter<KeyValuePair<string, StatementParameter>, OleDbParameter> convert = delegate (KeyValuePair<string, StatementParameter> kvp)
            {
                OleDbParameter p = new OleDbParameter();
                p.ParameterName = kvp.Key;
                if (TypeMap.ContainsKey(kvp.Value.ValueType))
                {
                    p.OleDbType = TypeMap[kvp.Value.ValueType];
                }
                else
                {
                    p.OleDbType = OleDbType.VarChar;
                }
                p.Value = kvp.Value.Value;
                return p;
            };
            return new List<OleDbParameter>(items.ConvertAll<OleDbParameter>(convert)).ToArray();
        }

        /// <summary>
        /// Converts the command input parameters into a list of simple key-value pairs for appending to a statement.
        /// </summary>
        /// <value>The input parameters of the command in key-value form.</value>
        protected internal List<KeyValuePair<string, object>> Pairs
        {
            get
            {
                return items.Select(x => new KeyValuePair<string, object>(x.Key, x.Value.Value)).ToList();
            }
        }

        /// <summary>
        /// Adds the provided parameters to the parameters of the command.
        /// </summary>
        /// <param name="parameters">The parameters to add to the command.</param>
        protected internal void AddRange(List<KeyValuePair<string, object>> parameters)
        {
            // A null value in this list throws at GetType. Values added through Add(name, value)
            // have already been replaced with empty strings.
            IEnumerable<KeyValuePair<string, StatementParameter>> p = parameters.Select(x => new KeyValuePair<string, StatementParameter>(x.Key, new StatementParameter() { Name = x.Key, ValueType = x.Value.GetType(), Value = x.Value }));
            items.AddRange(p);
        }

        /// <summary>
        /// Gets the maximum reasonable data for applications in this system. January 1, 2200. 
        /// </summary>
        public static DateTime MaxDate
        {
            get
            {
                // Parsed under the current culture. "1/1/2200" reads the same either way only
                // because day and month are both 1.
                return DateTime.Parse("1/1/2200").Date;
            }
        }

        /// <summary>
        /// Gets the minimum reasonable data for applications in this system. January 1, 1900.
        /// </summary>
        public static DateTime MinDate
        {
            get
            {
                return DateTime.Parse("1/1/1900").Date;
            }
        }
    }
}
