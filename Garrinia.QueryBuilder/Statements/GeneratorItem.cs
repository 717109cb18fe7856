/*
 * Base for rendered pieces: subclasses implement Generate, and code in this assembly calls
 * GenerateInternal.
 */
namespace Garrinia.QueryBuilder.Statements
{
    public abstract class GeneratorItem
    {
        protected abstract string Generate();

        internal string GenerateInternal()
        {
            return Generate();
        }
    }
}
