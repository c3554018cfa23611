// Stand-in for the NetSpell spell checker's word dictionary: a plain word list, one word per
// line, read from DictionaryFolder\DictionaryFile the first time it is used.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;

namespace NetSpell.SpellChecker.Dictionary
{
    /// <summary>
    /// The words a <see cref="Spelling"/> checker accepts. Look-ups ignore case.
    /// </summary>
    public class WordDictionary : Component
    {
        private string _folder = "";
        private string _file = "";
        private List<string> _words;
        private HashSet<string> _lookup;

        public WordDictionary(IContainer container)
        {
            container.Add(this);
        }

        /// <summary>
        /// The folder that holds the word list. Changing it makes the next look-up reload.
        /// </summary>
        public string DictionaryFolder
        {
            get => _folder;
            set { _folder = value; _words = null; }
        }

        /// <summary>
        /// The word list's file name, e.g. "en-US.dic". Changing it makes the next look-up reload.
        /// </summary>
        public string DictionaryFile
        {
            get => _file;
            set { _file = value; _words = null; }
        }

        /// <summary>
        /// Reads the word list when it is not loaded yet. Throws FileNotFoundException when the
        /// file is missing.
        /// </summary>
        private void Load()
        {
            if (_words != null) return;
            _words = File.ReadAllLines(Path.Combine(_folder, _file))
                         .Select(line => line.Trim()).Where(line => line.Length > 0).ToList();
            _lookup = new HashSet<string>(_words, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// True when the word is in the list, whatever its case.
        /// </summary>
        internal bool Contains(string word)
        {
            Load();
            return _lookup.Contains(word);
        }

        /// <summary>
        /// The listed words closest to the given one by edit distance, nearest first, at most
        /// count of them; among equals, words with the same first letter and then lower-case words
        /// come first. A capitalised word gets capitalised suggestions. Words longer or shorter by
        /// more than two letters, or more than three edits away, are not considered.
        /// </summary>
        internal List<string> Suggestions(string word, int count)
        {
            Load();
            return _words.Where(w => Math.Abs(w.Length - word.Length) <= 2)
                         .Select(w => new {Word = w, Distance = EditDistance(word.ToLowerInvariant(), w.ToLowerInvariant())})
                         .Where(s => s.Distance <= 3)
                         .OrderBy(s => s.Distance)
                         .ThenBy(s => char.ToLowerInvariant(s.Word[0]) != char.ToLowerInvariant(word[0]))
                         .ThenBy(s => char.IsUpper(s.Word[0]))
                         .Select(s => char.IsUpper(word[0]) ? char.ToUpperInvariant(s.Word[0]) + s.Word.Substring(1) : s.Word)
                         .Distinct().Take(count).ToList();
        }

        /// <summary>
        /// The number of single-letter inserts, deletes, changes and swaps of two neighbouring
        /// letters that turn a into b ("teh" is one swap from "the").
        /// </summary>
        private static int EditDistance(string a, string b)
        {
            var before = new int[b.Length + 1];
            var previous = new int[b.Length + 1];
            var current = new int[b.Length + 1];
            for (var j = 0; j <= b.Length; j++) previous[j] = j;
            for (var i = 1; i <= a.Length; i++)
            {
                current[0] = i;
                for (var j = 1; j <= b.Length; j++)
                {
                    var change = previous[j - 1] + (a[i - 1] == b[j - 1] ? 0 : 1);
                    current[j] = Math.Min(change, Math.Min(previous[j], current[j - 1]) + 1);
                    if (i > 1 && j > 1 && a[i - 1] == b[j - 2] && a[i - 2] == b[j - 1])
                        current[j] = Math.Min(current[j], before[j - 2] + 1);
                }
                var swap = before;
                before = previous;
                previous = current;
                current = swap;
            }
            return previous[b.Length];
        }
    }
}
