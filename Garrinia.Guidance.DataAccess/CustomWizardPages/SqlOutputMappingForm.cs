using System;
using System.Collections.Generic;
using System.Configuration;
using System.Windows.Forms;
using Garrinia.Guidance.DataAccess.CodeGeneration.ObjectModel;
using Garrinia.Guidance.DataAccess.CodeGeneration.ObjectModel.Mappings;
using Garrinia.Guidance.DataAccess.CodeGeneration.ObjectModel.Mappings.Enums;
using Garrinia.Guidance.DataAccess.CodeGeneration.ObjectModel.Mappings.Helpers;
using Garrinia.Guidance.DataAccess.CustomWizardPages.Helpers;
using Garrinia.Guidance.DataAccess.CustomWizardPages.UI;
using Garrinia.SchemaDiscovery.DbObjects;

namespace Garrinia.Guidance.DataAccess.CustomWizardPages
{
    public partial class SqlOutputMappingForm : Form
    {
        private Entity _entity;
        private string _mappingName;
        private ConnectionStringSettings _connectionSettings;
        private Helpers.Operation _operation = Helpers.Operation.Add;
    
        public SqlOutputMappingForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Add mode with an empty name; the name is proposed later from the selected table in
        /// cboTableView_SelectedIndexChanged.
        /// </summary>
        public SqlOutputMappingForm(ConnectionStringSettings settings, Entity entity) : this(
            settings, entity, Helpers.Operation.Add, "") { }

        /// <summary>
        /// SetControls reads _entity.Name, so entity must not be null.
        /// </summary>
        public SqlOutputMappingForm(ConnectionStringSettings settings, Entity entity, Helpers.Operation operation, 
            string mappingName) : this()
        {
            _connectionSettings = settings;
            _entity = entity;
            _operation = operation;
            _mappingName = mappingName;
            //Establece controles (DisplayMember etc) en base a la operacion solicitada 
            this.SetControls();
            //Carga la combo de tablas y vistas con los datos que corresponden al connectionString indicado
            cboTableView.Items.Clear();
            // The wait cursor is reset after the catch too, so a failed schema query does not
            // leave it stuck.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                List<Table> tables = UIHelper.GetTables(_connectionSettings);
                UIHelper.FillTablesCombo(cboTableView, tables);
                List<Garrinia.SchemaDiscovery.DbObjects.View> views = UIHelper.GetViews(_connectionSettings);
                UIHelper.FillTablesCombo(cboTableView, views);
                //Agregar la posibilidad de poner un SQL que no sea ni tabla ni vista
                Table customTable = new Table();
                // Sentinel entry for free SQL: the code elsewhere tells it apart by Fullname ==
                // "custom", so a real table with that name would be treated as custom.
                customTable.Fullname = "custom";
                customTable.Name = "custom";
                customTable.Schema = "dbo";
                cboTableView.Items.Add(customTable);
            }
            catch (Exception)
            {
                MessageBox.Show("There was an error trying to obtain the list of tables and views", "Error");
            }
            Cursor.Current = Cursors.Default;
            //Si es un edit completa la info de la pantalla a partir del entity y id
            if (_operation == Helpers.Operation.Edit) ProvideValues();
        }

        public Entity Entity
        {
            get { return _entity; }
            set { _entity = value; }
        }

        public string MappingName
        {
            get { return _mappingName; }
            set { _mappingName = value; }
        }

        public ConnectionStringSettings ConnectionSettings
        {
            get { return _connectionSettings; }
            set { _connectionSettings = value; }
        }

        private void SetControls()
        {
            cboTableView.DisplayMember = "Fullname";
            lstOutputColumns.DisplayMember = "DBName";
            txtEntity.Text = _entity.Name;
            txtMappingName.Text = string.Empty;
            // The name and table are fixed in Edit because the saved mapping is looked up by them.
            txtMappingName.Enabled = _operation == Helpers.Operation.Add;
            cboTableView.Enabled = _operation == Helpers.Operation.Add;
            btnAddSql.Enabled = true;
            btnEditSql.Enabled = false;
            btnDeleteSql.Enabled = false;
            txtMappingName.Focus();
        }

        //Es una operacion de Edit, muestra los datos de lo que se va a editar
        private void ProvideValues()
        {
            EntitySqlStatementMapping mapping =
                _entity.SqlStatementMappings.Find(listMapping => (listMapping.MappingName == _mappingName));
            if (mapping != null)
            {
                txtMappingName.Text = mapping.MappingName;
                cboTableView.SelectedItem = UIHelper.FindTable(cboTableView, mapping.TableName);
            }
        }

