/*
 * A column bound at construction to its owning OLE DB table or view, which it passes to the base
 * Column constructor.
 */
using Garrinia.SchemaDiscovery.DbObjects;
using Garrinia.SchemaDiscovery.OleDb.DbObjects.OleDb;

namespace Garrinia.SchemaDiscovery.OleDb.DbObjects.OleDb
{
    public class OleDbColumn : Column
    {
        public OleDbColumn(OleDbTable table)
            : base(table) { }
        public OleDbColumn(OleDbView view)
            : base(view) { }
    }
}
