/*
 * Fixtures for the guidance package tests. A UI service records each message and returns a set
 * answer instead of showing a dialog. A host is built over a new project in a temporary folder,
 * with the first project item selected in the DTE as Customer.cs. The assembly attribute turns off
 * parallel test runs, so tests that share state run one at a time.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using EnvDTE;
using GuidanceHostExample;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Backend.Tests
{
    /// <summary>Records the package's messages instead of showing them, and gives a set answer.</summary>
    internal class RecordingUIService : MessageBoxUIService
    {
        /// <summary>
        /// Each entry is "caption: message", the form the tests compare against.
        /// </summary>
        public readonly List<string> Messages = new List<string>();
        /// <summary>
        /// Returned for every message; tests set it to Yes or No to choose how an overwrite prompt
        /// is answered.
        /// </summary>
        public DialogResult Answer = DialogResult.OK;

        public override DialogResult ShowMessage(string message, string caption, MessageBoxButtons buttons)
        {
            Messages.Add(caption + ": " + message);
            return Answer;
        }
    }

    /// <summary>The example's host over a new project, with Customer.cs selected.</summary>
    internal class GuidanceHost
    {
        public readonly RecordingUIService UI = new RecordingUIService();
        public readonly DTE Dte = new DTE();
        /// <summary>
        /// Field initializers run before the constructor body, so Project already exists when the
        /// constructor selects its first item.
        /// </summary>
        public readonly Project Project = Host.CreateProject(CodeDomProgramsTests.NewFolder());
        public readonly Host Host;

        public GuidanceHost()
        {
            Dte.SelectedItems.Add(new SelectedItem { Name = "Customer.cs", ProjectItem = Project.ProjectItems[0] });
            Host = new Host(Dte, UI);
        }
    }
}