        //Inicializa las propiedades y output parameters a partir de la table/view
        private void LoadMappings()
        {
            CleanCombos();
            //Obtener el lstEntityProperties
            foreach (Property entityProperty in _entity.Properties)
            {
                lstEntityProperties.Items.Add(entityProperty.Name);
            }
            //Obtener el lstOutputColumns
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                var table = (Table)cboTableView.SelectedItem;
                if (table.Fullname != "custom")
                {
                    List<SqlStatement> statements = UIHelper.GetSelectStatements(table);
                    UIHelper.FillStatementsListView(lvwSqlStatements, statements);
                    // Output columns always come from the first statement of the table's select
                    // statements. If GetSelectStatements returns an empty list, statements[0]
                    // throws and the catch below shows the error.
                    List<Parameter> parameters = UIHelper.GetParameters(_connectionSettings, statements[0].Sql,
                        System.Data.ParameterDirection.ReturnValue);
                    UIHelper.FillParametersListBox(lstOutputColumns, parameters);
                }
                else
                {
                    // A custom source has no statements of its own, so columns can be read only
                    // after the user adds SQL; with an empty list the output column list stays
                    // empty.
                    if (lvwSqlStatements.Items.Count > 0)
                    {
                        List<Parameter> parameters = 
                            UIHelper.GetParameters(_connectionSettings, ((SqlStatement)lvwSqlStatements.Items[0].Tag).Sql,
                            System.Data.ParameterDirection.ReturnValue);
                        UIHelper.FillParametersListBox(lstOutputColumns, parameters);
                    }
                }
                
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                MessageBox.Show("There was an error trying to obtain the table or view result set.", "Error");
            }
            Cursor.Current = Cursors.Default;
        }

        private void CleanCombos()
        {
            lstEntityProperties.Items.Clear();
            lstOutputColumns.Items.Clear();
            lstMappings.Items.Clear();
        }

        /// <summary>
        /// Only emptiness is checked here; uniqueness is checked in IsInputValid.
        /// </summary>
        private bool ValidateMappingName()
        {
            frmErrorProvider.SetError(txtMappingName, null);
            if (string.IsNullOrEmpty(txtMappingName.Text))
            {
                frmErrorProvider.SetError(txtMappingName, "Mapping name cannot be an empty name");
                return false;
            }
            return true;
        }
        
        //Valida si la entrada de datos es valida
        private bool IsInputValid()
        {
            frmErrorProvider.SetError(txtMappingName, null);
            frmErrorProvider.SetError(cboTableView, null);
            frmErrorProvider.SetError(lvwSqlStatements, null);
            frmErrorProvider.SetError(lstMappings, null);
            //Valida mapping name
            if (_operation == Helpers.Operation.Add)
            {
                // Name checks apply only to Add, since in Edit the name cannot be changed.
                if (!this.ValidateMappingName()) return false;
                //Valida si el mapping name no esta en uso
                EntitySqlStatementMapping mapping =
                    _entity.SqlStatementMappings.Find(listMapping => (listMapping.MappingName == txtMappingName.Text));
                if (mapping != null)
                {
                    frmErrorProvider.SetError(txtMappingName, "There is another mapping configuration with the same name.");
                    return false;
                }
            }
            //Valida tables/views combo
            if (cboTableView.SelectedItem == null)
            {
                frmErrorProvider.SetError(cboTableView, "Provide table or view");
                return false;
            }
            return true;
        }

        private void SaveMapping()
        {
            // Edit keeps the existing name because txtMappingName is disabled, so Find locates the
            // stored mapping. In Add, IsInputValid has already rejected a name in use, so Find
            // returns null and a new mapping is built.
            var table = (Table)cboTableView.SelectedItem;
            //Si es edit busca el mapping porque viene existente. si no viene existente
            //crea en instancia de un nuevo mapping
            EntitySqlStatementMapping mapping =
                _entity.SqlStatementMappings.Find(listMapping => (listMapping.MappingName == txtMappingName.Text));
            if (mapping == null)
            {
                mapping = new EntitySqlStatementMapping(txtMappingName.Text, table.Fullname,
                    SqlStatementMappingType.Output);
            }
            else
            {
                //Sino tiene que eliminarlo y guardarlo de nuevo
                _entity.SqlStatementMappings.Remove(mapping);
                mapping.ParameterMappings.Clear();
                mapping.Statements.Clear();
            }
            //Carga los mappings de la UI para guardarlos en el mapeo
            foreach (PropertyParameterMapping item in lstMappings.Items)
            {
                mapping.ParameterMappings.Add(item);
            }
            //Carga los datos del SQL marcados con CheckBox en true
            foreach (ListViewItem item in lvwSqlStatements.Items)
            {
                // Only checked statements are stored; a statement that is listed but unchecked is
                // dropped from the mapping.
                if (item.Checked) mapping.Statements.Add((SqlStatement)item.Tag);
            }
            //Agrega el mapping al entity
            _entity.SqlStatementMappings.Add(mapping);
        }
        
        //Refresca la UI de Mappings a partir del nombre del mapping
        private void RefreshMappings(EntitySqlStatementMapping mapping)
        {
            CleanCombos();
            //Carga el lstMappings
            foreach (PropertyParameterMapping item in mapping.ParameterMappings)
            {
                lstMappings.Items.Add(item);
            }
            //Obtener el lstEntityProperties
            foreach (Property entityProperty in _entity.Properties)
            {
                // Properties already paired are left out, for the same reason as the columns.
                if (UIHelper.FindProperty(lstMappings, entityProperty.Name) == null)
                {
                    lstEntityProperties.Items.Add(entityProperty.Name);
                }
            }
            //Obtener el lstOutputColumns
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                var table = (Table)cboTableView.SelectedItem;
                if (table.Fullname != "custom")
                {
                    List<SqlStatement> statements = UIHelper.GetSelectStatements(table);
                    UIHelper.FillStatementsListView(lvwSqlStatements, statements);
                    // Statements already stored in the mapping are added on top of the table's
                    // generated ones. The meaning of the two true flags is defined in UIHelper.
                    UIHelper.FillStatementsListView(lvwSqlStatements, mapping.Statements, true, true);
                    List<Parameter> parameters = UIHelper.GetParameters(_connectionSettings, statements[0].Sql,
                        System.Data.ParameterDirection.ReturnValue);
                    // Columns already paired in lstMappings are left out, so a column cannot be
                    // mapped twice.
                    parameters = parameters.FindAll(par => (UIHelper.FindParameter(lstMappings, par.Name) == null));
                    UIHelper.FillParametersListBox(lstOutputColumns, lstMappings, parameters);
                }
                else
                {
                    UIHelper.FillStatementsListView(lvwSqlStatements, mapping.Statements, true);
                    if (lvwSqlStatements.Items.Count > 0)
                    {
                        List<Parameter> parameters =
                            UIHelper.GetParameters(_connectionSettings, 
                            ((SqlStatement)lvwSqlStatements.Items[0].Tag).Sql,
                            System.Data.ParameterDirection.ReturnValue);
                        parameters = parameters.FindAll(par => (UIHelper.FindParameter(lstMappings, par.Name) == null));
                        UIHelper.FillParametersListBox(lstOutputColumns, lstMappings, parameters);
                    }
                }
            }
            catch
            {
                MessageBox.Show("There was an error trying to obtain the table or view result set.", "Error");
            }
            Cursor.Current = Cursors.Default;
        }

        private void cboTableView_SelectedIndexChanged(object sender, EventArgs e)
        {
            //Verificar primero si el nombre ya esta como mapping
            bool found = false;
            var selectedTable = (Table)cboTableView.SelectedItem;
            lvwSqlStatements.Items.Clear();
            lstOutputColumns.Items.Clear();
            if (_operation == Helpers.Operation.Edit)
            {
                foreach (EntitySqlStatementMapping mapping in _entity.SqlStatementMappings)
                {
                    // In Edit mode only the mapping whose name and table both match is reloaded;
                    // the table combo is disabled in Edit, so this normally matches the table the
                    // mapping was saved with. When nothing matches, found stays false and the
                    // lists are rebuilt from scratch by LoadMappings.
                    if (mapping.MappingName == _mappingName
                        && selectedTable.Fullname == mapping.TableName)
                    {
                        this.RefreshMappings(mapping);
                        found = true;
                        break;
                    }
                }
            }
            else
            {
                // Proposed name: selecting table "Orders" gives "Orders_Mapping". It overwrites
                // whatever the user typed earlier.
                txtMappingName.Text = selectedTable.Name + "_Mapping";
            }
            if (!found) LoadMappings();
        }


        //Boton de add mappings
        private void btnAddMapping_Click(object sender, EventArgs e)
        {
            if (!UIGuard.IsListBoxSelected(lstEntityProperties)
                || !UIGuard.IsListBoxSelected(lstOutputColumns))
                return;
            //Segun la combinacion carga los datos que corresponden
            var mapping = new PropertyParameterMapping(lstEntityProperties.SelectedItem.ToString(),
                ClonerHelper.CloneParameter((Parameter) lstOutputColumns.SelectedItem));
            //Elimina los items del combobox
            lstEntityProperties.Items.Remove(lstEntityProperties.SelectedItem);
            // Both sides leave their source lists once paired, so each property and each column is
            // used at most once. Delete mapping puts them back through
            // UIHelper.RemoveMappingItems.
            lstOutputColumns.Items.Remove(lstOutputColumns.SelectedItem);
            //Agrega el mapping al listbox
            lstMappings.Items.Add(mapping);
            //Como le puso FALSE a si mismo hay que hacerle true de nuevo
            lstMappings.SelectedIndex = 0;
        }

        //Boton delete mapping
        private void btnDeleteMapping_Click(object sender, EventArgs e)
        {
            if (!UIGuard.IsListBoxChecked(lstMappings)) return;

            //Elimina los items del combobox
            UIHelper.RemoveMappingItems(lstEntityProperties, lstOutputColumns, lstMappings);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (this.IsInputValid())
            {
                SaveMapping();
                // The dialog closes only after a valid save; invalid input keeps it open with the
                // error icons shown.
                DialogResult = DialogResult.OK;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void btnAddSql_Click(object sender, EventArgs e)
        {
            //Abre la ventana de SQL para agregarlo
            var sqlEdit = new SqlEdit(_connectionSettings, null, null);
            if (sqlEdit.ShowDialog(this) == DialogResult.OK)
            {
                UIHelper.AddStatementToListView(lvwSqlStatements, sqlEdit.Statement, true);
                //Si anteriormente el listView estaba vacio y completo el nuevo SQL reinicio los datos
                //del listado de parametros, hay que verificar si se agrego el SQL (OK) o se cancelo
                if (lvwSqlStatements.Items.Count == 1)
                    LoadMappings();
                    
            }
        }

        private void btnEditSql_Click(object sender, EventArgs e)
        {
            List<Parameter> parameters = null;
            // With only one statement, parameters stays null and SqlEdit receives no reference
            // column list; with more, the first statement supplies it.
            if (lvwSqlStatements.Items.Count > 1)
            {
                //El primero siempre es el que trae todos los parametros por defecto
                var statement = (SqlStatement)lvwSqlStatements.Items[0].Tag;
                parameters = 
                    UIHelper.GetParameters(_connectionSettings, statement.Sql, System.Data.ParameterDirection.ReturnValue);
            }
            // SelectedItems[0] assumes a selected row; btnEditSql is enabled only while a row is
            // selected (see lvwSqlStatements_SelectedIndexChanged).
            var sqlEdit = new SqlEdit(_connectionSettings, (SqlStatement)lvwSqlStatements.SelectedItems[0].Tag,
                parameters);
            if (sqlEdit.ShowDialog(this) == DialogResult.OK)
            {
                // The checked state is read before the item is removed, so the edited statement
                // keeps it when it is added back.
                bool check = lvwSqlStatements.SelectedItems[0].Checked;
                lvwSqlStatements.SelectedItems[0].Remove();
                UIHelper.AddStatementToListView(lvwSqlStatements, sqlEdit.Statement, check);
                //Si anteriormente el listView estaba vacio y completo el nuevo SQL reinicio los datos
                //del listado de parametros, hay que verificar si se agrego el SQL (OK) o se cancelo
                if (lvwSqlStatements.Items.Count == 1)
                    LoadMappings();
            }
        }

        private void btnDeleteSql_Click(object sender, EventArgs e)
        {
            if (lvwSqlStatements.SelectedItems.Count > 0)
                lvwSqlStatements.SelectedItems[0].Remove();
        }

        private void lvwSqlStatements_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvwSqlStatements.SelectedItems.Count > 0)
            {
                var statement = (SqlStatement)lvwSqlStatements.SelectedItems[0].Tag;
                // Only a statement that is not read-only, one the user added, can be deleted.
                if (statement.IsReadOnly)
                {
                    btnAddSql.Enabled = true;
                    btnEditSql.Enabled = true;
                    btnDeleteSql.Enabled = false;
                }
                else
                {
                    btnAddSql.Enabled = true;
                    btnEditSql.Enabled = true;
                    btnDeleteSql.Enabled = true;
                }
            }
            else
            {
                btnAddSql.Enabled = true;
                btnEditSql.Enabled = false;
                btnDeleteSql.Enabled = false;
            }
        }

        private void txtMappingName_Leave(object sender, EventArgs e)
        {
            this.ValidateMappingName();
        }

    }
}
