/*
 * Stand-in for the guidance automation host's wizard framework, which can't be had here: a form
 * that shows its pages in order with Back, Next and Finish, enables them by the current page's
 * IsDataValid, calls OnActivated when a page shows, and gives the pages the host's services
 * (the recipe arguments through IDictionaryService, IUIService). Only the members the package
 * calls, and those the host uses to show it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.Practices.WizardFramework
{
    /// <summary>Marks a page property that holds a recipe argument.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class RecipeArgumentAttribute : Attribute
    {
    }

    public class CustomWizardPage : UserControl, ISupportInitialize
    {
        protected Panel infoPanel = new Panel();

        public CustomWizardPage(WizardForm parent)
        {
            Wizard = parent;
            Controls.Add(infoPanel);
        }

        public WizardForm Wizard { get; private set; }
        public Size InfoRTBoxSize { get; set; }

        public virtual bool IsDataValid
        {
            get { return true; }
        }

        public virtual void OnActivated()
        {
        }

        protected override object GetService(Type service)
        {
            return Wizard.Services.GetService(service);
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    public class WizardForm : Form
    {
        private readonly List<CustomWizardPage> _pages = new List<CustomWizardPage>();
        private readonly Button _back = new Button { Text = "< Back" };
        private readonly Button _next = new Button { Text = "Next >" };
        private readonly Button _finish = new Button { Text = "Finish", DialogResult = DialogResult.OK };
        private readonly Button _cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
        private readonly Timer _validation = new Timer { Interval = 300 };
        private int _current = -1;

        public WizardForm(IServiceProvider services)
        {
            Services = services;
            ClientSize = new Size(500, 360);
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.AddRange(new Control[] { _cancel, _finish, _next, _back });
            Controls.Add(buttons);
            _back.Click += delegate { ShowPage(_current - 1); };
            _next.Click += delegate { ShowPage(_current + 1); };
            _validation.Tick += delegate { UpdateButtons(); };
            CancelButton = _cancel;
        }

        public IServiceProvider Services { get; private set; }

        public List<CustomWizardPage> Pages
        {
            get { return _pages; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            ShowPage(0);
            _validation.Start();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            _validation.Stop();
            base.OnFormClosed(e);
        }

        private void ShowPage(int index)
        {
            if (_current >= 0) Controls.Remove(_pages[_current]);
            _current = index;
            CustomWizardPage page = _pages[index];
            page.Location = Point.Empty;
            Controls.Add(page);
            page.OnActivated();
            UpdateButtons();
        }

        private void UpdateButtons()
        {
            bool valid = _pages[_current].IsDataValid;
            _back.Enabled = _current > 0;
            _next.Enabled = valid && _current < _pages.Count - 1;
            _finish.Enabled = valid && _current == _pages.Count - 1;
        }
    }
}
