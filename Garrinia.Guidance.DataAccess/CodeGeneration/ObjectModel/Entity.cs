/*
 * Models a database-backed entity: its C# name, source table, list of Property objects and list of
 * SQL statement mappings. The constructor and the field initialiser give both lists an empty
 * instance, so callers can add to them at once. Properties can be replaced through its setter,
 * while SqlStatementMappings has no setter and stays the same list.
 */
using System.Collections.Generic;

using System.Data.SqlClient;
using Microsoft.Practices.RecipeFramework.Extensions.Converters;
using System.ComponentModel;
using Garrinia.Guidance.DataAccess.CodeGeneration.ObjectModel.Mappings;


namespace Garrinia.Guidance.DataAccess.CodeGeneration.ObjectModel
{
    public class Entity
    {
        private List<EntitySqlStatementMapping> _sqlStatementMappings = new List<EntitySqlStatementMapping>();

        [TypeConverter(typeof(CSharpIdentifierConverter))]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        
        [Browsable(false)]
        public List<Property> Properties
        {
            get { return properties; }
            // The setter accepts any list, including null, which replaces the empty list the
            // constructor created.
            set { properties = value; }
        }
         
        [Browsable(false)]
        public string TableName
        {
            get
            { return tableName; }
            set
            { tableName = value; }
        }
        
        public List<EntitySqlStatementMapping> SqlStatementMappings
        {
            get { return _sqlStatementMappings; }
        }

        private string name;
        private List<Property> properties;
        private string tableName;
        public Entity()
        {
            properties = new List<Property>();
        }
    }
}
