/*
 * Wraps a single WinForms WebBrowser control. The constructor configures it once, and every
 * property and Navigate passes straight through to that instance. Callers place the control
 * through Control and steer it through this class.
 */
namespace Dralalix.HtmlEditor
{
    using System.Windows.Forms;

    public class Browser
    {
        private WebBrowser _internetExplorer;

        public Browser()
        {
            _internetExplorer = new WebBrowser();
            // The control's own browser shortcuts and dropped files are turned off, but navigation
            // stays allowed so Navigate can load pages.
            _internetExplorer.WebBrowserShortcutsEnabled = false;
            _internetExplorer.AllowWebBrowserDrop = false;
            _internetExplorer.AllowNavigation = true;
        }

        /// <summary>
        /// Returns the wrapped control itself, so adding it to a parent shares it with this wrapper
        /// rather than copying its settings.
        /// </summary>
        public Control Control
        {
            get { return _internetExplorer; }
        }

        public string Name
        {
            get { return _internetExplorer.Name; }
            set { _internetExplorer.Name = value; }
        }

        public bool Visible
        {
            get { return _internetExplorer.Visible; }
            set { _internetExplorer.Visible = value; }
        }

        public DockStyle Dock
        {
            get { return _internetExplorer.Dock; }
            set { _internetExplorer.Dock = value; }
        }

        public int Height
        {
            get { return _internetExplorer.Height; }
            set { _internetExplorer.Height = value; }
        }

        public int Width
        {
            get { return _internetExplorer.Width; }
            set { _internetExplorer.Width = value; }
        }

        public System.Version Version
        {
            get { return _internetExplorer.Version; }
        }

        public void Navigate(string path)
        {
            _internetExplorer.Navigate(path);
        }
    }
}
