namespace Garrinia.SchemaDiscovery.DbObjects
{
    /// <summary>
    /// A column of the table or view it was built for.
    /// </summary>
    public class Column
    {
        public Column(Table table)
        {
            Table = table;
        }

        public Table Table { get; private set; }
        public string Name { get; set; }
        public DbDataType DbDataType { get; set; }
        public bool IsNullable { get; set; }
        public bool IsReadOnly { get; set; }
        public bool IsIdentity { get; set; }
        public bool IsPrimaryKey { get; set; }
        public bool IsForeignKey { get; set; }
        public bool IsUnique { get; set; }
    }
}
