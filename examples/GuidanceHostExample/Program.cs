/*
 * Builds the sample project in a temp folder, a DTE with Customer.cs selected, and a Host whose
 * "Project" argument is that project, then picks a run by its arguments. Each run sites package
 * objects on the host and passes data to and from them through named host arguments: "Project",
 * "ProjectEntities", "ConnectionSettings" and "Entities". Results go to the console, and dialogs
 * show on screen.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Windows.Forms;
using EnvDTE;
using Garrinia.Guidance.DataAccess.Actions;
using Garrinia.Guidance.DataAccess.Actions.VisualStudio;
using Garrinia.Guidance.DataAccess.CodeGeneration.ObjectModel;
using Garrinia.Guidance.DataAccess.CodeGeneration.ObjectModel.Mappings;
using Garrinia.Guidance.DataAccess.CustomWizardPages;
using Garrinia.Guidance.DataAccess.References;
using Garrinia.Guidance.DataAccess.ValueProviders;
using Microsoft.Practices.RecipeFramework.Configuration;
using Microsoft.Practices.WizardFramework;

namespace GuidanceHostExample
{
    /// <summary>
    /// Does what the guidance automation host does for the package: builds the solution's project,
    /// gives the services, and calls the package's value providers, actions, references, wizard
    /// pages and mapping dialog. With no arguments it runs the recipe actions; "classes" runs the
    /// wizard over the project's classes; "database FILE" the wizard over a SQLite database and
    /// then the mapping dialog for the first entity chosen.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            // CreateProject deletes and rebuilds this folder, so files written by an earlier run
            // are gone.
            Project project = Host.CreateProject(Path.Combine(Path.GetTempPath(), "GuidanceHostExample"));
            DTE dte = new DTE();
            // Customer.cs is the first item CreateProject adds, so ProjectItems[0] is its item.
            dte.SelectedItems.Add(new SelectedItem { Name = "Customer.cs", ProjectItem = project.ProjectItems[0] });
            Host host = new Host(dte, new MessageBoxUIService());
            host.CurrentPackage = new GuidancePackage { Recipes = new[] { new Recipe { Name = "CreateDataAccess", Bound = true } } };
            host.SetValue("Project", project);

            // Only "classes", or "database" followed by a file name, chooses a wizard; "database"
            // without a file, or any other argument, falls through to the recipe run.
            if (args.Length > 0 && args[0] == "classes") RunClassesWizard(host);
            else if (args.Length > 1 && args[0] == "database") RunDatabaseWizard(host, args[1]);
            else RunRecipe(host, project, dte);
        }

        static void RunRecipe(Host host, Project project, DTE dte)
        {
            object value;
            // The provider is sited before use so it can reach the host's services; its value
            // comes back through the out parameter.
            host.Site(new DateNowValueProvider()).OnBeginRecipe(null, out value);
            Console.WriteLine("DateNowValueProvider: {0}", value);
            PrintEntities(FillProjectEntities(host));

            AddFolderAction addFolder = host.Site(new AddFolderAction { Project = project, FolderName = "DataAccess" });
            // Execute runs twice on the same action; the printed count of project items shows what
            // the second call did.
            addFolder.Execute();
            addFolder.Execute();
            Console.WriteLine("AddFolderAction: {0} ({1} project items)", addFolder.Folder.Name, project.ProjectItems.Count);

            AddItemFromStringToProjectItemAction addItem = host.Site(new AddItemFromStringToProjectItemAction
            {
                Content = "// Data access for Customer",
                TargetFileName = "CustomerAccessor.cs",
                InputProjectItem = addFolder.Folder
            });
            // The second Execute, with new Content, writes to the same target; reading the file
            // back shows which content it ends with.
            addItem.Execute();
            addItem.Content = "// Data access for Customer, written again";
            addItem.Execute();
            // The action's target lies in the DataAccess folder under the project's folder.
            string file = Path.Combine(Path.Combine(Path.GetDirectoryName(project.FileName), "DataAccess"), "CustomerAccessor.cs");
            Console.WriteLine("AddItemFromStringToProjectItemAction: {0} holds \"{1}\", open: {2}",
                file, File.ReadAllText(file).Trim(), addItem.ProjectItem.IsOpen);

            host.Site(new ShowCurrentSelection()).Execute();
            host.Site(new HelloWorldAction { HelloMessage = "Hello from the guidance package" }).Execute();

            // The recipe reference is tested on a selected item, and the folder reference on a new
            // Solution and on the project, printing each result.
            Console.WriteLine("AnyElementReference on {0}: {1}", dte.SelectedItems.Item(1).Name,
                new AnyElementReference("CreateDataAccess").IsEnabledFor(dte.SelectedItems.Item(1)));
            SolutionFolderRecipeReference folderReference = new SolutionFolderRecipeReference("CreateDataAccess");
            Console.WriteLine("SolutionFolderRecipeReference on the solution: {0}, on the project: {1}",
                folderReference.IsEnabledFor(new Solution()), folderReference.IsEnabledFor(project));
        }

        static ArrayList FillProjectEntities(Host host)
        {
            EntityVP entityVP = host.Site(new EntityVP());
            // The project argument attribute points EntityVP at the "Project" key, which Main set
            // to the sample project.
            entityVP.Configure(new StringDictionary { { EntityVP.ProjectArgumentAttribute, "Project" } });
            object entities;
            entityVP.OnBeginRecipe(null, out entities);
            host.SetValue("ProjectEntities", entities);
            // The cast throws InvalidCastException if the provider's value is not an ArrayList.
            return (ArrayList)entities;
        }

        static void RunClassesWizard(Host host)
        {
            // Fills "ProjectEntities" before the wizard page is created.
            FillProjectEntities(host);
            WizardForm wizard = new WizardForm(host) { Text = "Entities from classes" };
            wizard.Pages.Add(new EntitiesFromClassesSelectorCP(wizard));
            // Only an OK result prints; the chosen entities come from the "Entities" argument.
            if (wizard.ShowDialog() == DialogResult.OK) PrintEntities((ArrayList)host.GetValue("Entities"));
        }

        static void RunDatabaseWizard(Host host, string database)
        {
            // The provider name "System.Data.OleDb" is the one DbSchemaDiscoverer maps to its OLE
            // DB provider; GetFullPath resolves a relative FILE against the working folder.
            ConnectionStringSettings settings = new ConnectionStringSettings("Sample",
                "Provider=SQLite;Data Source=" + Path.GetFullPath(database), "System.Data.OleDb");
            // Stored under "ConnectionSettings" before the pages are created.
            host.SetValue("ConnectionSettings", settings);
            WizardForm wizard = new WizardForm(host) { Text = "Entities from a database" };
            wizard.Pages.Add(new EntitiesTablesSelectorCP(wizard));
            wizard.Pages.Add(new EntitiesSelectorCP(wizard));
            if (wizard.ShowDialog() != DialogResult.OK) return;
            ArrayList entities = (ArrayList)host.GetValue("Entities");
            PrintEntities(entities);

            // The mapping dialog gets the first chosen entity; an empty list throws
            // ArgumentOutOfRangeException here.
            Entity entity = (Entity)entities[0];
            if (new SqlOutputMappingForm(settings, entity).ShowDialog() != DialogResult.OK) return;
            // Each mapping prints its name, table and parameter pairs, then each statement's
            // method name and SQL.
            foreach (EntitySqlStatementMapping mapping in entity.SqlStatementMappings)
            {
                Console.WriteLine("Mapping {0} on {1}: {2}", mapping.MappingName, mapping.TableName,
                    string.Join(", ", mapping.ParameterMappings.ConvertAll(m => m.ToString()).ToArray()));
                foreach (SqlStatement statement in mapping.Statements)
                    Console.WriteLine("  {0}: {1}", statement.MethodName, statement.Sql);
            }
        }

        static void PrintEntities(ArrayList entities)
        {
            foreach (Entity entity in entities)
            {
                // One line per entity: each property's name, type and "(nullable)" when IsNullable
                // is set, joined by commas.
                Console.WriteLine("Entity {0}: {1}", entity.Name, string.Join(", ", entity.Properties.ConvertAll(
                    p => p.Name + " " + p.Type + (p.IsNullable ? " (nullable)" : string.Empty)).ToArray()));
            }
        }
    }
}
