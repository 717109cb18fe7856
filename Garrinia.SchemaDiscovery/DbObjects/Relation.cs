namespace Garrinia.SchemaDiscovery.DbObjects
{
    /// <summary>
    /// A relation between two tables; no discovery reaches relations yet.
    /// </summary>
    public class Relation
    {
    }
}
