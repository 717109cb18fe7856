/*
 * Pairs an entity property name with a schema Parameter for generated data access code, and keeps
 * both the Parameter object and a separate copy of its name. The constructor rejects nulls, but
 * the setters check nothing and each one updates only its own field, so the Parameter string and
 * ParameterInstance.Name can drift apart after construction.
 */
using System;
using Garrinia.SchemaDiscovery.DbObjects;

namespace Garrinia.Guidance.DataAccess.CodeGeneration.ObjectModel.Mappings
{
	/// <summary>
	/// Represents a mapping from an Entity Property to a DataParameter.
	/// </summary>
	public class PropertyParameterMapping
	{
		private string parameter;
		private string property;
		private Parameter parameterInstance;

		/// <summary>
		/// Initializes a new instance of the <see cref="PropertyParameterMapping"/> class.
		/// </summary>
		/// <param name="propertyName">Name of the entity property.</param>
		/// <param name="parameter">The parameter.</param>
		public PropertyParameterMapping(string propertyName, Parameter parameter)
		{
			if (propertyName == null)
				throw new ArgumentNullException("propertyName");

			if (parameter == null)
				throw new ArgumentNullException("parameter");

			this.property = propertyName;
			this.parameterInstance = parameter;
			// The name is captured only once, so assigning ParameterInstance later does not
			// refresh the Parameter string.
			this.parameter = parameter.Name;
		}

		/// <summary>
		/// Gets or sets the parameter.
		/// </summary>
		/// <value>The parameter.</value>
		public string Parameter
		{
			get { return this.parameter; }
			// Setting this changes only the stored name and leaves ParameterInstance untouched.
			set { this.parameter = value; }
		}
		/// <summary>
		/// Gets or sets the property.
		/// </summary>
		/// <value>The property.</value>
		public string Property
		{
			get { return this.property; }
			set { this.property = value; }
		}

		/// <summary>
		/// Gets or sets the parameter instance.
		/// </summary>
		/// <value>The parameter instance.</value>
		public Parameter ParameterInstance
		{
			get { return this.parameterInstance; }
			set { this.parameterInstance = value; }
		}

		/// <summary>
		/// Returns a <see cref="T:System.String"></see> that represents the current <see cref="T:System.Object"></see>.
		/// </summary>
		/// <returns>
		/// A <see cref="T:System.String"></see> that represents the current <see cref="T:System.Object"></see>.
		/// </returns>
		public override string ToString()
		{
			// The property name comes first and the parameter name second, so property "Id" mapped
			// to a parameter named "CustomerId" prints as Id-->CustomerId.
			return string.Format(
				System.Globalization.CultureInfo.CurrentCulture,
				"{0}-->{1}", this.property, this.parameter);
		}
	}
}
