/*
 * Renders select-list entries as text, either a whole-table wildcard or an expression with an
 * optional alias. SelectQueryStatement joins these entries with commas.
 */
namespace Garrinia.QueryBuilder.Statements
{
    public abstract class SelectQueryListItem : GeneratorItem
    {
    }

    public class TableSelectQueryListItem : SelectQueryListItem
    {
        private string _tableName;

        public string TableName
        {
            get { return _tableName; }
            set { _tableName = value; }
        } 

        protected override string Generate()
        {
            // Table "orders" renders as "orders.*", with no quoting or escaping.
            return _tableName + ".*";
        }
    }

    public class ColumnSelectQueryListItem : SelectQueryListItem
    {
        private string _valueExpression;

        public string ValueExpression
        {
            get { return _valueExpression; }
            set { _valueExpression = value; }
        }
        
        private string _alias;

        public string Alias
        {
            get { return _alias; }
            set { _alias = value; }
        }

        protected override string Generate()
        {
            // A null or empty alias is omitted: "SUM(x)" with alias "total" gives "SUM(x) AS
            // total", and without one just "SUM(x)".
            return ValueExpression + (string.IsNullOrEmpty(_alias) ? string.Empty : " AS " + _alias);
        }
    }
}
