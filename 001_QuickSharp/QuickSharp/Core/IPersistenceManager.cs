namespace QuickSharp.Core
{
    /// <summary>
    /// Settings kept across runs under one name. A Read call gives the default when nothing is
    /// stored under the key.
    /// </summary>
    public interface IPersistenceManager
    {
        int ReadInt(string key, int defaultValue);
        void WriteInt(string key, int value);
        bool ReadBoolean(string key, bool defaultValue);
        void WriteBoolean(string key, bool value);
        string ReadString(string key, string defaultValue);
        void WriteString(string key, string value);
    }
}
