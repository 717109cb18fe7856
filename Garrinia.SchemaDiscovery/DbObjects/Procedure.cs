namespace Garrinia.SchemaDiscovery.DbObjects
{
    /// <summary>
    /// A stored procedure; no discovery reaches procedures yet.
    /// </summary>
    public class Procedure
    {
    }
}
