/*
 * Models a select query as a field list plus a top-row limit whose mode and count are kept
 * consistent by their two setters. The count is checked against the mode in effect when it is
 * assigned, so set Filter before FilterRecords to get the intended validation.
 */
using System;
using System.Collections.Generic;

namespace Garrinia.QueryBuilder.Common
{
    public class Statement
    {
        public Statement() { }
    }

    public class SelectStatement : Statement
    {
        private List<Field> _fields;
        private TopFilter _filter;
        private int _filterCount;
        private bool _allowDuplicates;

        public List<Field> Fields
        {
            get
            {
                // Created on first read, so Fields never returns null.
                if (_fields == null) _fields = new List<Field>();
                return _fields;
            }
        }
        public TopFilter Filter
        {
            get
            {
                return _filter;
            }
            set
            {
                switch (value)
                {
                    case TopFilter.Percent:
                        // Switching to Percent clamps an out-of-range count to 100; for example,
                        // 250 or -5 becomes 100, while 40 stays.
                        if (_filterCount < 0 || _filterCount > 100) _filterCount = 100;
                        break;
                }
                _filter = value;
            }
        }
        public int FilterRecords
        {
            get
            {
                return _filterCount;
            }
            set
            {
                // When the mode is None, no check is made, so any value is stored, even a negative
                // one; under Percent, a value of 150 throws.
                switch (_filter)
                {
                    case TopFilter.Count:
                        if (!(value >= 0))
                        {
                            throw new ArgumentException("Value must be a nonnegative number", "value");
                        }
                        break;
                    case TopFilter.Percent:
                        if (!(value >= 0 && value <= 100))
                            throw new ArgumentException(
                                "If filter is percentage then value must be between 0 and 100.", "value");
                        break;
                }
                _filterCount = value;
            }
        }
        public bool AllowDuplicates
        {
            get { return _allowDuplicates; }
            set { _allowDuplicates = value; }
        }
    }
}
