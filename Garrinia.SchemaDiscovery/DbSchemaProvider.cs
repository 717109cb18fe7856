/*
 * Subclasses supply the factory and the per-database queries; this base owns the connection's
 * whole life. A new connection is made for each call and disposed right after the work returns, so
 * results must be complete by then and nothing is shared between calls.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using Garrinia.SchemaDiscovery.DbObjects;

namespace Garrinia.SchemaDiscovery
{
    /// <summary>
    /// Base of the schema providers: each public call opens a connection from the provider's
    /// factory, checks it with ValidateConnection and hands it to the provider's own method.
    /// </summary>
    public abstract class DbSchemaProvider
    {
        public abstract bool UseNamedParameters { get; }

        public abstract DbProviderFactory GetFactory();

        protected abstract List<Table> GetTablesFromDb(DbConnection connection);
        protected abstract List<View> GetViewsFromDb(DbConnection connection);
        protected abstract List<Procedure> GetProceduresFromDb(DbConnection connection);
        protected abstract List<Parameter> GetProceduresResultSetFromDb(DbConnection connection, Procedure procedure);
        protected abstract bool ValidateConnection(DbConnection connection);
        protected abstract List<Relation> GetRelationsFromDb(DbConnection connection);
        protected abstract List<Parameter> GetSqlResultSetFromDb(DbConnection connection, string sql);
        protected abstract void RunSqlStatementToDb(DbConnection connection, string sql);

        public string GetDatabaseName(string connectionString)
        {
            // Database is read after Open, while the connection is live.
            return Run(connectionString, connection => connection.Database);
        }

        public List<Table> GetTables(string connectionString)
        {
            return Run(connectionString, GetTablesFromDb);
        }

        public List<View> GetViews(string connectionString)
        {
            return Run(connectionString, GetViewsFromDb);
        }

        public List<Parameter> GetSqlResultSet(string connectionString, string sql)
        {
            return Run(connectionString, connection => GetSqlResultSetFromDb(connection, sql));
        }

        public void RunSqlStatement(string connectionString, string sql)
        {
            // Run needs a result type, so the void call is wrapped in a lambda whose true result
            // is discarded.
            Run(connectionString, connection => { RunSqlStatementToDb(connection, sql); return true; });
        }

        private T Run<T>(string connectionString, Func<DbConnection, T> work)
        {
            using (DbConnection connection = GetFactory().CreateConnection())
            {
                // Validation comes before the connection string is set and before Open, so
                // ValidateConnection sees a closed connection with no connection string; a false
                // result throws ArgumentException without opening anything.
                if (!ValidateConnection(connection))
                    throw new ArgumentException("The factory gave a connection this provider cannot use.");
                connection.ConnectionString = connectionString;
                // A failure to open goes to the caller; the using block still disposes the
                // connection.
                connection.Open();
                // The using block disposes the connection as soon as work returns or throws, so
                // work must read everything it needs before returning.
                return work(connection);
            }
        }
    }
}
