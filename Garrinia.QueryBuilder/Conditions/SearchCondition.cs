/*
 * Declares the condition type that JoinReference stores in its Condition property.
 */
namespace Garrinia.QueryBuilder.Conditions
{
    public class SearchCondition
    {
    }
}
