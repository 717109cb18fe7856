/*
 * Stand-in for the Aga.Controls tree view (TreeViewAdv, TreeNodeAdv and their event arguments),
 * which no package registry serves: only the members ObjectTree calls. It shows every node of its
 * model as a row, indented by depth, drawn by its node controls; a click on a control's part of a
 * row goes to that control and a double click raises NodeMouseDoubleClick. Top-level nodes have no
 * Parent.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;
using Aga.Controls.Tree.NodeControls;

namespace Aga.Controls.Tree
{
    public class TreeNodeAdv
    {
        internal readonly List<TreeNodeAdv> ChildList = new List<TreeNodeAdv>();

        internal TreeNodeAdv(TreeNodeAdv parent, Node tag, int level)
        {
            Parent = parent;
            Tag = tag;
            Level = level;
        }

        internal int Level { get; private set; }

        public TreeNodeAdv Parent { get; private set; }

        /// <summary>The model node this row shows.</summary>
        public object Tag { get; private set; }

        public ReadOnlyCollection<TreeNodeAdv> Children
        {
            get { return ChildList.AsReadOnly(); }
        }
    }

    public class TreePathEventArgs : EventArgs
    {
        public TreePathEventArgs(TreePath path)
        {
            Path = path;
        }

        public TreePath Path { get; private set; }
    }

    public class TreeNodeAdvMouseEventArgs : MouseEventArgs
    {
        public TreeNodeAdvMouseEventArgs(TreeNodeAdv node, MouseEventArgs e)
            : base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
        {
            Node = node;
        }

        public TreeNodeAdv Node { get; private set; }
    }

    /// <summary>
    /// Every node is always shown as its own row: this stub has no expanding or collapsing, no plus
    /// and minus glyphs and no lines, which the Aga.Controls TreeViewAdv draws, so LineColor,
    /// DragDropMarkColor and DefaultToolTipProvider are only stored.
    /// </summary>
    public class TreeViewAdv : ScrollableControl
    {
        internal const int RowHeight = 18;
        private const int Indent = 16;

        private readonly List<TreeNodeAdv> _roots = new List<TreeNodeAdv>();
        private readonly List<TreeNodeAdv> _rows = new List<TreeNodeAdv>();
        private TreeModel _model;
        private int _updating;
        private bool _dirty;

        public TreeViewAdv()
        {
            NodeControls = new Collection<NodeControl>();
            AutoScroll = true;
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        public event EventHandler<TreeNodeAdvMouseEventArgs> NodeMouseDoubleClick;

        public object DefaultToolTipProvider { get; set; }
        public Color DragDropMarkColor { get; set; }
        public Color LineColor { get; set; }
        public TreeNodeAdv SelectedNode { get; set; }
        public Collection<NodeControl> NodeControls { get; private set; }

        public TreeModel Model
        {
            get { return _model; }
            set
            {
                if (_model != null) _model.Changed -= OnModelChanged;
                _model = value;
                if (_model != null) _model.Changed += OnModelChanged;
                OnModelChanged(true);
            }
        }

        public void BeginUpdate()
        {
            _updating++;
        }

        public void EndUpdate()
        {
            if (--_updating == 0 && _dirty) OnModelChanged(true);
        }

        /// <summary>
        /// readChilds is ignored here, since each rebuild makes rows for all children; in
        /// Aga.Controls it decides whether children not yet read from the model are loaded during
        /// the search.
        /// </summary>
        public TreeNodeAdv FindNode(TreePath path, bool readChilds)
        {
            if (_dirty) Rebuild();
            IList<TreeNodeAdv> level = _roots;
            TreeNodeAdv found = null;
            foreach (object tag in path.FullPath)
            {
                found = null;
                foreach (TreeNodeAdv node in level)
                {
                    if (node.Tag == tag) found = node;
                }
                if (found == null) return null;
                level = found.ChildList;
            }
            return found;
        }

        private void OnModelChanged(bool structure)
        {
            if (structure)
            {
                _dirty = true;
                if (_updating > 0) return;
                Rebuild();
            }
            Invalidate();
        }

        private void Rebuild()
        {
            _dirty = false;
            _roots.Clear();
            _rows.Clear();
            SelectedNode = null;
            if (_model != null)
            {
                foreach (Node node in _model.Nodes) _roots.Add(Build(null, node, 0));
            }
            AutoScrollMinSize = new Size(0, _rows.Count * RowHeight);
        }

        private TreeNodeAdv Build(TreeNodeAdv parent, Node node, int level)
        {
            TreeNodeAdv row = new TreeNodeAdv(parent, node, level);
            _rows.Add(row);
            foreach (Node child in node.Nodes) row.ChildList.Add(Build(row, child, level + 1));
            return row;
        }

        private TreeNodeAdv RowAt(int y)
        {
            int index = (y - AutoScrollPosition.Y) / RowHeight;
            return y >= AutoScrollPosition.Y && index < _rows.Count ? _rows[index] : null;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            for (int i = 0; i < _rows.Count; i++)
            {
                int y = i * RowHeight + AutoScrollPosition.Y;
                if (y + RowHeight < 0 || y > Height) continue;
                if (_rows[i] == SelectedNode)
                    e.Graphics.FillRectangle(SystemBrushes.Highlight, 0, y, Width, RowHeight);
                int x = _rows[i].Level * Indent + AutoScrollPosition.X;
                foreach (NodeControl control in NodeControls)
                {
                    x += control.LeftMargin;
                    control.Draw(this, _rows[i], e.Graphics, new Rectangle(x, y, control.Width, RowHeight));
                    x += control.Width;
                }
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            TreeNodeAdv row = RowAt(e.Y);
            if (row == null) return;
            SelectedNode = row;
            int x = row.Level * Indent + AutoScrollPosition.X;
            foreach (NodeControl control in NodeControls)
            {
                x += control.LeftMargin;
                if (e.X >= x && e.X < x + control.Width)
                {
                    control.OnClick(this, row);
                    break;
                }
                x += control.Width;
            }
            Invalidate();
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            TreeNodeAdv row = RowAt(e.Y);
            if (row != null && NodeMouseDoubleClick != null)
                NodeMouseDoubleClick(this, new TreeNodeAdvMouseEventArgs(row, e));
        }
    }
}
