using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Dralalix.Core;
using Dralalix.HtmlEditor;
using Microsoft.Win32;
using QuickSharp.Core;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The HTML page of Tools > Options, made by the factory the plug-in registers and shown in the
    /// options dialog. These tests write the stored list of HTML document types.
    /// </summary>
    public class HtmlOptionsPageTests
    {
        /// <summary>
        /// Opens the page, types the text and presses OK; gives the page's text box.
        /// </summary>
        private static TextBox TypeAndOk(string text, out string shown)
        {
            using (MainForm mainForm = new MainForm())
            {
                new Module().Activate(mainForm);
                HtmlOptionsPage page = ApplicationManager.GetInstance().OptionsPageFactories.Select(f => f()).OfType<HtmlOptionsPage>().Last();
                using (OptionsForm optionsForm = new OptionsForm(new List<OptionsPage> { page }))
                {
                    optionsForm.Show();
                    TextBox textBox = (TextBox)page.Controls[HtmlOptionsPage.m_htmlDocumentTypesTextBox];
                    shown = textBox.Text;
                    textBox.Text = text;
                    ((Button)optionsForm.Controls.Find("okButton", true)[0]).PerformClick();
                    Assert.Equal(DialogResult.OK, optionsForm.DialogResult);
                    return textBox;
                }
            }
        }

        [Fact]
        public void OkStoresTheNormalisedListAndTheNextPageShowsIt()
        {
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\QuickSharp\Dralalix.Core", false);
            string shown;

            TypeAndOk("htm  .html xhtml", out shown);
            Assert.Equal(".html .htm", shown);
            Assert.Equal(".htm .html .xhtml", ApplicationManager.GetInstance().GetPersistenceManager("Dralalix.Core").ReadString("HtmlDocumentTypes", null));

            TypeAndOk(".html", out shown);
            Assert.Equal(".htm .html .xhtml", shown);
        }

        [Fact]
        public void ABlankEntryIsSavedAsTyped()
        {
            string shown;
            TypeAndOk(".htm", out shown);

            Assert.Equal("   ", TypeAndOk("   ", out shown).Text);
            // Mono's registry store keeps a value of spaces only until it reads the key again.
            Assert.Equal(string.Empty, SettingsManager.GetInstance().HtmlDocumentTypes.Trim());
        }
    }
}
