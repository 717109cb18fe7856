using System.Collections.Generic;

namespace Garrinia.QueryBuilder.Statements
{
    /// <summary>
    /// Holds the select-list items in order; SelectQueryStatement renders them separated by ", ".
    /// </summary>
    public class SelectQueryList : List<SelectQueryListItem>
    {
    }
}
