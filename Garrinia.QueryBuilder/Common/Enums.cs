/*
 * Defines the choices for sort direction, top-row limiting mode and join kind used by
 * query-building types.
 */
namespace Garrinia.QueryBuilder.Common
{
    public enum Sort
    {
        Ascending,
        Descending,
        None
    };
    public enum TopFilter
    {
        None,
        Count,
        Percent
    };
    public enum JoinType
    {
        Inner,
        Full,
        Right,
        Left
    };
}
