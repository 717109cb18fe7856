/*
 * Static checks that wizard pages use to decide whether their list controls hold a usable
 * selection.
 */
using System.Windows.Forms;

namespace Garrinia.Guidance.DataAccess.CustomWizardPages.Helpers
{
    internal static class UIGuard
    {
        /// <summary>
        /// Determines whether the specified list box has a selected item.
        /// </summary>
        /// <param name="listBox">The list box.</param>
        /// <returns>
        /// 	<c>true</c> if the specified list box has a selected item; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsListBoxSelected(ListBox listBox)
        {
            // The item count is tested first, so an empty list counts as unselected without
            // reading SelectedItem.
            return (listBox.Items.Count > 0) && (listBox.SelectedItem != null);
        }

        /// <summary>
        /// Determines whether the specified checked list box is checked.
        /// </summary>
        /// <param name="listBox">The checked list box.</param>
        /// <returns>
        /// 	<c>true</c> if the specified checked list box is checked; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsListBoxChecked(CheckedListBox listBox)
        {
            // Only checked items count; an item that is highlighted but not ticked still gives
            // false.
            return (listBox.CheckedItems.Count > 0);
        }
    }
}
