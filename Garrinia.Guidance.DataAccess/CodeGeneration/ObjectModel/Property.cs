/*
 * Describes one mapped member of an entity: its C# name, CLR type, nullability, source column, and
 * primary-key and read-only flags. The attributes control how a property grid shows it. Name is
 * edited through a C# identifier converter, IsNullable and Type are shown read-only, and
 * ColumnName and IsPrimaryKey are hidden.
 */
using System;

using Microsoft.Practices.RecipeFramework.Extensions.Converters;
using System.ComponentModel;

namespace Garrinia.Guidance.DataAccess.CodeGeneration.ObjectModel
{
    public class Property
    {

        private string _name;
        private bool _isNullable;
        private Type _type;
        private string _columnName;
        /// <summary>
        /// Both flags start false, so a new property is neither a key nor read-only until set.
        /// </summary>
        private bool _isPrimaryKey = false;
        private bool _readOnly = false;

        [TypeConverter(typeof(CSharpIdentifierConverter))]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// ReadOnly(true) only blocks editing in a property grid; code can still set the value.
        /// </summary>
        [ReadOnly(true)]
        public bool IsNullable
        {
            get { return _isNullable; }
            set { _isNullable = value; }
        }

        [ReadOnly(true)]
        public Type Type
        {
            get { return _type; }
            set { _type = value; }
        }
      
        [Browsable(false)]
        public string ColumnName
        {
            get { return _columnName; }
            set { _columnName = value; }
        }

        [Browsable(false)]
        public bool IsPrimaryKey
        {
            get { return _isPrimaryKey; }
            set { _isPrimaryKey = value; }
        }
        
        public bool ReadOnly
        {
            get { return _readOnly; }
            set { _readOnly = value; }
        }

    }
}
