namespace Dralalix.HtmlEditor
{
    using System;
    using System.Text;
    using System.Windows.Forms;

    using QuickSharp.Core;
    using ScintillaNet;

    /// <summary>
    /// An HTML document: the editor and its preview in one split. The preview pane is hidden until
    /// TogglePreview shows it.
    /// </summary>
    public class HtmlEditForm : Document
    {
        private SplitContainer _splitContainer;
        private Scintilla _editor;
        private Browser _browser;
        private bool _showPreview;
        private bool _previewFirst;
        private string _fileName;
        private Encoding _fileEncoding;
        private EndOfLineMode _lineEnding;
        private DateTime _fileTimeStamp;

        public HtmlEditForm()
        {
            _editor = new Scintilla();
            _editor.Name = "editor";
            _editor.Dock = DockStyle.Fill;

            _browser = new Browser();
            _browser.Name = "preview";
            _browser.Dock = DockStyle.Fill;

            _splitContainer = new SplitContainer();
            _splitContainer.Name = "splitContainer";
            _splitContainer.Dock = DockStyle.Fill;

            this.Controls.Add(_splitContainer);
            this.Icon = Resources.DocumentIcon;
            LayOut();
        }

        public Scintilla Editor
        {
            get { return _editor; }
        }

        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }

        public Encoding FileEncoding
        {
            get { return _fileEncoding; }
            set { _fileEncoding = value; }
        }

        public EndOfLineMode LineEnding
        {
            get { return _lineEnding; }
            set { _lineEnding = value; }
        }

        public DateTime FileTimeStamp
        {
            get { return _fileTimeStamp; }
            set { _fileTimeStamp = value; }
        }

        /// <summary>
        /// Whether the preview pane is shown.
        /// </summary>
        public bool ShowPreview
        {
            get { return _showPreview; }
        }

        public void TogglePreview()
        {
            _showPreview = !_showPreview;
            LayOut();
        }

        /// <summary>
        /// Lays the split out by the stored preview settings: editor and preview side by side
        /// rather than one above the other, and the preview first.
        /// </summary>
        public void LoadSettings(DocumentType documentType)
        {
            IPersistenceManager persistenceManager = ApplicationManager.GetInstance().GetPersistenceManager(Constants.PLUGIN_NAME);
            bool verticalSplit = persistenceManager.ReadBoolean(Constants.KEY_PAGE_PREVIEW_VERTICAL_SPLIT, false);
            _previewFirst = persistenceManager.ReadBoolean(Constants.KEY_PAGE_PREVIEW_INVERTED_SPLIT, false);
            _splitContainer.Orientation = verticalSplit ? Orientation.Vertical : Orientation.Horizontal;
            LayOut();
        }

        /// <summary>
        /// Points the preview at the document's file; a document without one shows nothing.
        /// </summary>
        public void Navigate()
        {
            if (FilePath != null)
                _browser.Navigate(FilePath);
        }

        public void UpdateTab()
        {
            this.Text = _fileName;
        }

        private void LayOut()
        {
            SplitterPanel editorPanel = _previewFirst ? _splitContainer.Panel2 : _splitContainer.Panel1;
            SplitterPanel previewPanel = _previewFirst ? _splitContainer.Panel1 : _splitContainer.Panel2;
            editorPanel.Controls.Add(_editor);
            previewPanel.Controls.Add(_browser.Control);
            _splitContainer.Panel1Collapsed = _previewFirst && !_showPreview;
            _splitContainer.Panel2Collapsed = !_previewFirst && !_showPreview;
        }
    }
}
