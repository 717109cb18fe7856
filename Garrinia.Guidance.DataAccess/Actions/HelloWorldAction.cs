/*
 * Shows the required HelloMessage input to the user in a message titled "Hello Action" when the
 * recipe runs; Execute reads only that input, and Undo is empty since nothing else is changed.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Microsoft.Practices.RecipeFramework;

namespace Garrinia.Guidance.DataAccess.Actions
{
    public class HelloWorldAction : Microsoft.Practices.RecipeFramework.Action
    {
        private string helloMessage;

        [Input(Required = true)]
        public string HelloMessage
        {
            get { return helloMessage; }
            set { helloMessage = value; }
        }

        private int outputValue;

        [Output]
        public int OutputValue
        {
            get { return outputValue; }
            set { outputValue = value; }
        }

        public override void Execute()
        {
            IUIService uiService = GetService<IUIService>(true);
            // The message goes through the host's UI service when one is returned, and otherwise
            // falls back to a plain Windows Forms message box.
            if (uiService != null)
            {
                uiService.ShowMessage(this.helloMessage, "Hello Action");
            }
            else
            {
                MessageBox.Show(this.helloMessage, "Hello Action");
            }
        }

        public override void Undo()
        {
        }
    }
}
