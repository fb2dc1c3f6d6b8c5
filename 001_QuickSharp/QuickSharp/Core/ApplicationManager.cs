namespace QuickSharp.Core
{
    using System;
    using System.Collections.Generic;

    using WeifenLuo.WinFormsUI.Docking;

    /// <summary>
    /// Opens the file at path; what it returns, when not null, is shown as a document.
    /// </summary>
    public delegate IDockContent OpenDocumentHandler(string path, bool readOnly);

    public delegate OptionsPage OptionsPageFactoryHandler();

    public delegate bool NewDocumentHandler();

    /// <summary>
    /// What the plug-ins register with the IDE: the open handlers by extension, the options pages
    /// and the new-document handler; and the stores of their settings.
    /// </summary>
    public class ApplicationManager
    {
        private static ApplicationManager _instance;

        private Dictionary<string, OpenDocumentHandler> _openDocumentHandlers = new Dictionary<string, OpenDocumentHandler>(StringComparer.OrdinalIgnoreCase);
        private List<OptionsPageFactoryHandler> _optionsPageFactories = new List<OptionsPageFactoryHandler>();
        private NewDocumentHandler _newDocumentHandler;
        private DocumentType _newDocumentType = new DocumentType(".html");

        public static ApplicationManager GetInstance()
        {
            if (_instance == null)
                _instance = new ApplicationManager();
            return _instance;
        }

        /// <summary>
        /// The type that File > New makes.
        /// </summary>
        public DocumentType NewDocumentType
        {
            get { return _newDocumentType; }
        }

        public NewDocumentHandler NewDocumentHandler
        {
            get { return _newDocumentHandler; }
        }

        public IEnumerable<OptionsPageFactoryHandler> OptionsPageFactories
        {
            get { return _optionsPageFactories; }
        }

        /// <summary>
        /// The extension keeps its leading dot; it matches a file's extension whatever its case.
        /// </summary>
        public void RegisterOpenDocumentHandler(string extension, OpenDocumentHandler handler)
        {
            _openDocumentHandlers[extension] = handler;
        }

        /// <summary>
        /// The handler registered for the extension, or null.
        /// </summary>
        public OpenDocumentHandler GetOpenDocumentHandler(string extension)
        {
            OpenDocumentHandler handler;
            _openDocumentHandlers.TryGetValue(extension, out handler);
            return handler;
        }

        public void RegisterOptionsPageFactory(OptionsPageFactoryHandler factory)
        {
            _optionsPageFactories.Add(factory);
        }

        public void RegisterNewDocumentHandler(NewDocumentHandler handler)
        {
            _newDocumentHandler = handler;
        }

        public IPersistenceManager GetPersistenceManager(string name)
        {
            return new RegistryPersistenceManager(name);
        }
    }
}
