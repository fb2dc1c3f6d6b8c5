namespace QuickSharp.Core
{
    using System.Collections.Generic;

    /// <summary>
    /// A plug-in: every public class implementing this in an assembly beside QuickSharp.exe is
    /// created and activated at start.
    /// </summary>
    public interface IQuickSharpPlugin
    {
        string GetID();
        string GetName();
        int GetVersion();
        string GetDescription();
        List<Plugin> GetDependencies();
        void Activate(MainForm mainForm);
    }
}
