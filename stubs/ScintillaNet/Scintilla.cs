// Stand-in for the ScintillaNet editor control: no ScintillaNET package is served and its native
// editor is Windows-only. A plain multiline text box with the members this project calls.
namespace ScintillaNet
{
    using System.Windows.Forms;

    public class Scintilla : TextBox
    {
        private EndOfLine _endOfLine = new EndOfLine();
        private UndoRedo _undoRedo;

        public Scintilla()
        {
            this.Multiline = true;
            this.AcceptsTab = true;
            this.AcceptsReturn = true;
            this.ScrollBars = ScrollBars.Both;
            this.WordWrap = false;
            _undoRedo = new UndoRedo(this);
        }

        public bool IsReadOnly
        {
            get { return this.ReadOnly; }
            set { this.ReadOnly = value; }
        }

        public EndOfLine EndOfLine
        {
            get { return _endOfLine; }
        }

        public UndoRedo UndoRedo
        {
            get { return _undoRedo; }
        }
    }
}
