/*
 * A modal form that edits one SQL statement's method name and text. The constructor fills the
 * boxes from the statement passed in, if any. OK checks both boxes and, when both are filled,
 * builds a new SqlStatement in Statement and closes. The statement passed in is only read, never
 * changed.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Windows.Forms;
using Garrinia.Guidance.DataAccess.CodeGeneration.ObjectModel;
using Garrinia.Guidance.DataAccess.CodeGeneration.ObjectModel.Mappings.Enums;
using Garrinia.Guidance.DataAccess.CustomWizardPages.Helpers;
using Garrinia.SchemaDiscovery.DbObjects;

namespace Garrinia.Guidance.DataAccess.CustomWizardPages
{
    /// <summary>
    /// Dialog for a statement of the mapping dialog: its method name and SQL text. OK gives a new,
    /// user-editable Statement whose parameters are the @-named parameters of the text.
    /// </summary>
    public class SqlEdit : Form
    {
        private readonly ConnectionStringSettings _settings;
        private readonly SqlStatement _original;
        private readonly TextBox txtMethodName = new TextBox();
        private readonly TextBox txtSql = new TextBox();
        private readonly ErrorProvider frmErrorProvider = new ErrorProvider();

        /// <param name="statement">The statement to edit, or null to add one.</param>
        /// <param name="parameters">The result columns the statement is expected to give, shown as a hint, or null.</param>
        public SqlEdit(ConnectionStringSettings settings, SqlStatement statement, List<Parameter> parameters)
        {
            _settings = settings;
            _original = statement;

            Text = statement == null ? "Add SQL" : "Edit SQL";
            ClientSize = new System.Drawing.Size(480, 300);
            Label lblColumns = new Label { Left = 10, Top = 220, Width = 460, Height = 36 };
            // Lists the expected columns by DBName, for example "Columns: Id, Name"; with null the
            // label stays blank.
            if (parameters != null)
                lblColumns.Text = "Columns: " + string.Join(", ", parameters.ConvertAll(p => p.DBName).ToArray());
            txtMethodName.SetBounds(110, 10, 360, 20);
            txtSql.SetBounds(10, 40, 460, 170);
            txtSql.Multiline = true;
            txtSql.ScrollBars = ScrollBars.Vertical;
            // OK has no DialogResult of its own, so the form stays open until btnOk_Click sets
            // one; Cancel closes at once with DialogResult.Cancel.
            Button btnOk = new Button { Text = "OK", Left = 310, Top = 265 };
            Button btnCancel = new Button { Text = "Cancel", Left = 395, Top = 265, DialogResult = DialogResult.Cancel };
            btnOk.Click += btnOk_Click;
            Controls.AddRange(new Control[]
            {
                new Label { Text = "Method name:", Left = 10, Top = 13, Width = 95 },
                txtMethodName, txtSql, lblColumns, btnOk, btnCancel
            });
            AcceptButton = btnOk;
            CancelButton = btnCancel;

            if (statement != null)
            {
                txtMethodName.Text = statement.MethodName;
                txtSql.Text = statement.Sql;
            }
        }

        /// <summary>
        /// Null until a valid OK, so after Cancel it stays null.
        /// </summary>
        public SqlStatement Statement { get; private set; }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Both errors are set before the early return so every empty box is flagged at once; a
            // null message clears an earlier error on that box.
            frmErrorProvider.SetError(txtMethodName, string.IsNullOrEmpty(txtMethodName.Text) ? "Provide a method name" : null);
            frmErrorProvider.SetError(txtSql, string.IsNullOrEmpty(txtSql.Text) ? "Provide the SQL text" : null);
            if (string.IsNullOrEmpty(txtMethodName.Text) || string.IsNullOrEmpty(txtSql.Text)) return;

            Statement = new SqlStatement();
            Statement.MethodName = txtMethodName.Text;
            Statement.Sql = txtSql.Text;
            // An edited statement keeps its description and operation type; a new one takes the
            // method name as its description and GetMany as its operation type.
            Statement.Description = _original == null ? txtMethodName.Text : _original.Description;
            Statement.OperationType = _original == null ? OperationType.GetMany : _original.OperationType;
            // The parameter list is rebuilt from the final SQL text through
            // UIHelper.GetParameters, with Input as the direction, so the original statement's
            // parameters are not carried over.
            Statement.Parameters.AddRange(UIHelper.GetParameters(_settings, txtSql.Text, System.Data.ParameterDirection.Input));
            DialogResult = DialogResult.OK;
        }
    }
}
