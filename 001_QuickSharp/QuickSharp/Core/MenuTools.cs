namespace QuickSharp.Core
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public static class MenuTools
    {
        /// <summary>
        /// A toolbar button showing the image, with the text as its tool tip.
        /// </summary>
        public static ToolStripButton CreateToolbarButton(string name, string text, Image image, EventHandler onClick, bool checkOnClick)
        {
            ToolStripButton button = new ToolStripButton(text, image, onClick, name);
            button.DisplayStyle = ToolStripItemDisplayStyle.Image;
            button.ToolTipText = text;
            button.CheckOnClick = checkOnClick;
            return button;
        }
    }
}
