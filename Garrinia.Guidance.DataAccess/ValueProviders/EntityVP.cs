/*
 * Builds an ArrayList of Entity objects from the classes in the Visual Studio code model. It scans
 * either every item of a project stored under the dictionary argument named by the
 * "ProjectArgument" attribute, or the first selected item when that attribute is absent. Project
 * items are walked recursively into code elements, namespaces and classes. Each class becomes an
 * Entity, and each of its properties becomes a Property with a name and a CLR type. foundClasses
 * records partial-class parts so that a class split across files yields one entity.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.RecipeFramework;
using Microsoft.Practices.Common;
using System.Collections;
using System.ComponentModel.Design;
using EnvDTE;
using Microsoft.Practices.RecipeFramework.Extensions.CommonHelpers;
using EnvDTE80;
using System.Collections.Specialized;
using Garrinia.Guidance.DataAccess.CodeGeneration.ObjectModel.NamingConventions;
using Garrinia.Guidance.DataAccess.CodeGeneration.ObjectModel;

namespace Garrinia.Guidance.DataAccess.ValueProviders
{
    public class EntityVP : ValueProvider, IAttributesConfigurable
    {
        /// <summary>
        /// Attribute key read by Configure to name the dictionary argument that holds the Project.
        /// </summary>
        public const string ProjectArgumentAttribute = "ProjectArgument";
        string projectArgument;
        Project project;
        /// <summary>
        /// Rebuilt on each OnBeginRecipe call so classes seen in an earlier run are not skipped;
        /// used as a set, and the stored value 1 is not read.
        /// </summary>
        Dictionary<CodeClass2, int> foundClasses;

        public override bool OnBeforeActions(object currentValue, out object newValue)
        {
            // Before actions and on any argument change, the whole list is recomputed;
            // currentValue is ignored.
            return OnBeginRecipe(currentValue, out newValue);
        }

        public override bool OnArgumentChanged(string changedArgumentName, object changedArgumentValue, object currentValue, out object newValue)
        {
            return OnBeginRecipe(currentValue, out newValue);
        }

        public override bool OnBeginRecipe(object currentValue, out object newValue)
        {
            ArrayList entities = new ArrayList();
            DTE dte = GetService<DTE>(true);

            foundClasses = new Dictionary<CodeClass2, int>();

            if (!string.IsNullOrEmpty(projectArgument))
            {
                IDictionaryService dictionaryService = GetService<IDictionaryService>(true);
                // If the entry is missing or not a Project, no items are scanned and the result is
                // an empty list.
                project = dictionaryService.GetValue(projectArgument) as Project;

                if (project != null)
                {
                    foreach (ProjectItem projectItem in project.ProjectItems)
                    {
                        ProcessProjectItem(projectItem, entities);
                    }
                }
            }
            else
            {
                // DTE collections are 1-based, so this is the first selected item; a selected
                // project or solution has no ProjectItem and gives an empty list.
                ProjectItem currentProjectItem = dte.SelectedItems.Item(1).ProjectItem;

                if (currentProjectItem != null)
                {
                    ProcessProjectItem(currentProjectItem, entities);
                }
            }

            newValue = entities;

            // Always reports a change, so the argument is replaced by the new list every time.
            return true;
        }

        private void ProcessProjectItem(ProjectItem item, ArrayList entities)
        {
            if (item.FileCodeModel != null)
            {
                foreach (CodeElement element in item.FileCodeModel.CodeElements)
                {
                    ProcessCodeElement(element, entities);
                }
            }

            // Recurses into nested items such as folder contents and dependent files.
            foreach (ProjectItem childProjectItem in item.ProjectItems)
            {
                ProcessProjectItem(childProjectItem, entities);
            }
        }

        private void ProcessCodeElement(CodeElement element, ArrayList entities)
        {
            // Only namespaces and classes are followed; interfaces, structs and enums are ignored,
            // and classes nested in classes are not reached.
            switch (element.Kind)
            {
                case vsCMElement.vsCMElementNamespace:
                    ProcessNamespaceElement((CodeNamespace)element, entities);
                    break;
                case vsCMElement.vsCMElementClass:
                    ProcessClassElement((CodeClass2)element, entities);
                    break;
                default:
                    break;
            }
        }

        private void ProcessNamespaceElement(CodeNamespace codeNamespace, ArrayList entities)
        {
            foreach (CodeElement member in codeNamespace.Members)
            {
                ProcessCodeElement(member, entities);
            }
        }

        private void ProcessClassElement(CodeClass2 codeClass2, ArrayList entities)
        {
            // The first part met marks every part in foundClasses, so when the scan reaches the
            // same class in another file it is skipped and the one Entity holds properties from
            // all parts.
            if (!foundClasses.ContainsKey(codeClass2))
            {
                Entity entity = new Entity();
                entity.Name = codeClass2.Name;
                // TableName starts out equal to the class name.
                entity.TableName = codeClass2.Name;

                foreach (CodeElement child in codeClass2.Parts)
                {
                    CodeClass2 partialCodeClass2 = (CodeClass2)child;
                    foundClasses[partialCodeClass2] = 1;

                    foreach (CodeElement childClass in partialCodeClass2.Children)
                    {
                        ProcessClassChild(childClass, entity);
                    }
                }

                entities.Add(entity);
            }
        }

        private void ProcessClassChild(CodeElement child, Entity entity)
        {
            if (child.Kind == vsCMElement.vsCMElementProperty)
            {
                CodeProperty codeProperty = (CodeProperty)child;
                Property property = new Property();
                property.Name = codeProperty.Name;
                // ColumnName starts out equal to the property name.
                property.ColumnName = codeProperty.Name;

                if (!string.IsNullOrEmpty(codeProperty.Type.AsFullName))
                {
                    // For nullable value types the type argument of "System.Nullable<T>" (or
                    // "T?") is looked up and the property flagged as nullable.
                    if (codeProperty.Type.CodeType.Name == "Nullable")
                    {
                        // E.g. "System.Nullable<System.Int32>" becomes "System.Int32";
                        // Type.GetType with a name that is not assembly-qualified finds only types
                        // in mscorlib or the calling assembly, and returns null otherwise.
                        property.Type = Type.GetType(codeProperty.Type.CodeType.FullName.Replace("?", "")
                            .Replace("System.Nullable<", "").TrimEnd('>'));
                        property.IsNullable = true;
                    }
                    else
                    {
                        // Framework types such as "System.String" resolve; types defined in the
                        // scanned project are not found, so Type stays null.
                        property.Type = Type.GetType(codeProperty.Type.AsFullName);
                        property.IsNullable = false;
                    }
                }
                else
                {
                    try
                    {
                        // With no full name, the element type is tried instead; any failure here
                        // leaves Type null and IsNullable at its default.
                        if (codeProperty.Type.ElementType != null)
                        {
                            property.Type = Type.GetType(codeProperty.Type.ElementType.AsFullName);
                        }
                    }
                    catch
                    {
                        // ignore
                    }
                }

                entity.Properties.Add(property);
            }
        }

        /// <summary>
        /// Without the attribute, projectArgument stays null and OnBeginRecipe falls back to the
        /// selected item.
        /// </summary>
        public void Configure(StringDictionary attributes)
        {
            if (attributes.ContainsKey(ProjectArgumentAttribute))
            {
                this.projectArgument = attributes[ProjectArgumentAttribute];
            }
        }
    }
}
