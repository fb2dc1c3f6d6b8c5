/*
 * Adds HTML editing with a page preview to the host application. Activation registers .html and
 * .htm for opening with the html editor language, plus a new-document handler, two options pages
 * and a preview toolbar button. It then writes the stored browser mode to the registry. The button
 * follows whichever HtmlEditForm is active and toggles that form's preview. NewDocument and
 * OpenDocument each build an HtmlEditForm and fill its file fields and editor, showing a wait
 * cursor until they finish.
 */
namespace Dralalix.HtmlEditor
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;

    using QuickSharp.Core;
    using QuickSharp.Editor;

    using WeifenLuo.WinFormsUI.Docking;


    public class Module : IQuickSharpPlugin
    {
        private MainForm _mainForm;
        private ApplicationManager _applicationManager;
        private DocumentManager _documentManager;
        private ToolStripButton _pagePreviewToggle;
        private static String _appExeName;

        public string GetID()
        {
            return ("F0DFE2AD-8A89-4880-857A-91A7E4EBC00F");
        }

        public string GetName()
        {
            return ("Dralalix HTML Editor");
        }

        public int GetVersion()
        {
            return (1);
        }

        public String GetDescription()
        {
            return ("Provides HTML text editing services using Scintilla/ScintillaNet"
                + " and HTML preview using Internet Explorer.");
        }

        public List<Plugin> GetDependencies()
        {
            return new List<Plugin>
            {
                new Plugin("72F1F89B-F7D7-425B-B617-9E0B70597475", "QuickSharp.Editor", 1)
            };
        }

        /// <summary>
        /// The main form must be stored before ActivatePlugin runs, because every handler reaches
        /// the client window and toolbar through it.
        /// </summary>
        public void Activate(MainForm mainForm)
        {
            _mainForm = mainForm;
            ActivatePlugin();
        }

        private void ActivatePlugin()
        {
            _applicationManager = ApplicationManager.GetInstance();
            _documentManager = DocumentManager.GetInstance();

            _applicationManager.RegisterOpenDocumentHandler(Constants.DOCUMENT_TYPE_HTML, OpenDocument);
            // Each extension gets the same language with ASCII as its registered encoding, so
            // .html and .htm files open and highlight alike.
            _documentManager.RegisterDocumentLanguage(Constants.DOCUMENT_TYPE_HTML, Constants.SCINTILLA_LANGUAGE_HTML, Encoding.ASCII);

            _applicationManager.RegisterOpenDocumentHandler(Constants.DOCUMENT_TYPE_HTM, OpenDocument);
            _documentManager.RegisterDocumentLanguage(Constants.DOCUMENT_TYPE_HTM, Constants.SCINTILLA_LANGUAGE_HTML, Encoding.ASCII);

            _mainForm.ClientWindow.ActiveDocumentChanged += new EventHandler(ClientWindow_ActiveDocumentChanged);

            // The button starts disabled. Only ShowPreviewButtons enables it, when the active
            // document is an HtmlEditForm. Fuchsia pixels in its image are drawn transparent.
            _pagePreviewToggle = MenuTools.CreateToolbarButton(Constants.UI_MAIN_TOOLBAR_HTML_PREVIEW, Resources.MainToolbarPagePreview, Resources.HtmlPreview, new EventHandler(HtmlPreviewToggle_Click), true);
            _pagePreviewToggle.ImageTransparentColor = Color.Fuchsia;
            _pagePreviewToggle.Enabled = false;
            _mainForm.MainToolbar.Items.Add(_pagePreviewToggle);

            _applicationManager.RegisterNewDocumentHandler(NewDocument);
            _applicationManager.RegisterOptionsPageFactory(new OptionsPageFactoryHandler(delegate() { return new PreviewOptionsPage(); }));
            _applicationManager.RegisterOptionsPageFactory(new OptionsPageFactoryHandler(delegate() { return new Dralalix.Core.HtmlOptionsPage(); }));
            IPersistenceManager manager = _applicationManager.GetPersistenceManager(Constants.PLUGIN_NAME);
            // 8888 is the fallback used when no mode has been stored. Whatever value results is
            // written to the registry on every activation.
            int browserMode = manager.ReadInt(Constants.KEY_PAGE_PREVIEW_BROWSER_MODE, 8888);
            // The registry value is named after the running executable's file name, so this must
            // be set before SetBrowserMode is called.
            _appExeName = Path.GetFileName(Application.ExecutablePath);
            SetBrowserMode(browserMode);
        }

        private void ClientWindow_ActiveDocumentChanged(object sender, EventArgs e)
        {
            // The cast yields null for other document types or when nothing is active, and that
            // case disables and unchecks the button.
            HtmlEditForm activeDocument = _mainForm.ClientWindow.ActiveDocument as HtmlEditForm;
            if (activeDocument != null)
            {
                // Checked mirrors the newly active form's ShowPreview, so each HTML document keeps
                // its own preview state as tabs change.
                ShowPreviewButtons(true, activeDocument.ShowPreview);
            }
            else
            {
                ShowPreviewButtons(false, false);
            }
        }

        /// <summary>
        /// See http://msdn.microsoft.com/en-us/library/ee330730(v=vs.85).aspx#browser_emulation
        /// </summary>
        /// <param name="mode"></param>
        public static void SetBrowserMode(int mode)
        {
            // Registry.SetValue creates the key under the current user if it is missing and stores
            // mode as the value named after the executable.
            Microsoft.Win32.Registry.SetValue(@"HKEY_CURRENT_USER\Software\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_BROWSER_EMULATION", Module._appExeName, mode);
        }

        private void ShowPreviewButtons(Boolean enable, Boolean active)
        {
            _pagePreviewToggle.Enabled = enable;
            _pagePreviewToggle.Checked = active;
        }

        private void HtmlPreviewToggle_Click(object sender, EventArgs e)
        {
            HtmlEditForm activeDocument = _mainForm.ClientWindow.ActiveDocument as HtmlEditForm;
            if (activeDocument == null)
                return;
            activeDocument.TogglePreview();
            // The state is read back from the form rather than flipped locally, so the button
            // cannot drift from ShowPreview.
            _pagePreviewToggle.Checked = activeDocument.ShowPreview;
        }

        public Boolean NewDocument()
        {
            try
            {
                // If building the form throws, the finally block still restores the cursor and the
                // exception propagates, so true is returned only after Show.
                _mainForm.Refresh();
                _mainForm.Cursor = Cursors.WaitCursor;

                DocumentType newDocumentType = _applicationManager.NewDocumentType;
                HtmlEditForm htmlEditForm = new HtmlEditForm();
                htmlEditForm.Text = _documentManager.GetNextUntitledFileName(newDocumentType);
                htmlEditForm.FileName = htmlEditForm.Text;
                // A null FilePath keeps untitled documents out of OpenDocument's duplicate-path
                // check.
                htmlEditForm.FilePath = null;
                htmlEditForm.FileEncoding = _documentManager.GetDocumentEncoding(newDocumentType);
                // New documents use CRLF, and the editor's mode is set to the same value so
                // LineEnding and the editor agree.
                htmlEditForm.LineEnding = ScintillaNet.EndOfLineMode.CRLF;
                htmlEditForm.Editor.EndOfLine.Mode = htmlEditForm.LineEnding;
                htmlEditForm.LoadSettings(newDocumentType);
                htmlEditForm.FileTimeStamp = DateTime.Now;

                htmlEditForm.Show(_mainForm.ClientWindow, DockState.Document);
            }
            finally
            {
                _mainForm.Cursor = Cursors.Default;
            }
            return true;
        }

        public IDockContent OpenDocument(String path, Boolean readOnly)
        {
            // An open document with the same path that disallows duplicates is activated instead,
            // and null is returned. Both paths are lowercased first, so C:\A.html matches
            // c:\a.HTML.
            foreach (IDockContent content in _mainForm.ClientWindow.Documents)
            {
                Document doc = (Document)content;
                if ((doc.FilePath != null) && (doc.FilePath.ToLower() == path.ToLower()) && (!doc.AllowDuplicates()))
                {
                    doc.Activate();
                    return null;
                }
            }
            try
            {
                _mainForm.Refresh();
                _mainForm.Cursor = Cursors.WaitCursor;
                String fileText = null;
                Encoding fileEncoding;
                try
                {
                    fileText = FileTools.ReadFile(path, out fileEncoding);
                    // A null read result ends the open quietly with no form and no message. Only
                    // exceptions produce the error box.
                    if (fileText == null)
                        return null;
                }
                catch (Exception eRead)
                {
                    // The cursor is reset before the message box so it does not stay busy while
                    // the user reads the error. The finally block resets it again.
                    _mainForm.Cursor = Cursors.Default;
                    MessageBox.Show(string.Format("{0}\r\n{1}", Resources.OpenErrorMessage, eRead.Message), Resources.OpenErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return null;
                }

                HtmlEditForm htmlEditForm = new HtmlEditForm();
                FileInfo fileInfo = new FileInfo(path);
                htmlEditForm.Text = fileInfo.Name;
                htmlEditForm.FileName = fileInfo.Name;
                htmlEditForm.FilePath = fileInfo.FullName;
                htmlEditForm.FileEncoding = fileEncoding;
                // The line ending is taken from the file's own text rather than the CRLF default
                // that NewDocument uses.
                htmlEditForm.LineEnding = _documentManager.DetectLineEnding(fileText);
                htmlEditForm.Editor.EndOfLine.Mode = htmlEditForm.LineEnding;
                htmlEditForm.Editor.Text = fileText;
                // Clearing Modified and the undo history after loading makes the read text the
                // clean starting point, so the first undo cannot remove it.
                htmlEditForm.Editor.Modified = false;
                htmlEditForm.Editor.UndoRedo.EmptyUndoBuffer();
                htmlEditForm.Editor.IsReadOnly = readOnly;
                // The extension from FileInfo, such as ".htm", selects which document type's
                // settings are loaded.
                htmlEditForm.LoadSettings(new DocumentType(fileInfo.Extension));
                htmlEditForm.FileTimeStamp = DateTime.Now;
                htmlEditForm.UpdateTab();
                htmlEditForm.Navigate();
                return htmlEditForm;
            }
            finally
            {
                _mainForm.Cursor = Cursors.Default;
            }
        }
    }
}
