/*
 * Declares the UPDATE statement type, a QueryStatement that overrides GenerateQuery.
 */
using System;

namespace Garrinia.QueryBuilder.Statements
{
    public class UpdateQueryStatement : QueryStatement
    {
        public override string GenerateQuery()
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
