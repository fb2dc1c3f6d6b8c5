namespace QuickSharp.Core
{
    /// <summary>
    /// Names a plug-in that another one depends on.
    /// </summary>
    public class Plugin
    {
        private string _id;
        private string _name;
        private int _version;

        public Plugin(string id, string name, int version)
        {
            _id = id;
            _name = name;
            _version = version;
        }
    }
}
