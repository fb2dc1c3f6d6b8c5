namespace QuickSharp.Core
{
    /// <summary>
    /// A kind of document, named by its extension with the leading dot.
    /// </summary>
    public class DocumentType
    {
        private string _extension;

        public DocumentType(string extension)
        {
            _extension = extension;
        }

        public string Extension
        {
            get { return _extension; }
        }
    }
}
