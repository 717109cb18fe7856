namespace Garrinia.QueryBuilder.Statements
{
    /// <summary>
    /// Holds select-list items; it currently has no members and renders nothing.
    /// </summary>
    public class SelectQueryList
    {
    }
}
