/*
 * Stand-in for the Aga.Controls tree model (TreeModel, Node, TreePath), which no package registry
 * serves: only the members ObjectTree calls. A change to a node's children or values is reported
 * to the model, and through it to the tree that shows it.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Forms;

namespace Aga.Controls.Tree
{
    public class TreePath
    {
        public TreePath(object[] fullPath)
        {
            FullPath = fullPath;
        }

        public object[] FullPath { get; private set; }
    }

    /// <summary>
    /// One Changed event with a structure flag stands in for the NodesChanged, NodesInserted,
    /// NodesRemoved and StructureChanged events of the Aga.Controls model, so a listener learns
    /// only whether the tree's shape changed, not which nodes did.
    /// </summary>
    public class TreeModel
    {
        private readonly Node _root;

        public TreeModel()
        {
            _root = new Node(null) { Model = this };
        }

        /// <summary>Raised when nodes are added or removed (true) or a node's value changes (false).</summary>
        public event Action<bool> Changed;

        public Collection<Node> Nodes
        {
            get { return _root.Nodes; }
        }

        public TreePath GetPath(Node node)
        {
            Collection<object> path = new Collection<object>();
            for (Node n = node; n != null && n != _root; n = n.Parent) path.Insert(0, n);
            object[] fullPath = new object[path.Count];
            path.CopyTo(fullPath, 0);
            return new TreePath(fullPath);
        }

        internal void OnChanged(bool structure)
        {
            if (Changed != null) Changed(structure);
        }
    }

    public class Node
    {
        private string _text;
        private CheckState _checkState;

        public Node(string text)
        {
            _text = text;
            Nodes = new NodeCollection(this);
        }

        internal TreeModel Model { get; set; }

        public Node Parent { get; internal set; }

        public Collection<Node> Nodes { get; private set; }

        public object Tag { get; set; }

        public string Text
        {
            get { return _text; }
            set { _text = value; NotifyModel(false); }
        }

        public CheckState CheckState
        {
            get { return _checkState; }
            set { _checkState = value; NotifyModel(false); }
        }

        internal void NotifyModel(bool structure)
        {
            Node n = this;
            while (n.Parent != null) n = n.Parent;
            if (n.Model != null) n.Model.OnChanged(structure);
        }

        private class NodeCollection : Collection<Node>
        {
            private readonly Node _owner;

            public NodeCollection(Node owner)
            {
                _owner = owner;
            }

            protected override void InsertItem(int index, Node item)
            {
                item.Parent = _owner;
                base.InsertItem(index, item);
                _owner.NotifyModel(true);
            }

            protected override void SetItem(int index, Node item)
            {
                this[index].Parent = null;
                item.Parent = _owner;
                base.SetItem(index, item);
                _owner.NotifyModel(true);
            }

            protected override void RemoveItem(int index)
            {
                this[index].Parent = null;
                base.RemoveItem(index);
                _owner.NotifyModel(true);
            }

            protected override void ClearItems()
            {
                foreach (Node node in this) node.Parent = null;
                base.ClearItems();
                _owner.NotifyModel(true);
            }
        }
    }
}
