/*
 * Reads tables and views from an OLE DB connection into the library's table, view and column
 * objects, and describes the result columns of any SQL text. Tables and views are listed from
 * GetSchema rows. For each one, ReadObject builds a SELECT of it and GetResultSchema executes that
 * query with SchemaOnly and KeyInfo, so names, types and key flags come from the reader's schema
 * table rather than from data rows. ReadColumn and ReadDataType map each schema row, and
 * GetSqlResultSetFromDb reuses the same path for arbitrary statements.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;

using Garrinia.SchemaDiscovery.OleDb.DbObjects.OleDb;
using Garrinia.SchemaDiscovery.OleDb.DbObjects;

using System.Data.OleDb;
using System.Data;
using Garrinia.SchemaDiscovery.DbObjects;
using Garrinia.SchemaDiscovery.CommonHelpers;

namespace Garrinia.SchemaDiscovery.OleDb
{
    /// <summary>
    /// Schema provider for OLE DB sources; it accepts only OleDbConnection instances and reports
    /// the unsupported object kinds (procedures, relations) by throwing.
    /// </summary>
    public class OleDbSchemaProvider : DbSchemaProvider
    {
        public override bool UseNamedParameters
        {
            get { return false; }
        }

        public override DbProviderFactory GetFactory()
        {
            return System.Data.OleDb.OleDbFactory.Instance;
        }

        protected override List<Table> GetTablesFromDb(DbConnection connection)
        {
            // The as cast yields null for any other connection type, so a null argument and a
            // wrong type raise the same ArgumentException.
            OleDbConnection conn = connection as OleDbConnection;
            if (conn == null)
                throw new ArgumentException("Connection object is null or not a valid OleDbConnection object",
                                            "connection");

            List<Table> retValue = new List<Table>();

            // The Tables collection takes catalog, schema, table name and type restrictions in
            // that order; only the type is set, so rows of other types such as views are left out.
            string[] restrictions = new string[] { null, null, null, "TABLE" };
            DataTable schema = conn.GetSchema("Tables", restrictions);
            // Fetched once and scanned for every column of every table, rather than queried per
            // table.
            DataTable foreignKeys = conn.GetSchema("ForeignKeys", null);

            foreach (DataRow row in schema.Rows)
            {
                OleDbTable table = new OleDbTable();
                // The lambda captures this iteration's table, so each column it creates is bound
                // to the table being read.
                ReadObject(conn, table, row, () => new OleDbColumn(table), foreignKeys);
                retValue.Add(table);
            }
            return retValue;
        }

        /// <summary>
        /// Like the result-set and statement methods, this relies on the base class having checked
        /// the connection with ValidateConnection.
        /// </summary>
        protected override List<View> GetViewsFromDb(DbConnection connection)
        {
            List<View> retValue = new List<View>();
            foreach (DataRow row in connection.GetSchema("Views", null).Rows)
            {
                OleDbView view = new OleDbView();
                // No foreign key table is passed, so view columns are never marked as foreign
                // keys.
                ReadObject(connection, view, row, () => new OleDbColumn(view), null);
                retValue.Add(view);
            }
            return retValue;
        }

        /// <summary>
        /// Names a table or view after its schema row and adds its columns, read from the result
        /// schema of a SELECT of it; a column is a foreign key when foreignKeys names it.
        /// </summary>
        private static void ReadObject(DbConnection connection, Table table, DataRow row,
            Func<OleDbColumn> newColumn, DataTable foreignKeys)
        {
            table.Name = (string)row["TABLE_NAME"];
            // The as cast turns DBNull into null, and a null schema formats as empty text: schema
            // null with name Orders gives Fullname ".Orders" and the query SELECT * FROM
            // [].[Orders].
            table.Schema = row["TABLE_SCHEMA"] as string;
            table.Fullname = table.Schema + "." + table.Name;
            // Brackets quote the names so that spaces are allowed; the query is only executed
            // schema-only.
            string sql = string.Format("SELECT * FROM [{0}].[{1}]", table.Schema, table.Name);
            foreach (DataRow columnRow in GetResultSchema(connection, sql).Rows)
            {
                OleDbColumn column = newColumn();
                ReadColumn(column, columnRow);
                if (foreignKeys != null)
                {
                    foreach (DataRow fk in foreignKeys.Rows)
                    {
                        // Matches on table and column name only; a DBNull cell never equals a
                        // string, and repeated hits just set the flag again.
                        if (table.Name.Equals(fk["FK_TABLE_NAME"]) && column.Name.Equals(fk["FK_COLUMN_NAME"]))
                            column.IsForeignKey = true;
                    }
                }
                table.Columns.Add(column);
            }
        }

        /// <summary>
        /// The result columns of a statement, read without running it; each named parameter of the
        /// text is bound to NULL so that the statement can be prepared.
        /// </summary>
        private static DataTable GetResultSchema(DbConnection connection, string sql)
        {
            // The command and reader are disposed before returning, while the returned DataTable
            // stays usable.
            using (DbCommand command = connection.CreateCommand())
            {
                command.CommandText = sql;
                // With no named parameters found in the text, no parameters are added.
                foreach (string name in SqlHelper.GetNamedParametersFromSql(sql))
                {
                    DbParameter parameter = command.CreateParameter();
                    parameter.ParameterName = name;
                    parameter.Value = DBNull.Value;
                    command.Parameters.Add(parameter);
                }
                // SchemaOnly returns column metadata without rows, and KeyInfo fills the IsKey and
                // IsUnique flags that ReadColumn reads.
                using (DbDataReader reader = command.ExecuteReader(CommandBehavior.SchemaOnly | CommandBehavior.KeyInfo))
                {
                    // Key information brings hidden key columns that the statement does not return.
                    DataTable schema = reader.GetSchemaTable();
                    // Select returns an array snapshot, so rows can be removed while iterating it;
                    // removing during a foreach over schema.Rows itself would throw.
                    foreach (DataRow row in schema.Select("IsHidden = true")) schema.Rows.Remove(row);
                    return schema;
                }
            }
        }

        private static void ReadColumn(Column column, DataRow row)
        {
            column.Name = (string)row["ColumnName"];
            column.DbDataType = ReadDataType(row);
            // true.Equals gives true only for a boxed true, so false and DBNull both read as an
            // unset flag.
            column.IsNullable = true.Equals(row["AllowDBNull"]);
            column.IsReadOnly = true.Equals(row["IsReadOnly"]);
            column.IsIdentity = true.Equals(row["IsAutoIncrement"]);
            column.IsPrimaryKey = true.Equals(row["IsKey"]);
            column.IsUnique = true.Equals(row["IsUnique"]);
        }

        /// <summary>
        /// The ProviderType column of a result schema carries the System.Data.DbType code, which
        /// DatabaseType mirrors.
        /// </summary>
        private static DbDataType ReadDataType(DataRow row)
        {
            OleDbDbDataType type = new OleDbDbDataType();
            // A DBNull in DataType makes this cast throw.
            type.Type = (Type)row["DataType"];
            type.ProviderType = (DatabaseType)Convert.ToInt32(row["ProviderType"]);
            // A missing size, precision or scale reads as 0; for example, an integer column with a
            // DBNull NumericScale gets Scale 0.
            type.Size = row["ColumnSize"] is DBNull ? 0 : Convert.ToInt32(row["ColumnSize"]);
            type.Precision = row["NumericPrecision"] is DBNull ? (short)0 : Convert.ToInt16(row["NumericPrecision"]);
            type.Scale = row["NumericScale"] is DBNull ? (short)0 : Convert.ToInt16(row["NumericScale"]);
            return type;
        }

        protected override List<Procedure> GetProceduresFromDb(DbConnection connection)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        protected override List<Parameter> GetProceduresResultSetFromDb(DbConnection connection, Procedure procedure)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        protected override bool ValidateConnection(DbConnection connection)
        {
            // A plain type test, so a null connection gives false.
            return connection is OleDbConnection;
        }

        protected override List<Relation> GetRelationsFromDb(DbConnection connection)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        protected override List<Parameter> GetSqlResultSetFromDb(DbConnection connection, string sql)
        {
            List<Parameter> retValue = new List<Parameter>();
            foreach (DataRow row in GetResultSchema(connection, sql).Rows)
            {
                // Qualified because both imported namespaces declare an OleDbParameter, and the
                // library's own class is meant here.
                Parameter parameter = new DbObjects.OleDb.OleDbParameter();
                // Both Name and DBName take the result column name.
                parameter.Name = parameter.DBName = (string)row["ColumnName"];
                parameter.DbDataType = ReadDataType(row);
                // Each result column is reported as a ReturnValue parameter, marking it as an
                // output of the statement rather than an input.
                parameter.Direction = ParameterDirection.ReturnValue;
                retValue.Add(parameter);
            }
            return retValue;
        }

        protected override void RunSqlStatementToDb(DbConnection connection, string sql)
        {
            using (DbCommand command = connection.CreateCommand())
            {
                command.CommandText = sql;
                // No parameters are bound, and the affected-row count is discarded.
                command.ExecuteNonQuery();
            }
        }

    }
}
