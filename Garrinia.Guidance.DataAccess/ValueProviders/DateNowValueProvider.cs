/*
 * Supplies the current local time at recipe start only when the argument has no value yet; an
 * existing value is kept and reported as unchanged.
 */
using System;
using Microsoft.Practices.RecipeFramework;

namespace Garrinia.Guidance.DataAccess.ValueProviders
{
    public class DateNowValueProvider : ValueProvider
    {
        public override bool OnBeginRecipe(object currentValue, out object newValue)
        {
            bool changed;
            if (currentValue != null)
            {
                newValue = null;
                changed = false;
            }
            else
            {
                newValue = DateTime.Now;
                changed = true;
            }
            return changed;
        }
    }
}
