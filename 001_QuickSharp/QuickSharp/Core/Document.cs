namespace QuickSharp.Core
{
    using WeifenLuo.WinFormsUI.Docking;

    /// <summary>
    /// A document shown in the main window's document area.
    /// </summary>
    public class Document : DockContent
    {
        private string _filePath;

        /// <summary>
        /// The file's full path; null for a document that has no file yet.
        /// </summary>
        public string FilePath
        {
            get { return _filePath; }
            set { _filePath = value; }
        }

        /// <summary>
        /// Whether the same file may be open in more than one document.
        /// </summary>
        public virtual bool AllowDuplicates()
        {
            return false;
        }
    }
}
