/*
 * Drives ObjectTree, a check-box tree over a database schema, against the SQLite sample database.
 * Click simulates mouse clicks on the inner TreeViewAdv, and the tests then read SelectedTables
 * and SelectedViews. The tests check how single clicks, double clicks and re-clicks change which
 * tables, views and columns are selected, and the check states of parent nodes.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Reflection;
using System.Windows.Forms;
using Aga.Controls.Tree;
using Garrinia.SchemaDiscovery.DbObjects;
using Garrinia.SchemaDiscovery.UI.Controls;
using Xunit;
using View = Garrinia.SchemaDiscovery.DbObjects.View;

namespace Backend.Tests
{
    public class ObjectTreeTests
    {
        /// <summary>
        /// Clicks (or double clicks) the check box of the row that the path of node texts names,
        /// as a user would.
        /// </summary>
        internal static void Click(Control tree, int clicks, params string[] path)
        {
            // The TreeViewAdv is taken to be the tree's first child control.
            TreeViewAdv view = (TreeViewAdv)tree.Controls[0];
            List<Node> rows = new List<Node>();
            // Flatten lists every node before its children, so a node's index in rows is the row
            // number used for the Y coordinate.
            Flatten(view.Model.Nodes, rows);
            Node node = null;
            IEnumerable<Node> level = view.Model.Nodes;
            // Each path text is searched for in the current level, and the last match wins. A text
            // with no match leaves node as it was, which is null at the first step.
            foreach (string text in path)
            {
                foreach (Node candidate in level)
                {
                    if (candidate.Text == text) node = candidate;
                }
                level = node.Nodes;
            }
            // X depends on the path depth and Y on the row index. For example, a three-text path
            // at row 2 gives X = 2*16+5 = 37 and Y = 2*18+9 = 45.
            MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, clicks, (path.Length - 1) * 16 + 5, rows.IndexOf(node) * 18 + 9, 0);
            // OnMouseClick and OnMouseDoubleClick are protected members of Control, so they are
            // called through reflection; a clicks value of 2 picks the double click.
            typeof(Control).GetMethod(clicks == 2 ? "OnMouseDoubleClick" : "OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(view, new object[] { e });
        }

        static void Flatten(IEnumerable<Node> nodes, List<Node> rows)
        {
            foreach (Node node in nodes)
            {
                rows.Add(node);
                Flatten(node.Nodes, rows);
            }
        }

        [Fact]
        public void TickedTablesColumnsAndViewsAreSelected()
        {
            ObjectTree tree = new ObjectTree();
            // The OleDb connection adds FailIfMissing=True, so settings that name a missing file
            // must throw rather than create an empty database.
            Assert.ThrowsAny<Exception>(() => tree.Settings = new ConnectionStringSettings(
                "Missing", "Data Source=/nonexistent/none.db", "System.Data.OleDb"));
            tree.Settings = SchemaDiscoveryTests.SampleDatabase();

            // A single click on a table ticks all its columns (five for Customer). A double click
            // on a column ticks only that column. Ticking a whole view gives all three of its
            // columns.
            Click(tree, 1, "sample", "Tables", "main.Customer");
            Click(tree, 2, "sample", "Tables", "main.Product", "Title");
            Click(tree, 1, "sample", "Views", "main.CustomerOrders");

            List<Table> tables = tree.SelectedTables;
            Assert.Equal(new[] { "main.Customer", "main.Product" }, tables.ConvertAll(t => t.Fullname));
            Assert.Equal(5, tables[0].Columns.Count);
            Assert.Equal("Title", Assert.Single(tables[1].Columns).Name);
            // A partly ticked table is returned with only its ticked columns, and each column's
            // Table points back to that returned table.
            Assert.Same(tables[1], tables[1].Columns[0].Table);
            View view = Assert.Single(tree.SelectedViews);
            Assert.Equal(new[] { "Name", "OrderId", "Quantity" }, view.Columns.ConvertAll(c => c.Name));

            // Product has only one column ticked, so it is indeterminate, and so is its Tables
            // parent.
            Node product = ((TreeViewAdv)tree.Controls[0]).Model.Nodes[0].Nodes[0].Nodes[1];
            Assert.Equal(CheckState.Indeterminate, product.CheckState);
            Assert.Equal(CheckState.Indeterminate, product.Parent.CheckState);
        }

        [Fact]
        public void ClickingATickedBoxUnticksItAndItsChildren()
        {
            ObjectTree tree = new ObjectTree { Settings = SchemaDiscoveryTests.SampleDatabase() };

            // Clicking the root ticks all three tables. Clicking the ticked Tables node unticks it
            // and all its children. Double-clicking a column of a ticked view unticks just that
            // column.
            Click(tree, 1, "sample");
            Assert.Equal(3, tree.SelectedTables.Count);
            Click(tree, 1, "sample", "Tables");
            Click(tree, 2, "sample", "Views", "main.CustomerOrders", "Name");

            Assert.Empty(tree.SelectedTables);
            Assert.Equal(new[] { "OrderId", "Quantity" }, Assert.Single(tree.SelectedViews).Columns.ConvertAll(c => c.Name));
        }

        [Fact]
        public void WithoutSettingsNothingIsSelected()
        {
            ObjectTree tree = new ObjectTree();

            // Without settings, the root shows "[No settings]" and both selections are empty lists
            // rather than null.
            Assert.Equal("[No settings]", ((TreeViewAdv)tree.Controls[0]).Model.Nodes[0].Text);
            Assert.Empty(tree.SelectedTables);
            Assert.Empty(tree.SelectedViews);
        }
    }
}
