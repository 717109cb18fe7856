/*
 * Type converter that lets a property grid edit a System.Type value by picking it from a fixed
 * dropdown of common CLR types. The grid calls GetStandardValuesSupported and
 * GetStandardValuesExclusive, fills the list from GetStandardValues, shows each entry through
 * ConvertTo, and turns the chosen text back into a Type through ConvertFrom. Because the list is
 * exclusive, users can only pick from it and cannot type a free name.
 */
using System;
using System.ComponentModel;

namespace Garrinia.Guidance.DataAccess.Converters
{
	/// <summary>
	/// Any conversion this class does not handle itself is passed to the StringConverter base.
	/// </summary>
	public class ValueTypeFromStringConverter : StringConverter
	{
		/// <summary>
		/// The array order is the order of the dropdown entries, and each entry's display text is
		/// its full type name, such as System.Int32 or System.Byte[].
		/// </summary>
		private Type[] valueTypes = new Type[]
		{
			typeof(Int32),
			typeof(String), 
			typeof(Byte),
			typeof(Single),
			typeof(Double), 
			typeof(Int16),
			typeof(DateTime),
			typeof(Int64),
			typeof(UInt32), // non-cls-compliant
			typeof(UInt16), // non-cls-compliant
			typeof(char),
			typeof(bool),
			typeof(UInt64), // non-cls-compliant
			typeof(Byte[]),
			typeof(object)
		};

		/// <summary>
		/// Converts the given object to the type of this converter, using the specified context and culture information.
		/// </summary>
		/// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"></see> that provides a format context.</param>
		/// <param name="culture">The <see cref="T:System.Globalization.CultureInfo"></see> to use as the current culture.</param>
		/// <param name="value">The <see cref="T:System.Object"></see> to convert.</param>
		/// <returns>
		/// An <see cref="T:System.Object"></see> that represents the converted value.
		/// </returns>
		/// <exception cref="T:System.NotSupportedException">The conversion cannot be performed. </exception>
		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
		{
			if (value is string)
			{
				// Type.GetType with a name that is not assembly-qualified searches the calling
				// assembly and mscorlib, which covers every listed type, so the text System.Byte[]
				// resolves back to typeof(byte[]) and completes the round trip with ConvertTo.
				Type t = Type.GetType((string)value);
				if (t == null)
				{
					// A name that cannot be resolved raises ArgumentException instead of yielding
					// a null Type.
					throw new ArgumentException("Type not found.", "value");
				}
				return t;
			}

			// Input that is not a string is left to the base converter.
			return base.ConvertFrom(context, culture, value);
		}

		/// <summary>
		/// Converts the given value object to the specified type, using the specified context and culture information.
		/// </summary>
		/// <param name="context">A <see cref="T:System.ComponentModel.ITypeDescriptorContext"></see> that provides a format context.</param>
		/// <param name="culture">A <see cref="T:System.Globalization.CultureInfo"></see>. If null is passed, the current culture is assumed.</param>
		/// <param name="value">The <see cref="T:System.Object"></see> to convert.</param>
		/// <param name="destinationType">The <see cref="T:System.Type"></see> to convert the <paramref name="value"></paramref> parameter to.</param>
		/// <returns>
		/// An <see cref="T:System.Object"></see> that represents the converted value.
		/// </returns>
		/// <exception cref="T:System.NotSupportedException">The conversion cannot be performed. </exception>
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType != typeof(string))
			{
				return base.ConvertTo(context, culture, value, destinationType);
			}
			// Only string output is handled here, and the value must be a non-null Type, because
			// it is cast and then ToString is called on it.
			return ((Type)value).ToString();
		}

		/// <summary>
		/// Gets a collection of standard values for the data type this validator is 
		/// designed for when provided with the specified context.
		/// </summary>
		/// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"></see> that provides a format context that can 
		/// be used to extract additional information about the environment 
		/// from which this converter is invoked. This parameter or 
		/// properties of this parameter can be null.</param>
		/// <returns>
		/// A <see cref="T:System.ComponentModel.TypeConverter.StandardValuesCollection"></see> that holds a standard set of valid values, or null if the data type does 
		/// not support a standard set of values.
		/// </returns>
		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			// A new collection is built on each call, over the same array held by this converter.
			return new StandardValuesCollection(this.valueTypes);
		}

		/// <summary>
		/// Gets a value indicating whether the collection of standard values returned from <see cref="M:System.ComponentModel.TypeConverter.GetStandardValues"></see> 
		/// is an exclusive list. 
		/// </summary>
		/// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"></see> that provides a format context that can be used to 
		/// extract additional information about the environment from which this 
		/// converter is invoked. This parameter or properties of this parameter can 
		/// be null.</param>
		/// <returns>
		/// true if the collection returned from <see cref="M:System.ComponentModel.TypeConverter.GetStandardValues"></see> 
		/// is an exclusive list of possible values; false if other values are 
		/// possible.
		/// </returns>
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			// Returning true restricts the grid to the listed types, so ConvertFrom normally
			// receives only names that ConvertTo produced from this list.
			return true;
		}

		/// <summary>
		/// Gets a value indicating whether this object supports a standard set of values 
		/// that can be picked from a list, using the specified context.
		/// </summary>
		/// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"></see> that provides a format context that can be 
		/// used to extract additional information about the environment from which this 
		/// converter is invoked. This parameter or properties of this parameter can be 
		/// null.</param>
		/// <returns>
		/// true if <see cref="M:System.ComponentModel.TypeConverter.GetStandardValues"></see> should be called to find a common set of values the object supports; 
		/// otherwise false.
		/// </returns>
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			// Returning true makes the grid offer a dropdown instead of a plain text box.
			return true;
		}
	}
}
