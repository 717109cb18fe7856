/*
 * Holds SQL punctuation and keyword strings; SelectQueryStatement joins its list items with COMMA
 * followed by SPACE.
 */
namespace Garrinia.QueryBuilder.Specifications
{
    class QueryConstants
    {
        public const string ASTERIKS = "*";
        public const string PERIOD = ".";
        public const string LEFTPARENT = "(";
        public const string RIGHTPARENT = ")";
        public const string COMMA = ",";
        public const string AS = "AS";
        public const string SPACE = " ";
        
    }
}
