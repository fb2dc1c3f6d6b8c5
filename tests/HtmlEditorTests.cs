/*
 * Drives the HTML editor plug-in through a real MainForm. Each test starts a fresh window,
 * activates Module on it and then acts through OpenDocument, the registered new-document handler,
 * the preview toolbar button and the preview options page. Each test also gets its own temporary
 * folder and an emptied settings key, both set up in the constructor and the folder removed again
 * in Dispose. The assertions read back the plug-in's stored settings and the per-user
 * browser-emulation value for the test process's executable.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Dralalix.HtmlEditor;
using Microsoft.Win32;
using QuickSharp.Core;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The plug-in as the IDE runs it: a main window, the module activated on it, then what the
    /// menu and the toolbar call. These tests write the plug-in's stored settings.
    /// </summary>
    public class HtmlEditorTests : IDisposable
    {
        /// <summary>
        /// The tests compare the value under this key, named after the running executable, with the
        /// stored browser mode.
        /// </summary>
        private const string BROWSER_EMULATION = @"HKEY_CURRENT_USER\Software\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_BROWSER_EMULATION";

        private readonly string _folder;
        private readonly IPersistenceManager _settings;
        private MainForm _mainForm;

        public HtmlEditorTests()
        {
            // A fresh folder for each test keeps file names such as a.html from clashing between
            // tests.
            _folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_folder);
            // Deleting the key, with false so that a missing key is no error, makes every test
            // start from the plug-in's defaults.
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\QuickSharp\" + Constants.PLUGIN_NAME, false);
            // This is the same store the plug-in uses, so a test can write a setting before
            // activation and read back what Save stored.
            _settings = ApplicationManager.GetInstance().GetPersistenceManager(Constants.PLUGIN_NAME);
        }

        public void Dispose()
        {
            if (_mainForm != null)
                _mainForm.Dispose();
            Directory.Delete(_folder, true);
        }

        private void Start()
        {
            _mainForm = new MainForm();
            new Module().Activate(_mainForm);
            _mainForm.Show();
        }

        private ToolStripButton PreviewToggle
        {
            // The button is looked up by the name given for it in Constants.
            get { return (ToolStripButton)_mainForm.MainToolbar.Items[Constants.UI_MAIN_TOOLBAR_HTML_PREVIEW]; }
        }

        private HtmlEditForm Open(string name, string text, bool readOnly)
        {
            string path = Path.Combine(_folder, name);
            // A null text writes nothing, so a file that is already open can be opened again
            // without changing it on disk.
            if (text != null)
                File.WriteAllText(path, text);
            _mainForm.OpenDocument(path, readOnly);
            // The form returned is whichever document OpenDocument left active.
            return (HtmlEditForm)_mainForm.ClientWindow.ActiveDocument;
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            // Searches all nested controls and takes the first match, and throws when the name is
            // not found.
            return (T)parent.Controls.Find(name, true)[0];
        }

        [Fact]
        public void StartAddsTheDisabledToggleAndWritesTheStoredBrowserMode()
        {
            Start();
            Assert.False(PreviewToggle.Enabled);
            string exeName = Path.GetFileName(Application.ExecutablePath);
            // With no stored mode, activation writes 8888.
            Assert.Equal(8888, Registry.GetValue(BROWSER_EMULATION, exeName, null));

            _settings.WriteInt(Constants.KEY_PAGE_PREVIEW_BROWSER_MODE, 7000);
            // Activating on a second window reads the stored 7000 and writes it to the emulation
            // key.
            new Module().Activate(new MainForm());
            Assert.Equal(7000, Registry.GetValue(BROWSER_EMULATION, exeName, null));
        }

        [Fact]
        public void OpenShowsEachFileInItsOwnTabAndSelectsAnOpenOneAgain()
        {
            Start();
            HtmlEditForm a = Open("a.html", "<p>a</p>\r\n", false);
            HtmlEditForm b = Open("b.HTM", "<p>b</p>\n", false);

            // Each tab's title is the file name as given, with its case kept.
            Assert.Equal(new[] { "a.html", "b.HTM" }, _mainForm.ClientWindow.Documents.Cast<Form>().Select(f => f.Text));
            Assert.Equal("<p>a</p>\r\n", a.Editor.Text);
            // The \n in b's text is detected as an LF file.
            Assert.Equal(ScintillaNet.EndOfLineMode.LF, b.LineEnding);
            // Loading a file does not count as an edit.
            Assert.False(a.Editor.Modified || b.Editor.Modified);
            Assert.False(a.Editor.ReadOnly);

            // Opening a.html again under another case returns the same form rather than a new tab,
            // and the readOnly flag of this second open is not applied to it.
            Assert.Same(a, Open("A.HTML", null, true));
            Assert.Equal(2, _mainForm.ClientWindow.Documents.Count());
            Assert.False(a.Editor.ReadOnly);
        }

        [Fact]
        public void OpenedReadOnlyTheTextCannotBeEdited()
        {
            Start();
            HtmlEditForm a = Open("a.html", "<p>a</p>", true);
            Assert.True(a.Editor.ReadOnly);
        }

        [Fact]
        public void NewGivesEmptyUntitledTabs()
        {
            Start();
            // Called twice directly, as File > New would call it.
            ApplicationManager.GetInstance().NewDocumentHandler();
            ApplicationManager.GetInstance().NewDocumentHandler();

            HtmlEditForm[] forms = _mainForm.ClientWindow.Documents.Cast<HtmlEditForm>().ToArray();
            Assert.Equal(2, forms.Length);
            // The counter is shared and starts wherever earlier calls left it, so only a step of
            // one is checked, for example Untitled3.html followed by Untitled4.html.
            int first = int.Parse(forms[0].Text.Substring("Untitled".Length).Replace(".html", ""));
            Assert.Equal("Untitled" + (first + 1) + ".html", forms[1].Text);
            Assert.All(forms, f => Assert.Equal(string.Empty, f.Editor.Text));
            // An untitled document has no file behind it, so its FilePath stays null.
            Assert.All(forms, f => Assert.Null(f.FilePath));
        }

        [Fact]
        public void ToggleFollowsTheActiveDocumentsPreview()
        {
            Start();
            HtmlEditForm a = Open("a.html", "a", false);
            HtmlEditForm b = Open("b.htm", "b", false);
            // The button is enabled once a document is active, and it is unchecked while that
            // document's preview is off.
            Assert.True(PreviewToggle.Enabled);
            Assert.False(PreviewToggle.Checked);

            PreviewToggle.PerformClick();
            Assert.True(b.ShowPreview);
            Assert.True(PreviewToggle.Checked);
            // Turning preview on shows Panel2 of the split, and turning it off collapses Panel2
            // again.
            Assert.False(Find<SplitContainer>(b, "splitContainer").Panel2Collapsed);

            // The button follows whichever document is active, so switching documents updates
            // Checked.
            a.Activate();
            Assert.False(PreviewToggle.Checked);
            b.Activate();
            Assert.True(PreviewToggle.Checked);

            PreviewToggle.PerformClick();
            Assert.False(b.ShowPreview);
            Assert.False(PreviewToggle.Checked);
            Assert.True(Find<SplitContainer>(b, "splitContainer").Panel2Collapsed);

            a.Close();
            b.Close();
            // With no documents left, the button is disabled again.
            Assert.Null(_mainForm.ClientWindow.ActiveDocument);
            Assert.False(PreviewToggle.Enabled);
        }

        [Fact]
        public void PreviewOptionsAreStoredAndLayOutTheNextDocument()
        {
            Start();
            // Builds the pages from the factories as the Options dialog would, and Last takes the
            // page from the most recently registered factory of that type.
            PreviewOptionsPage page = ApplicationManager.GetInstance().OptionsPageFactories.Select(f => f()).OfType<PreviewOptionsPage>().Last();
            // The page exposes the names of its controls through these members, and the test finds
            // the controls by those names.
            ComboBox modes = Find<ComboBox>(page, page.m_browserModeComboBox);
            // Three browser modes are offered, and index 2 is the one stored as 8888 below.
            Assert.Equal(3, modes.Items.Count);
            Find<CheckBox>(page, page.m_useVerticalSplitCheckBox).Checked = true;
            Find<CheckBox>(page, page.m_useInvertedSplitCheckBox).Checked = true;
            modes.SelectedIndex = 2;
            page.Save();

            // Save stores the selected mode and also writes it to the emulation key straight away.
            Assert.Equal(8888, _settings.ReadInt(Constants.KEY_PAGE_PREVIEW_BROWSER_MODE, 0));
            Assert.Equal(8888, Registry.GetValue(BROWSER_EMULATION, Path.GetFileName(Application.ExecutablePath), null));
            // A new page loads its controls from the stored settings.
            PreviewOptionsPage reopened = new PreviewOptionsPage();
            Assert.True(Find<CheckBox>(reopened, reopened.m_useVerticalSplitCheckBox).Checked);
            Assert.True(Find<CheckBox>(reopened, reopened.m_useInvertedSplitCheckBox).Checked);
            Assert.Equal(2, Find<ComboBox>(reopened, reopened.m_browserModeComboBox).SelectedIndex);

            HtmlEditForm a = Open("a.html", "a", false);
            SplitContainer split = Find<SplitContainer>(a, "splitContainer");
            // With the vertical and inverted options both on, the editor sits in Panel2, and
            // Panel1 stays collapsed because preview is off.
            Assert.Equal(Orientation.Vertical, split.Orientation);
            Assert.Contains(a.Editor, split.Panel2.Controls.Cast<Control>());
            Assert.True(split.Panel1Collapsed);
        }

        [Fact]
        public void AStoredBrowserModeThatIsNotOfferedSelectsTheFirst()
        {
            // Neither value is among the three offered modes.
            foreach (int stored in new[] { 9000, 1234 })
            {
                _settings.WriteInt(Constants.KEY_PAGE_PREVIEW_BROWSER_MODE, stored);
                PreviewOptionsPage page = new PreviewOptionsPage();
                Assert.Equal(0, Find<ComboBox>(page, page.m_browserModeComboBox).SelectedIndex);
            }
        }
    }
}
