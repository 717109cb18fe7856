/*
 * Holds a field's display flag, sort direction and criteria list. The list is created on first
 * read, so callers add criteria through the getter rather than assigning a list.
 */
using System.Collections.Generic;

namespace Garrinia.QueryBuilder.Common
{
    public class Field
    {
        private bool _show;
        private Sort _sort;

        private List<Criterium> _criteria; 

        public bool Show
        {
            get
            {
                return _show;
            }
            set
            {
                _show = value;
            }
        }
        public Sort Sort
        {
            get
            {
                return _sort;
            }
            set
            {
                _sort = value;
            }
        }
        public List<Criterium> Criteria
        {
            get
            {
                // Creating the list here means Criteria never returns null.
                if (_criteria == null) _criteria = new List<Criterium>();
                return _criteria;
            }
        }
    }

    public class Criterium
    {
    }
}
