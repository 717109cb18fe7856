/*
 * Wizard page where the user picks tables and views from the database given by the
 * "ConnectionSettings" dictionary entry. On activation it points the ObjectTree at those settings.
 * Whenever focus or the mouse leaves the tree, the current selections are copied into the Tables
 * and Views fields and dictionary entries. If the connection string changed since the last load,
 * stored Tables, Views and Entities entries are cleared. The page is valid once at least one table
 * or view is selected.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Microsoft.Practices.WizardFramework;
using Garrinia.SchemaDiscovery.UI.Controls;

namespace Garrinia.Guidance.DataAccess.CustomWizardPages
{
    public class EntitiesTablesSelectorCP : CustomWizardPage
    {
        #region Children
        private ObjectTree tvwTableTree;
        private Label lblTables;
        #endregion

        #region Constructors
        public EntitiesTablesSelectorCP(WizardForm parent)
            : base(parent)
        {
            InitializeComponent();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Connection string last loaded into the tree; compared on each activation to detect a
        /// changed database.
        /// </summary>
        private string _conString;

        private ArrayList _tables;
        [RecipeArgument]
        public ArrayList Tables
        {
            get { return _tables; }
            set { _tables = value; }
        }

        private ArrayList _views;
        [RecipeArgument]
        public ArrayList Views
        {
            get { return _views; }
            set { _views = value; }
        }
        #endregion

        #region Events
        public override void OnActivated()
        {
            IDictionaryService dict = (IDictionaryService)this.GetService(typeof(IDictionaryService));
            ConnectionStringSettings settings = (ConnectionStringSettings)dict.GetValue("ConnectionSettings");

            // With no stored Tables value, the tree is loaded from the current settings regardless
            // of _conString.
            if (dict.GetValue("Tables") == null)
            {
                try
                {
                    // Any exception is shown to the user instead of propagating, and _conString
                    // then keeps its previous value.
                    this.tvwTableTree.Settings = settings;
                    this._conString = settings.ConnectionString;
                }
                catch (Exception ex)
                {
                    IUIService svc = (IUIService)this.GetService(typeof(IUIService));
                    svc.ShowError(ex);
                }
            }
            else
            {
                // With a stored selection, the tree is reset only when the connection string
                // differs from the one last loaded.
                if (_conString != settings.ConnectionString)
                {
                    try
                    {
                        this.tvwTableTree.Settings = settings;
                        this._conString = settings.ConnectionString;
                    }
                    catch (Exception ex)
                    {
                        IUIService svc = (IUIService)this.GetService(typeof(IUIService));
                        svc.ShowError(ex);
                    }

                    // These entries are cleared even if reloading failed, so selections from the
                    // previous connection are not kept.
                    dict.SetValue("Tables", null);
                    dict.SetValue("Views", null);
                    dict.SetValue("Entities", null);
                }
            }

            base.OnActivated();
        }

        public override bool IsDataValid
        {
            get
            {
                return (this.tvwTableTree.SelectedTables.Count > 0 || this.tvwTableTree.SelectedViews.Count > 0);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Copies the tree's selections into new ArrayLists and stores them under the same keys
        /// OnActivated checks.
        /// </summary>
        private void SaveArgument()
        {
            IDictionaryService dict = (IDictionaryService)this.GetService(typeof(IDictionaryService));
            this._tables = new ArrayList(this.tvwTableTree.SelectedTables);
            this._views = new ArrayList(this.tvwTableTree.SelectedViews);

            dict.SetValue("Tables", _tables);
            dict.SetValue("Views", _views);
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Saving on both Leave and MouseLeave keeps the dictionary current whether focus or the
        /// pointer leaves the tree.
        /// </summary>
        private void tvwTableTree_Leave(object sender, EventArgs e)
        {
            this.SaveArgument();
        }

        private void tvwTableTree_MouseLeave(object sender, EventArgs e)
        {
            this.SaveArgument();
        }
        #endregion

        #region Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tvwTableTree = new ObjectTree();
            this.lblTables = new Label();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // infoPanel
            // 
            this.infoPanel.Location = new System.Drawing.Point(0, 311);
            this.infoPanel.Margin = new System.Windows.Forms.Padding(5);
            this.infoPanel.Size = new System.Drawing.Size(485, 333);
            // 
            // tvwTableTree
            // 
            this.tvwTableTree.Location = new System.Drawing.Point(14, 33);
            this.tvwTableTree.Margin = new System.Windows.Forms.Padding(4);
            this.tvwTableTree.Name = "tvwTableTree";
            this.tvwTableTree.Settings = null;
            this.tvwTableTree.Size = new System.Drawing.Size(458, 263);
            this.tvwTableTree.TabIndex = 3;
            this.tvwTableTree.Leave += new System.EventHandler(this.tvwTableTree_Leave);
            this.tvwTableTree.MouseLeave += new System.EventHandler(this.tvwTableTree_MouseLeave);
            // 
            // lblTables
            // 
            this.lblTables.AutoSize = true;
            this.lblTables.Location = new System.Drawing.Point(10, 12);
            this.lblTables.Name = "lblTables";
            this.lblTables.Size = new System.Drawing.Size(39, 13);
            this.lblTables.TabIndex = 4;
            this.lblTables.Text = "Tables";
            // 
            // EntitiesTablesSelectorCP
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblTables);
            this.Controls.Add(this.tvwTableTree);
            this.InfoRTBoxSize = new System.Drawing.Size(661, 74);
            this.Name = "EntitiesTablesSelectorCP";
            this.Size = new System.Drawing.Size(485, 644);
            this.Controls.SetChildIndex(this.infoPanel, 0);
            this.Controls.SetChildIndex(this.tvwTableTree, 0);
            this.Controls.SetChildIndex(this.lblTables, 0);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components = null;

        #endregion
    }
}
