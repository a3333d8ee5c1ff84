/*
 * Stores property nodes in the Property table, each identified by a property type name, a path and
 * a name, with a join to PropertyType to turn the type name into its id. Put hands a node to
 * SaveNode, which calls Get to see whether a matching row exists and then chooses InsertNode or
 * UpdateNode. Get and both GetNodes overloads run one query, in the three-argument GetNodes, which
 * also counts each row's children: rows of the same type whose path is the parent's path, the
 * separator and the parent's name. Each call opens its own OLE DB connection and binds positional
 * ? markers in the order the parameters are added.
 */
namespace WeltaZo.Plugins.Settings
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.OleDb;

    public class DatabasePropertyManager : PropertyManager
    {
        internal DatabasePropertyManager() 
        {
        }

        public override void Put(IPropertyNode node)
        {
            // A null node is ignored without error.
            if (node == null) return;
            SaveNode(node);
        }

        public override IPropertyNode Get(PropertyType propType, string nodePath, string nodeName)
        {
            // Passing nodeName through means an empty name matches every name at the path, so Get
            // with an empty name returns the only node there or throws when there are several.
            List<IPropertyNode> result = new List<IPropertyNode>(GetNodes(propType, nodePath, nodeName));

            if (result == null || result.Count == 0) return null;
            // A match on type, path and name is expected to be unique; two such rows make Get, and
            // so Put, throw before anything is written.
            if (result.Count > 1) throw new Exception("Query returned more than one property node");

            return result[0];
        }

        public override IEnumerable<IPropertyNode> GetNodes(PropertyType propType, string nodePath)
        {
            // The empty name turns the name filter off: nullif('','') is NULL, and coalesce then
            // compares each PropertyName with itself.
            return GetNodes(propType, nodePath, string.Empty);
        }

        public IEnumerable<IPropertyNode> GetNodes(PropertyType propType, string nodePath, string nodeName)
        {
            // The six ? markers are, in order, the child type, parent path and separator for the
            // count subquery, then the type, path and name for the outer filter. For path Root and
            // name Mail, the subquery counts rows of the same type whose path is Root followed by
            // PathSeperator and Mail.
            var query = @"
                            select PropertyPath, PropertyName,PropertyValue,PropertyType,
                                (select Count(1) from Property props inner join PropertyType propsT on props.PropertyTypeId = propst.PropertyTypeId where propst.PropertyType = ? and props.PropertyPath = ? + ? + p.PropertyName) as ChildNodeCount
                            from 
	                            Property p
	                            inner join PropertyType pt on p.PropertyTypeId = pt.PropertyTypeId
                            where 
	                            pt.PropertyType = ? and p.PropertyPath = ? and p.PropertyName = coalesce(nullif(?,''),p.PropertyName)
                            ;
                            ";

            using (OleDbConnection conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();

                using (OleDbCommand cmd = new OleDbCommand(query, conn))
                {
                    cmd.Parameters.Add(new OleDbParameter("ChildPropertyType", propType.ToString()));
                    // A null path becomes empty for the child count only; the outer filter gets
                    // nodePath as passed.
                    cmd.Parameters.Add(new OleDbParameter("ChildPropertyPath", nodePath ?? string.Empty));
                    cmd.Parameters.Add(new OleDbParameter("ChildPropertyPathSep", PathSeperator));
                    cmd.Parameters.Add(new OleDbParameter("PropertyType", propType.ToString()));
                    cmd.Parameters.Add(new OleDbParameter("PropertyPath", nodePath));
                    cmd.Parameters.Add(new OleDbParameter("PropertyName", nodeName));
                    using (IDataReader _result = cmd.ExecuteReader())
                    {
                        List<IPropertyNode> nodes = new List<IPropertyNode>();

                        while (_result.Read())
                        {
                            // Type is copied from the argument, not read from the PropertyType
                            // column, which holds the same name because the query filters on it.
                            PropertyNode node = new PropertyNode { Type = propType };
                            node.Path = _result["PropertyPath"].ToString();
                            node.Name = _result["PropertyName"].ToString();
                            node.Value = _result["PropertyValue"].ToString();

                            // A row with an empty path counts as having children without looking
                            // at ChildNodeCount.
                            if (node.Path.Length == 0)
                            {
                                node.HasChildNodes = true;
                            }
                            else
                            {
                                // The cast requires the provider to return COUNT as a 32-bit
                                // integer, as SQL Server's COUNT does.
                                node.HasChildNodes = ((int)_result["ChildNodeCount"]) > 0;
                            }

                            nodes.Add(node);
                        }

                        return nodes;
                    }
                }
            }
        }

        private void SaveNode(IPropertyNode node)
        {
            // The lookup and the write that follows use separate connections and no shared
            // transaction.
            var testNode = Get(node.Type, node.Path, node.Name);
            if (testNode == null)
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
            // Rows are matched on type, path and name, and PropertyName is set to that same name,
            // so only the value changes; UPDATE with a FROM join is SQL Server syntax.
            var query = @"
                                update Property set 
                                    PropertyName = ?,
                                    PropertyValue = ?
                                from 
	                                Property p
	                                inner join PropertyType pt on p.PropertyTypeId = pt.PropertyTypeId
                                where 
	                                pt.PropertyType = ? and p.PropertyPath = ? and p.PropertyName = ?
                            ;";


            using (OleDbConnection conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();

                using (OleDbCommand cmd = new OleDbCommand(query, conn))
                {
                    // Name is bound twice because the SET clause and the WHERE clause each have
                    // their own marker.
                    cmd.Parameters.Add(new OleDbParameter("Name", node.Name));
                    cmd.Parameters.Add(new OleDbParameter("Value", node.Value));
                    cmd.Parameters.Add(new OleDbParameter("PropertyType", node.Type.ToString()));
                    cmd.Parameters.Add(new OleDbParameter("PropertyPath", node.Path));
                    cmd.Parameters.Add(new OleDbParameter("PropertyName", node.Name));
                    cmd.ExecuteNonQuery();
                }
            }
        }

        private void InsertNode(IPropertyNode node)
        {
            // The type id is looked up by name inside the insert; a type name with no PropertyType
            // row gives NULL for PropertyTypeId.
            var query = @"
                              insert into Property(PropertyName,PropertyValue,PropertyPath,PropertyTypeId)
                                select 
                                    ?,
                                    ?,
                                    ?,
                                    (select PropertyTypeId from PropertyType where PropertyType = ?)
                             ;";

            using (OleDbConnection conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();

                using (OleDbCommand cmd = new OleDbCommand(query, conn))
                {
                    // The order must follow the column list: name, value and path, then the type
                    // name for the subquery.
                    cmd.Parameters.Add(new OleDbParameter("Name", node.Name));
                    cmd.Parameters.Add(new OleDbParameter("Value", node.Value));
                    cmd.Parameters.Add(new OleDbParameter("Path", node.Path));
                    cmd.Parameters.Add(new OleDbParameter("Type", node.Type.ToString()));
                    cmd.ExecuteNonQuery();
                }
            }
        }
    }
}
