/*
 * Copies entities and parameters field by field. An entity copy gets new Property objects but
 * shares its SQL statement mappings with the source entity.
 */
using System.Collections.Generic;
using Garrinia.SchemaDiscovery.DbObjects;

namespace Garrinia.Guidance.DataAccess.CodeGeneration.ObjectModel.Mappings.Helpers
{
    /// <summary>
    /// Copies that the wizard pages edit, so that the objects they were made from stay as they are.
    /// </summary>
    public static class ClonerHelper
    {
        public static List<Entity> CloneEntities(List<Entity> entities)
        {
            // ConvertAll keeps the order and count of the list; a null list throws
            // NullReferenceException.
            return entities.ConvertAll(CloneEntity);
        }

        private static Entity CloneEntity(Entity entity)
        {
            Entity clone = new Entity();
            clone.Name = entity.Name;
            clone.TableName = entity.TableName;
            clone.Properties = entity.Properties.ConvertAll(property => new Property
            {
                Name = property.Name,
                Type = property.Type,
                IsNullable = property.IsNullable,
                ColumnName = property.ColumnName,
                IsPrimaryKey = property.IsPrimaryKey,
                ReadOnly = property.ReadOnly
            });
            // The same mapping objects go into the copy's list, so a change made to one of those
            // mappings shows in both entities.
            clone.SqlStatementMappings.AddRange(entity.SqlStatementMappings);
            return clone;
        }

        public static Parameter CloneParameter(Parameter parameter)
        {
            // Name is copied through its getter, which falls back to DBName without "@", so the
            // copy holds that name fixed: for DBName "@Id" and no Name set, the copy's Name stays
            // "Id" even if its DBName later changes.
            return new Parameter
            {
                Name = parameter.Name,
                DBName = parameter.DBName,
                DbDataType = parameter.DbDataType,
                Direction = parameter.Direction
            };
        }
    }
}
