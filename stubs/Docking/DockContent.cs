// Stand-in for DockPanelSuite's DockContent (see DockPanel.cs): a form shown as a tab of a
// DockPanel; closing it removes the tab.
namespace WeifenLuo.WinFormsUI.Docking
{
    using System.Windows.Forms;

    public interface IDockContent
    {
    }

    public enum DockState
    {
        Document
    }

    public class DockContent : Form, IDockContent
    {
        private DockPanel _dockPanel;

        public void Show(DockPanel dockPanel, DockState dockState)
        {
            _dockPanel = dockPanel;
            dockPanel.Add(this);
        }

        /// <summary>
        /// Selects this content's tab in the panel that shows it.
        /// </summary>
        public new void Activate()
        {
            if (_dockPanel != null)
                _dockPanel.Select(this);
        }
    }
}
