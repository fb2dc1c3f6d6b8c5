/*
 * Starts the IDE. It builds the main window, lets every plug-in found in the program's folder
 * attach to it, opens the files named on the command line and then runs the message loop. Plug-ins
 * are activated before any file is opened, because opening a file relies on the document handlers
 * they register.
 */
namespace QuickSharp.Core
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;

    /// <summary>
    /// The IDE's start: QuickSharp.exe [file ...].
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Windows Forms and its common dialogs need a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            MainForm mainForm = new MainForm();
            // This must come before the loop below, because OpenDocument opens nothing for an
            // extension that has no handler.
            ActivatePlugins(mainForm, AppDomain.CurrentDomain.BaseDirectory);
            foreach (string path in args)
                mainForm.OpenDocument(Path.GetFullPath(path), false);
            Application.Run(mainForm);
        }

        /// <summary>
        /// Creates and activates every plug-in class found in the assemblies of the folder.
        /// </summary>
        private static void ActivatePlugins(MainForm mainForm, string folder)
        {
            string[] files = Directory.GetFiles(folder, "*.dll");
            // Sorting by name, ignoring case, makes the activation order the same on every run,
            // for example A.dll before b.dll.
            Array.Sort(files, StringComparer.OrdinalIgnoreCase);
            foreach (string file in files)
            {
                Type[] types;
                try
                {
                    types = Assembly.LoadFrom(file).GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    // Types that failed to load come back as null entries, which the filter below
                    // skips, and the other types are still activated.
                    types = e.Types;
                }
                catch (BadImageFormatException)
                {
                    // DLLs that are not .NET assemblies are skipped.
                    continue;
                }
                foreach (Type type in types)
                {
                    // Each concrete class that implements IQuickSharpPlugin is created with its
                    // parameterless constructor and activated once.
                    if (type != null && type.IsClass && !type.IsAbstract && typeof(IQuickSharpPlugin).IsAssignableFrom(type))
                        ((IQuickSharpPlugin)Activator.CreateInstance(type)).Activate(mainForm);
                }
            }
        }
    }
}
