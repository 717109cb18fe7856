/*
 * Recipe Framework action that shows the name of the first item selected in the Visual Studio
 * solution in a message box.
 */
using System;
using Microsoft.Practices.RecipeFramework;
using EnvDTE;
using System.Windows.Forms.Design;
using System.Windows.Forms;

namespace Garrinia.Guidance.DataAccess.Actions
{
	public class ShowCurrentSelection : Microsoft.Practices.RecipeFramework.Action
	{

		#region IAction Members

		public override void Execute()
		{
			// Get the service that allows use to show dialogs (if available).
			IUIService uiService = GetService<IUIService>(true);

			// Programmatically locate the service that represents to the Visual Studio Shell.
			// In this case, this will be needed to retrieve the project and file selections.
			DTE dteService = GetService<DTE>(true);

			// EnvDTE collections are indexed from 1, so Item(1) is the first selected item.
			string message = string.Format("Selection: {0}", dteService.SelectedItems.Item(1).Name);

			// Use the IUIService for consistent UI experience if available, otherwise just use standard MessageBox.
			if (uiService != null)
			{
				uiService.ShowMessage(message, "Selection");
			}
			else
			{
				MessageBox.Show(message, "Selection");
			}
		}

		/// <summary>
		/// Execute changes nothing, so there is nothing to reverse.
		/// </summary>
		public override void Undo()
		{
		}

		#endregion
	}
}
