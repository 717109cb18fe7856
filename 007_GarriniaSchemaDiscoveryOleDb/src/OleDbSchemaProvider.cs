using System;
using System.Collections.Generic;
using System.Data.Common;

using Garrinia.SchemaDiscovery.OleDb.DbObjects.OleDb;
using Garrinia.SchemaDiscovery.OleDb.DbObjects;

using System.Data.OleDb;
using System.Data;
using Garrinia.SchemaDiscovery.DbObjects;

namespace Garrinia.SchemaDiscovery.OleDb
{
    /// <summary>
    /// Schema provider for OLE DB sources; it accepts only OleDbConnection instances and reports
    /// the unsupported object kinds by throwing.
    /// </summary>
    public class OleDbSchemaProvider : DbSchemaProvider
    {
        /// <summary>
        /// OLE DB binds parameters by position through "?" placeholders, so parameter names are
        /// never used for matching.
        /// </summary>
        public override bool UseNamedParameters
        {
            get { return false; }
        }

        /// <summary>
        /// The shared OleDbFactory singleton creates the connections and commands that this
        /// provider later checks for in ValidateConnection.
        /// </summary>
        public override DbProviderFactory GetFactory()
        {
            return System.Data.OleDb.OleDbFactory.Instance;
        }

        protected override List<Table> GetTablesFromDb(DbConnection connection)
        {
            // A failed cast and a null argument both leave conn null, so both cases raise the same
            // ArgumentException.
            OleDbConnection conn = connection as OleDbConnection;
            if (conn == null)
                throw new ArgumentException("Connection object is null or not a valid OleDbConnection object",
                                            "connection");

            List<Table> retValue = new List<Table>();

            // The OLE DB "Tables" restrictions are catalog, schema, table name and table type; the
            // nulls leave the first three open, and the type entry keeps only base tables.
            string[] restrictions = new string[] { null, null, null, "BASE TABLE" };
            DataTable schema = conn.GetSchema("Tables", restrictions);

            return null;
        }



        protected override List<View> GetViewsFromDb(DbConnection connection)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        protected override List<Procedure> GetProceduresFromDb(DbConnection connection)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        protected override List<Parameter> GetProceduresResultSetFromDb(DbConnection connection, Procedure procedure)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Only OleDbConnection instances pass this check, including derived types; a null
        /// connection fails it.
        /// </summary>
        protected override bool ValidateConnection(DbConnection connection)
        {
            return connection is OleDbConnection;
        }

        protected override List<Relation> GetRelationsFromDb(DbConnection connection)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        protected override List<Parameter> GetSqlResultSetFromDb(DbConnection connection, string sql)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        protected override void RunSqlStatementToDb(DbConnection connection, string sql)
        {
            throw new Exception("The method or operation is not implemented.");
        }

    }
}
