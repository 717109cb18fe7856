/*
 * Defines the statement base whose GenerateQuery returns the full query text.
 */
namespace Garrinia.QueryBuilder
{
    public abstract class QueryStatement
    {
        public abstract string GenerateQuery();
    }
}
