namespace Garrinia.SchemaDiscovery.DbObjects
{
    /// <summary>
    /// A view; it is a Table so that views go wherever tables go.
    /// </summary>
    public class View : Table
    {
    }
}
