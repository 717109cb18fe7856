/*
 * Lets the user review and rename the entities built from the tables and views chosen earlier in
 * the wizard. On each activation it copies the "Tables" and "Views" lists from the wizard's
 * dictionary. It then either builds a tree with one entity node per object and one child node per
 * column, or syncs an existing tree so renames survive. Selecting a node shows its entity or
 * property in the property grid; F2 renames a node, and grid edits refresh the labels. The
 * entities are published under "Entities" on activation and whenever the tree loses focus or the
 * mouse leaves it.
 */
using System;
using System.Collections;
using System.ComponentModel.Design;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Microsoft.Practices.RecipeFramework;
using Microsoft.Practices.WizardFramework;
using Microsoft.Practices.RecipeFramework.Extensions.CommonHelpers;
using Garrinia.Guidance.DataAccess.CodeGeneration.ObjectModel;
using Garrinia.Guidance.DataAccess.CustomWizardPages.UI;
using Garrinia.SchemaDiscovery.DbObjects;
using View = Garrinia.SchemaDiscovery.DbObjects.View;

namespace Garrinia.Guidance.DataAccess.CustomWizardPages
{
    public class EntitiesSelectorCP : CustomWizardPage
    {
        /// <summary>
        /// Objects in this schema keep their bare name as the entity name; any other schema is
        /// prefixed to the name.
        /// </summary>
        private const string DBO_SCHEMA = "dbo";

        // Fields

        private System.ComponentModel.IContainer components = null;
        private Label lblEntities;
        private PropertyGrid propBrowser;
        private TreeView trvEntities;

        /// <summary>
        /// The entity list last published under "Entities"; it is rebuilt from the tree on every
        /// save, in the tree's sorted order.
        /// </summary>
        private ArrayList _entities;
        /// <summary>
        /// Copies of the wizard's table and view selections, replaced on each activation.
        /// </summary>
        private List<Table> _tables;
        private List<View> _views;

        // Constructor


        public EntitiesSelectorCP(WizardForm parent) :
            base(parent)
        {
            InitializeComponent();
        }

        // Properties

        [RecipeArgument]
        public ArrayList Entities
        {
            get { return _entities; }
            set { _entities = value; }
        }

        // Methods

        public override void OnActivated()
        {
            IDictionaryService dictionaryService = (IDictionaryService)GetService(typeof(IDictionaryService));
            // A missing "Entities" value means no entities have been published for this run, so
            // any old tree is dropped and rebuilt from scratch rather than synced.
            if (dictionaryService.GetValue("Entities") == null)
            {
                trvEntities.Nodes.Clear();
            }

            GetTablesAndViews();
            LoadEntityTreeView();
            propBrowser.SelectedObject = null;
            // Saving right away publishes the entities even if the user never touches the tree.
            SaveArgument();

            base.OnActivated();
        }

        private void GetTablesAndViews()
        {
            IDictionaryService dictionaryService = (IDictionaryService)GetService(typeof(IDictionaryService));
            // Both keys must hold ArrayLists, and ToArray with an element type throws
            // InvalidCastException if any item is not of that type.
            ArrayList tables = (ArrayList)dictionaryService.GetValue("Tables");
            ArrayList views = (ArrayList)dictionaryService.GetValue("Views");

            Table[] tableArray = (Table[])tables.ToArray(typeof(Table));
            View[] viewArray = (View[])views.ToArray(typeof(View));

            _tables = new List<Table>(tableArray);
            _views = new List<View>(viewArray);
        }

        private void LoadEntityTreeView()
        {
            // An existing tree keeps the user's renames; syncing only adds and removes entries to
            // match the current selection of tables and views together.
            if (trvEntities.Nodes.Count > 0)
            {
                SyncEntities(_tables.Concat<Table>(_views).ToList());
            }
            else
            {
                List<Entity> entities = GetSelectedEntities();
                // A single root node holds every entity, which is why the other methods reach
                // entities through Nodes[0].
                TreeNode rootNode = new TreeNode("Entities");

                foreach (Entity entity in entities)
                {
                    EntityNode entityNode = CreateEntityNode(entity);

                    rootNode.Nodes.Add(entityNode);
                }

                trvEntities.Nodes.Add(rootNode);
            }

            trvEntities.Sort();
        }

