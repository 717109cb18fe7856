/*
 * Wizard page that lists the project's entities as check boxes and keeps the checked ones in the
 * wizard dictionary under "Entities", which it also exposes as a recipe argument. On activation it
 * reads "ProjectEntities", fills the list with clones of those entities, re-checks those whose
 * names already appear in "Entities", and writes the checked set back. The checked set is saved
 * again whenever the mouse leaves the list. The page is valid only while at least one entity is
 * checked.
 */
using System;
using System.Collections;
using System.ComponentModel.Design;
using System.Windows.Forms;
using Microsoft.Practices.RecipeFramework;
using Microsoft.Practices.WizardFramework;
using Garrinia.Guidance.DataAccess.CodeGeneration.ObjectModel;
using System.Collections.Generic;
using Garrinia.Guidance.DataAccess.CodeGeneration.ObjectModel.Mappings.Helpers;
using Garrinia.Guidance.DataAccess.CustomWizardPages.Helpers;

namespace Garrinia.Guidance.DataAccess.CustomWizardPages
{
    public partial class EntitiesFromClassesSelectorCP : CustomWizardPage
    {
        private ArrayList entities;

        [RecipeArgument]
        public ArrayList Entities
        {
            get { return entities; }
            set { entities = value; }
        }

        public EntitiesFromClassesSelectorCP(WizardForm parent) : base(parent)
        { 
            InitializeComponent();
        }

        public override void OnActivated()
        {
            this.FillEntitiesListBox();
            // Saving right after filling replaces any earlier "Entities" value with the cloned
            // objects now checked, or with an empty list when nothing matched.
            this.SaveArgument();
            base.OnActivated();
        }

        public override bool IsDataValid
        {
            get { return UIGuard.IsListBoxChecked(lstEntities); }
        }

        private void lstEntities_MouseLeave(object sender, EventArgs e)
        {
            this.SaveArgument();
        }

        private void FillEntitiesListBox()
        {
            IDictionaryService ser = (IDictionaryService)GetService(typeof(IDictionaryService));            
            // Every element of this list must be an Entity, or the cast in the foreach below
            // throws.
            ArrayList projectEntities = (ArrayList)ser.GetValue("ProjectEntities");
            
            List<Entity> entities = new List<Entity>();

            foreach (Entity ent in projectEntities)
            {
                entities.Add(ent);
            }

            // The list box receives the objects returned by ClonerHelper.CloneEntities, not the
            // ones read from the dictionary, so these are what later get saved.
            List<Entity> cloneEntities = ClonerHelper.CloneEntities(entities);
            this.lstEntities.DisplayMember = "Name";
            // OnActivated runs this on every visit, so the list is cleared first to avoid adding
            // the entities twice.
            this.lstEntities.Items.Clear();

            foreach (Entity ent in cloneEntities)
            {
                this.lstEntities.Items.Add(ent);
            }
            SelectItems();
        }

        private void SelectItems()
        {
            IDictionaryService ser = (IDictionaryService)GetService(typeof(IDictionaryService));
            ArrayList entities = (ArrayList)ser.GetValue("Entities");

            // Before this page has saved anything, "Entities" has no value, so nothing is checked
            // and only the first row is highlighted.
            if (entities != null)
            {
                for (int i = 0; i < lstEntities.Items.Count; i++)
                {
                    // Matching is by name, ignoring case, because the saved entities are clones
                    // from an earlier visit, not the objects now listed; a saved "customer"
                    // re-checks a listed "Customer".
                    if (FindEntity(entities, ((Entity)lstEntities.Items[i]).Name) != null)
                    {
                        lstEntities.SetItemChecked(i, true);
                    }
                }
            }
            else
            {
                if (lstEntities.Items.Count > 0)
                {
                    // Highlighting is not checking, so IsDataValid stays false until the user
                    // ticks an entity.
                    lstEntities.SelectedIndex = 0;
                }
            }
        }

        private ArrayList GetEntities()
        {
            ArrayList entities = new ArrayList();
            foreach (Object obj in this.lstEntities.CheckedItems)
            {
                entities.Add(obj);
            }

            return entities;
        }

        private void SaveArgument()
        {
            ArrayList ents = GetEntities();
            IDictionaryService ser = (IDictionaryService)GetService(typeof(IDictionaryService));
            ser.SetValue("Entities", ents);
        }

        private Entity FindEntity(ArrayList entities, string entityName)
        {
            foreach (Entity ent in entities)
            {
                // Returns the first saved entity whose name matches, or null when none does.
                if (ent.Name.Equals(entityName, StringComparison.InvariantCultureIgnoreCase))
                {
                    return ent;
                }
            }

            return null;
        }
    }
}
