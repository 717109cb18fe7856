/*
 * Offers a drop-down of recipe names for a string property edited through a type descriptor
 * context such as a property grid. Standard values are both supported and exclusive, so only
 * listed names can be chosen. The list is rebuilt on each request from the current package's
 * recipes, keeping only those that are bound.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;

using Microsoft.Practices.RecipeFramework;
using Microsoft.Practices.RecipeFramework.Configuration;
using Microsoft.Practices.RecipeFramework.Services;

namespace Garrinia.Guidance.DataAccess.Converters
{
    public class RecipeNameConverter : StringConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            IConfigurationService configurationService = (IConfigurationService)context.GetService(typeof(IConfigurationService));
            // The capacity is the full recipe count, an upper bound since unbound recipes are
            // skipped.
            List<string> recipeList = new List<string>(configurationService.CurrentPackage.Recipes.Length);
            foreach (Recipe recipe in configurationService.CurrentPackage.Recipes)
            {
                if (recipe.Bound)
                {
                    recipeList.Add(recipe.Name);
                }
            }

            return new StandardValuesCollection(recipeList);
        }
    }
}