        private EntityNode CreateEntityNode(Entity entity)
        {
            EntityNode entityNode = new EntityNode(entity);

            foreach (Property property in entity.Properties)
            {
                entityNode.Nodes.Add(new PropertyNode(property));
            }

            return entityNode;
        }

        private List<Entity> GetSelectedEntities()
        {
            List<Entity> entities = new List<Entity>();

            foreach (Table table in _tables)
            {
                entities.Add(CreateEntity(table));
            }

            foreach (View view in _views)
            {
                entities.Add(CreateEntity(view));
            }

            return entities;
        }

        private Entity CreateEntity<T>(T dbObject) where T : Table
        {
            Entity entity = new Entity();

            // The match ignores case, so "DBO" also counts; e.g. schema "sales" with table "Order"
            // gives an identifier made from "salesOrder", while "dbo" with "Order" uses "Order"
            // alone.
            if (string.Compare(dbObject.Schema, DBO_SCHEMA,
                StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                entity.Name = CodeDomHelper.GetValidIdentifier(dbObject.Name);
            }
            else
            {
                entity.Name = CodeDomHelper.GetValidIdentifier(dbObject.Schema + dbObject.Name);
            }

            // The full name is the key that later syncs use to match entities to tables and views.
            entity.TableName = dbObject.Fullname;

            foreach (Column column in dbObject.Columns)
            {
                Property property = new Property();
                property.Name = CodeDomHelper.GetValidIdentifier(column.Name);
                property.ColumnName = column.Name;
                // Each property copies the column's type and flags; the property name is a valid
                // identifier, while ColumnName keeps the raw column name for mapping.
                property.Type = column.DbDataType.Type;
                property.IsNullable = column.IsNullable;
                property.IsPrimaryKey = column.IsPrimaryKey;

                entity.Properties.Add(property);
            }

            return entity;
        }

        /// <summary>
        /// Matching is by full name for entities and by column name for properties, both ignoring
        /// case, so names and settings the user changed on surviving entries are kept.
        /// </summary>
        private void SyncEntities<T>(List<T> list) where T : Table
        {
            // Nodes are removed while walking, so the walk goes over a copy of the collection.
            foreach (EntityNode entityNode in new ArrayList(trvEntities.Nodes[0].Nodes))
            {
                Entity entity = (Entity)entityNode.Tag;
                Table tableTemp = list.Find(delegate(T table)
                {
                    return string.Compare(entity.TableName, table.Fullname,
                    StringComparison.InvariantCultureIgnoreCase) == 0;
                });

                // An entity whose object is no longer in the list of tables and views is removed.
                if (tableTemp != null)
                {
                    foreach (PropertyNode propertyNode in new ArrayList(entityNode.Nodes))
                    {
                        Property property = (Property)propertyNode.Tag;
                        Column columnTemp = tableTemp.Columns.Find(delegate(Column column)
                        {
                            return string.Compare(property.ColumnName, column.Name,
                                StringComparison.InvariantCultureIgnoreCase) == 0;
                        });
                        // Columns no longer present are removed from both the tree and the entity
                        // so the two stay in step.
                        if (columnTemp == null)
                        {
                            propertyNode.Remove();
                            entity.Properties.Remove(property);
                        }
                    }
                    // New columns get a property node; a column already mapped, even under a
                    // renamed property, is left alone.
                    foreach (Column column in tableTemp.Columns)
                    {
                        bool found = false;
                        foreach (PropertyNode propertyNode in entityNode.Nodes)
                        {
                            Property property = (Property)propertyNode.Tag;
                            if (string.Compare(property.ColumnName, column.Name,
                                StringComparison.InvariantCultureIgnoreCase) == 0)
                            {
                                found = true;
                                break;
                            }
                        }
                        if (!found)
                        {
                            // Same mapping as in CreateEntity, used for a single column added
                            // after the entity was built.
                            Property property = CreateProperty(column);
                            entityNode.Nodes.Add(new PropertyNode(property));
                            entity.Properties.Add(property);
                        }
                    }
                }
                else
                    entityNode.Remove();
            }
            // Objects of the list that have no entity yet are added.
            foreach (T table in list)
            {
                bool found = false;
                foreach (EntityNode entityNode in trvEntities.Nodes[0].Nodes)
                {
                    Entity entity = (Entity)entityNode.Tag;
                    if (string.Compare(entity.TableName, table.Fullname,
                        StringComparison.InvariantCultureIgnoreCase) == 0)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    // A newly added entity is built exactly as on a fresh load; LoadEntityTreeView
                    // sorts the tree afterwards.
                    Entity entity = CreateEntity(table);
                    EntityNode entityNode = CreateEntityNode(entity);
                    trvEntities.Nodes[0].Nodes.Add(entityNode);
                }
            }
        }

        private Property CreateProperty(Column column)
        {
            return new Property()
            {
                Name = CodeDomHelper.GetValidIdentifier(column.Name),
                ColumnName = column.Name,
                Type = column.DbDataType.Type,
                IsNullable = column.IsNullable,
                IsPrimaryKey = column.IsPrimaryKey
            };
        }

        /// <summary>
        /// Reads entities straight from the node Tags, so renames made in the tree or the grid are
        /// what gets published.
        /// </summary>
        private ArrayList GetEntities()
        {
            ArrayList entities = new ArrayList();

            foreach (EntityNode entityNode in trvEntities.Nodes[0].Nodes)
            {
                Entity entity = (Entity)entityNode.Tag;
                entities.Add(entity);
            }

            return entities;
        }

        private void SaveArgument()
        {
            _entities = GetEntities();
            IDictionaryService dictionaryService = (IDictionaryService)GetService(typeof(IDictionaryService));
            // The list is stored both in the Entities argument and in the dictionary, whose value
            // OnActivated checks to choose between rebuilding and syncing.
            dictionaryService.SetValue("Entities", _entities);
        }

        private void RefreshProperties(Object target)
        {
            this.propBrowser.SelectedObject = target;
        }

        /// <summary>
        /// Node text is copied back from each entity and property name, then the tree is resorted
        /// since a rename can change the order.
        /// </summary>
        private void RefreshNodes()
        {
            foreach (EntityNode entityNode in trvEntities.Nodes[0].Nodes)
            {
                Entity entity = (Entity)entityNode.Tag;
                entityNode.Text = entity.Name;

                foreach (PropertyNode propertyNode in entityNode.Nodes)
                {
                    Property property = (Property)propertyNode.Tag;
                    propertyNode.Text = property.Name;
                }
            }

            trvEntities.Sort();
        }

        /// <summary>
        /// Saving on both mouse leave and focus loss keeps the published list current after
        /// renames, whichever way the user moves off the tree.
        /// </summary>
        private void trvEntities_MouseLeave(object sender, EventArgs e)
        {
            this.SaveArgument();
        }

        private void trvEntities_Leave(object sender, EventArgs e)
        {
            this.SaveArgument();
        }

        private void trvEntities_AfterSelect(object sender, TreeViewEventArgs e)
        {
            this.RefreshProperties(e.Node.Tag);
        }

        private void trvEntities_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F2)
            {
                // LabelEdit starts off, so the first rename has to begin from this key; it stays
                // on afterwards.
                trvEntities.LabelEdit = true;
                trvEntities.SelectedNode.BeginEdit();
            }
        }

