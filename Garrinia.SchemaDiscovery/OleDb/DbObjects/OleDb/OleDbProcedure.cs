/*
 * An OLE DB procedure with no members beyond Procedure.
 */
using Garrinia.SchemaDiscovery.DbObjects;
using Garrinia.SchemaDiscovery.OleDb.DbObjects.OleDb;

namespace Garrinia.SchemaDiscovery.OleDb.DbObjects.OleDb
{
    public class OleDbProcedure : Procedure
    {
    }
}
