using System.Windows.Forms;
using Garrinia.Guidance.DataAccess.CodeGeneration.ObjectModel;

namespace Garrinia.Guidance.DataAccess.CustomWizardPages.UI
{
    /// <summary>
    /// A tree node that shows an entity property by its name and holds it in Tag.
    /// </summary>
    public class PropertyNode : TreeNode
    {
        public PropertyNode(Property property)
            : base(property.Name)
        {
            Tag = property;
        }
    }
}
