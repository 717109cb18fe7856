/*
 * An OLE DB view with no members beyond View.
 */
using Garrinia.SchemaDiscovery.DbObjects;
using Garrinia.SchemaDiscovery.OleDb.DbObjects.OleDb;

namespace Garrinia.SchemaDiscovery.OleDb.DbObjects.OleDb
{
    public class OleDbView : View
    {
    }
}
