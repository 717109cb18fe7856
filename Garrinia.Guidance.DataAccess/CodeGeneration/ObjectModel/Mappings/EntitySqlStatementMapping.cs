using System.Collections.Generic;
using Garrinia.Guidance.DataAccess.CodeGeneration.ObjectModel.Mappings.Enums;

namespace Garrinia.Guidance.DataAccess.CodeGeneration.ObjectModel.Mappings
{
    /// <summary>
    /// A named mapping of an entity to a table or view: the SQL statements that read it and the
    /// pairs of entity property and statement parameter or result column.
    /// </summary>
    public class EntitySqlStatementMapping
    {
        private readonly List<PropertyParameterMapping> _parameterMappings = new List<PropertyParameterMapping>();
        private readonly List<SqlStatement> _statements = new List<SqlStatement>();

        public EntitySqlStatementMapping(string mappingName, string tableName, SqlStatementMappingType mappingType)
        {
            MappingName = mappingName;
            TableName = tableName;
            MappingType = mappingType;
        }

        public string MappingName { get; set; }
        public string TableName { get; set; }
        public SqlStatementMappingType MappingType { get; set; }

        public List<PropertyParameterMapping> ParameterMappings
        {
            get { return _parameterMappings; }
        }

        public List<SqlStatement> Statements
        {
            get { return _statements; }
        }
    }
}
