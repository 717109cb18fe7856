/*
 * Declares the INSERT statement type, a QueryStatement that overrides GenerateQuery.
 */
using System;

namespace Garrinia.QueryBuilder.Statements
{
    public class InsertQueryStatement : QueryStatement
    {
        public override string GenerateQuery()
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
