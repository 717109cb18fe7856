/*
 * An OLE DB parameter with no members beyond Parameter.
 */
using Garrinia.SchemaDiscovery.DbObjects;
using Garrinia.SchemaDiscovery.OleDb.DbObjects.OleDb;

namespace Garrinia.SchemaDiscovery.OleDb.DbObjects.OleDb
{
    public class OleDbParameter : Parameter
    {
    }
}
