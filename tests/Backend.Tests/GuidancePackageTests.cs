/*
 * Exercises the data-access guidance package against the GuidanceHost fixture: actions, value
 * providers, recipe references, type converters and naming helpers. Most tests site an action or
 * provider through the host and then check the project, the files on disk and the recorded
 * messages. Each test builds its own host, so projects and message lists are never shared.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EnvDTE;
using EnvDTE80;
using Garrinia.Guidance.DataAccess.Actions;
using Garrinia.Guidance.DataAccess.Actions.VisualStudio;
using Garrinia.Guidance.DataAccess.CodeGeneration.ObjectModel;
using Garrinia.Guidance.DataAccess.CodeGeneration.ObjectModel.Helpers;
using Garrinia.Guidance.DataAccess.CodeGeneration.ObjectModel.NamingConventions;
using Garrinia.Guidance.DataAccess.Converters;
using Garrinia.Guidance.DataAccess.References;
using Garrinia.Guidance.DataAccess.ValueProviders;
using Garrinia.SchemaDiscovery.DbObjects;
using Microsoft.Practices.RecipeFramework.Configuration;
using Xunit;

namespace Backend.Tests
{
    public class GuidancePackageTests
    {
        [Fact]
        public void HelloWorldAndShowCurrentSelectionShowTheirMessages()
        {
            GuidanceHost host = new GuidanceHost();

            host.Host.Site(new HelloWorldAction { HelloMessage = "Hi" }).Execute();
            host.Host.Site(new ShowCurrentSelection()).Execute();

            // The second message repeats "Selection: " because the caption is followed by message
            // text that itself starts that way, and it ends with the selected item's name.
            Assert.Equal(new[] { "Hello Action: Hi", "Selection: Selection: Customer.cs" }, host.UI.Messages);
        }

        [Fact]
        public void AddFolderFindsOrAddsTheFolderOnce()
        {
            GuidanceHost host = new GuidanceHost();
            AddFolderAction action = host.Host.Site(new AddFolderAction { Project = host.Project, FolderName = "DataAccess" });

            action.Execute();
            ProjectItem folder = action.Folder;
            // The second Execute must find the folder the first one added; Assert.Same checks that
            // no second folder replaced it.
            action.Execute();

            Assert.Same(folder, action.Folder);
            Assert.Equal(4, host.Project.ProjectItems.Count);
            Assert.True(Directory.Exists(Path.Combine(Path.GetDirectoryName(host.Project.FileName), "DataAccess")));
            // The folder "Inner" is added inside DataAccess, and the action is then asked for
            // "inner". The expected name "Inner" shows the test wants that existing nested folder
            // found regardless of case, not a new one made.
            folder.ProjectItems.AddFolder("Inner", "");
            action.FolderName = "inner";
            action.Execute();
            Assert.Equal("Inner", action.Folder.Name);
        }

        [Fact]
        public void AddItemWritesOverwritesOnYesOpensAndUndoDeletesOnlyWhatItAdded()
        {
            GuidanceHost host = new GuidanceHost();
            ProjectItem folder = host.Project.ProjectItems.AddFolder("DataAccess", "");
            string file = Path.Combine(Path.Combine(Path.GetDirectoryName(host.Project.FileName), "DataAccess"), "A.cs");
            AddItemFromStringToProjectItemAction action = host.Host.Site(new AddItemFromStringToProjectItemAction
            {
                Content = "first", TargetFileName = "A.cs", InputProjectItem = folder
            });

            // A new file is written and opened with no prompt, so no message is recorded.
            action.Execute();
            Assert.Equal("first", File.ReadAllText(file).Trim());
            Assert.True(action.ProjectItem.IsOpen);
            Assert.Empty(host.UI.Messages);
            // Undo removes both the file and its project item, because this Execute created them.
            action.Undo();
            Assert.False(File.Exists(file));
            Assert.Empty(folder.ProjectItems);
            // Executing again restores the file with "first"; the later overwrite prompts then
            // apply to an existing file.
            action.Execute();

            action.Content = "second";
            // Answering No to the overwrite prompt keeps the old content; answering Yes replaces
            // it. Those two prompts are the only messages, which is why the count is 2.
            host.UI.Answer = DialogResult.No;
            action.Execute();
            Assert.Equal("first", File.ReadAllText(file).Trim());
            host.UI.Answer = DialogResult.Yes;
            action.Execute();
            Assert.Equal("second", File.ReadAllText(file).Trim());
            Assert.Equal(2, host.UI.Messages.Count);

            action.Content = "third";
            // With ShowConfirmation off, the file is overwritten without asking; with Overwrite
            // off, the existing file is left unchanged.
            action.ShowConfirmation = false;
            action.Execute();
            Assert.Equal("third", File.ReadAllText(file).Trim());
            action.Overwrite = false;
            action.Content = "fourth";
            action.Execute();
            Assert.Equal("third", File.ReadAllText(file).Trim());
            Assert.Single(folder.ProjectItems);

            // The last Execute added nothing, so Undo leaves both the file and its single item in
            // place.
            action.Undo();
            Assert.Equal("third", File.ReadAllText(file).Trim());
            Assert.Single(folder.ProjectItems);
        }

        [Fact]
        public void DateNowFillsOnlyAnEmptyArgument()
        {
            DateNowValueProvider provider = new DateNowValueProvider();
            object value;

            // A null argument is filled with the current time and true is returned. An argument
            // that already holds a value ("kept") gets false, so the provider leaves it alone.
            Assert.True(provider.OnBeginRecipe(null, out value));
            Assert.InRange((DateTime)value, DateTime.Now.AddMinutes(-1), DateTime.Now);
            Assert.False(provider.OnBeginRecipe("kept", out value));
        }

        [Fact]
        public void EntityVPBuildsOneEntityPerClassFromTheProjectOrTheSelection()
        {
            GuidanceHost host = new GuidanceHost();
            // The project is stored as the recipe argument "Project", and the provider is told to
            // read its project from that argument name.
            host.Host.SetValue("Project", host.Project);
            EntityVP provider = host.Host.Site(new EntityVP());
            provider.Configure(new StringDictionary { { EntityVP.ProjectArgumentAttribute, "Project" } });
            object value;

            Assert.True(provider.OnBeginRecipe(null, out value));
            ArrayList entities = (ArrayList)value;
            // One entity per class in the project. For Customer, the third property (Born) is a
            // nullable DateTime, while Id is not nullable.
            Assert.Equal(2, entities.Count);
            Entity customer = (Entity)entities[0];
            Assert.Equal(new[] { "Id", "Name", "Born" }, customer.Properties.ConvertAll(p => p.Name));
            Assert.Equal(typeof(DateTime), customer.Properties[2].Type);
            Assert.True(customer.Properties[2].IsNullable);
            Assert.False(customer.Properties[0].IsNullable);
            Property photo = ((Entity)entities[1]).Properties[2];
            Assert.Equal(typeof(byte), photo.Type);

            // This provider has no project argument configured, so OnBeforeActions works from the
            // selected item and gives only the Customer entity.
            EntityVP selected = host.Host.Site(new EntityVP());
            selected.OnBeforeActions(null, out value);
            Assert.Equal("Customer", ((Entity)Assert.Single((ArrayList)value)).Name);
        }

        [Fact]
        public void ReferencesDecideWhereTheRecipeIsOffered()
        {
            GuidanceHost host = new GuidanceHost();
            SolutionFolderRecipeReference folderReference = new SolutionFolderRecipeReference("R");

            // AnyElementReference accepts a plain project item. SolutionFolderRecipeReference
            // accepts a Solution or a SolutionFolder, and a project only once its Object is a
            // SolutionFolder; it rejects project items.
            Assert.True(new AnyElementReference("R").IsEnabledFor(host.Project.ProjectItems[0]));
            Assert.True(folderReference.IsEnabledFor(new Solution()));
            Assert.True(folderReference.IsEnabledFor(new SolutionFolder()));
            Assert.False(folderReference.IsEnabledFor(host.Project));
            host.Project.Object = new SolutionFolder();
            Assert.True(folderReference.IsEnabledFor(host.Project));
            Assert.False(folderReference.IsEnabledFor(host.Project.ProjectItems[0]));
        }

        /// <summary>
        /// A minimal descriptor context whose only real member is GetService, which forwards to the
        /// given provider. Every other member returns null or does nothing.
        /// </summary>
        class Context : ITypeDescriptorContext
        {
            public IServiceProvider Services;
            public object GetService(Type serviceType) { return Services.GetService(serviceType); }
            public IContainer Container { get { return null; } }
            public object Instance { get { return null; } }
            public PropertyDescriptor PropertyDescriptor { get { return null; } }
            public bool OnComponentChanging() { return true; }
            public void OnComponentChanged() { }
        }

        [Fact]
        public void RecipeNameConverterOffersTheBoundRecipes()
        {
            GuidanceHost host = new GuidanceHost();
            host.Host.CurrentPackage = new GuidancePackage
            {
                Recipes = new[] { new Recipe { Name = "A", Bound = true }, new Recipe { Name = "B" }, new Recipe { Name = "C", Bound = true } }
            };

            RecipeNameConverter converter = new RecipeNameConverter();
            // Only recipes with Bound set are offered, in their declared order. The list is
            // exclusive, so no other value is allowed.
            Assert.Equal(new object[] { "A", "C" }, converter.GetStandardValues(new Context { Services = host.Host }).Cast<object>());
            Assert.True(converter.GetStandardValuesExclusive(null));
        }

        [Fact]
        public void PropertyGridEditsTheTypeThroughTheWrapper()
        {
            DbDataType dbType = new DbDataType { Type = typeof(int) };
            DBDataTypeWrapper wrapper = new DBDataTypeWrapper(dbType);
            PropertyDescriptor type = TypeDescriptor.GetProperties(wrapper)["Type"];
            TypeConverter converter = type.Converter;

            // The Type property's converter offers 15 standard types and works with full type
            // names. An unknown name throws ArgumentException. Values set on the wrapper,
            // including Size, land on the wrapped DbDataType.
            Assert.Equal(15, converter.GetStandardValues().Count);
            Assert.Equal("System.Byte[]", converter.ConvertToString(typeof(byte[])));
            type.SetValue(wrapper, converter.ConvertFromString("System.Byte[]"));
            Assert.Equal(typeof(byte[]), dbType.Type);
            Assert.Throws<ArgumentException>(() => converter.ConvertFromString("System.Nothing"));
            TypeDescriptor.GetProperties(wrapper)["Size"].SetValue(wrapper, 8);
            Assert.Equal(8, dbType.Size);
        }

        [Fact]
        public void IdentifierConverterGuardsEntityAndPropertyNames()
        {
            TypeConverter entityName = TypeDescriptor.GetProperties(typeof(Entity))["Name"].Converter;
            TypeConverter propertyName = TypeDescriptor.GetProperties(typeof(Property))["Name"].Converter;

            // " Order Line " is trimmed and its inner space becomes an underscore. A keyword
            // ("class") and a name starting with a digit ("1st") are rejected with
            // ArgumentException.
            Assert.Equal("Order_Line", entityName.ConvertFrom(" Order Line "));
            Assert.Equal("Total", propertyName.ConvertFrom("Total"));
            Assert.Throws<ArgumentException>(() => entityName.ConvertFrom("class"));
            Assert.Throws<ArgumentException>(() => propertyName.ConvertFrom("1st"));
        }

        [Fact]
        public void NamingHelperBuildsNames()
        {
            // Worked examples. Field names get an underscore and a lowered first letter, and null
            // gives null. Only the first letter is lowered for variables (OrderID to orderID).
            // Database names lose the @ or brackets and spaces ("[First Name]" to firstName).
            // "_first_name" maps to "Firstname". With true as the second argument, "Class" is
            // rejected.
            Assert.Equal("_customer", NamingHelper.GetFieldName("Customer"));
            Assert.Null(NamingHelper.GetFieldName(null));
            Assert.Equal("orderID", NamingHelper.GetVariableName("OrderID"));
            Assert.Equal("FirstName", NamingHelper.GetPropertyName("firstName"));
            Assert.Equal("name", NamingHelper.GetDbVariableName("@Name"));
            Assert.Equal("firstName", NamingHelper.GetDbVariableName("[First Name]"));
            Assert.Equal("Firstname", NamingHelper.GetMapBetweenPropertyAndDbVariable("_first_name"));
            Assert.Equal("GetAll", NamingHelper.GetOperationName("Get All"));
            Assert.Throws<ArgumentException>(() => NamingHelper.GetVariableName("Class", true));
        }

        [Fact]
        public void DataAccessorHelperBuildsParameterText()
        {
            SqlStatement statement = new SqlStatement();
            statement.Parameters.Add(new Parameter { DBName = "@Id", DbDataType = new DbDataType { Type = typeof(int) } });
            statement.Parameters.Add(new Parameter { DBName = "@Name", DbDataType = new DbDataType { Type = typeof(string) } });
            Entity entity = new Entity { Name = "Customer" };
            entity.Properties.Add(new Property { Name = "Name" });

            // Each parameter becomes its full CLR type name plus its database name without the @
            // and with the first letter lowered, joined by ", ". Parameter values pair the quoted
            // database name with either that variable or the lowered entity name and the property.
            // GetPropertyByName matches case-sensitively, so "name" finds nothing.
            Assert.Equal("System.Int32 id, System.String name", DataAccessorHelper.GetMethodParameterList(statement));
            Assert.Equal("\"@Id\", id", DataAccessorHelper.CreateParameterValues(statement.Parameters[0]));
            Assert.Equal("\"@Name\", customer.Name", DataAccessorHelper.CreateParameterValues(entity, "Name", statement.Parameters[1]));
            Assert.Same(entity.Properties[0], DataAccessorHelper.GetPropertyByName(entity, "Name"));
            Assert.Null(DataAccessorHelper.GetPropertyByName(entity, "name"));
        }
    }
}
