/*
 * Exposes a DbDataType to a property grid by forwarding every property straight to the wrapped
 * instance, so each edit in the grid changes that DbDataType immediately, with no copy or
 * validation in between.
 */
using System;
using Garrinia.SchemaDiscovery.DbObjects;
using Garrinia.Guidance.DataAccess.Converters;
using System.ComponentModel;
using Garrinia.Guidance.DataAccess.CodeGeneration.ObjectModel;

namespace Garrinia.Guidance.DataAccess.CodeGeneration.ObjectModel
{
	/// <summary>
	/// This ValueObject is a wrapper around a DbDataType, and provides some functionality for creating/editing DbDataTypes,
	/// for use in a PropertyGrid.
	/// </summary>
	public class DBDataTypeWrapper
	{
		/// <summary>
		/// This field is never reassigned after construction, and a null passed to the constructor
		/// makes every property accessor throw.
		/// </summary>
		private DbDataType _dbType;

		/// <summary>
		/// Initializes a new instance of the <see cref="DBDataTypeWrapper"/> class.
		/// </summary>
		/// <param name="dbType">Type of the db.</param>
		public DBDataTypeWrapper(DbDataType dbType)
		{
			this._dbType = dbType;
		}

		/// <summary>
		/// Gets or sets the type.
		/// </summary>
		/// <value>The type.</value>
		[TypeConverter(typeof(ValueTypeFromStringConverter))]
		public Type Type
		{
			get { return this._dbType.Type; }
			// Because of the converter attribute, grid edits can only assign one of the types
			// listed by ValueTypeFromStringConverter here.
			set { this._dbType.Type = value; }
		}
		/// <summary>
		/// Gets or sets the type of the provider.
		/// </summary>
		/// <value>The type of the provider.</value>
		public DatabaseType ProviderType
		{
			get { return this._dbType.ProviderType; }
			set { this._dbType.ProviderType = value; }
		}
		/// <summary>
		/// Gets or sets the scale.
		/// </summary>
		/// <value>The scale.</value>
		public Int16 Scale
		{
			get { return this._dbType.Scale; }
			// Scale, Size and Precision values are passed through unchecked, and any range rule is
			// left to DbDataType.
			set { this._dbType.Scale = value; }
		}
		/// <summary>
		/// Gets or sets the size.
		/// </summary>
		/// <value>The size.</value>
		public Int32 Size
		{
			get { return this._dbType.Size; }
			set { this._dbType.Size = value; }
		}
		/// <summary>
		/// Gets or sets the precision.
		/// </summary>
		/// <value>The precision.</value>
		public Int16 Precision
		{
			get { return this._dbType.Precision; }
			set { this._dbType.Precision = value; }
		}
	}
}
