/*
 * Assembles SELECT text in a fixed order: the keyword, an optional quantifier, the comma-separated
 * select-list items, then a FROM clause listing the table references. The constructor creates both
 * collections, and they are exposed only through getters, so callers fill them in place before
 * calling GenerateQuery.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Garrinia.QueryBuilder.Specifications;

namespace Garrinia.QueryBuilder.Statements
{
    /// <summary>
    /// Builds SELECT text from the quantifier, the select list and the table references.
    /// </summary>
    public class SelectQueryStatement : QueryStatement
    {
        public SelectQueryStatement()
        {
            _selectList = new SelectQueryList();
            _tableReferences = new List<TableReference>();
        }

        private SelectQueryList _selectList;

        public SelectQueryList SelectList
        {
            get { return _selectList; }
        }

        /// <summary>
        /// An unset field holds DISTINCT, the enum's zero value, so a new statement emits "SELECT
        /// DISTINCT" until Quantifier is changed.
        /// </summary>
        private SelectQueryQuantifier _quantifier;

        public SelectQueryQuantifier Quantifier
        {
            get { return _quantifier; }
            set { _quantifier = value; }
        }

        private List<TableReference> _tableReferences;

        public List<TableReference> TableReferences
        {
            get { return _tableReferences; }
        }

        public override string GenerateQuery()
        {
            StringBuilder sb = new StringBuilder("SELECT ");

            switch (_quantifier)
            {
                case SelectQueryQuantifier.DISTINCT:
                    sb.Append("DISTINCT ");
                    break;
                case SelectQueryQuantifier.ALL:
                    sb.Append("ALL ");
                    break;
                case SelectQueryQuantifier.NONE:
                default:
                    break;
            }

            sb.Append(string.Join(QueryConstants.COMMA + QueryConstants.SPACE,
                _selectList.Select(item => item.GenerateInternal())));
            // The space before FROM is added only when items were listed; with an empty list and
            // one reference t the result is "SELECT FROM t".
            if (_selectList.Count > 0) sb.Append(QueryConstants.SPACE);

            // The first reference gets the FROM prefix and later ones get commas, so references t
            // and u give "FROM t, u".
            bool isFirst = true;
            foreach (var tableReference in TableReferences)
            {
                if (isFirst)
                    sb.Append("FROM ");
                else
                    sb.Append(", ");
                isFirst = false;
                sb.Append(tableReference.GenerateInternal());
            }

            // With no table references the result is just "SELECT " plus any quantifier and list.
            return sb.ToString();
        }
    }
    
    /// <summary>
    /// Member order matters: DISTINCT is the zero value and therefore the default.
    /// </summary>
    public enum SelectQueryQuantifier
    {
        DISTINCT,
        ALL,
        NONE
    }
}
