/*
 * Shows an options page for editing a space-separated list of HTML document file extensions. The
 * constructor builds a label and a text box and fills the box from the shared SettingsManager
 * instance. Validate rewrites the box text so each entry starts with a dot. Save writes the box
 * text back to the same settings object, so the stored text is normalized only if Validate ran
 * first.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace Dralalix.Core
{
    public class HtmlOptionsPage : QuickSharp.Core.OptionsPage
    {
        /// <summary>
        /// These constants are used as the Name values of the two controls.
        /// </summary>
        public const string m_htmlDocumentTypesLabel = "htmlDocumentTypesLabel";
        public const string m_htmlDocumentTypesTextBox = "htmlDocumentTypesTextBox";

        private SettingsManager _settingsManager;
        private System.Windows.Forms.Label _htmlDocumentTypesLabel;
        private System.Windows.Forms.TextBox _htmlDocumentTypesTextBox;

        public HtmlOptionsPage()
        {
            this.Name = "UI_HTML_OPTIONS_PAGE";
            this.GroupText = Resources.OptionsGroupTextHtml;
            this.PageText = Resources.OptionsPageTextHtml;

            _htmlDocumentTypesLabel = new System.Windows.Forms.Label();
            _htmlDocumentTypesLabel.AutoSize = true;
            _htmlDocumentTypesLabel.Location = new System.Drawing.Point(0, 0);
            _htmlDocumentTypesLabel.Text = Resources.OptionsHtmlDocumentTypes;
            _htmlDocumentTypesLabel.Name = m_htmlDocumentTypesLabel;
            _htmlDocumentTypesLabel.TabIndex = 1;

            _htmlDocumentTypesTextBox = new System.Windows.Forms.TextBox();
            _htmlDocumentTypesTextBox.Size = new System.Drawing.Size(424, 20);
            _htmlDocumentTypesTextBox.Location = new System.Drawing.Point(3, 16);
            _htmlDocumentTypesTextBox.Name = m_htmlDocumentTypesTextBox;
            _htmlDocumentTypesTextBox.TabIndex = 2;

            this.Controls.Add(_htmlDocumentTypesLabel);
            this.Controls.Add(_htmlDocumentTypesTextBox);

            // Settings are read once here, so the box shows the value as it was when the page was
            // built.
            _settingsManager = SettingsManager.GetInstance();
            _htmlDocumentTypesTextBox.Text = _settingsManager.HtmlDocumentTypes;
        }

        /// <summary>
        /// Always returns true; it only normalizes the text, for example " htm .html  xhtml"
        /// becomes ".htm .html .xhtml".
        /// </summary>
        public override bool Validate()
        {
            string extensionsAll = _htmlDocumentTypesTextBox.Text.Trim();
            // Text that is blank after trimming returns early, so whitespace-only text is left in
            // the box untouched.
            if (extensionsAll == string.Empty)
            {
                return true;
            }

            StringBuilder sb = new StringBuilder();
            foreach (string s in extensionsAll.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // Only a leading dot is checked, so an entry like "..x" is kept as it is.
                if (!s.StartsWith("."))
                {
                    sb.Append(".");
                }
                sb.Append(s);
                sb.Append(" ");
            }

            // Trim drops the trailing space left by the last loop pass.
            _htmlDocumentTypesTextBox.Text = sb.ToString().Trim();

            return true;
        }

        public override void Save()
        {
            _settingsManager.HtmlDocumentTypes = _htmlDocumentTypesTextBox.Text;
        }
    }
}
