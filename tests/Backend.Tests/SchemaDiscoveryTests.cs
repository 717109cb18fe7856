/*
 * Tests the schema discoverer against a freshly built SQLite database, and provides
 * SampleDatabase, which the wizard page tests also use. Each call creates a new empty database
 * file and fills it by running sample.sql through the discoverer, so a test that drops tables
 * leaves the other tests' databases untouched. The tests check table, view and column discovery,
 * result-set columns of a parameterised query, error handling and named-parameter extraction.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using Garrinia.SchemaDiscovery;
using Garrinia.SchemaDiscovery.CommonHelpers;
using Garrinia.SchemaDiscovery.DbObjects;
using Xunit;

namespace Backend.Tests
{
    public class SchemaDiscoveryTests
    {
        /// <summary>
        /// OLE DB settings for a new SQLite file made from examples/sample.sql through the
        /// discoverer itself.
        /// </summary>
        internal static ConnectionStringSettings SampleDatabase()
        {
            // The database name asserted later ("sample") matches this file name without its
            // extension.
            string file = Path.Combine(CodeDomProgramsTests.NewFolder(), "sample.db");
            // A zero-length file is written so that the path exists before the discoverer first
            // opens it.
            File.WriteAllBytes(file, new byte[0]);
            ConnectionStringSettings settings = new ConnectionStringSettings(
                "Sample", "Provider=SQLite;Data Source=" + file, "System.Data.OleDb");
            // The discoverer under test also builds the schema. The script is read from the test
            // binaries' base directory, so sample.sql must be copied there.
            new DbSchemaDiscoverer(settings).RunSqlStatement(
                File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample.sql")));
            return settings;
        }

        /// <summary>
        /// List.Find returns null when no column has that name, so a misspelled name surfaces as a
        /// NullReferenceException rather than as an assertion failure.
        /// </summary>
        static Column Col(Table table, string name)
        {
            return table.Columns.Find(c => c.Name == name);
        }

        [Fact]
        public void DiscoversTablesViewsColumnsAndKeys()
        {
            DbSchemaDiscoverer discoverer = new DbSchemaDiscoverer(SampleDatabase());

            Assert.Equal("sample", discoverer.DatabaseName);
            List<Table> tables = discoverer.DiscoverTables();
            // The tables are expected in this exact order, and the indexes 0 and 2 used below rely
            // on it.
            Assert.Equal(new[] { "main.Customer", "main.Product", "main.OrderLine" }, tables.ConvertAll(t => t.Fullname));

            Table customer = tables[0];
            Column id = Col(customer, "Id");
            Assert.True(id.IsPrimaryKey && id.IsIdentity && !id.IsNullable);
            Assert.Equal(typeof(long), id.DbDataType.Type);
            Assert.Equal(DatabaseType.Int64, id.DbDataType.ProviderType);
            Column name = Col(customer, "Name");
            Assert.True(!name.IsNullable && !name.IsPrimaryKey && !name.IsIdentity);
            Assert.Equal(50, name.DbDataType.Size);
            Assert.True(Col(customer, "Email").IsNullable);
            Column balance = Col(customer, "Balance");
            Assert.Equal(typeof(decimal), balance.DbDataType.Type);
            Assert.Equal(10, balance.DbDataType.Precision);
            Assert.Equal(2, balance.DbDataType.Scale);

            Table lines = tables[2];
            // The composite key must come back in column order, OrderId before Line.
            Assert.Equal(new[] { "OrderId", "Line" }, lines.Columns.FindAll(c => c.IsPrimaryKey).ConvertAll(c => c.Name));
            Assert.Equal(new[] { "CustomerId", "ProductCode" }, lines.Columns.FindAll(c => c.IsForeignKey).ConvertAll(c => c.Name));
            // Each column refers back to the very Table instance that holds it, not to a copy.
            Assert.Same(lines, Col(lines, "Line").Table);

            List<View> views = discoverer.DiscoverViews();
            Assert.Single(views);
            Assert.Equal("main.CustomerOrders", views[0].Fullname);
            Assert.Equal(new[] { "Name", "OrderId", "Quantity" }, views[0].Columns.ConvertAll(c => c.Name));
        }

        [Fact]
        public void ReadsResultColumnsOfAStatementWithParameters()
        {
            DbSchemaDiscoverer discoverer = new DbSchemaDiscoverer(SampleDatabase());

            // The statement has an @Id parameter with no value, so the result columns must be read
            // without executing against real data.
            List<Parameter> columns = discoverer.DiscoverSqlResultSet(
                "SELECT Name, Balance * 2 AS Doubled FROM [main].[Customer] WHERE Id = @Id");

            // Name takes the alias ("Doubled") for a computed column, while DBName keeps the
            // source column name.
            Assert.Equal(new[] { "Name", "Doubled" }, columns.ConvertAll(p => p.Name));
            Assert.Equal("Name", columns[0].DBName);
            Assert.All(columns, p => Assert.Equal(ParameterDirection.ReturnValue, p.Direction));
            Assert.Equal(typeof(string), columns[0].DbDataType.Type);
        }

        [Fact]
        public void RunStatementChangesDataAndReportsErrors()
        {
            DbSchemaDiscoverer discoverer = new DbSchemaDiscoverer(SampleDatabase());

            discoverer.RunSqlStatement("DROP TABLE Product");
            // Dropping Product through the same discoverer leaves two tables on the next
            // discovery.
            Assert.Equal(2, discoverer.DiscoverTables().Count);
            Assert.ThrowsAny<Exception>(() => discoverer.RunSqlStatement("UPDATE Nowhere SET x = 1"));
            // A bad path is accepted by the constructor and only fails once discovery opens the
            // connection.
            Assert.ThrowsAny<Exception>(() => new DbSchemaDiscoverer(new ConnectionStringSettings(
                "Missing", "Data Source=/nonexistent/none.db", "System.Data.OleDb")).DiscoverTables());
            // Any provider other than System.Data.OleDb is rejected already in the constructor.
            Assert.Throws<NotSupportedException>(() => new DbSchemaDiscoverer(new ConnectionStringSettings(
                "Other", "Data Source=x", "System.Data.SqlClient")));
        }

        [Fact]
        public void NamedParametersAreFoundOnceInOrder()
        {
            // @@IDENTITY is not taken as a parameter, and a name that repeats (@Id, @Name) is
            // reported once, in order of first appearance.
            Assert.Equal(new[] { "@Id", "@Name" }, SqlHelper.GetNamedParametersFromSql(
                "SELECT @@IDENTITY, a FROM t WHERE Id = @Id AND (Name = @Name OR Alias = @Name) OR x=@Id").ToArray());
            Assert.Empty(SqlHelper.GetNamedParametersFromSql("SELECT 1"));
        }
    }
}
