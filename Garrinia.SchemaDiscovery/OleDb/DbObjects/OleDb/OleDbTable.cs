/*
 * An OLE DB table with no members beyond Table.
 */
using Garrinia.SchemaDiscovery.DbObjects;
using Garrinia.SchemaDiscovery.OleDb.DbObjects.OleDb;

namespace Garrinia.SchemaDiscovery.OleDb.DbObjects.OleDb
{
    public class OleDbTable : Table
    {
    }
}
