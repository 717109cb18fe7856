using System.Data;

namespace Garrinia.SchemaDiscovery.DbObjects
{
    /// <summary>
    /// A statement's parameter or result column. DBName is the name in the SQL text ("@Id");
    /// Name is the plain name, and falls back to DBName without its "@" when it was not set.
    /// </summary>
    public class Parameter
    {
        private string _name;

        public string Name
        {
            get { return _name ?? (DBName == null ? null : DBName.TrimStart('@')); }
            set { _name = value; }
        }

        public string DBName { get; set; }
        public DbDataType DbDataType { get; set; }
        public ParameterDirection Direction { get; set; }
    }
}
