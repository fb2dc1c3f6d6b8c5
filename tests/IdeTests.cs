/*
 * Tests the core IDE pieces without any plug-ins. It covers MainForm's routing of files to open
 * handlers, the OK rule of OptionsForm, the registry persistence managers, and DocumentManager's
 * line-ending detection and untitled names. Handlers registered here stay on the
 * ApplicationManager singleton, so the test registers its own .qsopen extension.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Win32;
using QuickSharp.Core;
using QuickSharp.Editor;
using ScintillaNet;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace Tests
{
    public class IdeTests
    {
        /// <summary>
        /// An options page whose Validate returns Valid and which counts its Save calls.
        /// </summary>
        private class CountingPage : OptionsPage
        {
            public bool Valid = true;
            public int Saved;

            public override bool Validate()
            {
                return Valid;
            }

            public override void Save()
            {
                Saved++;
            }
        }

        [Fact]
        public void OpenGoesToTheHandlerOfTheExtensionWhateverItsCase()
        {
            List<string> calls = new List<string>();
            // Records each call and returns a new Document, or null for paths that contain "none".
            ApplicationManager.GetInstance().RegisterOpenDocumentHandler(".qsopen", delegate(string path, bool readOnly)
            {
                calls.Add(path + " " + readOnly);
                return path.Contains("none") ? null : new Document();
            });

            using (MainForm mainForm = new MainForm())
            {
                // The upper-case extension still reaches the .qsopen handler.
                mainForm.OpenDocument("/tmp/a.QSOPEN", true);
                mainForm.OpenDocument("/tmp/none.qsopen", false);
                // No handler exists for .unhandled, so this call never reaches the delegate.
                mainForm.OpenDocument("/tmp/b.unhandled", false);

                Assert.Equal(new[] { "/tmp/a.QSOPEN True", "/tmp/none.qsopen False" }, calls);
                // Only a.QSOPEN produced a document, because the null returned for none.qsopen
                // shows nothing.
                IDockContent shown = Assert.Single(mainForm.ClientWindow.Documents);
                Assert.Same(shown, mainForm.ClientWindow.ActiveDocument);
            }
        }

        [Fact]
        public void OptionsOkSavesNoPageWhileOneDoesNotValidate()
        {
            CountingPage first = new CountingPage { GroupText = "Group", PageText = "First" };
            CountingPage second = new CountingPage { GroupText = "Group", PageText = "Second", Valid = false };
            using (OptionsForm optionsForm = new OptionsForm(new List<OptionsPage> { first, second }))
            {
                // Shown modeless so the test can click OK and inspect the form afterwards.
                optionsForm.Show();
                Button okButton = (Button)optionsForm.Controls.Find("okButton", true)[0];

                okButton.PerformClick();
                // first is valid but is still not saved while second fails.
                Assert.Equal(0, first.Saved + second.Saved);
                // The form stays open after a failed OK.
                Assert.True(optionsForm.Visible);

                second.Valid = true;
                okButton.PerformClick();
                // Each page is saved exactly once.
                Assert.Equal(1, first.Saved);
                Assert.Equal(1, second.Saved);
                Assert.Equal(DialogResult.OK, optionsForm.DialogResult);
            }
        }

        [Fact]
        public void PersistenceIsKeptAcrossManagersOfTheSameName()
        {
            // A unique name keeps this key apart from other settings, and the finally block
            // deletes it.
            string name = "Tests." + Guid.NewGuid().ToString("N");
            try
            {
                IPersistenceManager writer = ApplicationManager.GetInstance().GetPersistenceManager(name);
                // Nothing has been stored yet, so the defaults come back.
                Assert.Equal(7, writer.ReadInt("Count", 7));
                Assert.True(writer.ReadBoolean("Flag", true));
                writer.WriteInt("Count", 42);
                writer.WriteBoolean("Flag", false);

                // A second manager of the same name reads what the first one wrote.
                IPersistenceManager reader = ApplicationManager.GetInstance().GetPersistenceManager(name);
                Assert.Equal(42, reader.ReadInt("Count", 7));
                Assert.False(reader.ReadBoolean("Flag", true));
                // A different name maps to a separate key.
                Assert.Equal(7, ApplicationManager.GetInstance().GetPersistenceManager(name + ".other").ReadInt("Count", 7));
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(@"Software\QuickSharp\" + name, false);
            }
        }

        [Fact]
        public void LineEndingIsThatOfTheFirstLineBreak()
        {
            DocumentManager documentManager = DocumentManager.GetInstance();
            // The first line break decides, so \r\n before \n gives CRLF.
            Assert.Equal(EndOfLineMode.CRLF, documentManager.DetectLineEnding("a\r\nb\nc"));
            Assert.Equal(EndOfLineMode.LF, documentManager.DetectLineEnding("a\nb\r\nc"));
            // A lone \r first gives CR, even though \r\n follows later.
            Assert.Equal(EndOfLineMode.CR, documentManager.DetectLineEnding("a\rb\r\n"));
            // A trailing \r with nothing after it still counts as CR.
            Assert.Equal(EndOfLineMode.CR, documentManager.DetectLineEnding("a\r"));
            // Text with no line break falls back to CRLF.
            Assert.Equal(EndOfLineMode.CRLF, documentManager.DetectLineEnding("one line"));
        }

        [Fact]
        public void UntitledNamesCountUp()
        {
            DocumentManager documentManager = DocumentManager.GetInstance();
            DocumentType html = ApplicationManager.GetInstance().NewDocumentType;
            // The counter is shared across the process, so the test checks only that the numbers
            // are consecutive, not where they start.
            Match first = Regex.Match(documentManager.GetNextUntitledFileName(html), @"^Untitled(\d+)\.html$");
            Match second = Regex.Match(documentManager.GetNextUntitledFileName(html), @"^Untitled(\d+)\.html$");
            Assert.True(first.Success && second.Success);
            Assert.Equal(int.Parse(first.Groups[1].Value) + 1, int.Parse(second.Groups[1].Value));
        }
    }
}
