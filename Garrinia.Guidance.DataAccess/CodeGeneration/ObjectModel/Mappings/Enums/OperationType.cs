/*
 * Kinds of generated operation: single-row insert, delete, update, or reads.
 */
namespace Garrinia.Guidance.DataAccess.CodeGeneration.ObjectModel.Mappings.Enums
{
	public enum OperationType
	{
		InsertOne,
		DeleteOne,
		UpdateOne,
		GetOne,
		GetMany,
		GetAll
	}
}
