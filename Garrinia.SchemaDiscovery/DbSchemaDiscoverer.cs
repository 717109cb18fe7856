/*
 * Picks a schema provider once from the settings' provider name, then passes each request to it
 * along with the settings' connection string. The provider opens its own connection for each call,
 * so no connection is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using Garrinia.SchemaDiscovery.DbObjects;
using Garrinia.SchemaDiscovery.OleDb;

namespace Garrinia.SchemaDiscovery
{
    /// <summary>
    /// Discovers the schema of the database named by connection settings, through the provider
    /// that the settings' ProviderName chooses.
    /// </summary>
    public class DbSchemaDiscoverer
    {
        private readonly ConnectionStringSettings _settings;
        private readonly DbSchemaProvider _provider;

        public DbSchemaDiscoverer(ConnectionStringSettings settings)
        {
            if (settings == null) throw new ArgumentNullException("settings");
            _settings = settings;
            // Only "System.Data.OleDb" is matched; any other name, null included, throws
            // NotSupportedException, so a constructed object always has a provider.
            switch (settings.ProviderName)
            {
                case "System.Data.OleDb":
                    _provider = new OleDbSchemaProvider();
                    break;
                default:
                    throw new NotSupportedException("No schema provider for '" + settings.ProviderName + "'.");
            }
        }

        public string DatabaseName
        {
            // Reading this property opens a connection each time.
            get { return _provider.GetDatabaseName(_settings.ConnectionString); }
        }

        public List<Table> DiscoverTables()
        {
            return _provider.GetTables(_settings.ConnectionString);
        }

        public List<View> DiscoverViews()
        {
            return _provider.GetViews(_settings.ConnectionString);
        }

        public List<Parameter> DiscoverSqlResultSet(string sql)
        {
            return _provider.GetSqlResultSet(_settings.ConnectionString, sql);
        }

        /// <summary>
        /// Runs the text for its effect only; nothing is returned.
        /// </summary>
        public void RunSqlStatement(string sql)
        {
            _provider.RunSqlStatement(_settings.ConnectionString, sql);
        }
    }
}
