using System;

namespace Garrinia.SchemaDiscovery.DbObjects
{
    /// <summary>
    /// The CLR type and the provider's view of a column's or parameter's type.
    /// </summary>
    public class DbDataType
    {
        public Type Type { get; set; }
        public DatabaseType ProviderType { get; set; }
        public int Size { get; set; }
        public short Precision { get; set; }
        public short Scale { get; set; }
    }
}
