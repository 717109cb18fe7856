namespace Garrinia.Guidance.DataAccess.CustomWizardPages
{
    partial class SqlOutputMappingForm
    {
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            this.frmErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cboTableView = new System.Windows.Forms.ComboBox();
            this.txtMappingName = new System.Windows.Forms.TextBox();
            this.txtEntity = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.lvwSqlStatements = new System.Windows.Forms.ListView();
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.colSql = new System.Windows.Forms.ColumnHeader();
            this.btnAddSql = new System.Windows.Forms.Button();
            this.btnEditSql = new System.Windows.Forms.Button();
            this.btnDeleteSql = new System.Windows.Forms.Button();
            this.getControlsPanel = new System.Windows.Forms.Panel();
            this.lstMappings = new System.Windows.Forms.CheckedListBox();
            this.label8 = new System.Windows.Forms.Label();
            this.btnDeleteMapping = new System.Windows.Forms.Button();
            this.btnAddMapping = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.lstEntityProperties = new Garrinia.Guidance.DataAccess.CustomWizardPages.UI.ListBoxEx();
            this.lstOutputColumns = new Garrinia.Guidance.DataAccess.CustomWizardPages.UI.ListBoxEx();
            ((System.ComponentModel.ISupportInitialize)(this.frmErrorProvider)).BeginInit();
            this.getControlsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // frmErrorProvider
            // 
            this.frmErrorProvider.ContainerControl = this;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Mapping name:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(16, 49);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Table/View:";
            // 
            // cboTableView
            // 
            this.cboTableView.FormattingEnabled = true;
            this.cboTableView.Location = new System.Drawing.Point(102, 46);
            this.cboTableView.Name = "cboTableView";
            this.cboTableView.Size = new System.Drawing.Size(187, 21);
            this.cboTableView.TabIndex = 2;
            this.cboTableView.SelectedIndexChanged += new System.EventHandler(this.cboTableView_SelectedIndexChanged);
            // 
            // txtMappingName
            // 
            this.txtMappingName.Location = new System.Drawing.Point(102, 16);
            this.txtMappingName.Name = "txtMappingName";
            this.txtMappingName.Size = new System.Drawing.Size(187, 20);
            this.txtMappingName.TabIndex = 3;
            this.txtMappingName.Leave += new System.EventHandler(this.txtMappingName_Leave);
            // 
            // txtEntity
            // 
            this.txtEntity.Location = new System.Drawing.Point(364, 15);
            this.txtEntity.Margin = new System.Windows.Forms.Padding(4);
            this.txtEntity.Name = "txtEntity";
            this.txtEntity.ReadOnly = true;
            this.txtEntity.Size = new System.Drawing.Size(293, 20);
            this.txtEntity.TabIndex = 17;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label7.Location = new System.Drawing.Point(294, 19);
            this.label7.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(62, 13);
            this.label7.TabIndex = 16;
            this.label7.Text = "Data Entity:";
            // 
            // lvwSqlStatements
            // 
            this.lvwSqlStatements.CheckBoxes = true;
            this.lvwSqlStatements.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colName,
            this.colSql});
            this.lvwSqlStatements.FullRowSelect = true;
            this.lvwSqlStatements.Location = new System.Drawing.Point(19, 73);
            this.lvwSqlStatements.MultiSelect = false;
            this.lvwSqlStatements.Name = "lvwSqlStatements";
            this.lvwSqlStatements.Size = new System.Drawing.Size(637, 97);
            this.lvwSqlStatements.TabIndex = 18;
            this.lvwSqlStatements.UseCompatibleStateImageBehavior = false;
            this.lvwSqlStatements.View = System.Windows.Forms.View.Details;
            this.lvwSqlStatements.SelectedIndexChanged += new System.EventHandler(this.lvwSqlStatements_SelectedIndexChanged);
            // 
            // colName
            // 
            this.colName.Text = "Methodname";
            this.colName.Width = 150;
            // 
            // colSql
            // 
            this.colSql.Text = "SQL";
            this.colSql.Width = 450;
            // 
            // btnAddSql
            // 
            this.btnAddSql.Location = new System.Drawing.Point(19, 176);
            this.btnAddSql.Name = "btnAddSql";
            this.btnAddSql.Size = new System.Drawing.Size(75, 23);
            this.btnAddSql.TabIndex = 19;
            this.btnAddSql.Text = "Add";
            this.btnAddSql.UseVisualStyleBackColor = true;
            this.btnAddSql.Click += new System.EventHandler(this.btnAddSql_Click);
            // 
            // btnEditSql
            // 
            this.btnEditSql.Location = new System.Drawing.Point(110, 176);
            this.btnEditSql.Name = "btnEditSql";
            this.btnEditSql.Size = new System.Drawing.Size(75, 23);
            this.btnEditSql.TabIndex = 20;
            this.btnEditSql.Text = "Edit...";
            this.btnEditSql.UseVisualStyleBackColor = true;
            this.btnEditSql.Click += new System.EventHandler(this.btnEditSql_Click);
            // 
            // btnDeleteSql
            // 
            this.btnDeleteSql.Location = new System.Drawing.Point(192, 176);
            this.btnDeleteSql.Name = "btnDeleteSql";
            this.btnDeleteSql.Size = new System.Drawing.Size(75, 23);
            this.btnDeleteSql.TabIndex = 21;
            this.btnDeleteSql.Text = "Delete";
            this.btnDeleteSql.UseVisualStyleBackColor = true;
            this.btnDeleteSql.Click += new System.EventHandler(this.btnDeleteSql_Click);
            // 
            // getControlsPanel
            // 
            this.getControlsPanel.Controls.Add(this.lstEntityProperties);
            this.getControlsPanel.Controls.Add(this.lstOutputColumns);
            this.getControlsPanel.Controls.Add(this.lstMappings);
            this.getControlsPanel.Controls.Add(this.label8);
            this.getControlsPanel.Controls.Add(this.btnDeleteMapping);
            this.getControlsPanel.Controls.Add(this.btnAddMapping);
            this.getControlsPanel.Controls.Add(this.label6);
            this.getControlsPanel.Controls.Add(this.label5);
            this.getControlsPanel.Location = new System.Drawing.Point(19, 206);
            this.getControlsPanel.Margin = new System.Windows.Forms.Padding(4);
            this.getControlsPanel.Name = "getControlsPanel";
            this.getControlsPanel.Size = new System.Drawing.Size(637, 406);
            this.getControlsPanel.TabIndex = 22;
            // 
            // lstMappings
            // 
            this.lstMappings.FormattingEnabled = true;
            this.lstMappings.Location = new System.Drawing.Point(11, 257);
            this.lstMappings.Margin = new System.Windows.Forms.Padding(4);
            this.lstMappings.Name = "lstMappings";
            this.lstMappings.Size = new System.Drawing.Size(471, 109);
            this.lstMappings.Sorted = true;
            this.lstMappings.TabIndex = 6;
            this.lstMappings.ThreeDCheckBoxes = true;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label8.Location = new System.Drawing.Point(7, 238);
            this.label8.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(56, 13);
            this.label8.TabIndex = 5;
            this.label8.Text = "Mappings:";
            // 
            // btnDeleteMapping
            // 
            this.btnDeleteMapping.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnDeleteMapping.Location = new System.Drawing.Point(490, 257);
            this.btnDeleteMapping.Margin = new System.Windows.Forms.Padding(4);
            this.btnDeleteMapping.Name = "btnDeleteMapping";
            this.btnDeleteMapping.Size = new System.Drawing.Size(133, 28);
            this.btnDeleteMapping.TabIndex = 7;
            this.btnDeleteMapping.Text = "Delete Mapping";
            this.btnDeleteMapping.UseVisualStyleBackColor = true;
            this.btnDeleteMapping.Click += new System.EventHandler(this.btnDeleteMapping_Click);
            // 
            // btnAddMapping
            // 
            this.btnAddMapping.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnAddMapping.Location = new System.Drawing.Point(490, 32);
            this.btnAddMapping.Margin = new System.Windows.Forms.Padding(4);
            this.btnAddMapping.Name = "btnAddMapping";
            this.btnAddMapping.Size = new System.Drawing.Size(133, 28);
            this.btnAddMapping.TabIndex = 4;
            this.btnAddMapping.Text = "Add Mapping";
            this.btnAddMapping.UseVisualStyleBackColor = true;
            this.btnAddMapping.Click += new System.EventHandler(this.btnAddMapping_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label6.Location = new System.Drawing.Point(253, 12);
            this.label6.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(109, 13);
            this.label6.TabIndex = 2;
            this.label6.Text = "Data Entity Properties";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label5.Location = new System.Drawing.Point(3, 12);
            this.label5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(109, 13);
            this.label5.TabIndex = 0;
            this.label5.Text = "SQL Output Columns:";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnCancel.Location = new System.Drawing.Point(524, 620);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(133, 28);
            this.btnCancel.TabIndex = 24;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnOk.Location = new System.Drawing.Point(382, 620);
            this.btnOk.Margin = new System.Windows.Forms.Padding(4);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(133, 28);
            this.btnOk.TabIndex = 23;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // lstEntityProperties
            // 
            this.lstEntityProperties.FormattingEnabled = true;
            this.lstEntityProperties.Location = new System.Drawing.Point(256, 32);
            this.lstEntityProperties.Margin = new System.Windows.Forms.Padding(4);
            this.lstEntityProperties.Name = "lstEntityProperties";
            this.lstEntityProperties.Size = new System.Drawing.Size(225, 186);
            this.lstEntityProperties.Sorted = true;
            this.lstEntityProperties.TabIndex = 3;
            // 
            // lstOutputColumns
            // 
            this.lstOutputColumns.FormattingEnabled = true;
            this.lstOutputColumns.Location = new System.Drawing.Point(7, 32);
            this.lstOutputColumns.Margin = new System.Windows.Forms.Padding(4);
            this.lstOutputColumns.Name = "lstOutputColumns";
            this.lstOutputColumns.Size = new System.Drawing.Size(225, 186);
            this.lstOutputColumns.Sorted = true;
            this.lstOutputColumns.TabIndex = 1;
            // 
            // SqlOutputMappingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(672, 656);
            this.Controls.Add(this.getControlsPanel);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnDeleteSql);
            this.Controls.Add(this.btnEditSql);
            this.Controls.Add(this.btnAddSql);
            this.Controls.Add(this.lvwSqlStatements);
            this.Controls.Add(this.txtEntity);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.txtMappingName);
            this.Controls.Add(this.cboTableView);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SqlOutputMappingForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Edit  mappings for SQL";
            ((System.ComponentModel.ISupportInitialize)(this.frmErrorProvider)).EndInit();
            this.getControlsPanel.ResumeLayout(false);
            this.getControlsPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ErrorProvider frmErrorProvider;
        private System.Windows.Forms.TextBox txtMappingName;
        private System.Windows.Forms.ComboBox cboTableView;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtEntity;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ListView lvwSqlStatements;
        private System.Windows.Forms.ColumnHeader colName;
        private System.Windows.Forms.ColumnHeader colSql;
        private System.Windows.Forms.Button btnDeleteSql;
        private System.Windows.Forms.Button btnEditSql;
        private System.Windows.Forms.Button btnAddSql;
        private System.Windows.Forms.Panel getControlsPanel;
        private Garrinia.Guidance.DataAccess.CustomWizardPages.UI.ListBoxEx lstEntityProperties;
        private Garrinia.Guidance.DataAccess.CustomWizardPages.UI.ListBoxEx lstOutputColumns;
        private System.Windows.Forms.CheckedListBox lstMappings;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button btnDeleteMapping;
        private System.Windows.Forms.Button btnAddMapping;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
    }
}
