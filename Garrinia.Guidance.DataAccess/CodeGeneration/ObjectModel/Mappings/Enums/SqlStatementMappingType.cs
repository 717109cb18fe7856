/*
 * Selects which side of a SQL statement an item maps to.
 */
namespace Garrinia.Guidance.DataAccess.CodeGeneration.ObjectModel.Mappings.Enums
{
	public enum SqlStatementMappingType
	{
		/// <summary>
		/// Map as a parameter
		/// </summary>
		Input,
		/// <summary>
		/// Map as a resultset column.
		/// </summary>
		Output
	}
}
