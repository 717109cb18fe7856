/*
 * Writes a string into a file under a project item in Visual Studio, then either overwrites an
 * item that already exists or adds a new one, and can open the result. Execute first saves Content
 * to a UTF-8 temp file. It then looks for TargetFileName among InputProjectItem's children. A
 * found item has its physical file replaced by copying the temp file over it. Otherwise the item
 * is added from the temp file. The found or added item becomes the ProjectItem output, and the
 * added flag set here lets Undo remove only what Execute created.
 */
using System.Text;
using System.IO;
using Microsoft.Practices.ComponentModel;
using Microsoft.Practices.RecipeFramework;
using Microsoft.Practices.RecipeFramework.Extensions.CommonHelpers;
using EnvDTE;
using System.Windows.Forms.Design;
using System.Globalization;
using System.Windows.Forms;

namespace Garrinia.Guidance.DataAccess.Actions.VisualStudio
{
    [ServiceDependency(typeof(DTE))]
    [ServiceDependency(typeof(IUIService))]
    public class AddItemFromStringToProjectItemAction : ConfigurableAction
    {
        /// <summary>
        /// Open, Overwrite and ShowConfirmation stay true unless the recipe supplies a value.
        /// </summary>
        bool open = true;
        bool overwrite = true;
        bool showConfirmation = true;
        /// <summary>
        /// Set by Execute to true when no item named TargetFileName existed beforehand; Undo reads
        /// it.
        /// </summary>
        bool added;
        string content;
        string targetFileName;
        ProjectItem inputProjectItem;
        ProjectItem projectItem;

        [Input(Required = true)]
        public string Content
        {
            get { return content; }
            set { content = value; }
        }

        [Input(Required = true)]
        public string TargetFileName
        {
            get { return targetFileName; }
            set { targetFileName = value; }
        }

        [Input(Required = true)]
        public ProjectItem InputProjectItem
        {
            get { return inputProjectItem; }
            set { inputProjectItem = value; }
        }

        [Input()]
        public bool Open
        {
            get { return open; }
            set { open = value; }
        }

        [Input()]
        public bool Overwrite
        {
            get { return overwrite; }
            set { overwrite = value; }
        }

        [Input()]
        public bool ShowConfirmation
        {
            get { return showConfirmation; }
            set { showConfirmation = value; }
        }

        [Output()]
        public ProjectItem ProjectItem
        {
            get { return projectItem; }
            set { projectItem = value; }
        }

        public override void Execute()
        {
            DTE dte = GetService<DTE>(true);

            // A temp file is used because both AddFromTemplate and File.Copy take a file path;
            // WriteLine adds a line terminator after the content.
            string tempFileName = Path.GetTempFileName();
            using (StreamWriter writer = new StreamWriter(tempFileName, false, Encoding.UTF8))
                writer.WriteLine(content);

            try
            {
                projectItem = DteHelperEx.FindItemByName(inputProjectItem.ProjectItems, targetFileName, false);
                added = projectItem == null;
                // Built as project directory + input item's Name + target name, e.g. project file
                // in "P" with item "Data" and target "A.cs" gives "P\Data\A.cs"; this matches the
                // item only when InputProjectItem is a folder directly under the project
                // directory.
                string physicalFileName = Path.Combine(
                    Path.Combine(
                        Path.GetDirectoryName(inputProjectItem.ContainingProject.FileName),
                        inputProjectItem.Name),
                    targetFileName);

                // If the item exists and Overwrite is false, nothing is written, but the existing
                // item is still returned and opened below.
                if (projectItem != null)
                {
                    if (overwrite)
                    {
                        if (showConfirmation)
                        {
                            IUIService uIService = GetService<IUIService>();
                            // Answering No leaves the file untouched; execution still continues to
                            // the open step.
                            if (uIService.ShowMessage(string.Format(CultureInfo.CurrentCulture, "The item {0} already exists. Do you want to overwrite it?", targetFileName), null, MessageBoxButtons.YesNo) == DialogResult.Yes)
                            {
                                File.Copy(tempFileName, physicalFileName, true);
                            }
                        }
                        else
                        {
                            File.Copy(tempFileName, physicalFileName, true);
                        }
                    }
                }
                else
                {
                    // A file on disk that is not part of the project would clash with the new
                    // item, so it is removed first.
                    if (File.Exists(physicalFileName))
                    {
                        File.Delete(physicalFileName);
                    }

                    projectItem = inputProjectItem.ProjectItems.AddFromTemplate(tempFileName, targetFileName);
                }

                // projectItem is non-null here in both branches: found above or returned by
                // AddFromTemplate.
                if (open)
                {
                    Window window = projectItem.Open(Constants.vsViewKindPrimary);
                    window.Visible = true;
                    window.Activate();
                }
            }
            finally
            {
                // Runs even when lookup, copy or add throws, so the temp file is always removed.
                File.Delete(tempFileName);
            }
        }

        /// <summary>
        /// Undo deletes the item only when Execute added it; an item that existed before stays.
        /// </summary>
        public override void Undo()
        {
            // The null check covers Undo running when Execute never reached the lookup.
            if (projectItem != null && added)
            {
                projectItem.Delete();
            }
        }
    }
}
