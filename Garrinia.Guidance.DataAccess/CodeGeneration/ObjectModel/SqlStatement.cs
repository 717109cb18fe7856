/*
 * Describes one SQL statement for code generation: its SQL text, the method name to generate, a
 * description, a read-only flag, the operation type and its parameters. It holds data only, with
 * plain get/set properties and no logic, so values are whatever callers assign.
 */
using System.Collections.Generic;
using Garrinia.SchemaDiscovery;
using Garrinia.Guidance.DataAccess.CodeGeneration.ObjectModel.NamingConventions;
using Garrinia.Guidance.DataAccess.CodeGeneration.ObjectModel.Mappings;
using Garrinia.Guidance.DataAccess.CodeGeneration.ObjectModel.Mappings.Enums;
using Garrinia.SchemaDiscovery.DbObjects;


namespace Garrinia.Guidance.DataAccess.CodeGeneration.ObjectModel
{
    public class SqlStatement
    {
        #region Fields
        private string _sql;
        private string _methodName;
        private string _description;
        private bool _isReadOnly;
        private OperationType _opType;
        #endregion

        #region Properties
        public string Sql
        {
            get { return _sql; }
            set { _sql = value; }
        }

        public string MethodName
        {
            get { return _methodName; }
            set { _methodName = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            set { _isReadOnly = value; }
        }

        public OperationType OperationType
        {
            get { return _opType; }
            set { _opType = value; }
        }

        /// <summary>
        /// Created with the object and exposed without a setter, so it is never null and callers
        /// add parameters to this list instead of replacing it.
        /// </summary>
        private List<Parameter> _parameters = new List<Parameter>();
        public List<Parameter> Parameters
        {
            get { return _parameters; }
        }
        #endregion

    }
}
