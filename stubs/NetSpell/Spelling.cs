// Stand-in for the NetSpell spell checker: checks Text word by word against a WordDictionary and,
// for each unknown word, asks the user in a small modal dialog whether to replace, delete or
// ignore it. Each change is made to Text and reported through ReplacedWord or DeletedWord with
// the word's index in the text as it stands at that moment, so a caller that applies the events
// in order to its own copy of the text stays in step.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using NetSpell.SpellChecker.Dictionary;

namespace NetSpell.SpellChecker
{
    /// <summary>
    /// A word of the checked text and where it starts.
    /// </summary>
    public class SpellingEventArgs : EventArgs
    {
        public SpellingEventArgs(string word, int textIndex)
        {
            Word = word;
            TextIndex = textIndex;
        }

        /// <summary>The index of the word's first character in Text.</summary>
        public int TextIndex { get; }

        /// <summary>The word as it stood in Text.</summary>
        public string Word { get; }
    }

    /// <summary>
    /// A word of the checked text and what it was replaced by.
    /// </summary>
    public class ReplaceWordEventArgs : SpellingEventArgs
    {
        public ReplaceWordEventArgs(string replacementWord, string word, int textIndex)
            : base(word, textIndex)
        {
            ReplacementWord = replacementWord;
        }

        public string ReplacementWord { get; }
    }

    /// <summary>
    /// The spell checker.
    /// </summary>
    public class Spelling : Component
    {
        public delegate void DeletedWordEventHandler(object sender, SpellingEventArgs e);

        public delegate void ReplacedWordEventHandler(object sender, ReplaceWordEventArgs e);

        /// <summary>Raised after a word has been removed from Text.</summary>
        public event DeletedWordEventHandler DeletedWord;

        /// <summary>Raised after a word of Text has been replaced.</summary>
        public event ReplacedWordEventHandler ReplacedWord;

        // A word is a run of letters, with apostrophes allowed inside it ("don't").
        private static readonly Regex WordPattern = new Regex(@"\p{L}+(?:'\p{L}+)*");

        public Spelling(IContainer container)
        {
            container.Add(this);
        }

        public WordDictionary Dictionary { get; set; }

        /// <summary>The text to check; SpellCheck leaves the corrected text here.</summary>
        public string Text { get; set; } = "";

        /// <summary>
        /// Walks the words of Text from the start and shows the dialog for each word that is not
        /// in Dictionary, until the end of the text or until the user cancels.
        /// </summary>
        public void SpellCheck()
        {
            var position = 0;
            Match match;
            while ((match = WordPattern.Match(Text ?? "", position)).Success)
            {
                var word = match.Value;
                var index = match.Index;
                position = index + word.Length;
                if (Dictionary.Contains(word)) continue;
                using (var dialog = new SpellingDialog(word, Dictionary.Suggestions(word, 6)))
                {
                    switch (dialog.ShowDialog())
                    {
                        case DialogResult.Yes:
                            Text = Text.Remove(index, word.Length).Insert(index, dialog.Replacement);
                            position = index + dialog.Replacement.Length;
                            ReplacedWord?.Invoke(this, new ReplaceWordEventArgs(dialog.Replacement, word, index));
                            break;
                        case DialogResult.No:
                            Text = Text.Remove(index, word.Length);
                            position = index;
                            DeletedWord?.Invoke(this, new SpellingEventArgs(word, index));
                            break;
                        case DialogResult.Ignore:
                            break;
                        default:
                            return;
                    }
                }
            }
        }

        /// <summary>
        /// The dialog for one unknown word. Its result is Yes for Replace, No for Delete, Ignore for
        /// Ignore and Cancel for Cancel or closing the window.
        /// </summary>
        private class SpellingDialog : Form
        {
            private readonly TextBox _replacement = new TextBox();

            public SpellingDialog(string word, System.Collections.Generic.List<string> suggestions)
            {
                Text = "Spell Check";
                FormBorderStyle = FormBorderStyle.FixedDialog;
                StartPosition = FormStartPosition.CenterParent;
                MinimizeBox = MaximizeBox = ShowInTaskbar = false;
                ClientSize = new Size(330, 200);

                var label = new Label {Text = "Not in dictionary: " + word, Location = new Point(10, 10), Size = new Size(310, 20)};
                _replacement.Location = new Point(10, 35);
                _replacement.Size = new Size(210, 20);
                _replacement.Text = suggestions.Count > 0 ? suggestions[0] : word;
                var list = new ListBox {Location = new Point(10, 62), Size = new Size(210, 128)};
                list.Items.AddRange(suggestions.ToArray());
                list.SelectedIndexChanged += (s, e) => { if (list.SelectedItem != null) _replacement.Text = (string)list.SelectedItem; };
                list.DoubleClick += (s, e) => { if (list.SelectedItem != null) DialogResult = DialogResult.Yes; };
                Controls.AddRange(new Control[] {label, _replacement, list});

                var top = 35;
                foreach (var (caption, result) in new[] {("&Replace", DialogResult.Yes), ("&Delete", DialogResult.No), ("&Ignore", DialogResult.Ignore), ("Cancel", DialogResult.Cancel)})
                {
                    var button = new Button {Text = caption, DialogResult = result, Location = new Point(235, top), Size = new Size(85, 25)};
                    Controls.Add(button);
                    if (result == DialogResult.Yes) AcceptButton = button;
                    if (result == DialogResult.Cancel) CancelButton = button;
                    top += 32;
                }
            }

            /// <summary>The word that Replace puts in place of the unknown one.</summary>
            public string Replacement => _replacement.Text;
        }
    }
}
