using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Garrinia.SchemaDiscovery.CommonHelpers
{
    public static class SqlHelper
    {
        /// <summary>
        /// The @-named parameters of a SQL text, each once, in the order they first appear;
        /// "@@" system names are not parameters.
        /// </summary>
        public static List<string> GetNamedParametersFromSql(string sql)
        {
            List<string> names = new List<string>();
            foreach (Match match in Regex.Matches(sql ?? string.Empty, @"(?<![@\w])@\w+"))
            {
                if (!names.Contains(match.Value)) names.Add(match.Value);
            }
            return names;
        }
    }
}
