using System.Windows.Forms;
using Garrinia.Guidance.DataAccess.CodeGeneration.ObjectModel;

namespace Garrinia.Guidance.DataAccess.CustomWizardPages.UI
{
    /// <summary>
    /// A tree node that shows an entity by its name and holds it in Tag.
    /// </summary>
    public class EntityNode : TreeNode
    {
        public EntityNode(Entity entity)
            : base(entity.Name)
        {
            Tag = entity;
        }
    }
}
