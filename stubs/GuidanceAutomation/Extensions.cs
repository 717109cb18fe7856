/*
 * Stand-in for the helpers of the guidance automation host's extension library (DteHelperEx,
 * CodeDomHelper, CSharpIdentifierConverter), which can't be had here: only the members the
 * package calls, written from its callers.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Globalization;
using System.Text;
using EnvDTE;
using Microsoft.CSharp;

namespace Microsoft.Practices.RecipeFramework.Extensions.CommonHelpers
{
    public static class DteHelperEx
    {
        /// <summary>The first item with the name (ignoring case), looking into sub-items when recursive; null if none.</summary>
        public static ProjectItem FindItemByName(ProjectItems items, string name, bool recursive)
        {
            foreach (ProjectItem item in items)
            {
                if (string.Equals(item.Name, name, StringComparison.OrdinalIgnoreCase)) return item;
                ProjectItem found = recursive ? FindItemByName(item.ProjectItems, name, true) : null;
                if (found != null) return found;
            }
            return null;
        }
    }

    public static class CodeDomHelper
    {
        private static readonly CodeDomProvider Provider = new CSharpCodeProvider();

        /// <summary>
        /// The text, trimmed and with blanks as underscores, when that is a valid C# identifier;
        /// otherwise an ArgumentException.
        /// </summary>
        public static string ConvertToValidIdentifier(string value)
        {
            string identifier = (value ?? string.Empty).Trim().Replace(' ', '_');
            if (!Provider.IsValidIdentifier(identifier))
                throw new ArgumentException("'" + value + "' is not a valid identifier.", "value");
            return identifier;
        }

        /// <summary>
        /// Any text made a valid C# identifier: characters that can't stand in one become
        /// underscores, and a leading underscore goes before a digit or a keyword.
        /// </summary>
        public static string GetValidIdentifier(string value)
        {
            StringBuilder identifier = new StringBuilder();
            foreach (char c in value ?? string.Empty)
                identifier.Append(char.IsLetterOrDigit(c) || c == '_' ? c : '_');
            return Provider.IsValidIdentifier(identifier.ToString()) ? identifier.ToString() : "_" + identifier;
        }
    }
}

namespace Microsoft.Practices.RecipeFramework.Extensions.Converters
{
    using Microsoft.Practices.RecipeFramework.Extensions.CommonHelpers;

    /// <summary>Lets a property grid take only a valid C# identifier as the new value.</summary>
    public class CSharpIdentifierConverter : StringConverter
    {
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            return text != null ? CodeDomHelper.ConvertToValidIdentifier(text) : base.ConvertFrom(context, culture, value);
        }
    }
}
