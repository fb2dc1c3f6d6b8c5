/*
 * Holds the shared string keys: the plugin's persistence name, the editor language, the two
 * registered file extensions, the stored preview settings and the toolbar button identifier.
 */
namespace Dralalix.HtmlEditor
{
    public class Constants
    {
        public const string PLUGIN_NAME = "Dralalix.HtmlEditor";
        public const string SCINTILLA_LANGUAGE_HTML = "html";
        /// <summary>
        /// Both extensions keep their leading dot, and Module registers each with the same handler
        /// and language.
        /// </summary>
        public const string DOCUMENT_TYPE_HTML = ".html";
        public const string DOCUMENT_TYPE_HTM = ".htm";

        public const string HTML_PREVIEW_KEY = "HTML_PREVIEW";

        public const string KEY_PAGE_PREVIEW_VERTICAL_SPLIT = "PagePreviewVerticalSplit";
        public const string KEY_PAGE_PREVIEW_INVERTED_SPLIT = "PagePreviewInvertedSplit";
        public const string KEY_PAGE_PREVIEW_BROWSER_MODE = "PagePreviewBrowserMode";
        public const string UI_PAGE_PREVIEW_OPTIONS_PAGE = "UI_PAGE_PREVIEW_OPTIONS_PAGE";

        public const string UI_MAIN_TOOLBAR_HTML_PREVIEW = "UI_MAIN_TOOLBAR_HTML_PREVIEW";

    }
}
