/*
 * Recipe action that makes sure a folder with the given name exists in a project. Execute first
 * looks the name up among the project's items and adds a new folder only when that lookup returns
 * null. The item found or created is published through the Folder output for later actions.
 * Project and FolderName are required inputs and must be set before Execute runs.
 */
using EnvDTE;
using Microsoft.Practices.RecipeFramework;
using Microsoft.Practices.RecipeFramework.Extensions.CommonHelpers;

namespace Garrinia.Guidance.DataAccess.Actions.VisualStudio
{
	/// <summary>
	/// Adds a folder to a project, or finds the existing one.
	/// </summary>
	public class AddFolderAction : ConfigurableAction
	{
		private Project project;
		private string folderName;
		private ProjectItem folder;

		/// <summary>
		/// Project where the folder will be added.
		/// </summary>
		[Input(Required=true)]
		public Project Project
		{
			get { return project; }
			set { project = value; }
		}

		/// <summary>
		/// Name of the new folter, without a path.
		/// </summary>
		[Input(Required=true)]
		public string FolderName
		{
			get { return folderName; }
			set { folderName = value; }
		}

		/// <summary>
		/// New folter or existing one found.
		/// </summary>
		[Output]
		public ProjectItem Folder
		{
			get { return folder; }
			set { folder = value; }
		}
		#region Overrides of ConfigurableAction

		/// <summary>
		/// Performs the action.
		/// </summary>
		public override void Execute()
		{
			// Any non-null result is reused as is, so running the action twice does not add a
			// second folder.
			folder = DteHelperEx.FindItemByName(project.ProjectItems, folderName, true);
			if (folder == null)
				folder = project.ProjectItems.AddFolder(folderName, "");
		}

		/// <summary>
		/// Undoes the action.
		/// </summary>
		public override void Undo()
		{
		}

		#endregion
	}
}
