/*
 * Stand-in for the Aga.Controls node controls (NodeCheckBox, NodeIcon, NodeTextBox), which no
 * package registry serves: only the members ObjectTree calls. Each reads and writes the model
 * node's property named by DataPropertyName and draws it in its part of a row.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Aga.Controls.Tree.NodeControls
{
    public abstract class NodeControl
    {
        public string DataPropertyName { get; set; }
        public int LeftMargin { get; set; }
        public object ParentColumn { get; set; }

        internal virtual int Width
        {
            // Every control but the text box takes a fixed 16 pixels in this stub, where
            // Aga.Controls measures each control's size for the node it draws.
            get { return 16; }
        }

        public object GetValue(TreeNodeAdv node)
        {
            return Property(node).GetValue(node.Tag, null);
        }

        public void SetValue(TreeNodeAdv node, object value)
        {
            Property(node).SetValue(node.Tag, value, null);
        }

        private PropertyInfo Property(TreeNodeAdv node)
        {
            return node.Tag.GetType().GetProperty(DataPropertyName);
        }

        internal abstract void Draw(TreeViewAdv tree, TreeNodeAdv node, Graphics graphics, Rectangle bounds);

        internal virtual void OnClick(TreeViewAdv tree, TreeNodeAdv node)
        {
        }
    }

    public class NodeCheckBox : NodeControl
    {
        public bool ThreeState { get; set; }

        public event EventHandler<TreePathEventArgs> CheckStateChanged;

        internal override void Draw(TreeViewAdv tree, TreeNodeAdv node, Graphics graphics, Rectangle bounds)
        {
            Rectangle box = new Rectangle(bounds.X + 1, bounds.Y + 2, 13, 13);
            switch ((CheckState)GetValue(node))
            {
                case CheckState.Checked:
                    ControlPaint.DrawCheckBox(graphics, box, ButtonState.Checked | ButtonState.Flat);
                    break;
                case CheckState.Indeterminate:
                    ControlPaint.DrawMixedCheckBox(graphics, box, ButtonState.Checked | ButtonState.Flat);
                    break;
                default:
                    ControlPaint.DrawCheckBox(graphics, box, ButtonState.Normal | ButtonState.Flat);
                    break;
            }
        }

        /// <summary>
        /// A click moves Unchecked to Checked, Checked to Indeterminate (with ThreeState) or
        /// Unchecked, and Indeterminate to Unchecked, then raises CheckStateChanged.
        /// </summary>
        internal override void OnClick(TreeViewAdv tree, TreeNodeAdv node)
        {
            switch ((CheckState)GetValue(node))
            {
                case CheckState.Unchecked:
                    SetValue(node, CheckState.Checked);
                    break;
                case CheckState.Checked:
                    SetValue(node, ThreeState ? CheckState.Indeterminate : CheckState.Unchecked);
                    break;
                default:
                    SetValue(node, CheckState.Unchecked);
                    break;
            }
            if (CheckStateChanged != null)
                CheckStateChanged(tree, new TreePathEventArgs(tree.Model.GetPath((Node)node.Tag)));
        }
    }

    public class NodeIcon : NodeControl
    {
        internal override void Draw(TreeViewAdv tree, TreeNodeAdv node, Graphics graphics, Rectangle bounds)
        {
            Image image = GetValue(node) as Image;
            if (image != null) graphics.DrawImage(image, bounds.X, bounds.Y + 1, 16, 16);
        }
    }

    public class NodeTextBox : NodeControl
    {
        /// <summary>
        /// EditEnabled and IncrementalSearchEnabled are only stored in this stub, so text is never
        /// edited in place, unlike Aga.Controls, where EditEnabled allows that.
        /// </summary>
        public bool EditEnabled { get; set; }
        public bool IncrementalSearchEnabled { get; set; }

        internal override int Width
        {
            // A fixed 400 pixels here, not the measured width of the node's text.
            get { return 400; }
        }

        internal override void Draw(TreeViewAdv tree, TreeNodeAdv node, Graphics graphics, Rectangle bounds)
        {
            TextRenderer.DrawText(graphics, (string)GetValue(node), tree.Font, bounds, tree.ForeColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
        }
    }
}
