/*
 * Stand-in for Visual Studio's automation model (EnvDTE, EnvDTE80): Visual Studio is the host and
 * can't be had here. Only the members the guidance package calls, as plain classes that the host
 * (here the host example or a test) fills: a project and its items backed by real folders and
 * files, the selection, and a code model of namespaces, classes with their partial parts, and
 * properties with their type references.
 */
using System.Collections.ObjectModel;
using System.IO;

namespace EnvDTE
{
    public static class Constants
    {
        public const string vsViewKindPrimary = "{00000000-0000-0000-0000-000000000000}";
    }

    public class DTE
    {
        private readonly SelectedItems _selectedItems = new SelectedItems();

        public SelectedItems SelectedItems
        {
            get { return _selectedItems; }
        }
    }

    public class Solution
    {
    }

    /// <summary>The selected items, numbered from 1 as in Visual Studio.</summary>
    public class SelectedItems : Collection<SelectedItem>
    {
        public SelectedItem Item(int index)
        {
            return this[index - 1];
        }
    }

    public class SelectedItem
    {
        public string Name { get; set; }
        public ProjectItem ProjectItem { get; set; }
    }

    /// <summary>A project whose file lies in a real folder that holds its items.</summary>
    public class Project
    {
        public Project(string fileName)
        {
            FileName = fileName;
            ProjectItems = new ProjectItems(this, Path.GetDirectoryName(fileName));
        }

        public string FileName { get; private set; }
        public ProjectItems ProjectItems { get; private set; }
        public object Object { get; set; }
    }

    public class ProjectItems : Collection<ProjectItem>
    {
        private readonly Project _project;
        private readonly string _folder;

        public ProjectItems(Project project, string folder)
        {
            _project = project;
            _folder = folder;
        }

        /// <summary>Adds an item for a file or folder that already lies in this folder.</summary>
        public ProjectItem AddFromFile(string name)
        {
            ProjectItem item = new ProjectItem(_project, this, Path.Combine(_folder, name));
            Add(item);
            return item;
        }

        public ProjectItem AddFolder(string name, string kind)
        {
            Directory.CreateDirectory(Path.Combine(_folder, name));
            return AddFromFile(name);
        }

        public ProjectItem AddFromTemplate(string fileName, string name)
        {
            File.Copy(fileName, Path.Combine(_folder, name));
            return AddFromFile(name);
        }
    }

    public class ProjectItem
    {
        private readonly ProjectItems _owner;
        private readonly string _path;

        internal ProjectItem(Project project, ProjectItems owner, string path)
        {
            ContainingProject = project;
            _owner = owner;
            _path = path;
            ProjectItems = new ProjectItems(project, path);
        }

        public string Name
        {
            get { return Path.GetFileName(_path); }
        }

        public Project ContainingProject { get; private set; }
        public ProjectItems ProjectItems { get; private set; }
        public FileCodeModel FileCodeModel { get; set; }
        public bool IsOpen { get; private set; }

        public Window Open(string viewKind)
        {
            IsOpen = true;
            return new Window();
        }

        public void Delete()
        {
            if (Directory.Exists(_path)) Directory.Delete(_path, true);
            else File.Delete(_path);
            _owner.Remove(this);
        }
    }

    public class Window
    {
        public bool Visible { get; set; }

        public void Activate()
        {
        }
    }

    public enum vsCMElement
    {
        vsCMElementClass = 1,
        vsCMElementNamespace = 5,
        vsCMElementProperty = 4
    }

    public class FileCodeModel
    {
        private readonly CodeElements _codeElements = new CodeElements();

        public CodeElements CodeElements
        {
            get { return _codeElements; }
        }
    }

    public class CodeElements : Collection<CodeElement>
    {
    }

    public abstract class CodeElement
    {
        public string Name { get; set; }
        public abstract vsCMElement Kind { get; }
    }

    public class CodeNamespace : CodeElement
    {
        private readonly CodeElements _members = new CodeElements();

        public override vsCMElement Kind
        {
            get { return vsCMElement.vsCMElementNamespace; }
        }

        public CodeElements Members
        {
            get { return _members; }
        }
    }

    public class CodeProperty : CodeElement
    {
        public override vsCMElement Kind
        {
            get { return vsCMElement.vsCMElementProperty; }
        }

        public CodeTypeRef Type { get; set; }
    }

    /// <summary>
    /// A property's type as Visual Studio reports it: AsFullName ("System.Int32"), the CodeType
    /// ("Nullable" with full name "System.Nullable&lt;System.Int32&gt;" for int?), and the
    /// ElementType of an array.
    /// </summary>
    public class CodeTypeRef
    {
        public string AsFullName { get; set; }
        public CodeType CodeType { get; set; }
        public CodeTypeRef ElementType { get; set; }
    }

    public class CodeType
    {
        public string Name { get; set; }
        public string FullName { get; set; }
    }
}

namespace EnvDTE80
{
    using EnvDTE;

    /// <summary>A class declaration; all parts of a partial class share one Parts list.</summary>
    public class CodeClass2 : CodeElement
    {
        private readonly CodeElements _children = new CodeElements();

        public override vsCMElement Kind
        {
            get { return vsCMElement.vsCMElementClass; }
        }

        public CodeElements Parts { get; set; }

        public CodeElements Children
        {
            get { return _children; }
        }
    }

    public class SolutionFolder
    {
    }
}
