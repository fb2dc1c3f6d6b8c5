/*
 * Shows the given option pages in a two-level tree, with one node per group and one child node per
 * page. Only the selected page is visible in the panel to the right. All pages are docked into the
 * same panel when the dialog is built, and selecting a tree node only switches which page is
 * Visible. OK asks every page to validate before any page is saved, so one failing page leaves all
 * settings untouched and keeps the dialog open. Cancel closes the dialog through CancelButton and
 * calls no page.
 */
namespace QuickSharp.Core
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The Tools > Options dialog: the pages listed by GroupText and PageText. OK saves every page
    /// once all of them validate; Cancel saves nothing.
    /// </summary>
    public class OptionsForm : Form
    {
        /// <summary>
        /// Held as the caller's list, and its order sets both the tree order and the order of the
        /// Validate and Save calls.
        /// </summary>
        private List<OptionsPage> _pages;
        private TreeView _pageTree;
        private Panel _pagePanel;
        private Button _okButton;
        private Button _cancelButton;

        public OptionsForm(List<OptionsPage> pages)
        {
            _pages = pages;

            this.Text = "Options";
            this.ClientSize = new Size(660, 400);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;

            _pageTree = new TreeView();
            _pageTree.Name = "pageTree";
            _pageTree.Dock = DockStyle.Left;
            _pageTree.Width = 190;
            // Keeps the selected page's node highlighted while focus is inside the page.
            _pageTree.HideSelection = false;
            _pageTree.AfterSelect += new TreeViewEventHandler(PageTree_AfterSelect);

            _pagePanel = new Panel();
            _pagePanel.Name = "pagePanel";
            _pagePanel.Dock = DockStyle.Fill;
            _pagePanel.Padding = new Padding(8);

            _okButton = new Button();
            _okButton.Name = "okButton";
            _okButton.Text = "OK";
            _okButton.Location = new Point(484, 8);
            // OK has no DialogResult of its own, so its click handler decides whether the dialog
            // closes.
            _okButton.Click += new EventHandler(OkButton_Click);

            _cancelButton = new Button();
            _cancelButton.Name = "cancelButton";
            _cancelButton.Text = "Cancel";
            _cancelButton.Location = new Point(570, 8);
            // With a DialogResult set, the modal dialog closes without any handler running, so no
            // page is saved.
            _cancelButton.DialogResult = DialogResult.Cancel;

            Panel buttonPanel = new Panel();
            buttonPanel.Dock = DockStyle.Bottom;
            buttonPanel.Height = 40;
            buttonPanel.Controls.Add(_okButton);
            buttonPanel.Controls.Add(_cancelButton);

            foreach (OptionsPage page in _pages)
            {
                // Groups are keyed by their text, and Find searches only the top level, so pages
                // with the same GroupText share one node, as the two "Group" pages in IdeTests do.
                TreeNode[] groupNodes = _pageTree.Nodes.Find(page.GroupText, false);
                TreeNode groupNode = groupNodes.Length > 0 ? groupNodes[0] : _pageTree.Nodes.Add(page.GroupText, page.GroupText);
                // The page node shows only the page text, and the page itself is kept in Tag for
                // AfterSelect to find.
                TreeNode pageNode = groupNode.Nodes.Add(page.PageText);
                pageNode.Tag = page;
                page.Dock = DockStyle.Fill;
                // Every page stays hidden until its node is selected.
                page.Visible = false;
                _pagePanel.Controls.Add(page);
            }
            _pageTree.ExpandAll();

            this.Controls.Add(_pagePanel);
            this.Controls.Add(_pageTree);
            this.Controls.Add(buttonPanel);
            this.AcceptButton = _okButton;
            this.CancelButton = _cancelButton;

            // Selects the first page of the first group, which raises AfterSelect and shows that
            // page. Every group node is created together with a page under it, so
            // Nodes[0].Nodes[0] exists whenever a group does.
            if (_pageTree.Nodes.Count > 0)
                _pageTree.SelectedNode = _pageTree.Nodes[0].Nodes[0];
        }

        private void PageTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Group nodes carry no Tag, so selecting a group leaves the current page showing.
            OptionsPage selected = e.Node.Tag as OptionsPage;
            if (selected == null)
                return;
            foreach (OptionsPage page in _pages)
                page.Visible = page == selected;
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            bool valid = true;
            // Uses &= rather than &&, so Validate runs on every page even after one has failed.
            foreach (OptionsPage page in _pages)
                valid &= page.Validate();
            // One invalid page stops the whole save, and the dialog stays open for another try, as
            // IdeTests checks.
            if (!valid)
                return;
            foreach (OptionsPage page in _pages)
                page.Save();
            // ShowDialog returns OK only from here, after every page has been saved.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
