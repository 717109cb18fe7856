/*
 * Offers a recipe only on the solution root or on solution folders. IsEnabledFor accepts a
 * SolutionFolder or Solution directly, and a Project only when the project stands for a solution
 * folder. AppliesTo gives the matching description. The serialization constructor lets the
 * reference be stored and restored through the base class.
 */
using System;
using System.Runtime.Serialization;
using EnvDTE;
using Microsoft.Practices.Common;
using Microsoft.Practices.RecipeFramework;
using EnvDTE80;

namespace Garrinia.Guidance.DataAccess.References
{
	/// <summary>
	/// Represents a reference to a recipe that appears in the context of
	/// a Solution Folder.
	/// </summary>
	[Serializable]
	public class SolutionFolderRecipeReference : UnboundRecipeReference
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="SolutionFolderRecipeReference" /> class.
		/// </summary>
		/// <param name="recipe">The recipe.</param>
		public SolutionFolderRecipeReference(string recipe) : base(recipe) { }

		/// <summary>
		/// Gets the description of the target to which this recipe reference applies.
		/// </summary>
		/// <value></value>
		public override string AppliesTo
		{
			get { return "Any Solution Folder or the Solution Root"; }
		}

		/// <summary>
		/// Returns a flag indicating whether or not this reference is
		/// enabled for the specified target.
		/// </summary>
		/// <param name="target">The target to evaluate.</param>
		/// <returns>True if the reference is enabled for the specified target; false otherwise.</returns>
		public override bool IsEnabledFor(object target)
		{
			// A solution folder can arrive either as the SolutionFolder itself or wrapped in a
			// Project, so the direct types are tested first and Project is handled below.
			if (target is SolutionFolder || target is EnvDTE.Solution)
				return true;
			else if (!(target is Project)) return false;
			// In EnvDTE a solution folder is a Project whose Object is a SolutionFolder, so any
			// ordinary code project gives false here.
			return ((Project)target).Object is SolutionFolder;
		}

		#region ISerializable Members

		/// <summary>
		/// Initializes a new instance of the <see cref="SolutionFolderRecipeReference" /> class, for serialization.
		/// </summary>
		/// <param name="info">The info.</param>
		/// <param name="context">The context.</param>
		protected SolutionFolderRecipeReference(SerializationInfo info, StreamingContext context) : base(info, context) { }

		#endregion
  }
}