        private void trvEntities_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // A null or empty label, as given when the edit is cancelled, is discarded.
            if (string.IsNullOrEmpty(e.Label))
            {
                e.CancelEdit = true;
            }
            else
            {
                if (e.Node is EntityNode)
                {
                    try
                    {
                        Entity entity = (Entity)e.Node.Tag;
                        string entityName;
                        // The typed text is turned into a valid identifier; if that throws, the
                        // error is shown and the node and entity keep their old name.
                        e.Node.Text = entityName = CodeDomHelper.ConvertToValidIdentifier(e.Label);
                        entity.Name = entityName;
                    }
                    catch (ArgumentException argException)
                    {
                        IUIService uiService = (IUIService)GetService(typeof(IUIService));
                        uiService.ShowError(argException);
                    }
                    this.RefreshProperties(e.Node.Tag);
                }
                else if (e.Node is PropertyNode)
                {
                    try
                    {
                        Property property = (Property)e.Node.Tag;
                        string propertyName;
                        e.Node.Text = propertyName = CodeDomHelper.ConvertToValidIdentifier(e.Label);
                        property.Name = propertyName;
                    }
                    catch (ArgumentException argException)
                    {
                        IUIService uiService = (IUIService)GetService(typeof(IUIService));
                        uiService.ShowError(argException);
                    }
                    this.RefreshProperties(e.Node.Tag);
                }
                // Cancelling stops the tree from replacing the node text with the raw label, since
                // the converted name was already set; the root node matches neither branch, so its
                // edit is simply dropped.
                e.CancelEdit = true;
            }
        }

        private void propBrowser_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // Grid edits to Name change the objects behind the nodes, so the labels are refreshed
            // to match.
            this.RefreshNodes();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the label, tree and property grid, and hooks up the tree and grid event
        /// handlers that drive the page.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblEntities = new Label();
            this.propBrowser = new PropertyGrid();
            this.trvEntities = new TreeView();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // infoPanel
            // 
            this.infoPanel.Location = new System.Drawing.Point(0, 311);
            this.infoPanel.Size = new System.Drawing.Size(485, 333);
            // 
            // lblEntities
            // 
            this.lblEntities.AutoSize = true;
            this.lblEntities.Location = new System.Drawing.Point(10, 10);
            this.lblEntities.Name = "lblEntities";
            this.lblEntities.Size = new System.Drawing.Size(70, 13);
            this.lblEntities.TabIndex = 3;
            this.lblEntities.Text = "Data Entities:";
            // 
            // propBrowser
            // 
            this.propBrowser.HelpVisible = false;
            this.propBrowser.Location = new System.Drawing.Point(273, 33);
            this.propBrowser.Margin = new Padding(4);
            this.propBrowser.Name = "propBrowser";
            this.propBrowser.Size = new System.Drawing.Size(194, 266);
            this.propBrowser.TabIndex = 4;
            this.propBrowser.PropertyValueChanged += new PropertyValueChangedEventHandler(this.propBrowser_PropertyValueChanged);
            // 
            // trvEntities
            // 
            this.trvEntities.Location = new System.Drawing.Point(13, 33);
            this.trvEntities.Name = "trvEntities";
            this.trvEntities.Size = new System.Drawing.Size(252, 266);
            this.trvEntities.TabIndex = 5;
            this.trvEntities.AfterLabelEdit += new NodeLabelEditEventHandler(this.trvEntities_AfterLabelEdit);
            this.trvEntities.AfterSelect += new TreeViewEventHandler(this.trvEntities_AfterSelect);
            this.trvEntities.MouseLeave += new EventHandler(this.trvEntities_MouseLeave);
            this.trvEntities.KeyUp += new KeyEventHandler(this.trvEntities_KeyUp);
            this.trvEntities.Leave += new EventHandler(this.trvEntities_Leave);
            // 
            // EntitiesSelectorCP
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.trvEntities);
            this.Controls.Add(this.propBrowser);
            this.Controls.Add(this.lblEntities);
            this.InfoRTBoxSize = new System.Drawing.Size(661, 74);
            this.Name = "EntitiesSelectorCP";
            this.Size = new System.Drawing.Size(485, 644);
            this.Controls.SetChildIndex(this.infoPanel, 0);
            this.Controls.SetChildIndex(this.lblEntities, 0);
            this.Controls.SetChildIndex(this.propBrowser, 0);
            this.Controls.SetChildIndex(this.trvEntities, 0);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
