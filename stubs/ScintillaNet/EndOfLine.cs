// Stand-in for ScintillaNet's end-of-line settings (see Scintilla.cs): the mode is kept as set.
namespace ScintillaNet
{
    public enum EndOfLineMode
    {
        CRLF,
        CR,
        LF
    }

    public class EndOfLine
    {
        private EndOfLineMode _mode = EndOfLineMode.CRLF;

        public EndOfLineMode Mode
        {
            get { return _mode; }
            set { _mode = value; }
        }
    }
}
