/*
 * Builds an options page with two split-layout check boxes and a browser-mode drop-down, and fills
 * them from the plugin's persisted settings when it is constructed. The drop-down's item positions
 * line up with an integer table. The constructor maps a stored integer to a position, and Save
 * maps the chosen position back to the integer. Save writes all three settings through one
 * persistence manager, then passes the chosen integer to Module.SetBrowserMode.
 */
using System;
using System.Windows.Forms;

using QuickSharp.Core;
using WeifenLuo.WinFormsUI.Docking;
using ScintillaNet;

namespace Dralalix.HtmlEditor
{
    public class PreviewOptionsPage : OptionsPage
    {
        private ApplicationManager _applicationManager;
        private IPersistenceManager _persistenceManager;
        private CheckBox _useVerticalSplitCheckBox;
        private CheckBox _useInvertedSplitCheckBox;
        private Label _browserModeLabel;
        private ComboBox _browserModeComboBox;
        /// <summary>
        /// Public name strings, assigned to the matching controls' Name properties in the
        /// constructor.
        /// </summary>
        public string m_useVerticalSplitCheckBox = "useVerticalSplitCheckBox";
        public string m_useInvertedSplitCheckBox = "useInvertedSplitCheckBox";
        public string m_browserModeLabel = "browserModeLabel";
        public string m_browserModeComboBox = "browserModeComboBox";
        
        /// <summary>
        /// Values stored for each drop-down position: entry i pairs with combo item i. The order
        /// here must match the order in which the constructor adds items.
        /// </summary>
        private int[] _browserModes = new int[] { 7000, 8000, 8888, 9000, 9999, 10000, 10001 };

        public PreviewOptionsPage()
        {
            _applicationManager = ApplicationManager.GetInstance();
            // The manager is obtained for the plugin's own name, so every key read here and
            // written in Save goes to that plugin's store.
            _persistenceManager = _applicationManager.GetPersistenceManager(Constants.PLUGIN_NAME);

            // Only the major version of a newly created Browser is used, to decide how many
            // drop-down items to offer.
            var version = new Browser().Version.Major;

            this.Name = Constants.UI_PAGE_PREVIEW_OPTIONS_PAGE;
            this.PageText = Resources.PreviewOptionsPageText;
            this.GroupText = Resources.PreviewOptionsGroupText;

            this._useVerticalSplitCheckBox = new CheckBox();
            this._useInvertedSplitCheckBox = new CheckBox();
            this._browserModeLabel = new Label();
            this._browserModeComboBox = new ComboBox();
            
            this.Controls.Add(_useVerticalSplitCheckBox);
            this.Controls.Add(_useInvertedSplitCheckBox);
            this.Controls.Add(_browserModeLabel);
            this.Controls.Add(_browserModeComboBox);

            this._useVerticalSplitCheckBox.Text = Resources.OptionsVerticalSplitLabel;
            this._useVerticalSplitCheckBox.Name = this.m_useVerticalSplitCheckBox;
            this._useVerticalSplitCheckBox.AutoSize = true;
            this._useVerticalSplitCheckBox.Location = new System.Drawing.Point(3, 0);
            this._useVerticalSplitCheckBox.TabIndex = 1;
            this._useInvertedSplitCheckBox.Text = Resources.OptionsInvertedSplitLabel;
            this._useInvertedSplitCheckBox.Name = this.m_useInvertedSplitCheckBox;
            this._useInvertedSplitCheckBox.AutoSize = true;
            this._useInvertedSplitCheckBox.Location = new System.Drawing.Point(3, 23);
            this._useInvertedSplitCheckBox.TabIndex = 2;

            this._browserModeLabel.Name = this.m_browserModeLabel;
            this._browserModeLabel.AutoSize = true;
            this._browserModeLabel.Location = new System.Drawing.Point(0, 58);
            this._browserModeLabel.TabIndex = 3;
            this._browserModeLabel.Text = Resources.BrowserMode;

            this._browserModeComboBox.Name = this.m_browserModeComboBox;
            this._browserModeComboBox.Location = new System.Drawing.Point(3, 74);
            this._browserModeComboBox.Size = new System.Drawing.Size(426, 21);
            this._browserModeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this._browserModeComboBox.TabIndex = 4;
            this._browserModeComboBox.Items.Add(Resources.BrowserModeIE7Doc);
            this._browserModeComboBox.Items.Add(Resources.BrowserModeIE8Doc);
            this._browserModeComboBox.Items.Add(Resources.BrowserModeIE8All);
            // Three items are always added. A major version above 8 brings the count to five, and
            // above 9 to seven, so the drop-down can hold fewer items than the table has entries.
            if (version > 8)
            {
                this._browserModeComboBox.Items.Add(Resources.BrowserModeIE9Doc);
                this._browserModeComboBox.Items.Add(Resources.BrowserModeIE9All);
            }
            if (version > 9)
            {
                this._browserModeComboBox.Items.Add(Resources.BrowserModeIE10Doc);
                this._browserModeComboBox.Items.Add(Resources.BrowserModeIE10All);
            }

            // Both check boxes start unchecked when no value has been stored.
            this._useVerticalSplitCheckBox.Checked = _persistenceManager.ReadBoolean(Constants.KEY_PAGE_PREVIEW_VERTICAL_SPLIT, false);
            this._useInvertedSplitCheckBox.Checked = _persistenceManager.ReadBoolean(Constants.KEY_PAGE_PREVIEW_INVERTED_SPLIT, false);

            // 8000 is the fallback when nothing is stored; it sits at position 1 of the table.
            var browserMode = _persistenceManager.ReadInt(Constants.KEY_PAGE_PREVIEW_BROWSER_MODE, 8000);
            // IndexOf returns -1 for a stored value that is not in the table. The position is also
            // checked against the item count. For example, a stored 10000 gives index 5, but with
            // major version 9 only five items exist, so index 0 is selected instead.
            var i = Array.IndexOf(_browserModes, browserMode);
            this._browserModeComboBox.SelectedIndex = i != -1 && i < this._browserModeComboBox.Items.Count ? i : 0;
        }

        public override void Save()
        {
            // The selected position indexes the table directly, relying on the shared ordering;
            // the constructor always sets a selection.
            int browserMode = _browserModes[this._browserModeComboBox.SelectedIndex];

            _persistenceManager.WriteInt(Constants.KEY_PAGE_PREVIEW_BROWSER_MODE, browserMode);
            _persistenceManager.WriteBoolean(Constants.KEY_PAGE_PREVIEW_VERTICAL_SPLIT, this._useVerticalSplitCheckBox.Checked);
            _persistenceManager.WriteBoolean(Constants.KEY_PAGE_PREVIEW_INVERTED_SPLIT, this._useInvertedSplitCheckBox.Checked);            

            // Called only after the three values are written, and it receives the table integer
            // rather than the drop-down text.
            Module.SetBrowserMode(browserMode);
        }
    }
}
