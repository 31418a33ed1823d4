/*
 * Tests the spell checker on small affix and dictionary files written to temporary folders. Also
 * tests the WinForms HTML editor hosted in a form without a browser engine.
 */
using System.IO;
using System.Windows.Forms;
using HTMLEditor.HtmlEditorControl.Algorithms.SpellCheck;
using HTMLEditor.HtmlEditorControl.Domain.BOs;
using HTMLEditor.HtmlEditorControl.Domain.DesignTime;
using HTMLEditor.WinHTMLEditor.WinForm;
using Xunit;

namespace renteBex.Tests.HtmlEditor
{
    public class HtmlEditorTests
    {
        /// <summary>
        /// Each call writes t.aff and t.dic into its own random folder and loads the checker from
        /// them.
        /// </summary>
        private static SpellCheckerCore LoadDictionary(string affix, string words)
        {
            string dir = Path.Combine(Path.GetTempPath(), "renteBexTests_spell_" + Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "t.aff"), affix);
            File.WriteAllText(Path.Combine(dir, "t.dic"), words);
            return new SpellCheckerCore(new DictionaryFileInfo { AffixFilePath = Path.Combine(dir, "t.aff"), DictionaryFilePath = Path.Combine(dir, "t.dic") });
        }

        [Fact]
        public void AffixRulesAcceptWordsFormedFromAStemAndRejectOthers()
        {
            // Prefix R adds "re". Suffix D adds "ed" after a stem not ending in y, or swaps a
            // final y for "ied". The dictionary starts with its entry count, 3; walk takes both
            // flags, carry only D and talk none.
            var spell = LoadDictionary(
                "SET UTF-8\nPFX R Y 1\nPFX R 0 re .\nSFX D Y 2\nSFX D 0 ed [^y]\nSFX D y ied y\n",
                "3\nwalk/DR\ncarry/D\ntalk\n");

            Assert.True(spell.TestWord("walked"));
            Assert.True(spell.TestWord("carried"));
            Assert.True(spell.TestWord("rewalked"));
            // The "ed" rule only applies to stems not ending in y.
            Assert.False(spell.TestWord("carryed"));
            // talk has no D flag.
            Assert.False(spell.TestWord("talked"));
            // carry has no R flag, so no prefix is allowed.
            Assert.False(spell.TestWord("recarried"));
        }

        [Fact]
        public void SuggestsAWordThatSoundsTheSameByThePhoneticRules()
        {
            // PH and F both map to F, and H and vowels are dropped. Both fotograf and photograph
            // reduce to F T G R F, which links the misspelling to the stored word.
            var spell = LoadDictionary(
                "TRY esianrtolcdugmphbyfvkwz\nPHONE 7\nPHONE PH F\nPHONE F F\nPHONE T T\nPHONE G G\nPHONE R R\nPHONE H _\nPHONE (AEIOU) _\n",
                "2\nphotograph\ntelegraph\n");

            Assert.False(spell.TestWord("fotograf"));
            // Asks for up to five suggestions; only photograph comes back.
            Assert.Equal(new[] { "photograph" }, spell.Suggest("fotograf", 5));
        }

        [Fact]
        public void EditorOpensInAFormAndGivesBackTheBodyHtmlItWasSet()
        {
            using (var form = new Form())
            {
                var editor = new WinFormHtmlEditor { Dock = DockStyle.Fill, BodyStyle = "FONT-FAMILY: Calibri" };
                editor.DocumentHtml = "<html><head></head><body><p>Dear [Name],</p>invoice<br>attached</body></html>";
                form.Controls.Add(editor);
                form.Show();
                Application.DoEvents();

                // No browser engine here: the switch to design keeps the source view and its text.
                editor.EditorMode = EditorModes.WYSIWYG_Design;
                Assert.Equal(EditorModes.HTML_Edit, editor.EditorMode);
                Assert.Equal("<html><head></head><body style=\"FONT-FAMILY: Calibri\"><p>Dear [Name],</p>invoice<br>attached</body></html>", editor.DocumentHtml);
                // GetBodyText turns the paragraph end and the br into CRLF line breaks.
                Assert.Equal("Dear [Name],\r\ninvoice\r\nattached", editor.Content.GetBodyText());
            }
        }
    }
}
