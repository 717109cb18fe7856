/*
 * Builds one select statement in code and prints the text that GenerateQuery makes of it: the
 * whole Customers table plus twice each order total, named Doubled, read from Customers left outer
 * joined to Orders.
 */
using System;
using Garrinia.QueryBuilder.Statements;

namespace QueryBuilderExample
{
    class Program
    {
        static void Main()
        {
            SelectQueryStatement query = new SelectQueryStatement();
            query.Quantifier = SelectQueryQuantifier.NONE;
            query.SelectList.Add(new TableSelectQueryListItem { TableName = "Customers" });
            query.SelectList.Add(new ColumnSelectQueryListItem { ValueExpression = "Orders.Total*2", Alias = "Doubled" });
            query.TableReferences.Add(new JoinReference
            {
                Left = new TableNameReference { TableName = "Customers" },
                Right = new TableNameReference { TableName = "Orders" },
                Type = JoinType.LEFT,
                UseOuter = true
            });
            Console.WriteLine(query.GenerateQuery());
        }
    }
}
