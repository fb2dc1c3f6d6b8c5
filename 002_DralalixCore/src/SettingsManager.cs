namespace Dralalix.Core
{
    using QuickSharp.Core;

    /// <summary>
    /// The settings that the Dralalix plug-ins share, kept across runs under the name
    /// "Dralalix.Core".
    /// </summary>
    public class SettingsManager
    {
        private const string KEY_HTML_DOCUMENT_TYPES = "HtmlDocumentTypes";

        private static SettingsManager _instance;
        private IPersistenceManager _persistenceManager;

        private SettingsManager()
        {
            _persistenceManager = ApplicationManager.GetInstance().GetPersistenceManager("Dralalix.Core");
        }

        public static SettingsManager GetInstance()
        {
            if (_instance == null)
                _instance = new SettingsManager();
            return _instance;
        }

        /// <summary>
        /// The extensions of HTML documents, separated by spaces; ".html .htm" when none are stored.
        /// </summary>
        public string HtmlDocumentTypes
        {
            get { return _persistenceManager.ReadString(KEY_HTML_DOCUMENT_TYPES, ".html .htm"); }
            set { _persistenceManager.WriteString(KEY_HTML_DOCUMENT_TYPES, value); }
        }
    }
}
