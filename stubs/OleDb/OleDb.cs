/*
 * Stand-in for System.Data.OleDb's OleDbFactory and OleDbConnection: there is no OLE DB provider
 * on Linux, so the connection hands the work on to SQLite through Mono.Data.Sqlite. The OLE DB
 * connection string's Data Source names the SQLite file. Only the members the schema provider
 * calls are here; schema answers come back in the OLE DB shape the provider asks for.
 */
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbFactory : DbProviderFactory
    {
        public static readonly OleDbFactory Instance = new OleDbFactory();

        public override DbConnection CreateConnection()
        {
            return new OleDbConnection();
        }
    }

    public sealed class OleDbConnection : DbConnection
    {
        private readonly SqliteConnection _inner = new SqliteConnection();
        private string _connectionString;
        private string _file;

        public override string ConnectionString
        {
            get { return _connectionString; }
            set
            {
                DbConnectionStringBuilder builder = new DbConnectionStringBuilder { ConnectionString = value };
                object file;
                _file = builder.TryGetValue("Data Source", out file) ? (string)file : null;
                _connectionString = value;
                // A missing file is an error, as it is for OLE DB, instead of a new empty database.
                _inner.ConnectionString = "Data Source=" + _file + ";FailIfMissing=True";
            }
        }

        public override string Database
        {
            get { return Path.GetFileNameWithoutExtension(_file); }
        }

        public override string DataSource
        {
            get { return _file; }
        }

        public override string ServerVersion
        {
            get { return _inner.ServerVersion; }
        }

        public override ConnectionState State
        {
            get { return _inner.State; }
        }

        public override void Open()
        {
            _inner.Open();
        }

        public override void Close()
        {
            _inner.Close();
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException();
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return _inner.BeginTransaction(isolationLevel);
        }

        protected override DbCommand CreateDbCommand()
        {
            return _inner.CreateCommand();
        }

        /// <summary>
        /// SQLite's own collections, with its table type "table" answered as OLE DB's "TABLE", its
        /// catalog ("main") as the schema, and foreign keys named FK_TABLE_NAME / FK_COLUMN_NAME.
        /// </summary>
        public override DataTable GetSchema(string collectionName, string[] restrictionValues)
        {
            string[] restrictions = restrictionValues == null ? new string[0] : (string[])restrictionValues.Clone();
            if (restrictions.Length > 3 && restrictions[3] == "TABLE") restrictions[3] = "table";
            DataTable schema = _inner.GetSchema(collectionName, restrictions);
            foreach (DataColumn column in schema.Columns) column.ReadOnly = false;
            foreach (DataRow row in schema.Rows)
            {
                if (schema.Columns.Contains("TABLE_TYPE") && "table".Equals(row["TABLE_TYPE"]))
                    row["TABLE_TYPE"] = "TABLE";
                if (schema.Columns.Contains("TABLE_SCHEMA") && row["TABLE_SCHEMA"] is DBNull)
                    row["TABLE_SCHEMA"] = row["TABLE_CATALOG"];
            }
            if (schema.Columns.Contains("FKEY_FROM_COLUMN"))
            {
                schema.Columns["TABLE_NAME"].ColumnName = "FK_TABLE_NAME";
                schema.Columns["FKEY_FROM_COLUMN"].ColumnName = "FK_COLUMN_NAME";
            }
            return schema;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) _inner.Dispose();
            base.Dispose(disposing);
        }
    }
}
