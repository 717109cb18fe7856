using System.Windows.Forms;
namespace Garrinia.Guidance.DataAccess.CustomWizardPages
{
    partial class EntitiesFromClassesSelectorCP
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.lblEntities = new System.Windows.Forms.Label();
            this.lstEntities = new System.Windows.Forms.CheckedListBox();

            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // infoPanel
            // 
            infoPanel.Location = new System.Drawing.Point(0, 312);
            infoPanel.Margin = new Padding(5);
            infoPanel.Size = new System.Drawing.Size(485, 332);
            //
            // lblEntities
            //
            this.lblEntities.AutoSize = true;
            this.lblEntities.Location = new System.Drawing.Point(10, 14);
            this.lblEntities.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblEntities.Name = "lblEntities";
            this.lblEntities.Size = new System.Drawing.Size(44, 13);
            this.lblEntities.TabIndex = 3;
            this.lblEntities.Text = "Entities:";
            // 
            // lstEntities
            // 
            this.lstEntities.FormattingEnabled = true;
            this.lstEntities.Location = new System.Drawing.Point(13, 31);
            this.lstEntities.Margin = new System.Windows.Forms.Padding(4);
            this.lstEntities.Name = "lstEntities";
            this.lstEntities.Size = new System.Drawing.Size(458, 259);
            this.lstEntities.TabIndex = 4;
            this.lstEntities.ThreeDCheckBoxes = true;
            this.lstEntities.MouseLeave += new System.EventHandler(this.lstEntities_MouseLeave);
            // 
            // EntitiesFromClassesSelectorCP
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblEntities);
            this.Controls.Add(this.lstEntities);
            this.InfoRTBoxSize = new System.Drawing.Size(661, 74);
            this.Name = "EntitiesFromClassesSelectorCP";
            this.Size = new System.Drawing.Size(485, 644);
            this.Controls.SetChildIndex(this.infoPanel, 0);
            this.Controls.SetChildIndex(this.lstEntities, 0);
            this.Controls.SetChildIndex(this.lblEntities, 0);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
        private Label lblEntities;
        private CheckedListBox lstEntities;
    }
}
