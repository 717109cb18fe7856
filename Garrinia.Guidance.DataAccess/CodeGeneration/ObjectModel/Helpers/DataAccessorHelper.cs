/*
 * Static helpers that turn schema Parameter and Entity objects into fragments of generated C#
 * source: a property lookup by name, a parameter list for a method signature, and the argument
 * text for adding a data parameter. Variable names always come from NamingHelper.GetVariableName,
 * so the generated signature and the generated Add calls use the same identifiers.
 */
using System;
using Garrinia.Guidance.DataAccess.CodeGeneration.ObjectModel.NamingConventions;
using Garrinia.Guidance.DataAccess.CodeGeneration.ObjectModel;
using Garrinia.SchemaDiscovery.DbObjects;

namespace Garrinia.Guidance.DataAccess.CodeGeneration.ObjectModel.Helpers
{
	/// <summary>
	/// Contains a number of useful static methods for creating DataAccessor related code.
	/// </summary>
	public static class DataAccessorHelper
	{
		/// <summary>
		/// Gets the <see cref="Property"/> uniquely indentified in the entity's Properties by it's Name.
		/// </summary>
		/// <param name="entity">The entity.</param>
		/// <param name="propertyName">The property's name.</param>
		/// <returns>The Property if it was found, otherwise null.</returns>
		public static Property GetPropertyByName(Entity entity, string propertyName)
		{
			// Names are compared with ==, which is an ordinal, case-sensitive match, and the first
			// matching property wins if several share a name.
			return entity.Properties.Find(delegate(Property prop)
			{
				return prop.Name == propertyName;
			});
		}

		/// <summary>
		/// Gets the input parameter list for use in the get method of a SqlStatementBuilder.
		/// </summary>
		/// <returns>A comma-separated list of method input parameters.</returns>
		public static string GetMethodParameterList(SqlStatement statement)
		{
			string methodParameters = "";
			// The flag puts ", " before every item except the first, so no leading or trailing
			// separator appears, and an empty Parameters list gives an empty string.
			bool first = true;
			foreach (Parameter parameter in statement.Parameters)
			{
				if (first)
					first = false;
				else
					methodParameters += ", ";

				// Type.ToString yields the full type name, so an Int32 parameter and a String
				// parameter give "System.Int32 x, System.String y", where x and y are whatever
				// GetVariableName returns.
				methodParameters += String.Format(
					"{0} {1}",
					parameter.DbDataType.Type.ToString(),
					NamingHelper.GetVariableName(parameter.Name));
			}
			return methodParameters;
		}

		/// <summary>
		/// Creates the contents of a DataParameterCollection.Add method, using the database name and the parameter name.
		/// </summary>
		/// <param name="par">The parameter.</param>
		/// <returns>The string in the format: "@P", parameter</returns>
		public static string CreateParameterValues(Parameter par)
		{
			return String.Format(
				"\"{0}\", {1}",
                par.DBName,
				NamingHelper.GetVariableName(par.Name));
		}

		/// <summary>
		/// Creates the contents of a DataParameterCollection.Add method, using the database name and the property name.
		/// </summary>
		/// <param name="entity">The entity.</param>
		/// <param name="propertyName">Name of the property.</param>
		/// <param name="par">The parameter.</param>
		/// <returns>The string in the format: "@P", entity.property</returns>
		public static string CreateParameterValues(Entity entity, string propertyName, Parameter par)
		{
			// Unlike the other overload, the value expression reads the property from the entity
			// variable, and the property name is inserted as given, without passing through
			// GetVariableName.
			return String.Format(
				"\"{0}\", {1}.{2}",
                par.DBName,
				NamingHelper.GetVariableName(entity.Name),
                propertyName);
		}
	}
}
