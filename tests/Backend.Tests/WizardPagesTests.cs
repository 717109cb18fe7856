/*
 * Drives the data-access wizard pages and dialogs without user input by reaching into their
 * private controls and calling their private event handlers through reflection. A GuidanceHost
 * supplies the recipe values the pages read and write, such as ProjectEntities,
 * ConnectionSettings, Tables, Views and Entities. The tests cover ticking classes or tables,
 * building entities and renaming them in a tree, mapping SQL result columns to entity properties,
 * and deleting user-written statements. Each page is activated first, then changed through its
 * controls, then committed through the handler that saves the selection, and the host values are
 * checked afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Reflection;
using System.Windows.Forms;
using Garrinia.Guidance.DataAccess.CodeGeneration.ObjectModel;
using Garrinia.Guidance.DataAccess.CodeGeneration.ObjectModel.Mappings;
using Garrinia.Guidance.DataAccess.CustomWizardPages;
using Garrinia.Guidance.DataAccess.ValueProviders;
using Garrinia.SchemaDiscovery.DbObjects;
using Garrinia.SchemaDiscovery.UI.Controls;
using Microsoft.Practices.WizardFramework;
using Xunit;
using View = Garrinia.SchemaDiscovery.DbObjects.View;

namespace Backend.Tests
{
    public class WizardPagesTests
    {
        /// <summary>
        /// Only private instance members are looked up, so a static field or handler would not be
        /// found.
        /// </summary>
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        static T Field<T>(object owner, string name)
        {
            // The name must match a private field exactly. If a control is renamed, GetField
            // returns null and the test fails with a NullReferenceException.
            return (T)owner.GetType().GetField(name, Private).GetValue(owner);
        }

        /// <summary>Calls one of the page's own event handlers, as its control would.</summary>
        static void Handle(object owner, string handler, EventArgs e)
        {
            // The sender is always null, so a handler that reads its sender would fail here.
            owner.GetType().GetMethod(handler, Private).Invoke(owner, new object[] { null, e });
        }

        static ArrayList Entities(GuidanceHost host)
        {
            // Returns null if the page has not yet stored any Entities value.
            return (ArrayList)host.Host.GetValue("Entities");
        }

        [Fact]
        public void ClassesPageSavesTheTickedEntities()
        {
            GuidanceHost host = new GuidanceHost();
            object projectEntities;
            // The EntityVP value provider is sited and its recipe started before ProjectEntities
            // is set. The out value is not used.
            host.Host.Site(new EntityVP()).OnBeginRecipe(null, out projectEntities);
            host.Host.SetValue("ProjectEntities", new ArrayList { new Entity { Name = "Customer" }, new Entity { Name = "Order" } });
            EntitiesFromClassesSelectorCP page = new EntitiesFromClassesSelectorCP(new WizardForm(host.Host));
            CheckedListBox list = Field<CheckedListBox>(page, "lstEntities");

            page.OnActivated();
            // Nothing is ticked yet, so the page reports its data as invalid.
            Assert.False(page.IsDataValid);
            Assert.Equal("Order", list.GetItemText(list.Items[1]));
            list.SetItemChecked(1, true);
            // Ticking alone does not save anything. The mouse-leave handler is what writes the
            // ticked items into Entities and makes the page valid.
            Handle(page, "lstEntities_MouseLeave", EventArgs.Empty);

            Assert.True(page.IsDataValid);
            Entity saved = (Entity)Assert.Single(Entities(host));
            Assert.Equal("Order", saved.Name);
            page.OnActivated();
            // Activating the page again re-ticks the saved entity by matching it to the list item.
            Assert.Equal(new object[] { list.Items[1] }, new ArrayList(list.CheckedItems).ToArray());
            // The stored entity is a separate instance from the one shown in the list.
            Assert.NotSame(saved, list.Items[1]);
        }

        [Fact]
        public void TablesPageSavesTheTickedTablesAndViews()
        {
            GuidanceHost host = new GuidanceHost();
            host.Host.SetValue("ConnectionSettings", SchemaDiscoveryTests.SampleDatabase());
            EntitiesTablesSelectorCP page = new EntitiesTablesSelectorCP(new WizardForm(host.Host));
            ObjectTree tree = Field<ObjectTree>(page, "tvwTableTree");

            page.OnActivated();
            Assert.False(page.IsDataValid);
            // Clicks through node texts from the database node down to one table. Below, clicking
            // the Views folder picks its only view.
            ObjectTreeTests.Click(tree, 1, "sample", "Tables", "main.Product");
            ObjectTreeTests.Click(tree, 1, "sample", "Views");
            // As on the classes page, the selection is committed to Tables and Views only on mouse
            // leave.
            Handle(page, "tvwTableTree_MouseLeave", EventArgs.Empty);

            Assert.True(page.IsDataValid);
            // Both lists hold Table instances, and the view is stored as a Table as well.
            Assert.Equal("main.Product", ((Table)Assert.Single((ArrayList)host.Host.GetValue("Tables"))).Fullname);
            Assert.Equal("main.CustomerOrders", ((Table)Assert.Single((ArrayList)host.Host.GetValue("Views"))).Fullname);
        }

        static void Select(GuidanceHost host, List<Table> tables, params string[] names)
        {
            // Mimics the tables page: it splits the discovered objects into Tables and Views by
            // type, matching on Name rather than Fullname.
            host.Host.SetValue("Tables", new ArrayList(tables.FindAll(t => !(t is View) && Array.IndexOf(names, t.Name) >= 0)));
            host.Host.SetValue("Views", new ArrayList(tables.FindAll(t => t is View && Array.IndexOf(names, t.Name) >= 0)));
        }

        static string Names(GuidanceHost host)
        {
            // Joins the entity names in their current Entities order, e.g.
            // "mainCustomer,mainOrderLine,mainProduct".
            return string.Join(",", new List<object>(Entities(host).ToArray()).ConvertAll(e => ((Entity)e).Name).ToArray());
        }

        /// <summary>F2 on the node, the new text typed into the label editor, Enter.</summary>
        static void Rename(EntitiesSelectorCP page, TreeView tree, TreeNode node, string text)
        {
            // The node is selected first so that the F2 handler has a node to put into label
            // editing.
            tree.SelectedNode = node;
            Handle(page, "trvEntities_KeyUp", new KeyEventArgs(Keys.F2));
            ((TextBox)typeof(TreeView).GetField("edit_text_box", Private).GetValue(tree)).Text = text;
            // EndEdit(false) commits the typed text instead of cancelling, which triggers the
            // page's rename handling.
            node.EndEdit(false);
        }

        [Fact]
        public void EntitiesPageRenamesAndFollowsTheSelectionBackAndForth()
        {
            GuidanceHost host = new GuidanceHost();
            ConnectionStringSettings settings = SchemaDiscoveryTests.SampleDatabase();
            Garrinia.SchemaDiscovery.DbSchemaDiscoverer discoverer = new Garrinia.SchemaDiscovery.DbSchemaDiscoverer(settings);
            List<Table> objects = discoverer.DiscoverTables();
            objects.AddRange(discoverer.DiscoverViews().ToArray());
            EntitiesSelectorCP page = new EntitiesSelectorCP(new WizardForm(host.Host));
            TreeView tree = Field<TreeView>(page, "trvEntities");

            Select(host, objects, "Customer", "Product", "OrderLine");
            page.OnActivated();
            // Entity names join schema and table without a dot. The list comes out in alphabetical
            // order, not in the order the tables were selected.
            Assert.Equal("mainCustomer,mainOrderLine,mainProduct", Names(host));
            Entity customer = (Entity)Entities(host)[0];
            // Properties follow the table's column order, with key and nullability flags copied
            // from the columns.
            Assert.Equal(new[] { "Id", "Name", "Email", "Born", "Balance" }, customer.Properties.ConvertAll(p => p.Name));
            Assert.True(customer.Properties[0].IsPrimaryKey && customer.Properties[2].IsNullable);

            // The page is placed on a visible form so that its tree can start a real label edit.
            Form form = new Form();
            form.Controls.Add(page);
            form.Show();
            Rename(page, tree, tree.Nodes[0].Nodes[0], "Client Entity");
            Rename(page, tree, tree.Nodes[0].Nodes[0].Nodes[1], "class");
            // The space in "Client Entity" is turned into an underscore.
            Assert.Equal("Client_Entity", customer.Name);
            Assert.Equal("Name", customer.Properties[1].Name);
            // The rename to "class" is refused: the property keeps its name and exactly one
            // "Error: " message is shown.
            Assert.StartsWith("Error: ", Assert.Single(host.UI.Messages));

            // Removing Email and Born from the Customer table tests whether reactivation brings
            // the existing entity's properties back in line with its columns.
            objects[0].Columns.RemoveRange(2, 2);
            Select(host, objects, "Customer", "CustomerOrders");
            page.OnActivated();
            // The renamed entity keeps its new name, Product is dropped, and the view becomes an
            // entity.
            Assert.Equal("Client_Entity,mainCustomerOrders", Names(host));
            Assert.Equal(new[] { "Id", "Name", "Balance" }, customer.Properties.ConvertAll(p => p.Name));
            Select(host, objects, "Customer", "OrderLine", "CustomerOrders");
            page.OnActivated();
            Assert.Equal("Client_Entity,mainCustomerOrders,mainOrderLine", Names(host));
            // Reactivation keeps the existing entity instance rather than rebuilding it.
            Assert.Same(customer, Entities(host)[0]);
        }

        [Fact]
        public void MappingDialogMapsResultColumnsToProperties()
        {
            ConnectionStringSettings settings = SchemaDiscoveryTests.SampleDatabase();
            Entity entity = new Entity { Name = "Line" };
            entity.Properties.Add(new Property { Name = "Order" });
            entity.Properties.Add(new Property { Name = "Amount" });
            SqlOutputMappingForm form = new SqlOutputMappingForm(settings, entity);
            ComboBox tables = Field<ComboBox>(form, "cboTableView");
            ListView statements = Field<ListView>(form, "lvwSqlStatements");
            ListBox properties = Field<ListBox>(form, "lstEntityProperties");
            ListBox columns = Field<ListBox>(form, "lstOutputColumns");
            CheckedListBox mappings = Field<CheckedListBox>(form, "lstMappings");

            // The combo lists tables, then views, then a final "custom" entry.
            Assert.Equal(new[] { "main.Customer", "main.Product", "main.OrderLine", "main.CustomerOrders", "custom" },
                new List<object>(new ArrayList(tables.Items).ToArray()).ConvertAll(t => ((Table)t).Fullname));
            // Choosing OrderLine fills the default mapping name, the seven generated statements
            // (the first selects by the composite key) and the output columns.
            tables.SelectedIndex = 2;
            Assert.Equal("OrderLine_Mapping", Field<TextBox>(form, "txtMappingName").Text);
            Assert.Equal(7, statements.Items.Count);
            Assert.Equal("SELECT * FROM [main].[OrderLine] WHERE [main].[OrderLine].[OrderId] = @OrderId AND [main].[OrderLine].[Line] = @Line",
                statements.Items[0].SubItems[1].Text);
            Assert.Equal("OrderId", columns.GetItemText(columns.Items[0]));

            properties.SelectedItem = "Amount";
            columns.SelectedIndex = columns.FindStringExact("Quantity");
            Handle(form, "btnAddMapping_Click", EventArgs.Empty);
            // A mapping displays as property-->column. Once a column is mapped it leaves the
            // output list, which leaves five entries.
            Assert.Equal("Amount-->Quantity", mappings.Items[0].ToString());
            Assert.Equal(5, columns.Items.Count);
            mappings.SetItemChecked(0, true);
            // Deleting removes the ticked mappings.
            Handle(form, "btnDeleteMapping_Click", EventArgs.Empty);
            Assert.Empty(mappings.Items);
            properties.SelectedItem = "Order";
            columns.SelectedIndex = columns.FindStringExact("OrderId");
            Handle(form, "btnAddMapping_Click", EventArgs.Empty);

            // Only ticked statements are saved with the mapping.
            statements.Items[0].Checked = true;
            Handle(form, "btnOk_Click", EventArgs.Empty);
            Assert.Equal(DialogResult.OK, form.DialogResult);
            EntitySqlStatementMapping mapping = Assert.Single(entity.SqlStatementMappings);
            Assert.Equal("main.OrderLine", mapping.TableName);
            Assert.Equal("Order-->OrderId", Assert.Single(mapping.ParameterMappings).ToString());
            // Saving stores the table's Fullname, the remaining parameter mapping and one
            // statement whose method name is built from the table name.
            Assert.Equal("GetOrderLine", Assert.Single(mapping.Statements).MethodName);

            SqlOutputMappingForm again = new SqlOutputMappingForm(settings, entity);
            // Selecting the same table again yields the same default name, so OK is refused with
            // an error shown on the name box.
            Field<ComboBox>(again, "cboTableView").SelectedIndex = 2;
            Handle(again, "btnOk_Click", EventArgs.Empty);
            Assert.Equal("There is another mapping configuration with the same name.",
                Field<ErrorProvider>(again, "frmErrorProvider").GetError(Field<TextBox>(again, "txtMappingName")));
            Field<TextBox>(again, "txtMappingName").Text = "";
            // An empty name is refused with its own error. Neither refusal adds a mapping, as the
            // final count shows.
            Handle(again, "btnOk_Click", EventArgs.Empty);
            Assert.Equal("Mapping name cannot be an empty name",
                Field<ErrorProvider>(again, "frmErrorProvider").GetError(Field<TextBox>(again, "txtMappingName")));
            Assert.Single(entity.SqlStatementMappings);
        }

        [Fact]
        public void UserStatementsFromSqlEditCanBeDeleted()
        {
            ConnectionStringSettings settings = SchemaDiscoveryTests.SampleDatabase();
            SqlEdit edit = new SqlEdit(settings, null, null);
            Field<TextBox>(edit, "txtMethodName").Text = "GetByName";
            Field<TextBox>(edit, "txtSql").Text = "SELECT Name FROM Customer WHERE Name = @Name OR Email = @Name";
            // OK parses the SQL. @Name appears twice but gives a single parameter, named without
            // the @.
            Handle(edit, "btnOk_Click", EventArgs.Empty);
            Assert.Equal(DialogResult.OK, edit.DialogResult);
            Assert.Equal("Name", Assert.Single(edit.Statement.Parameters).Name);

            SqlOutputMappingForm form = new SqlOutputMappingForm(settings, new Entity { Name = "Customer" });
            // The form is shown before its list items are selected and its buttons are enabled.
            form.Show();
            ListView statements = Field<ListView>(form, "lvwSqlStatements");
            Button delete = Field<Button>(form, "btnDeleteSql");
            // The user statement is added by hand, with the statement object kept in Tag, as the
            // form's own items hold it.
            statements.Items.Add(new ListViewItem("GetByName") { Tag = edit.Statement });
            statements.Items[0].Selected = true;
            Handle(form, "lvwSqlStatements_SelectedIndexChanged", EventArgs.Empty);
            Assert.False(delete.Enabled);
            statements.Items[0].Selected = false;
            statements.Items[statements.Items.Count - 1].Selected = true;
            Handle(form, "lvwSqlStatements_SelectedIndexChanged", EventArgs.Empty);
            Assert.True(delete.Enabled);
            Handle(form, "btnDeleteSql_Click", EventArgs.Empty);
            // Deletion is confirmed by searching every remaining item's Tag for the statement
            // object.
            Assert.DoesNotContain(edit.Statement, new List<object>(new ArrayList(statements.Items).ToArray()).ConvertAll(i => ((ListViewItem)i).Tag));
        }
    }
}
