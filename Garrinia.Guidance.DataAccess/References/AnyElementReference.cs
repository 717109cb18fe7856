/*
 * Offers its recipe on every target. IsEnabledFor returns true for any object passed in, including
 * null, and AppliesTo reports the matching description. Like other unbound references it carries
 * only the recipe name, which the serialization constructor restores through the base class.
 */
using System;
using System.Runtime.Serialization;
using Microsoft.Practices.Common;
using Microsoft.Practices.RecipeFramework;
using Microsoft.Practices.RecipeFramework.Services;
using System.Windows.Forms;
using EnvDTE;
using Microsoft.Practices.RecipeFramework.Extensions.CommonHelpers;


namespace Garrinia.Guidance.DataAccess.References
{
	/// <summary>
	/// Represents a reference to a recipe that appears for any selected element inside the solution
	/// </summary>
	[Serializable()]
	public class AnyElementReference : UnboundRecipeReference
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="AnyElementReference" /> class.
		/// </summary>
		/// <param name="recipe">The recipe.</param>
		public AnyElementReference(string recipe) : base(recipe) { }

		#region ISerializable Members

		/// <summary>
		/// Initializes a new instance of the <see cref="AnyElementReference" /> class, for serialization.
		/// </summary>
		/// <param name="info">The info.</param>
		/// <param name="context">The context.</param>
		protected AnyElementReference(SerializationInfo info, StreamingContext context) : base(info, context) { }

		#endregion

		/// <summary>
		/// Returns a flag indicating whether or not this reference is
		/// enabled for the specified target.
		/// </summary>
		/// <param name="target">The target to evaluate.</param>
		/// <returns>True if the reference is enabled for the specified target; false otherwise.</returns>
		public override bool IsEnabledFor(object target)
		{
			// No type check is made, so projects, items, folders and the solution all enable the
			// recipe; narrowing it means testing the target here, as SolutionFolderRecipeReference
			// does.
			return true;
		}

		/// <summary>
		/// Gets the description of the target to which this recipe reference applies.
		/// </summary>
		/// <value></value>
		public override string AppliesTo
		{
			get
			{
				// Text describing the target; keep it in step with IsEnabledFor if that check
				// changes.
				return "Any solution element";
			}
		}
	}
}
