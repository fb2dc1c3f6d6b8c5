// Stand-in for ScintillaNet's undo history (see Scintilla.cs), kept by the text box itself.
namespace ScintillaNet
{
    public class UndoRedo
    {
        private Scintilla _editor;

        public UndoRedo(Scintilla editor)
        {
            _editor = editor;
        }

        public void EmptyUndoBuffer()
        {
            _editor.ClearUndo();
        }
    }
}
