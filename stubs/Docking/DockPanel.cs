// Stand-in for DockPanelSuite's DockPanel. DockPanelSuite 3.1.1 is served and builds, but under
// Mono showing a DockContent throws "DockPanel.Theme must be set to a valid theme", and no theme
// package is served. Here each document is the page of a tab control.
namespace WeifenLuo.WinFormsUI.Docking
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    public class DockPanel : Panel
    {
        private TabControl _tabs;
        private List<DockContent> _documents = new List<DockContent>();
        private Dictionary<DockContent, TabPage> _pages = new Dictionary<DockContent, TabPage>();
        private IDockContent _activeDocument;

        public event EventHandler ActiveDocumentChanged;

        public DockPanel()
        {
            _tabs = new TabControl();
            _tabs.Dock = DockStyle.Fill;
            _tabs.SelectedIndexChanged += delegate { UpdateActiveDocument(false); };
            this.Controls.Add(_tabs);
        }

        /// <summary>
        /// The documents in the order they were shown; a copy, so a caller may close them while
        /// going through it.
        /// </summary>
        public IEnumerable<IDockContent> Documents
        {
            get { return _documents.ToArray(); }
        }

        public IDockContent ActiveDocument
        {
            get { return _activeDocument; }
        }

        internal void Add(DockContent content)
        {
            if (_pages.ContainsKey(content))
            {
                Select(content);
                return;
            }
            TabPage page = new TabPage(content.Text);
            content.TopLevel = false;
            content.FormBorderStyle = FormBorderStyle.None;
            content.Dock = DockStyle.Fill;
            page.Controls.Add(content);
            content.TextChanged += delegate { page.Text = content.Text; };
            content.FormClosed += delegate { Remove(content); };
            content.Disposed += delegate { Remove(content); };
            _documents.Add(content);
            _pages.Add(content, page);
            _tabs.TabPages.Add(page);
            content.Show();
            _tabs.SelectedTab = page;
            UpdateActiveDocument(true);
        }

        internal void Select(DockContent content)
        {
            TabPage page;
            if (_pages.TryGetValue(content, out page))
            {
                _tabs.SelectedTab = page;
                UpdateActiveDocument(false);
            }
        }

        private void Remove(DockContent content)
        {
            TabPage page;
            if (!_pages.TryGetValue(content, out page))
                return;
            _pages.Remove(content);
            _documents.Remove(content);
            // Mono's TabControl fails when the page that holds the focus goes, so the focus
            // moves to the tabs first.
            _tabs.Focus();
            _tabs.TabPages.Remove(page);
            UpdateActiveDocument(true);
        }

        private void UpdateActiveDocument(bool always)
        {
            IDockContent active = null;
            foreach (KeyValuePair<DockContent, TabPage> pair in _pages)
            {
                if (pair.Value == _tabs.SelectedTab)
                    active = pair.Key;
            }
            if (active == _activeDocument && !always)
                return;
            _activeDocument = active;
            if (ActiveDocumentChanged != null)
                ActiveDocumentChanged(this, EventArgs.Empty);
        }
    }
}
