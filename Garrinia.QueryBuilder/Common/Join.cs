/*
 * Holds which kind of join applies: inner, full, right or left.
 */
namespace Garrinia.QueryBuilder.Common
{
    public class Join
    {
        private JoinType _type;
        public JoinType Type
        {
            get { return _type; }
            set { _type = value; }
        }
    }
}
