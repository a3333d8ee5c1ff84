/*
 * Stores and reads typed property nodes, addressed by path, in a database through OleDb, with one
 * manager per connection string. Reads go through GetNodes, which Get narrows to zero or one node.
 * Put calls SaveNode, which uses Get to choose between InsertNode and UpdateNode. Each operation
 * opens its own connection and command, so calls share no connection or transaction. Connection
 * failures are rethrown as ConnectionFailedDataAccessException and command failures as
 * TransactionFailedDataAccessException, and command timeouts come from application settings with
 * fixed fallbacks.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.OleDb;
using WeltaZo.Integration.Database;
using WeltaZo.Integration.Exceptions;

namespace WeltaZo.Integration.Resources
{
    public class DatabasePropertyManager : PropertyManager
    {
        #region Fields
        private readonly string connectionString;

        #endregion Fields
        /// <summary>
        /// Fallback timeouts in seconds, used when the matching appSettings key is missing or is
        /// not an integer.
        /// </summary>
        private static int DatabaseClientReaderCommandTimeout = 60;
        private static int DatabaseClientNonQueryCommandTimeout = 120;
        #region Construction
        /// <summary>
        /// Internal, so instances are created inside the assembly, for example by
        /// WeltaZoProperties; a null or empty connection string is rejected with ArgumentException.
        /// </summary>
        internal DatabasePropertyManager(string connectionString)
        {
            if (string.IsNullOrEmpty(connectionString))
            {
                throw new ArgumentException("ConnectionString");
            }

            this.connectionString = connectionString;
        }

        /// <summary>
        /// Reads the DatabaseClientNonQueryCommandTimeout setting on every access with no caching;
        /// a value such as "abc" fails TryParse and falls back to 120.
        /// </summary>
        private static int NonQueryCommandTimeout
        {
            get
            {
                string nonQueryTimeoutString = ConfigurationManager.AppSettings["DatabaseClientNonQueryCommandTimeout"];
                int nonQueryTimeout;
                if (!string.IsNullOrEmpty(nonQueryTimeoutString) && int.TryParse(nonQueryTimeoutString, out nonQueryTimeout))
                {
                    return nonQueryTimeout;
                }

                return DatabaseClientNonQueryCommandTimeout;
            }
        }

        /// <summary>
        /// Same lookup as NonQueryCommandTimeout but for the DatabaseClientReaderCommandTimeout
        /// key, falling back to 60.
        /// </summary>
        private static int ReaderCommandTimeout
        {
            get
            {
                string readerTimeoutString = ConfigurationManager.AppSettings["DatabaseClientReaderCommandTimeout"];
                int readerTimeout;
                if (!string.IsNullOrEmpty(readerTimeoutString) && int.TryParse(readerTimeoutString, out readerTimeout))
                {
                    return readerTimeout;
                }

                return DatabaseClientReaderCommandTimeout;
            }
        }

        #endregion Construction

        #region Accessors
        private string ConnectionString
        {
            get
            {
                return connectionString;
            }
        }

        #endregion Accessors

        #region Methods
        /// <summary>
        /// A null node is ignored without error; any other node is inserted or updated through
        /// SaveNode.
        /// </summary>
        public override void Put(IPropertyNode node)
        {
            if (node == null)
            {
                return;
            }

            SaveNode(node);
        }

        /// <summary>
        /// Returns null when no row matches and throws a plain Exception when several rows do. An
        /// empty nodeName matches every name at the path, so Get(type, "a", "") succeeds only if
        /// exactly one node is stored at "a".
        /// </summary>
        public override IPropertyNode Get(PropertyType propType, string nodePath, string nodeName)
        {
            List<IPropertyNode> nodes = new List<IPropertyNode>(GetNodes(propType, nodePath, nodeName));

            if (nodes == null || nodes.Count == 0)
            {
                return null;
            }
            else if (nodes.Count > 1)
            {
                throw new Exception("Query returned more than one property node");
            }

            return nodes[0];
        }

        /// <summary>
        /// An empty name turns off the name filter, so this returns every node of the type stored
        /// directly at nodePath.
        /// </summary>
        public override IEnumerable<IPropertyNode> GetNodes(PropertyType propType, string nodePath)
        {
            return this.GetNodes(propType, nodePath, string.Empty);
        }

        public IEnumerable<IPropertyNode> GetNodes(PropertyType propType, string nodePath, string nodeName)
        {
            // A null or empty path throws ArgumentNullException before any connection is opened;
            // Get and SaveNode inherit this.
            if (string.IsNullOrEmpty(nodePath))
            {
                throw new ArgumentNullException();
            }

            // The outer query selects rows of the requested type at nodePath, and
            // coalesce(nullif(?,''),...) turns an empty name into a match on any name. The
            // subquery counts rows of the same type whose path equals the parent path plus the
            // separator plus the row's name: for a row at path "a" named "b", it counts rows
            // stored at path "a/b".
            string query = @"
                            select PropertyPath, PropertyName,PropertyValue,PropertyType,
                                (select Count(1) from Property props inner join PropertyType propsT on props.PropertyTypeId = propst.PropertyTypeId where propst.PropertyType = ? and props.PropertyPath = ? + ? + p.PropertyName) as ChildNodeCount
                            from 
	                            Property p
	                            inner join PropertyType pt on p.PropertyTypeId = pt.PropertyTypeId
                            where 
	                            pt.PropertyType = ? and p.PropertyPath = ? and p.PropertyName = coalesce(nullif(?,''),p.PropertyName)
                            ;
                            ";

            // OleDb binds ? markers by position, not by name, so these Add calls must keep the
            // order of the markers in the query: three for the subquery, then three for the outer
            // filter.
            QueryParameters parameters = new QueryParameters();
            parameters.Add("ChildPropertyType", propType.ToString());
            parameters.Add("ChildPropertyPath", nodePath);
            parameters.Add("ChildPropertyPathSep", PathSeperator);
            parameters.Add("PropertyType", propType.ToString());
            parameters.Add("PropertyPath", nodePath);
            parameters.Add("PropertyName", nodeName);

            using (OleDbConnection conn = new OleDbConnection(ConnectionString))
            {
                try
                {
                    conn.Open();
                }
                catch (Exception e)
                {
                    throw new ConnectionFailedDataAccessException(e);
                }

                using (OleDbCommand cmd = new OleDbCommand(query, conn))
                {
                    cmd.Parameters.AddRange(parameters.GetOleDbParameters());
                    cmd.CommandTimeout = ReaderCommandTimeout;

                    // Reading the rows and converting their columns happen inside this try, so a
                    // failed cast of ChildNodeCount also surfaces as
                    // TransactionFailedDataAccessException.
                    try
                    {
                        // CloseConnection closes the connection when the reader is disposed; the
                        // list is filled completely before it is returned, so callers never hold
                        // an open reader.
                        using (OleDbDataReader reader = cmd.ExecuteReader(System.Data.CommandBehavior.CloseConnection))
                        {
                            List<IPropertyNode> propNodes = new List<IPropertyNode>();

                            while (reader.Read())
                            {
                                PropertyNode propNode = new PropertyNode { Type = propType };
                                propNode.Path = reader["PropertyPath"].ToString();
                                propNode.Name = reader["PropertyName"].ToString();
                                propNode.Value = reader["PropertyValue"].ToString();

                                // A row with an empty stored path is reported as having children
                                // without consulting the count.
                                if (propNode.Path.Length == 0)
                                {
                                    propNode.HasChildNodes = true;
                                }
                                else
                                {
                                    // The unboxing cast needs the provider to return
                                    // ChildNodeCount as a 32-bit integer.
                                    propNode.HasChildNodes = (int)reader["ChildNodeCount"] > 0;
                                }

                                propNodes.Add(propNode);
                            }

                            return propNodes;
                        }
                    }
                    catch (Exception e)
                    {
                        throw new TransactionFailedDataAccessException(e);
                    }
                }
            }
        }

        /// <summary>
        /// Get and the write below run on separate connections. Get throws when more than one node
        /// already matches, and throws ArgumentNullException for an empty path; in either case
        /// neither an insert nor an update happens.
        /// </summary>
        private void SaveNode(IPropertyNode node)
        {
            if (Get(node.Type, node.Path, node.Name) == null)
            {
                InsertNode(node);
            }
            else
            {
                UpdateNode(node);
            }
        }

        private void UpdateNode(IPropertyNode node)
        {
            // The row is found by type, path and name, and PropertyName is written back with that
            // same name, so in effect only PropertyValue changes.
            string query = @"
                                update Property set 
                                    PropertyName = ?,
                                    PropertyValue = ?
                                from 
	                                Property p
	                                inner join PropertyType pt on p.PropertyTypeId = pt.PropertyTypeId
                                where 
	                                pt.PropertyType = ? and p.PropertyPath = ? and p.PropertyName = ?
                            ;";

            // Positional binding again: the first two values fill the SET list and the last three
            // fill the WHERE clause.
            QueryParameters parameters = new QueryParameters();
            parameters.Add("Name", node.Name);
            parameters.Add("Value", node.Value);
            parameters.Add("PropertyType", node.Type.ToString());
            parameters.Add("PropertyPath", node.Path);
            parameters.Add("PropertyName", node.Name);

            using (OleDbConnection conn = new OleDbConnection(ConnectionString))
            {
                try
                {
                    conn.Open();
                }
                catch (Exception e)
                {
                    throw new ConnectionFailedDataAccessException(e);
                }

                using (OleDbCommand cmd = new OleDbCommand(query, conn))
                {
                    cmd.Parameters.AddRange(parameters.GetOleDbParameters());
                    cmd.CommandTimeout = NonQueryCommandTimeout;

                    try
                    {
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception e)
                    {
                        throw new TransactionFailedDataAccessException(e);
                    }
                }
            }
        }

        private void InsertNode(IPropertyNode node)
        {
            // PropertyTypeId is looked up by the type's string form; if no PropertyType row has
            // that name, the subquery yields NULL for the new row.
            string query = @"
                              insert into Property(PropertyName,PropertyValue,PropertyPath,PropertyTypeId)
                                select 
                                    ?,
                                    ?,
                                    ?,
                                    (select PropertyTypeId from PropertyType where PropertyType = ?)
                             ;";

            // The order matches the insert column list: name, value, path, then the type name used
            // by the subquery.
            QueryParameters parameters = new QueryParameters();
            parameters.Add("Name", node.Name);
            parameters.Add("Value", node.Value);
            parameters.Add("Path", node.Path);
            parameters.Add("Type", node.Type.ToString());

            using (OleDbConnection conn = new OleDbConnection(ConnectionString))
            {
                try
                {
                    conn.Open();
                }
                catch (Exception e)
                {
                    throw new ConnectionFailedDataAccessException(e);
                }

                using (OleDbCommand cmd = new OleDbCommand(query, conn))
                {
                    cmd.Parameters.AddRange(parameters.GetOleDbParameters());
                    cmd.CommandTimeout = NonQueryCommandTimeout;

                    try
                    {
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception e)
                    {
                        throw new TransactionFailedDataAccessException(e);
                    }
                }
            }
        }

        #endregion Methods

    }
}
