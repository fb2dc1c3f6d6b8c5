namespace QuickSharp.Core
{
    using System.Windows.Forms;

    /// <summary>
    /// One page of the Tools > Options dialog, listed under GroupText and PageText.
    /// </summary>
    public class OptionsPage : UserControl
    {
        private string _groupText;
        private string _pageText;

        public string GroupText
        {
            get { return _groupText; }
            set { _groupText = value; }
        }

        public string PageText
        {
            get { return _pageText; }
            set { _pageText = value; }
        }

        /// <summary>
        /// Called for every page when OK is pressed; the pages are saved only when all say true.
        /// </summary>
        public new virtual bool Validate()
        {
            return true;
        }

        public virtual void Save()
        {
        }
    }
}
