namespace QuickSharp.Editor
{
    using System;
    using System.Collections.Generic;
    using System.Text;

    using QuickSharp.Core;
    using ScintillaNet;

    /// <summary>
    /// The editor's view of document types: the encoding registered per extension (the stand-in
    /// editor has no language to set), names for new documents and line-ending detection.
    /// </summary>
    public class DocumentManager
    {
        private static DocumentManager _instance;

        private Dictionary<string, Encoding> _encodings = new Dictionary<string, Encoding>(StringComparer.OrdinalIgnoreCase);
        private int _untitledCount;

        public static DocumentManager GetInstance()
        {
            if (_instance == null)
                _instance = new DocumentManager();
            return _instance;
        }

        public void RegisterDocumentLanguage(string extension, string language, Encoding encoding)
        {
            _encodings[extension] = encoding;
        }

        /// <summary>
        /// Untitled1.html, Untitled2.html, ... for a type of extension .html.
        /// </summary>
        public string GetNextUntitledFileName(DocumentType documentType)
        {
            _untitledCount++;
            return "Untitled" + _untitledCount + documentType.Extension;
        }

        /// <summary>
        /// The encoding registered for the type's extension, Encoding.Default for others.
        /// </summary>
        public Encoding GetDocumentEncoding(DocumentType documentType)
        {
            Encoding encoding;
            return _encodings.TryGetValue(documentType.Extension, out encoding) ? encoding : Encoding.Default;
        }

        /// <summary>
        /// The line ending of the text's first line break; CRLF for a text that has none.
        /// </summary>
        public EndOfLineMode DetectLineEnding(string text)
        {
            int i = text.IndexOfAny(new char[] { '\r', '\n' });
            if (i == -1)
                return EndOfLineMode.CRLF;
            if (text[i] == '\n')
                return EndOfLineMode.LF;
            return (i + 1 < text.Length && text[i + 1] == '\n') ? EndOfLineMode.CRLF : EndOfLineMode.CR;
        }
    }
}
