/*
 * Base type for each FROM-clause item, rendered through GeneratorItem.
 */
namespace Garrinia.QueryBuilder.Statements
{
    public abstract class TableReference : GeneratorItem
    {
    }
}
