/*
 * Checks the SQL text that GenerateQuery builds from a quantifier, select items, table references
 * and joins. Also checks the range rules for FilterRecords under each TOP filter kind. The
 * expected strings fix exact spacing, including the doubled spaces next to join keywords.
 */
using System;
using Garrinia.QueryBuilder.Common;
using Garrinia.QueryBuilder.Statements;
using JoinType = Garrinia.QueryBuilder.Statements.JoinType;
using Xunit;

namespace Backend.Tests
{
    public class QueryBuilderTests
    {
        static TableNameReference Table(string name)
        {
            return new TableNameReference { TableName = name };
        }

        [Fact]
        public void SelectRendersQuantifierListTablesAndJoin()
        {
            SelectQueryStatement query = new SelectQueryStatement { Quantifier = SelectQueryQuantifier.DISTINCT };
            query.SelectList.Add(new TableSelectQueryListItem { TableName = "a" });
            query.SelectList.Add(new ColumnSelectQueryListItem { ValueExpression = "b.price*2", Alias = "total" });
            query.SelectList.Add(new ColumnSelectQueryListItem { ValueExpression = "b.id" });
            query.TableReferences.Add(new JoinReference { Left = Table("a"), Right = Table("b") });
            query.TableReferences.Add(Table("c"));

            // DISTINCT is written after SELECT, a table item becomes "a.*", an alias is added with
            // AS, and table references are joined by ", ". A join with no Type set renders as
            // "INNER  JOIN".
            Assert.Equal("SELECT DISTINCT a.*, b.price*2 AS total, b.id FROM a INNER  JOIN b, c", query.GenerateQuery());
        }

        [Fact]
        public void QuantifierAllAndNone()
        {
            SelectQueryStatement query = new SelectQueryStatement { Quantifier = SelectQueryQuantifier.ALL };
            query.TableReferences.Add(Table("t"));
            // With no select items, the text goes straight from the quantifier to FROM. NONE drops
            // the quantifier word entirely.
            Assert.Equal("SELECT ALL FROM t", query.GenerateQuery());
            query.Quantifier = SelectQueryQuantifier.NONE;
            Assert.Equal("SELECT FROM t", query.GenerateQuery());
        }

        [Fact]
        public void JoinKindsRender()
        {
            JoinReference natural = new JoinReference { Left = Table("a"), Right = Table("b"), Type = JoinType.RIGHT, IsNatural = true, UseOuter = true };
            JoinReference cross = new JoinReference { Left = natural, Right = Table("c"), Type = JoinType.CROSSJOIN, UseParentheses = true };
            JoinReference union = new JoinReference { Left = Table("x"), Right = Table("y"), Type = JoinType.UNION, UseOuter = true };
            SelectQueryStatement query = new SelectQueryStatement { Quantifier = SelectQueryQuantifier.NONE };
            query.TableReferences.Add(cross);
            query.TableReferences.Add(union);

            // A join used as another join's Left is written inline. UseParentheses wraps the whole
            // cross join. For the UNION join, the expected text has no OUTER even though UseOuter
            // is set.
            Assert.Equal("SELECT FROM (a NATURAL  RIGHT  OUTER  JOIN b CROSS JOIN c), x UNION  JOIN y", query.GenerateQuery());
        }

        [Fact]
        public void TopFilterRules()
        {
            SelectStatement statement = new SelectStatement();
            // -5 is accepted before any filter is chosen, and a new statement keeps -5. Under
            // Count, -1 is rejected. Switching to Percent clamps 500 to 100. Under Percent, 101 is
            // rejected while 0 is kept.
            statement.FilterRecords = -5;
            statement.Filter = TopFilter.Count;
            Assert.Throws<ArgumentException>(() => statement.FilterRecords = -1);
            statement.FilterRecords = 500;
            statement.Filter = TopFilter.Percent;
            Assert.Equal(100, statement.FilterRecords);
            Assert.Throws<ArgumentException>(() => statement.FilterRecords = 101);
            statement.FilterRecords = 0;
            Assert.Equal(0, statement.FilterRecords);
            Assert.Equal(-5, new SelectStatement { FilterRecords = -5 }.FilterRecords);
        }
    }
}
