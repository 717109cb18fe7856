/*
 * Stand-in for the guidance automation host's recipe framework, which loads guidance packages
 * inside Visual Studio and can't be had here: only the members the package and its installer
 * call. The host sites actions and value providers with its services (Component.Site), and they
 * ask for them through GetService.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Configuration.Install;
using System.IO;
using System.Runtime.Serialization;

namespace Microsoft.Practices.RecipeFramework
{
    public abstract class Action : Component
    {
        public abstract void Execute();
        public abstract void Undo();

        public T GetService<T>()
        {
            return GetService<T>(false);
        }

        /// <summary>With ensureExists, a service the host does not give is an error.</summary>
        public T GetService<T>(bool ensureExists)
        {
            return ServiceLookup.Get<T>(this, ensureExists);
        }
    }

    public abstract class ConfigurableAction : Action
    {
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class InputAttribute : Attribute
    {
        public bool Required { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class OutputAttribute : Attribute
    {
    }

    /// <summary>
    /// Gives a recipe argument its value at the host's events; each returns whether newValue is
    /// to replace the current value. By default nothing changes.
    /// </summary>
    public abstract class ValueProvider : Component
    {
        public virtual bool OnBeginRecipe(object currentValue, out object newValue)
        {
            newValue = currentValue;
            return false;
        }

        public virtual bool OnBeforeActions(object currentValue, out object newValue)
        {
            newValue = currentValue;
            return false;
        }

        public virtual bool OnArgumentChanged(string changedArgumentName, object changedArgumentValue, object currentValue, out object newValue)
        {
            newValue = currentValue;
            return false;
        }

        public T GetService<T>(bool ensureExists)
        {
            return ServiceLookup.Get<T>(this, ensureExists);
        }
    }

    internal static class ServiceLookup
    {
        internal static T Get<T>(Component component, bool ensureExists)
        {
            object service = component.Site == null ? null : component.Site.GetService(typeof(T));
            if (service == null && ensureExists)
                throw new InvalidOperationException("The host gives no " + typeof(T).FullName + " service.");
            return (T)service;
        }
    }

    /// <summary>
    /// A reference that offers a recipe wherever IsEnabledFor says; it carries only the recipe
    /// name, which is what it serializes.
    /// </summary>
    [Serializable]
    public abstract class UnboundRecipeReference : ISerializable
    {
        protected UnboundRecipeReference(string recipe)
        {
            RecipeName = recipe;
        }

        protected UnboundRecipeReference(SerializationInfo info, StreamingContext context)
        {
            RecipeName = info.GetString("RecipeName");
        }

        public string RecipeName { get; private set; }

        public abstract string AppliesTo { get; }

        public abstract bool IsEnabledFor(object target);

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("RecipeName", RecipeName);
        }
    }

    /// <summary>
    /// Installs the guidance package that the installer's assembly belongs to: the host's
    /// registration file (RegisteredPackages.txt in the local application data folder's
    /// GuidanceAutomation folder) gets a line "assembly name=assembly path"; uninstalling removes it.
    /// </summary>
    [RunInstaller(true)]
    public class ManifestInstaller : Installer
    {
        public static string RegistrationFile
        {
            get
            {
                return Path.Combine(Path.Combine(Environment.GetFolderPath(
                    Environment.SpecialFolder.LocalApplicationData), "GuidanceAutomation"), "RegisteredPackages.txt");
            }
        }

        private string Record
        {
            get { return GetType().Assembly.GetName().Name + "=" + GetType().Assembly.Location; }
        }

        private bool _uninstalling;

        /// <summary>
        /// Mono's installutil calls OnBeforeUninstall and then Install for "/u", so Install
        /// uninstalls after it.
        /// </summary>
        protected override void OnBeforeUninstall(IDictionary savedState)
        {
            base.OnBeforeUninstall(savedState);
            _uninstalling = true;
        }

        public override void Install(IDictionary stateSaver)
        {
            if (_uninstalling)
            {
                Uninstall(stateSaver);
                return;
            }
            base.Install(stateSaver);
            Unregister();
            Directory.CreateDirectory(Path.GetDirectoryName(RegistrationFile));
            File.AppendAllText(RegistrationFile, Record + Environment.NewLine);
            Console.WriteLine("The Install phase completed: {0} is registered in {1}.", Record, RegistrationFile);
        }

        public override void Uninstall(IDictionary savedState)
        {
            base.Uninstall(savedState);
            Unregister();
            Console.WriteLine("The Uninstall phase completed: {0} is no longer registered in {1}.", Record, RegistrationFile);
        }

        private void Unregister()
        {
            if (!File.Exists(RegistrationFile)) return;
            string[] lines = File.ReadAllLines(RegistrationFile);
            File.WriteAllLines(RegistrationFile, Array.FindAll(lines, line => line != Record));
        }
    }
}

namespace Microsoft.Practices.RecipeFramework.Configuration
{
    public class GuidancePackage
    {
        public Recipe[] Recipes { get; set; }
    }

    public class Recipe
    {
        public string Name { get; set; }

        /// <summary>Whether the recipe is bound to a place in the solution.</summary>
        public bool Bound { get; set; }
    }
}

namespace Microsoft.Practices.RecipeFramework.Services
{
    using Microsoft.Practices.RecipeFramework.Configuration;

    public interface IConfigurationService
    {
        GuidancePackage CurrentPackage { get; }
    }
}

namespace Microsoft.Practices.Common
{
    public interface IAttributesConfigurable
    {
        void Configure(StringDictionary attributes);
    }
}

namespace Microsoft.Practices.ComponentModel
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class ServiceDependencyAttribute : Attribute
    {
        public ServiceDependencyAttribute(Type serviceType)
        {
            ServiceType = serviceType;
        }

        public Type ServiceType { get; private set; }
    }
}
