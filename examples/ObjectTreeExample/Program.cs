using System;
using System.Configuration;
using System.IO;
using System.Windows.Forms;
using Garrinia.SchemaDiscovery.DbObjects;
using Garrinia.SchemaDiscovery.UI.Controls;

namespace ObjectTreeExample
{
    /// <summary>
    /// Shows an ObjectTree for the SQLite file named on the command line; when the window closes
    /// it prints the ticked tables and views with their ticked columns.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            ObjectTree tree = new ObjectTree { Dock = DockStyle.Fill };
            if (args.Length > 0)
                tree.Settings = new ConnectionStringSettings("Sample",
                    "Provider=SQLite;Data Source=" + Path.GetFullPath(args[0]), "System.Data.OleDb");

            Form form = new Form { Text = "Object tree", Width = 420, Height = 520 };
            form.Controls.Add(tree);
            form.FormClosing += delegate
            {
                foreach (Table table in tree.SelectedTables) Print("table", table);
                foreach (Table view in tree.SelectedViews) Print("view", view);
            };
            Application.Run(form);
        }

        static void Print(string kind, Table table)
        {
            Console.WriteLine("{0} {1}: {2}", kind, table.Fullname,
                string.Join(", ", table.Columns.ConvertAll(column => column.Name).ToArray()));
        }
    }
}
