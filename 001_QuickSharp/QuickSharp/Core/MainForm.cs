/*
 * Builds the IDE's main window and passes its File and Tools commands on to handlers that plug-ins
 * register on the ApplicationManager singleton. The constructor creates the DockPanel document
 * area, the toolbar and the menu. Plug-ins later reach the first two through ClientWindow and
 * MainToolbar. File > Open and OpenDocument look up an open handler by file extension, File > New
 * calls the single new-document handler, and Tools > Options builds fresh pages from every
 * registered factory each time the dialog opens. Documents live as DockContent in the DockPanel,
 * so Close acts on whichever one is active.
 */
namespace QuickSharp.Core
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    using WeifenLuo.WinFormsUI.Docking;

    /// <summary>
    /// The main window: the menu, the main toolbar and the document area.
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// Kept for the form's life, but handlers are read from it at each call, so plug-ins
        /// activated after this constructor still take effect.
        /// </summary>
        private ApplicationManager _applicationManager;
        private MenuStrip _mainMenu;
        private ToolStrip _mainToolbar;
        private DockPanel _clientWindow;

        public MainForm()
        {
            _applicationManager = ApplicationManager.GetInstance();

            this.Text = "QuickSharp";
            this.Size = new Size(900, 640);

            // Fills whatever space the menu and toolbar leave, and every opened document is shown
            // into it.
            _clientWindow = new DockPanel();
            _clientWindow.Name = "clientWindow";
            _clientWindow.Dock = DockStyle.Fill;

            // Left empty here, and exposed through MainToolbar so plug-ins can add their buttons
            // to it.
            _mainToolbar = new ToolStrip();
            _mainToolbar.Name = "mainToolbar";

            ToolStripMenuItem fileMenu = new ToolStripMenuItem("&File");
            fileMenu.Name = "fileMenu";
            fileMenu.DropDownItems.Add(CreateMenuItem("fileNewMenuItem", "&New", Keys.Control | Keys.N, FileNew_Click));
            fileMenu.DropDownItems.Add(CreateMenuItem("fileOpenMenuItem", "&Open...", Keys.Control | Keys.O, FileOpen_Click));
            fileMenu.DropDownItems.Add(CreateMenuItem("fileCloseMenuItem", "&Close", Keys.Control | Keys.F4, FileClose_Click));
            fileMenu.DropDownItems.Add(new ToolStripSeparator());
            fileMenu.DropDownItems.Add(CreateMenuItem("fileExitMenuItem", "E&xit", Keys.None, FileExit_Click));

            ToolStripMenuItem toolsMenu = new ToolStripMenuItem("&Tools");
            toolsMenu.Name = "toolsMenu";
            toolsMenu.DropDownItems.Add(CreateMenuItem("toolsOptionsMenuItem", "&Options...", Keys.None, ToolsOptions_Click));

            _mainMenu = new MenuStrip();
            _mainMenu.Name = "mainMenu";
            _mainMenu.Items.Add(fileMenu);
            _mainMenu.Items.Add(toolsMenu);

            // The area that fills is added first, so the toolbar and then the menu dock above it.
            this.Controls.Add(_clientWindow);
            this.Controls.Add(_mainToolbar);
            this.Controls.Add(_mainMenu);
            // Marks this strip as the form's main menu, which WinForms uses for its menu key
            // handling.
            this.MainMenuStrip = _mainMenu;
        }

        /// <summary>
        /// The DockPanel that documents are shown in; callers read ActiveDocument and Documents
        /// from it.
        /// </summary>
        public DockPanel ClientWindow
        {
            get { return _clientWindow; }
        }

        public ToolStrip MainToolbar
        {
            get { return _mainToolbar; }
        }

        /// <summary>
        /// Hands the file to the open handler registered for its extension and shows what it
        /// returns as a document. A file whose extension has no handler opens nothing.
        /// </summary>
        public void OpenDocument(string path, bool readOnly)
        {
            // Path.GetExtension keeps the dot and the case, so "/tmp/a.QSOPEN" gives ".QSOPEN";
            // IdeTests shows that such a file still reaches the handler registered as ".qsopen".
            OpenDocumentHandler handler = _applicationManager.GetOpenDocumentHandler(Path.GetExtension(path));
            if (handler == null)
                return;
            // A handler may return null or something that is not a DockContent, and then nothing
            // is shown. Otherwise the result is shown as a Document pane and becomes the
            // ActiveDocument that callers read right after.
            DockContent content = handler(path, readOnly) as DockContent;
            if (content != null)
                content.Show(_clientWindow, DockState.Document);
        }

        /// <summary>
        /// Wraps the name, text, click handler and shortcut, and Keys.None leaves an item with no
        /// shortcut.
        /// </summary>
        private static ToolStripMenuItem CreateMenuItem(string name, string text, Keys shortcutKeys, EventHandler onClick)
        {
            ToolStripMenuItem menuItem = new ToolStripMenuItem(text, null, onClick, name);
            menuItem.ShortcutKeys = shortcutKeys;
            return menuItem;
        }

        private void FileNew_Click(object sender, EventArgs e)
        {
            // Only one new-document handler is kept, and with none registered File > New does
            // nothing.
            NewDocumentHandler handler = _applicationManager.NewDocumentHandler;
            if (handler != null)
                handler();
        }

        private void FileOpen_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                // ShowReadOnly adds the read-only check box, and its state is passed on as
                // readOnly.
                dialog.ShowReadOnly = true;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    OpenDocument(dialog.FileName, dialog.ReadOnlyChecked);
            }
        }

        private void FileClose_Click(object sender, EventArgs e)
        {
            // ActiveDocument is null when no document is open, and then Close does nothing.
            DockContent content = _clientWindow.ActiveDocument as DockContent;
            if (content != null)
                content.Close();
        }

        private void FileExit_Click(object sender, EventArgs e)
        {
            // Closing the main form ends Application.Run in Program.Main.
            this.Close();
        }

        private void ToolsOptions_Click(object sender, EventArgs e)
        {
            // The factories run every time the dialog opens, so each dialog gets new page controls
            // and a dialog closed with Cancel leaves nothing behind.
            List<OptionsPage> pages = new List<OptionsPage>();
            foreach (OptionsPageFactoryHandler factory in _applicationManager.OptionsPageFactories)
                pages.Add(factory());
            // Disposing the dialog also disposes the page controls it holds, since they were added
            // to its panel.
            using (OptionsForm optionsForm = new OptionsForm(pages))
            {
                optionsForm.ShowDialog(this);
            }
        }
    }
}
