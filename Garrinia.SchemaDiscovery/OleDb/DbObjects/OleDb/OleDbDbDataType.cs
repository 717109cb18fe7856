/*
 * An OLE DB data type with no members beyond DbDataType.
 */
using Garrinia.SchemaDiscovery.DbObjects;

namespace Garrinia.SchemaDiscovery.OleDb.DbObjects.OleDb
{
    public class OleDbDbDataType : DbDataType
    {
    }
}
