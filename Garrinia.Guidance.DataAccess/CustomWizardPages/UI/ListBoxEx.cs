using System.Windows.Forms;

namespace Garrinia.Guidance.DataAccess.CustomWizardPages.UI
{
    /// <summary>
    /// The list box of the mapping dialog's property and column lists.
    /// </summary>
    public class ListBoxEx : ListBox
    {
    }
}
