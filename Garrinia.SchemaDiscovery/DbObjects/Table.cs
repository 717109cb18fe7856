using System.Collections.Generic;

namespace Garrinia.SchemaDiscovery.DbObjects
{
    /// <summary>
    /// A base table of the database with its columns; Fullname is "schema.name".
    /// </summary>
    public class Table
    {
        public string Name { get; set; }
        public string Schema { get; set; }
        public string Fullname { get; set; }

        private readonly List<Column> _columns = new List<Column>();

        public List<Column> Columns
        {
            get { return _columns; }
        }
    }
}
