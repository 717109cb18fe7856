/*
 * Static helpers for a data-access wizard. They read tables and views through a DbSchemaDiscoverer
 * built from a connection string, and they build SELECT, INSERT, UPDATE and DELETE text from a
 * Table's columns. They also move SQL statements, parameters and property-to-parameter mappings
 * between WinForms list controls. Statements travel in ListViewItem.Tag, and mappings travel as
 * CheckedListBox items. Lookups match them by Sql text, Fullname, Property or Parameter strings.
 * No state is kept between calls, and each database call builds its own discoverer.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Configuration;
using Garrinia.SchemaDiscovery;
using Garrinia.SchemaDiscovery.DbObjects;
using Garrinia.Guidance.DataAccess.CodeGeneration.ObjectModel;
using Garrinia.Guidance.DataAccess.CodeGeneration.ObjectModel.Mappings;
using Garrinia.SchemaDiscovery.CommonHelpers;
using Garrinia.Guidance.DataAccess.CodeGeneration.ObjectModel.Mappings.Helpers;
using Garrinia.Guidance.DataAccess.CustomWizardPages.UI;
using View = Garrinia.SchemaDiscovery.DbObjects.View;
using Enums = Garrinia.Guidance.DataAccess.CodeGeneration.ObjectModel.Mappings.Enums;

namespace Garrinia.Guidance.DataAccess.CustomWizardPages.Helpers
{
    internal static class UIHelper
    {

        /// <summary>
        /// Builds a new discoverer on every call, so each call queries the database again and
        /// returns a new list.
        /// </summary>
        public static List<Table> GetTables(ConnectionStringSettings settings)
        {
            DbSchemaDiscoverer dbDiscoverer = new DbSchemaDiscoverer(settings);
            return dbDiscoverer.DiscoverTables();
        }

        public static List<View> GetViews(ConnectionStringSettings settings)
        {
            DbSchemaDiscoverer dbDiscoverer = new DbSchemaDiscoverer(settings);
            return dbDiscoverer.DiscoverViews();
        }

        /// <summary>
        /// Appends to whatever the combo already holds, because nothing is cleared. After adding,
        /// it selects the first entry if the combo holds any items.
        /// </summary>
        public static void FillTablesCombo<T>(ComboBox cmb, List<T> list)
        {
            foreach (T tab in list)
            {
                cmb.Items.Add(tab);
            }
            if (cmb.Items.Count > 0) cmb.SelectedIndex = 0;
        }

        /// <summary>
        /// Returns statements in a fixed order. First comes one GetOne filtered on the full primary
        /// key. Next comes one GetMany per non-empty subset of foreign-key columns. Then, if the
        /// key has two or more columns, one GetMany per non-empty proper subset of key columns.
        /// Last comes one GetAll with no filter. When the table is a View, only the GetAll
        /// statement is produced. Each filtered statement carries one Input parameter per filter
        /// column, typed from the column's DbDataType.
        /// </summary>
        public static List<SqlStatement> GetSelectStatements(Table table)
        {
            List<SqlStatement> methodNames = new List<SqlStatement>();

            string sql = string.Format("SELECT * FROM [{0}].[{1}]", table.Schema, table.Name);
            // Starts as null. Concatenating onto a null string treats it as empty, so the first
            // append gives just "[Id]".
            string colNameString = null;
            SqlStatement sqlStatement = null;

            if (!(table is View))
            {

                List<Column> primKeys = table.Columns.FindAll(delegate(Column colList) { return colList.IsPrimaryKey; });
                if (primKeys.Count > 0)
                {
                    sqlStatement = new SqlStatement();

                    // Each condition adds its own leading space. A key of Id and OrderNo on
                    // dbo.Orders gives "SELECT * FROM [dbo].[Orders] WHERE [dbo].[Orders].[Id] =
                    // @Id AND [dbo].[Orders].[OrderNo] = @OrderNo".
                    string sqlPrimary = sql + " WHERE";
                    bool first = true;
                    foreach (Column col in primKeys)
                    {
                        if (first) first = false;
                        else
                        {
                            sqlPrimary += " AND";
                            colNameString += ", ";
                        }
                        Parameter param = new Parameter();
                        param.DBName = "@" + col.Name;
                        param.DbDataType = col.DbDataType;
                        param.Direction = System.Data.ParameterDirection.Input;
                        sqlStatement.Parameters.Add(param);
                        sqlPrimary += string.Format(" [{0}].[{1}].[{2}] = @{3}", table.Schema, table.Name, col.Name, col.Name);
                        colNameString += string.Format("[{0}]", col.Name);
                    }
                    sqlStatement.Sql = sqlPrimary;
                    // With a table named Orders, the single-row method is named GetOrders.
                    sqlStatement.MethodName = string.Format("Get{0}", table.Name);
                    sqlStatement.IsReadOnly = true;
                    sqlStatement.OperationType = Enums.OperationType.GetOne;
                    sqlStatement.Description = string.Format("[{0}] by {1}", table.Fullname, colNameString);
                    methodNames.Add(sqlStatement);
                }

                List<Column> fks = table.Columns.FindAll(delegate(Column colListFk) { return colListFk.IsForeignKey; });
                // This prefix ending in " WHERE" is also reused by the partial primary-key loop
                // further down.
                string sqlForeign = sql;
                sqlForeign += " WHERE";

                if (fks.Count > 0)
                {
                    int i;
                    List<Column[]> sets = new List<Column[]>();
                    // Sizes run from 1 up to the full count, so n foreign-key columns yield 2^n −
                    // 1 subsets. With FKs A and B that is {A}, {B} and {A,B}, giving three
                    // statements. With ten FKs it gives 1023.
                    for (i = 1; i <= fks.Count; i++)
                    {
                        sets.AddRange(GetCombinations<Column>(fks, i, 0));
                    }
                    foreach (Column[] cols in sets)
                    {
                        sqlStatement = new SqlStatement();
                        string colValues = null;
                        colNameString = null;
                        bool first = true;
                        foreach (Column col in cols)
                        {
                            if (first) first = false;
                            else
                            {
                                colValues += " AND";
                                colNameString += ", ";
                            }
                            Parameter param = new Parameter();
                            param.DBName = "@" + col.Name;
                            param.DbDataType = col.DbDataType;
                            param.Direction = System.Data.ParameterDirection.Input;
                            sqlStatement.Parameters.Add(param);
                            colValues += string.Format(" [{0}].[{1}].[{2}] = @{3}", table.Schema, table.Name, col.Name, col.Name);
                            colNameString += string.Format("[{0}]", col.Name);
                        }
                        sqlStatement.Sql = sqlForeign + colValues;
                        // The empty second argument leaves the name as Get{Name}s. Every GetMany
                        // statement therefore has the same MethodName as the GetAll statement
                        // added at the end.
                        sqlStatement.MethodName = string.Format("Get{0}s{1}", table.Name, "");
                        sqlStatement.IsReadOnly = true;
                        sqlStatement.OperationType = Enums.OperationType.GetMany;
                        sqlStatement.Description = string.Format("[{0}] by {1}", table.Fullname, colNameString);
                        methodNames.Add(sqlStatement);
                    }


                }

                // Rebuilds the same primary-key list as above. Statements are only generated here
                // for composite keys.
                primKeys = table.Columns.FindAll(delegate(Column col) { return col.IsPrimaryKey; });
                if (primKeys.Count > 1)
                {
                    int i;
                    List<Column[]> sets = new List<Column[]>();
                    // The loop stops below the full key size because the whole-key filter was
                    // already emitted as GetOne. A key of (A,B,C) yields sizes 1 and 2, which
                    // gives 3 + 3 = 6 statements.
                    for (i = 1; i < primKeys.Count; i++)
                    {
                        sets.AddRange(GetCombinations<Column>(primKeys, i, 0));
                    }
                    foreach (Column[] cols in sets)
                    {
                        sqlStatement = new SqlStatement();
                        string colValues = null;
                        colNameString = null;
                        bool first = true;
                        foreach (Column col in cols)
                        {
                            if (first) first = false;
                            else
                            {
                                colValues += " AND";
                                colNameString += ", ";
                            }
                            Parameter param = new Parameter();
                            param.DBName = "@" + col.Name;
                            param.DbDataType = col.DbDataType;
                            param.Direction = System.Data.ParameterDirection.Input;
                            sqlStatement.Parameters.Add(param);
                            colValues += string.Format(" [{0}].[{1}].[{2}] = @{3}", table.Schema, table.Name, col.Name, col.Name);
                            colNameString += string.Format("[{0}]", col.Name);
                        }
                        sqlStatement.Sql = sqlForeign + colValues;
                        sqlStatement.MethodName = string.Format("Get{0}s{1}", table.Name, "");
                        sqlStatement.IsReadOnly = true;
                        sqlStatement.OperationType = Enums.OperationType.GetMany;
                        sqlStatement.Description = string.Format("[{0}] by {1}", table.Fullname, colNameString);
                        methodNames.Add(sqlStatement);
                    }
                }
            }

            // Added for both tables and views, always as the final entry of the returned list.
            sqlStatement = new SqlStatement();
            sqlStatement.Sql = sql;
            sqlStatement.MethodName = string.Format("Get{0}s", table.Name);
            sqlStatement.IsReadOnly = true;
            sqlStatement.OperationType = Enums.OperationType.GetAll;
            sqlStatement.Description = string.Format("All from [{0}]", table.Fullname);
            methodNames.Add(sqlStatement);
            return methodNames;
        }

        /// <summary>
        /// Only InsertOne, DeleteOne and UpdateOne produce text. Any other operation type, such as
        /// GetOne, returns an empty string.
        /// </summary>
        public static string GetCRUDStatement(Table table, Enums.OperationType opType)
        {
            switch (opType)
            {
                case Enums.OperationType.InsertOne:
                    return GetInsertStatement(table);
                case Enums.OperationType.DeleteOne:
                    return GetDeleteStatement(table);
                case Enums.OperationType.UpdateOne:
                    return GetUpdateStatement(table);
                default:
                    return string.Empty;
            }
        }
        private static string GetInsertStatement(Table tab)
        {
            bool first = true;
            string names = string.Empty;
            string parameters = string.Empty;
            List<Column> cols = tab.Columns.FindAll(delegate(Column col) { return !col.IsIdentity; });
            foreach (Column col in cols)
            {
                if (first) first = false;
                else
                {
                    names += ", ";
                    parameters += ", ";
                }
                names += string.Format("[{0}]", col.Name);
                parameters += string.Format("@{0}", col.Name);
            }
            string statement = string.Format("INSERT INTO [{0}].[{1}]({2}) VALUES ({3})", tab.Schema, tab.Name, names, parameters);
            return statement;
        }
        private static string GetUpdateStatement(Table tab)
        {
            List<Column> cols = tab.Columns.FindAll(delegate(Column col) { return col.IsPrimaryKey; });
            List<Column> cols2 = tab.Columns.FindAll(delegate(Column col) { return !col.IsPrimaryKey; });
            string setClause = string.Empty;
            bool first = true;
            foreach (Column col in cols2)
            {
                if (first) first = false;
                else setClause += ", ";
                // The {0} placeholder is used twice, so the column name and its parameter name are
                // always identical.
                setClause += string.Format("[{0}] = @{0}", col.Name);
            }
            string whereClause = string.Empty;
            first = true;
            foreach (Column col in cols)
            {
                if (first) first = false;
                else whereClause += " AND";
                whereClause += string.Format(" [{0}] = @{0}", col.Name);
            }
            return string.Format("UPDATE [{0}].[{1}] SET {2} WHERE {3}", tab.Schema, tab.Name, setClause, whereClause);
        }

        /// <summary>
        /// Each key column becomes a fully qualified condition joined by AND. For a table with no
        /// primary key, the text ends at "WHERE ".
        /// </summary>
        public static string GetDeleteStatement(Table tab)
        {
            List<Column> cols = tab.Columns.FindAll(delegate(Column col) { return col.IsPrimaryKey; });
            string statement = string.Format("DELETE FROM [{0}].[{1}] WHERE ", tab.Schema, tab.Name);
            bool first = true;
            foreach (Column col in cols)
            {
                if (first) first = false;
                else
                {
                    statement += " AND";
                }
                statement += string.Format(" [{0}].[{1}].[{2}] = @{2}", tab.Schema, tab.Name, col.Name);
            }
            return statement;
        }


        public static void FillStatementsListView(ListView lvw, List<SqlStatement> statements)
        {
            FillStatementsListView(lvw, statements, false, false);
        }
        public static void FillStatementsListView(ListView lvw, List<SqlStatement> statements, bool defaultCheck)
        {
            FillStatementsListView(lvw, statements, defaultCheck, false);
        }
        /// <summary>
        /// With update false, every statement is appended, so repeated calls can add duplicates.
        /// With update true, an existing row whose tagged statement has the same Sql text is
        /// reused. That row's Tag is replaced by the new statement, and it is checked regardless of
        /// defaultCheck. Rows that match no incoming statement are left untouched.
        /// </summary>
        public static void FillStatementsListView(ListView lvw, List<SqlStatement> statements, bool defaultCheck, bool update)
        {
            foreach (SqlStatement statement in statements)
            {
                SqlStatement stat = null;
                bool found = false;
                if (update)
                {
                    foreach (ListViewItem item in lvw.Items)
                    {
                        // The cast requires every item in the list view to carry a SqlStatement in
                        // its Tag.
                        stat = (SqlStatement)item.Tag;
                        if (stat.Sql == statement.Sql)
                        {
                            item.Tag = statement;
                            item.Checked = true;
                            found = true;
                            break;
                        }
                    }
                }
                if (!found)
                {
                    AddStatementToListView(lvw, statement, defaultCheck);
                }
            }
        }

        /// <summary>
        /// The first column shows MethodName and the sub-item shows Sql. Tag keeps the statement
        /// object so callers can read it back from the row.
        /// </summary>
        public static void AddStatementToListView(ListView lvw, SqlStatement statement, bool defaultCheck)
        {
            ListViewItem item = new ListViewItem(statement.MethodName);
            item.Tag = statement;
            item.Checked = defaultCheck;
            item.SubItems.Add(statement.Sql);
            lvw.Items.Add(item);
        }

        public static void FillEntitiesListBox(ListBox lstEntities, List<Entity> entities)
        {
            // Clearing first makes the list show exactly the given entities. After Clear the count
            // is zero, so the following block always runs.
            lstEntities.Items.Clear();
            if (lstEntities.Items.Count == 0)
            {
                foreach (Entity ent in entities)
                {
                    lstEntities.Items.Add(ent);
                }
            }
            if (lstEntities.Items.Count > 0)
            {
                lstEntities.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Returns every combination of combSize items taken from list positions index onward, in
        /// position order. Each combination takes list[i] as its head and joins it to every
        /// (combSize−1)-combination drawn after i. For [A,B,C] with size 2 from index 0, this gives
        /// {A,B}, {A,C} and {B,C}.
        /// </summary>
        private static List<T[]> GetCombinations<T>(List<T> list, int combSize, int index)
        {
            List<T[]> set = new List<T[]>();
            if (combSize > 1)
            {
                int listSize = list.Count;
                // The upper bound leaves at least one element after position i for the shorter
                // tail combination.
                for (int i = index; i < listSize - 1; i++)
                {
                    List<T[]> tmpSet = GetCombinations<T>(list, combSize - 1, i + 1);
                    foreach (T[] item in tmpSet)
                    {
                        T[] newItem = new T[combSize];
                        newItem[0] = list[i];
                        for (int j = 0; j < combSize - 1; j++)
                        {
                            newItem[j + 1] = item[j];
                        }
                        set.Add(newItem);
                    }
                }
            }
            else
            {
                int listSize = list.Count;
                for (int i = index; i < listSize; i++)
                {
                    set.Add(new T[] { list[i] });
                }
            }
            return set;
        }

        /// <summary>
        /// For Input, Output and InputOutput, the parameter names are parsed from the SQL text.
        /// Each one gets a Variant provider type and an object CLR type, and no database is
        /// contacted. For ReturnValue, the discoverer describes the query's result set instead. Any
        /// other direction value returns null.
        /// </summary>
        public static List<Parameter> GetParameters(ConnectionStringSettings connectionSettings, string sql, System.Data.ParameterDirection parameterDirection)
        {
            List<Parameter> parameters = null;
            switch (parameterDirection)
            {
                case System.Data.ParameterDirection.Input:
                case System.Data.ParameterDirection.Output:
                case System.Data.ParameterDirection.InputOutput:
                    List<string> parms = SqlHelper.GetNamedParametersFromSql(sql);
                    parameters = new List<Parameter>();
                    foreach (string p in parms)
                    {
                        Parameter param = new Parameter();
                        // Every parsed parameter is marked Input, whichever of the three
                        // directions was requested.
                        param.Direction = System.Data.ParameterDirection.Input;
                        param.DBName = p;
                        param.DbDataType = new DbDataType();
                        param.DbDataType.ProviderType = DatabaseType.Variant;
                        param.DbDataType.Type = typeof(object);
                        parameters.Add(param);
                    }
                    return parameters;
                case System.Data.ParameterDirection.ReturnValue:
                    DbSchemaDiscoverer discoverer = new DbSchemaDiscoverer(connectionSettings);
                    return discoverer.DiscoverSqlResultSet(sql);
                default:
                    return null;
            }

        }

        /// <summary>
        /// Executes the SQL through a new discoverer. Nothing from the execution is returned to the
        /// caller.
        /// </summary>
        public static void RunSqlStatement(ConnectionStringSettings settings, string sql)
        {
            DbSchemaDiscoverer discoverer = new DbSchemaDiscoverer(settings);
            discoverer.RunSqlStatement(sql);
        }

        /// <summary>
        /// The cast requires every combo item to be a Table. The first item whose Fullname equals
        /// the name is returned, or null if there is none.
        /// </summary>
        public static Table FindTable(ComboBox cboTableView, string name)
        {
            foreach (Table tab in cboTableView.Items)
            {
                if (tab.Fullname == name) return tab;
            }
            return null;
        }

        /// <summary>
        /// Each list item is the object returned by ClonerHelper.CloneParameter, not the caller's
        /// Parameter instance.
        /// </summary>
        public static void FillParametersListBox(ListBoxEx lstParameters, List<Parameter> parameters)
        {
            foreach (Parameter parm in parameters)
            {
                lstParameters.Items.Add(ClonerHelper.CloneParameter(parm));
            }
        }

        /// <summary>
        /// Matches on the mapping's Property string and returns the first hit, or null if none
        /// matches.
        /// </summary>
        public static PropertyParameterMapping FindProperty(CheckedListBox lstMappings, string propertyName)
        {
            foreach (PropertyParameterMapping prop in lstMappings.Items)
            {
                if (prop.Property == propertyName)
                {
                    return prop;
                }
            }
            return null;
        }

        /// <summary>
        /// A parameter is only added when no existing mapping already names it. Both direction
        /// branches apply the same check, so ReturnValue and other parameters are treated alike.
        /// </summary>
        public static void FillParametersListBox(ListBoxEx lstParameters, CheckedListBox lstMappings, List<Parameter> parameters)
        {
            foreach (Parameter parm in parameters)
            {
                Parameter clone = ClonerHelper.CloneParameter(parm);
                if (parm.Direction == System.Data.ParameterDirection.ReturnValue)
                {
                    if (FindParameter(lstMappings, clone.Name) == null)
                    {
                        lstParameters.Items.Add(clone);
                    }
                }
                else
                {
                    if (FindParameter(lstMappings, clone.Name) == null)
                    {
                        lstParameters.Items.Add(clone);
                    }
                }
            }
        }

        /// <summary>
        /// Compares the mapping's Parameter string with the given name. This is the check used by
        /// FillParametersListBox to avoid listing a parameter that is already mapped.
        /// </summary>
        public static PropertyParameterMapping FindParameter(CheckedListBox lstMappings, string parameterName)
        {
            foreach (PropertyParameterMapping prop in lstMappings.Items)
            {
                if (prop.Parameter == parameterName)
                {
                    return prop;
                }
            }
            return null;
        }

        /// <summary>
        /// Moves every checked mapping back to its source lists. The property name goes back to the
        /// entities list, and the parameter instance goes back to the parameters list.
        /// </summary>
        public static void RemoveMappingItems(ListBoxEx entities, ListBoxEx parameters, CheckedListBox mappings)
        {
            // Removals are collected first and applied after the loop. Changing mappings.Items
            // while enumerating CheckedItems would make the enumerator throw.
            List<PropertyParameterMapping> removed = new List<PropertyParameterMapping>();
            foreach (PropertyParameterMapping prop in mappings.CheckedItems)
            {
                entities.Items.Add(prop.Property);
                parameters.Items.Add(prop.ParameterInstance);
                removed.Add(prop);
            }
            foreach (PropertyParameterMapping prop in removed)
            {
                mappings.Items.Remove(prop);
            }
            // Reselects the first remaining mapping. When none remain, the selection is left as
            // the control sets it.
            if (mappings.Items.Count > 0)
            {
                mappings.SelectedIndex = 0;
            }
        }
    }
}
