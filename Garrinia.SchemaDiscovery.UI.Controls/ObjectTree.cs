/*
 * Shows a database's tables and views, with their columns, as a three-state check tree, and
 * returns the checked parts as new Table and View objects. Assigning Settings clears the model and
 * rebuilds it from a DbSchemaDiscoverer built on those settings; with no settings, a single
 * placeholder node is shown instead. A checkbox change flows down to every descendant, then up
 * through each ancestor. Each ancestor becomes Checked or Unchecked when all its children agree,
 * and Indeterminate otherwise. SelectedTables and SelectedViews read the Tables and Views folders,
 * skip unchecked nodes, and copy each object with only its selected columns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Aga.Controls.Tree;
using Garrinia.SchemaDiscovery.DbObjects;
using View = Garrinia.SchemaDiscovery.DbObjects.View;

namespace Garrinia.SchemaDiscovery.UI.Controls
{
    public class ObjectTree : UserControl
    {
        private System.Windows.Forms.ImageList imgTree;
        private TreeViewAdv tvw;
        private Aga.Controls.Tree.NodeControls.NodeCheckBox tvwCheckbox;
        private Aga.Controls.Tree.NodeControls.NodeIcon tvwIcon;
        private Aga.Controls.Tree.NodeControls.NodeTextBox tvwText;

        /// <summary>
        /// Backing model of tvw; DisplayTree only adds nodes to it, and ClearTree empties it.
        /// </summary>
        private TreeModel _model;
        /// <summary>
        /// Folder nodes under the database node. DisplayTree sets them to the new folders, or to
        /// null when there are no settings, which makes SelectedTables and SelectedViews return
        /// empty lists.
        /// </summary>
        private ObjectNode _tablesNode;
        private ObjectNode _viewsNode;

        /// <summary>
        /// Connection settings behind the current tree; null until the Settings setter runs.
        /// </summary>
        ConnectionStringSettings _settings;
        
        /// <summary>
        /// Disposes the designer container, which owns imgTree, before the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Forms Designer generated code

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ObjectTree));
            this.imgTree = new System.Windows.Forms.ImageList(this.components);
            this.tvw = new Aga.Controls.Tree.TreeViewAdv();
            this.tvwCheckbox = new Aga.Controls.Tree.NodeControls.NodeCheckBox();
            this.tvwIcon = new Aga.Controls.Tree.NodeControls.NodeIcon();
            this.tvwText = new Aga.Controls.Tree.NodeControls.NodeTextBox();
            this.SuspendLayout();
            // 
            // imgTree
            // 
            this.imgTree.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgTree.ImageStream")));
            this.imgTree.TransparentColor = System.Drawing.Color.Transparent;
            this.imgTree.Images.SetKeyName(0, "db.ico");
            this.imgTree.Images.SetKeyName(1, "Folder.ico");
            this.imgTree.Images.SetKeyName(2, "TableHS.png");
            this.imgTree.Images.SetKeyName(3, "view16x16.bmp");
            this.imgTree.Images.SetKeyName(4, "col16x16.bmp");
            this.imgTree.Images.SetKeyName(5, "pk_crop.bmp");
            this.imgTree.Images.SetKeyName(6, "fk16x16.bmp");
            // 
            // tvw
            // 
            this.tvw.BackColor = System.Drawing.SystemColors.Window;
            this.tvw.DefaultToolTipProvider = null;
            this.tvw.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvw.DragDropMarkColor = System.Drawing.Color.Black;
            this.tvw.LineColor = System.Drawing.SystemColors.ControlDark;
            this.tvw.Location = new System.Drawing.Point(0, 0);
            this.tvw.Model = null;
            this.tvw.Name = "tvw";
            this.tvw.NodeControls.Add(this.tvwCheckbox);
            this.tvw.NodeControls.Add(this.tvwIcon);
            this.tvw.NodeControls.Add(this.tvwText);
            this.tvw.SelectedNode = null;
            this.tvw.Size = new System.Drawing.Size(528, 453);
            this.tvw.TabIndex = 0;
            this.tvw.NodeMouseDoubleClick += new EventHandler<TreeNodeAdvMouseEventArgs>(tvw_NodeMouseDoubleClick);
            this.tvw.Leave += new EventHandler(tvw_Leave);
            this.tvw.MouseLeave += new EventHandler(tvw_MouseLeave);
            // 
            // tvwCheckbox
            // 
            this.tvwCheckbox.DataPropertyName = "CheckState";
            this.tvwCheckbox.LeftMargin = 0;
            this.tvwCheckbox.ParentColumn = null;
            this.tvwCheckbox.ThreeState = true;
            this.tvwCheckbox.CheckStateChanged += new EventHandler<TreePathEventArgs>(tvwCheckbox_CheckStateChanged);
            // 
            // tvwIcon
            // 
            this.tvwIcon.DataPropertyName = "Icon";
            this.tvwIcon.LeftMargin = 1;
            this.tvwIcon.ParentColumn = null;
            // 
            // tvwText
            // 
            this.tvwText.DataPropertyName = "Text";
            this.tvwText.EditEnabled = false;
            this.tvwText.IncrementalSearchEnabled = true;
            this.tvwText.LeftMargin = 3;
            this.tvwText.ParentColumn = null;
            // 
            // ObjectTree
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tvw);
            this.Name = "ObjectTree";
            this.Size = new System.Drawing.Size(528, 453);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// The model is bound before DisplayTree so the first build shows in tvw; with _settings
        /// still null, that build adds only the [No settings] node.
        /// </summary>
        public ObjectTree()
        {
            InitializeComponent();
            
            _model = new TreeModel();
            tvw.Model = _model;

            DisplayTree();
        }
        
        /// <summary>
        /// A click can leave a three-state box Indeterminate; that is turned into Unchecked, so a
        /// user choice is always all or nothing. The state is pushed down to all descendants first,
        /// then the ancestors are recomputed from their now-updated children.
        /// </summary>
        private void tvwCheckbox_CheckStateChanged(object sender, TreePathEventArgs e)
        {
            TreeNodeAdv node = tvw.FindNode(e.Path, true);
            CheckState state = (CheckState)tvwCheckbox.GetValue(node);
            if (state == CheckState.Indeterminate)
            {
                Debug.WriteLine("Undeterminate");
                tvwCheckbox.SetValue(node, CheckState.Unchecked);
                state = CheckState.Unchecked;
            }
            
            SetChildNodes(node, state);
            SetParentNode(node);
        }

        /// <summary>
        /// Double-clicking a leaf (a column, or a table or view with no columns) flips it between
        /// Checked and Unchecked; nodes with children are left unchanged here. Only the ancestors
        /// are recomputed, since a leaf has nothing below it.
        /// </summary>
        private void tvw_NodeMouseDoubleClick(object sender, TreeNodeAdvMouseEventArgs e)
        {
            TreeNodeAdv node = e.Node;
            if (node.Children.Count > 0)
                return;
            switch ((CheckState) tvwCheckbox.GetValue(node))
            {
                case CheckState.Checked:
                    tvwCheckbox.SetValue(node, CheckState.Unchecked);
                    break;
                case CheckState.Unchecked:
                    tvwCheckbox.SetValue(node, CheckState.Checked);
                    break;
                default:
                    Debug.WriteLine("Node state should not be indeterminate or illegal value");
                    break;
            }
            SetParentNode(node);
        }

        /// <summary>
        /// Depth-first: gives every descendant the same state, so checking a table checks all its
        /// columns.
        /// </summary>
        private void SetChildNodes(TreeNodeAdv node, CheckState state)
        {
            foreach (TreeNodeAdv childNode in node.Children)
            {
                tvwCheckbox.SetValue(childNode, state);
                SetChildNodes(childNode, state);
            }
        }

        /// <summary>
        /// Walks up to the root, recomputing each ancestor from its children. The order matters
        /// because a grandparent reads the value just set on its child.
        /// </summary>
        private void SetParentNode(TreeNodeAdv node)
        {
            TreeNodeAdv parent = node.Parent;
            if (null != parent)
            {
                CheckState state = VerifyChildren(parent);
                tvwCheckbox.SetValue(parent, state);
                SetParentNode(parent);
            }
        }
        
        /// <summary>
        /// Returns the first child's state if every child shares it, otherwise Indeterminate.
        /// Example: children Checked, Checked, Unchecked give anchor Checked; the third differs, so
        /// Indeterminate. Callers pass only parents of a node, so at least one child exists.
        /// </summary>
        private CheckState VerifyChildren(TreeNodeAdv node)
        {
            int childCount = node.Children.Count;
            int i = 1;
            Debug.Assert(childCount > 0, "Checking parent without children");
            CheckState anchor = (CheckState)(tvwCheckbox.GetValue(node.Children[0]));
            while (i < childCount)
            {
                CheckState state = (CheckState)(tvwCheckbox.GetValue(node.Children[i]));
                if (state != anchor)
                    return CheckState.Indeterminate;
                i++;
            }
            return anchor;
        }

        #region Properties

        public ConnectionStringSettings Settings
        {
            get { return _settings; }
            set
            {
                _settings = value;

                // BeginUpdate and EndUpdate bracket the rebuild so the tree redraws once. If
                // discovery throws, EndUpdate and the cursor reset still run.
                tvw.BeginUpdate();
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    // Clearing first keeps the old nodes from staying beside the new ones, since
                    // DisplayTree only adds.
                    ClearTree();
                    DisplayTree();
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                    tvw.EndUpdate();
                }
            }
        }

        /// <summary>
        /// An Indeterminate Tables folder still counts, so partly checked tables are included. Each
        /// table copy gets only the column nodes that are not Unchecked.
        /// </summary>
        public List<Table> SelectedTables
        {
            get
            {
                List<Table> list = new List<Table>();

                if (null != _tablesNode)
                {
                    TreePath path = _model.GetPath(_tablesNode);
                    TreeNodeAdv node = tvw.FindNode(path, true);
                    CheckState state = (CheckState)tvwCheckbox.GetValue(node);
                    if (state != CheckState.Unchecked)
                    {
                        List<TreeNodeAdv> tablenodes = GetSelectedChildNodes(node);
                        foreach (TreeNodeAdv tablenode in tablenodes)
                        {
                            // tablenode.Tag holds the ObjectNode from the model, whose own Tag is
                            // the discovered Table. Copying leaves the discovered object's column
                            // list untouched.
                            Table tab = CloneTableWithoutColumns((Table) ((ObjectNode)tablenode.Tag).Tag);
                            tab.Columns.AddRange(GetSelectedColumns(tab, tablenode));
                            list.Add(tab);
                        }
                    }
                }

                return list;
            }
        }

        /// <summary>
        /// Same walk as SelectedTables, over the Views folder.
        /// </summary>
        public List<View> SelectedViews
        {
            get
            {
                List<View> list = new List<View>();

                if (null != _viewsNode)
                {
                    TreePath path = _model.GetPath(_viewsNode);
                    TreeNodeAdv node = tvw.FindNode(path, true);
                    CheckState state = (CheckState)tvwCheckbox.GetValue(node);
                    if (state != CheckState.Unchecked)
                    {
                        List<TreeNodeAdv> viewnodes = GetSelectedChildNodes(node);
                        foreach (TreeNodeAdv viewnode in viewnodes)
                        {
                            View view = CloneViewWithoutColumns((View)((ObjectNode)viewnode.Tag).Tag);
                            // The view copy is passed as the owner of its cloned columns.
                            view.Columns.AddRange(GetSelectedColumns(view, viewnode));
                            list.Add(view);
                        }
                    }
                }

                return list;
            }
        }

        /// <summary>
        /// Builds one root: the database node, then Tables and Views folders with one node per
        /// object and one child per column. A new discoverer is made on each rebuild, so
        /// DiscoverTables and DiscoverViews run again for every Settings assignment.
        /// </summary>
        private void DisplayTree()
        {
            string dbname = null;
            if (null != _settings)
            {
                DbSchemaDiscoverer discoverer = new DbSchemaDiscoverer(_settings);

                dbname = discoverer.DatabaseName;
                // A null or empty name falls back to the [Database] label.
                if (string.IsNullOrEmpty(dbname))
                    dbname = "[Database]";

                ObjectNode dbNode = new ObjectNode(dbname);
                dbNode.Icon = imgTree.Images[0];
                _model.Nodes.Add(dbNode);

                // Add Tables node
                _tablesNode = new ObjectNode("Tables");
                _tablesNode.Icon = imgTree.Images[1];
                dbNode.Nodes.Add(_tablesNode);

                // Get the list of tables
                List<Table> lstTables = discoverer.DiscoverTables();
                foreach (Table tab in lstTables)
                {
                    // Fullname is preferred; Name is used when Fullname is null or empty.
                    string name = string.IsNullOrEmpty(tab.Fullname) ? tab.Name : tab.Fullname;
                    ObjectNode node = new ObjectNode(name);
                    node.Tag = tab;
                    node.Icon = imgTree.Images[2];
                    _tablesNode.Nodes.Add(node);

                    FillColumns(node, tab.Columns);
                }

                // Add Views node
                _viewsNode = new ObjectNode("Views");
                _viewsNode.Icon = imgTree.Images[1];
                dbNode.Nodes.Add(_viewsNode);

                // Get the list of views
                List<View> lstViews = discoverer.DiscoverViews();
                foreach (View view in lstViews)
                {
                    string name = string.IsNullOrEmpty(view.Fullname) ? view.Name : view.Fullname;
                    ObjectNode node = new ObjectNode(name);
                    node.Tag = view;
                    node.Icon = imgTree.Images[3];
                    _viewsNode.Nodes.Add(node);

                    FillColumns(node, view.Columns);
                }
                  
            }
            else
            {
                ObjectNode dbNode = new ObjectNode("[No settings]");
                dbNode.Icon = imgTree.Images[0];
                _model.Nodes.Add(dbNode);

                // Nulling these keeps the Selected properties from reading folders that are no
                // longer in the model.
                _tablesNode = null;
                _viewsNode = null;
            }
        }

        private void FillColumns(ObjectNode node, List<Column> columns)
        {
            foreach (Column col in columns)
            {
                // Image index 5 marks a primary key, 6 a foreign key, and 4 any other column. A
                // column that is both gets 5, since the primary-key test comes first. The indices
                // match the image keys set in InitializeComponent.
                int icon = col.IsPrimaryKey ? 5 : col.IsForeignKey ? 6 : 4;
                ObjectNode n = new ObjectNode(col.Name);
                n.Tag = col;
                n.Icon = imgTree.Images[icon];
                node.Nodes.Add(n);
            }

        }

        private void ClearTree()
        {
            _model.Nodes.Clear();
        }

        #endregion

        #region Helper methods

        /// <summary>
        /// Returns the direct children that are Checked or Indeterminate, in tree order;
        /// grandchildren are not visited.
        /// </summary>
        private List<TreeNodeAdv> GetSelectedChildNodes(TreeNodeAdv node)
        {
            List<TreeNodeAdv> list = new List<TreeNodeAdv>();
            
            foreach (TreeNodeAdv childNode in node.Children)
            {
                CheckState state = (CheckState)tvwCheckbox.GetValue(childNode);
                if (state != CheckState.Unchecked)
                {
                    list.Add(childNode);
                }
            }

            return list;
        }

        private List<Column> GetSelectedColumns(Table tab, TreeNodeAdv node)
        {
            List<Column> list = new List<Column>();

            List<TreeNodeAdv> columnnodes = GetSelectedChildNodes(node);
            foreach (TreeNodeAdv colnode in columnnodes)
            {
                Column col = CloneColumnToNewTable(tab, (Column)((ObjectNode)colnode.Tag).Tag);
                list.Add(col);
            }

            return list;
        }

        /// <summary>
        /// Copies only Name, Schema and Fullname. Columns starts as whatever a new Table has, and
        /// the callers fill it with the selected columns.
        /// </summary>
        private Table CloneTableWithoutColumns(Table tab)
        {
            Table cloned = new Table();
            cloned.Name = tab.Name;
            cloned.Schema = tab.Schema;
            cloned.Fullname = tab.Fullname;

            return cloned;
        }
        
        private View CloneViewWithoutColumns(View vw)
        {
            View cloned = new View();
            cloned.Name = vw.Name;
            cloned.Schema = vw.Schema;
            cloned.Fullname = vw.Fullname;

            return cloned;
        }
        
        /// <summary>
        /// Copies the column's name, type and flags into a new Column owned by tab, so the returned
        /// objects do not share Column instances with the discovered ones.
        /// </summary>
        private Column CloneColumnToNewTable(Table tab, Column col)
        {
            Column cloned = new Column(tab);
            cloned.Name = col.Name;
            cloned.DbDataType = col.DbDataType;
            cloned.IsNullable = col.IsNullable;
            cloned.IsReadOnly = col.IsReadOnly;
            cloned.IsIdentity = col.IsIdentity;
            cloned.IsPrimaryKey = col.IsPrimaryKey;
            cloned.IsForeignKey = col.IsForeignKey;
            cloned.IsUnique = col.IsUnique;

            return cloned;
        }
        #endregion

        /// <summary>
        /// Re-raises the inner tree's Leave and MouseLeave as this control's own events, so
        /// handlers attached to ObjectTree see them.
        /// </summary>
        private void tvw_Leave(object sender, EventArgs e)
        {
            OnLeave(e);
        }

        private void tvw_MouseLeave(object sender, EventArgs e)
        {
            OnMouseLeave(e);
        }
    }
    
    /// <summary>
    /// Model node type: Text and CheckState come from Node, and Icon is added here. The three node
    /// controls bind to these by DataPropertyName.
    /// </summary>
    public class ObjectNode : Node
    {
        private Image _icon;

        public ObjectNode(string text)
            : base(text)
        {
        }

        public Image Icon
        {
            get { return _icon; }
            set { _icon = value; }
        }
    }
}
