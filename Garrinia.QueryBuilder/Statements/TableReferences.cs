/*
 * Defines the FROM-clause items: a plain table name, an aliased reference, and a join of two
 * references that can itself be either side of another join. A join renders recursively by calling
 * GenerateInternal on Left and Right. It can wrap the whole result in parentheses, and it picks
 * cross-join or qualified-join wording from Type.
 */
using System;
using System.Linq;
using System.Text;
using Garrinia.QueryBuilder.Conditions;

namespace Garrinia.QueryBuilder.Statements
{
    public class TableNameReference : TableReference
    {
        private string _tableName;

        public string TableName
        {
            get { return _tableName; }
            set { _tableName = value; }
        }

        protected override string Generate()
        {
            // Returns the name exactly as set, with no quoting.
            return _tableName;
        }
    }

    public class NonJoinReference : TableReference
    {
        private string _alias;

        public string Alias
        {
            get { return _alias; }
            set { _alias = value; }
        }
        

        protected override string Generate()
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }

    public class JoinReference : TableReference
    {
        /// <summary>
        /// Left and Right must be set before rendering; each renders through its own
        /// GenerateInternal, which lets joins nest.
        /// </summary>
        private TableReference _left;

        public TableReference Left
        {
            get { return _left; }
            set { _left = value; }
        }

        private TableReference _right;

        public TableReference Right
        {
            get { return _right; }
            set { _right = value; }
        }

        private SearchCondition _condition;

        public SearchCondition Condition
        {
            get { return _condition; }
            set { _condition = value; }
        }

        private bool _useParentheses;

        public bool UseParentheses
        {
            get { return _useParentheses; }
            set { _useParentheses = value; }
        }

        private bool _useOuter;

        public bool UseOuter
        {
            get { return _useOuter; }
            set { _useOuter = value; }
        }

        private bool _isNatural;

        public bool IsNatural
        {
            get { return _isNatural; }
            set { _isNatural = value; }
        }

        private JoinType _type;

        public JoinType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        protected override string Generate()
        {
            StringBuilder sb = new StringBuilder();

            // When enabled, one pair of parentheses wraps the whole join, nested output included.
            if (UseParentheses) sb.Append("(");

            // The five qualified types share one writer, and CROSSJOIN uses the cross-join writer.
            // A Type value outside the enum writes no join text at all, leaving only the
            // parentheses if they are enabled.
            switch (_type)
            {
                case JoinType.INNER:
                case JoinType.LEFT:
                case JoinType.RIGHT:
                case JoinType.FULL:
                case JoinType.UNION:
                    GenerateQualifiedJoin(sb);
                    break;
                case JoinType.CROSSJOIN:
                    GenerateCrossJoin(sb);
                    break;
                default:
                    break;
            }

            if (UseParentheses) sb.Append(")");

            return sb.ToString();
        }

        /// <summary>
        /// Left a and Right b render as "a CROSS JOIN b".
        /// </summary>
        private void GenerateCrossJoin(StringBuilder sb)
        {
            sb.Append(Left.GenerateInternal());
            sb.Append(" CROSS JOIN ");
            sb.Append(Right.GenerateInternal());
        }

        /// <summary>
        /// For Left a, Right b, Type LEFT and UseOuter true, the keywords fall between the two
        /// sides and JOIN always follows, giving a, LEFT, OUTER, JOIN, b in that order.
        /// </summary>
        private void GenerateQualifiedJoin(StringBuilder sb)
        {
            sb.Append(Left.GenerateInternal());

            // NATURAL appears only in qualified joins; the cross-join writer ignores it.
            if (IsNatural) sb.Append(" NATURAL ");

            // OUTER is used only by LEFT, RIGHT and FULL; INNER and UNION ignore it.
            var useOuter = UseOuter ? " OUTER " : string.Empty;
            switch (_type)
            {
                case JoinType.INNER:
                    sb.Append(" INNER ");
                    break;
                case JoinType.LEFT:
                    sb.Append(" LEFT " + useOuter);
                    break;
                case JoinType.RIGHT:
                    sb.Append(" RIGHT " + useOuter);
                    break;
                case JoinType.FULL:
                    sb.Append(" FULL " + useOuter);
                    break;
                case JoinType.UNION:
                    sb.Append(" UNION ");
                    break;
                default:
                    break;
            }
            sb.Append(" JOIN ");
            sb.Append(Right.GenerateInternal());
        }
    }

    /// <summary>
    /// Member order sets the default: a JoinReference whose Type is never set is an INNER join.
    /// </summary>
    public enum JoinType
    {
        INNER, LEFT, RIGHT, FULL, UNION, CROSSJOIN
    }
}
