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
            get
            {
                List<IDockContent> documents = new List<IDockContent>();
                foreach (TabPage page in _tabs.TabPages)
                    documents.Add((IDockContent)page.Tag);
                return documents;
            }
        }

        public IDockContent ActiveDocument
        {
            get { return _activeDocument; }
        }

        internal void Add(DockContent content)
        {
            if (PageOf(content) != null)
            {
                Select(content);
                return;
            }
            TabPage page = new TabPage(content.Text);
            page.Tag = content;
            content.TopLevel = false;
            content.FormBorderStyle = FormBorderStyle.None;
            content.Dock = DockStyle.Fill;
            page.Controls.Add(content);
            content.TextChanged += delegate { page.Text = content.Text; };
            content.FormClosed += delegate { Remove(content); };
            content.Disposed += delegate { Remove(content); };
            _tabs.TabPages.Add(page);
            content.Show();
            _tabs.SelectedTab = page;
            UpdateActiveDocument(true);
        }

        internal void Select(DockContent content)
        {
            TabPage page = PageOf(content);
            if (page != null)
            {
                _tabs.SelectedTab = page;
                UpdateActiveDocument(false);
            }
        }

        private void Remove(DockContent content)
        {
            TabPage page = PageOf(content);
            if (page == null)
                return;
            // Mono's TabControl fails when the page that holds the focus goes, and shows no page
            // when the selected one goes, so the focus moves to the tabs and the selection to a
            // neighbour first.
            _tabs.Focus();
            int index = _tabs.TabPages.IndexOf(page);
            if (_tabs.SelectedIndex == index && _tabs.TabPages.Count > 1)
                _tabs.SelectedIndex = index == 0 ? 1 : index - 1;
            _tabs.TabPages.Remove(page);
            UpdateActiveDocument(true);
        }

        /// <summary>
        /// The tab that shows the content, or null.
        /// </summary>
        private TabPage PageOf(DockContent content)
        {
            foreach (TabPage page in _tabs.TabPages)
            {
                if (page.Tag == content)
                    return page;
            }
            return null;
        }

        private void UpdateActiveDocument(bool always)
        {
            IDockContent active = _tabs.SelectedTab == null ? null : (IDockContent)_tabs.SelectedTab.Tag;
            if (active == _activeDocument && !always)
                return;
            _activeDocument = active;
            if (ActiveDocumentChanged != null)
                ActiveDocumentChanged(this, EventArgs.Empty);
        }
    }
}
