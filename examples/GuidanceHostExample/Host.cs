/*
 * Provides, in one object, the service container and the recipe-argument dictionary that package
 * classes look up. Site attaches a HostSite so a component's GetService reaches this container.
 * SetValue and GetValue keep the arguments in one dictionary, shared by every sited component.
 * CreateProject writes a small sample project to disk and builds its code model by hand.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using EnvDTE;
using EnvDTE80;
using Microsoft.Practices.RecipeFramework.Configuration;
using Microsoft.Practices.RecipeFramework.Services;

namespace GuidanceHostExample
{
    /// <summary>
    /// The part of the guidance automation host this example plays: the services it gives the
    /// package's classes, and the site through which they reach them.
    /// </summary>
    public class Host : ServiceContainer, IDictionaryService, IConfigurationService
    {
        /// <summary>
        /// A null key makes this Dictionary throw ArgumentNullException in GetValue and SetValue.
        /// </summary>
        private readonly Dictionary<object, object> _arguments = new Dictionary<object, object>();

        public Host(DTE dte, IUIService ui)
        {
            AddService(typeof(DTE), dte);
            AddService(typeof(IUIService), ui);
            // The host registers itself, so a component asking for IDictionaryService or
            // IConfigurationService gets this same object.
            AddService(typeof(IDictionaryService), this);
            AddService(typeof(IConfigurationService), this);
        }

        public GuidancePackage CurrentPackage { get; set; }

        /// <summary>Sites a recipe action or value provider with the host's services.</summary>
        public T Site<T>(T component) where T : Component
        {
            // Each call makes a new HostSite, replacing any site the component had; the component
            // is returned so creation and siting fit in one expression.
            component.Site = new HostSite(this, component);
            return component;
        }

        public object GetKey(object value)
        {
            foreach (KeyValuePair<object, object> argument in _arguments)
            {
                // A linear scan that returns the first key, in dictionary order, whose value
                // equals the given one; with no match the result is null.
                if (Equals(argument.Value, value)) return argument.Key;
            }
            return null;
        }

        public object GetValue(object key)
        {
            object value;
            // A missing key gives null, the same as a key stored with a null value.
            return _arguments.TryGetValue(key, out value) ? value : null;
        }

        public void SetValue(object key, object value)
        {
            _arguments[key] = value;
        }

        private class HostSite : ISite
        {
            private readonly IServiceProvider _services;

            public HostSite(IServiceProvider services, IComponent component)
            {
                _services = services;
                Component = component;
            }

            public IComponent Component { get; private set; }
            /// <summary>
            /// No container and not in design mode; only GetService reaches the host.
            /// </summary>
            public IContainer Container { get { return null; } }
            public bool DesignMode { get { return false; } }
            public string Name { get; set; }

            public object GetService(Type serviceType)
            {
                return _services.GetService(serviceType);
            }
        }

        /// <summary>
        /// A project in a new folder with Customer (a partial class in two files) and Order; their
        /// code model is declared here, as Visual Studio would report it.
        /// </summary>
        public static Project CreateProject(string folder)
        {
            // Deletes the folder with everything in it, so each call starts from an empty project
            // folder.
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
            Directory.CreateDirectory(folder);
            Project project = new Project(Path.Combine(folder, "Shop.csproj"));
            // Both Customer parts share this list, so each part's Parts holds both declarations.
            CodeElements customerParts = new CodeElements();
            AddClass(project, "Customer.cs", "Customer", customerParts,
                "Id:System.Int32", "Name:System.String");
            AddClass(project, "Customer.Born.cs", "Customer", customerParts, "Born:System.DateTime?");
            AddClass(project, "Order.cs", "Order", new CodeElements(),
                "Number:System.Int64", "Total:System.Decimal?", "Photo:System.Byte[]");
            return project;
        }

        private static void AddClass(Project project, string file, string name, CodeElements parts, params string[] properties)
        {
            File.WriteAllText(Path.Combine(Path.GetDirectoryName(project.FileName), file),
                "namespace Shop { public partial class " + name + " { /* " + string.Join(", ", properties) + " */ } }");
            CodeClass2 codeClass = new CodeClass2 { Name = name, Parts = parts };
            parts.Add(codeClass);
            foreach (string property in properties)
            {
                string[] nameAndType = property.Split(':');
                string type = nameAndType[1];
                // Each spec is "Name:Type" with a "System." prefix, which Substring(7) removes.
                // "Total:System.Decimal?" gives AsFullName "System.Decimal?" and a Nullable type
                // with FullName "System.Nullable<System.Decimal>"; "Photo:System.Byte[]" gives an
                // empty AsFullName, Name "Byte[]" and element type "System.Byte".
                CodeTypeRef typeRef = new CodeTypeRef
                {
                    AsFullName = type.EndsWith("[]") ? string.Empty : type,
                    CodeType = type.EndsWith("?")
                        ? new CodeType { Name = "Nullable", FullName = "System.Nullable<" + type.TrimEnd('?') + ">" }
                        : new CodeType { Name = type.Substring(7), FullName = type },
                    ElementType = type.EndsWith("[]") ? new CodeTypeRef { AsFullName = type.Replace("[]", "") } : null
                };
                codeClass.Children.Add(new CodeProperty { Name = nameAndType[0], Type = typeRef });
            }
            CodeNamespace codeNamespace = new CodeNamespace { Name = "Shop" };
            codeNamespace.Members.Add(codeClass);
            // The item is added by file name only, and its code model is the Shop namespace
            // holding this part.
            ProjectItem item = project.ProjectItems.AddFromFile(file);
            item.FileCodeModel = new FileCodeModel();
            item.FileCodeModel.CodeElements.Add(codeNamespace);
        }
    }

    /// <summary>Shows the package's messages in message boxes and writes them to the console.</summary>
    public class MessageBoxUIService : IUIService
    {
        /// <summary>
        /// A new empty table on every read.
        /// </summary>
        public System.Collections.IDictionary Styles { get { return new System.Collections.Hashtable(); } }

        public void ShowMessage(string message)
        {
            ShowMessage(message, null, MessageBoxButtons.OK);
        }

        public void ShowMessage(string message, string caption)
        {
            ShowMessage(message, caption, MessageBoxButtons.OK);
        }

        /// <summary>
        /// The other ShowMessage and ShowError overloads all route here, so overriding this one
        /// changes them all.
        /// </summary>
        public virtual DialogResult ShowMessage(string message, string caption, MessageBoxButtons buttons)
        {
            // A null caption prints as "[]" on the console and becomes an empty caption in the
            // box.
            Console.WriteLine("[{0}] {1}", caption, message);
            return MessageBox.Show(message, caption ?? string.Empty, buttons);
        }

        public void ShowError(string message)
        {
            ShowMessage(message, "Error");
        }

        public void ShowError(Exception ex)
        {
            ShowMessage(ex.Message, "Error");
        }

        public void ShowError(Exception ex, string message)
        {
            // The given text and the exception message are joined with ": ", under the caption
            // "Error".
            ShowMessage(message + ": " + ex.Message, "Error");
        }

        public DialogResult ShowDialog(Form form)
        {
            return form.ShowDialog();
        }

        /// <summary>
        /// Component editors and tool windows are not offered, there is no owner window, and
        /// SetUIDirty does nothing.
        /// </summary>
        public bool CanShowComponentEditor(object component) { return false; }
        public bool ShowComponentEditor(object component, IWin32Window parent) { return false; }
        public bool ShowToolWindow(Guid toolWindow) { return false; }
        public IWin32Window GetDialogOwnerWindow() { return null; }
        public void SetUIDirty() { }
    }
}
