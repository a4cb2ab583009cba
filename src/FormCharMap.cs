/*
 * Lets the user choose characters from a font, grouped by Unicode range. Each range in charSets
 * keeps its own list of picked characters, and only ranges where charMapView reports glyphs are
 * listed in lbScripts. When the user switches rows, the view's selection is merged into the
 * previous range's list before the next range and its saved picks are loaded into the view; the OK
 * click does the same merge for the range still shown. Row check boxes reflect whether all, none
 * or some of a range's characters are picked, and checking or unchecking a row selects or clears
 * the whole view. Setting FontPath builds the list; the two string properties read the merged
 * lists.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace FontBuilder
{
    public partial class FormCharMap : Form
    {
        /// <summary>
        /// Pairs a range with the characters picked in it; instances are the lbScripts items, so
        /// ToString supplies the row text.
        /// </summary>
        private class CharSet
        {
            public UnicodeRange range;
            public override string ToString()
            {
                return range.ToString();
            }

            /// <summary>
            /// Holds picks in the order they were added; Contains and Remove scan the whole list,
            /// and 256 is only the starting capacity.
            /// </summary>
            public System.Collections.Generic.List<char> SelectedCharacters =
                new System.Collections.Generic.List<char>(256);
        }

        /// <summary>
        /// The set whose characters the view shows. It is null before the first row is selected and
        /// after the list is rebuilt, so SaveCurrentCharSetSelection writes nothing at those
        /// points.
        /// </summary>
        private CharSet selectedCharSet;
        /// <summary>
        /// The order here sets the list order and the order of characters in SelectedCharacters.
        /// </summary>
        private List<CharSet> charSets =
            new List<CharSet>();

        public FormCharMap()
        {
            InitializeComponent();
            InitializeCharSets();

            // charSets[0] is Basic Latin because InitializeCharSets adds it first, so it starts
            // fully picked: 0x20 to 0x7F inclusive, 96 characters.
            for (char c = charSets[0].range.Minimum; c <= charSets[0].range.Maximum; c++)
            {
                charSets[0].SelectedCharacters.Add(c);
            }

        }

        public string FontPath
        {
            get { return charMapView.FontPath; }
            set
            {
                charMapView.FontPath = value;
                // Rebuilds the list for the new font's coverage; picks live in charSets, so they
                // carry over between fonts.
                SelectSupportedScripts();
            }
        }

        /// <summary>
        /// Walks only the listed ranges, stepping through the font's own characters with
        /// GetFirstChar and GetNextChar (a 0 result ends the walk), and keeps those picked. Picks
        /// the font lacks are dropped. Changes still in the view count only after a row switch or
        /// OK has merged them.
        /// </summary>
        public string SelectedCharactersInFont
        {
            get
            {
                List<char> selectedChars = new List<char>();
                Face face = charMapView.face;

                foreach (object o in lbScripts.Items)
                {
                    CharSet charSet = o as CharSet;
                    if (charSet != null)
                    {
                        char c = face.GetFirstChar(charSet.range.Minimum);
                        while (c != 0 && c <= charSet.range.Maximum)
                        {
                            if (charSet.SelectedCharacters.Contains(c))
                            {
                                selectedChars.Add(c);
                            }
                            c = face.GetNextChar(c);
                        }
                    }
                }

                return new string(selectedChars.ToArray());
            }
        }

        /// <summary>
        /// Concatenates every range's picks in charSets order, whether or not the current font has
        /// those characters.
        /// </summary>
        public string SelectedCharacters
        {
            get
            {
                List<char> selectedChars = new List<char>();
                foreach (CharSet charSet in charSets)
                {
                    selectedChars.AddRange(charSet.SelectedCharacters);
                }

                return new string(selectedChars.ToArray());
            }
        }

        private void AddCharSetToList(string name, int start, int end)
        {
            CharSet charSet = new CharSet();
            // Every bound passed here is at most 0xFFFF, so the casts to char keep the values
            // unchanged.
            charSet.range = new UnicodeRange(name, (char) start, (char) end);
            charSets.Add(charSet);
        }

        /// <summary>
        /// Registers the Unicode ranges offered for selection.
        /// </summary>
        private void InitializeCharSets()
        {
            // Must stay first: the constructor preselects charSets[0].
            AddCharSetToList("Basic Latin", 0x0020, 0x007F);

            // Unicode blocks
            AddCharSetToList("Latin-1 Supplement", 0x0080, 0x00FF);
            AddCharSetToList("Latin Extended-A", 0x0100, 0x017F);
            AddCharSetToList("Latin Extended-B", 0x0180, 0x024F);
            AddCharSetToList("IPA Extensions", 0x0250, 0x02AF);
            AddCharSetToList("Phonetic Extensions", 0x1d00, 0x1dbf);
            AddCharSetToList("Latin Extended Additional", 0x1e00, 0x1eff);
            AddCharSetToList("Latin Extended-C", 0x2c60, 0x2c7f);
            AddCharSetToList("Latin Extended-D", 0xa720, 0xa7ff);
            AddCharSetToList("Latin Ligatures", 0xfb00, 0xfb06);
            AddCharSetToList("Greek", 0x0370, 0x03ff);
            AddCharSetToList("Greek Extended", 0x1f00, 0x1fff);
            AddCharSetToList("Coptic", 0x2C80, 0x2CFF);
            AddCharSetToList("Cyrillic", 0x0400, 0x04ff);
            AddCharSetToList("Cyrillic Supplement", 0x0500, 0x052f);
            AddCharSetToList("Glagolitic", 0x2c00, 0x2c5f);
            AddCharSetToList("Armenian", 0x0530, 0x058f);
            AddCharSetToList("Georgian", 0x10a0, 0x10ff);
            AddCharSetToList("Georgian-2", 0x2D00, 0x2D2F);
            AddCharSetToList("Hebrew", 0x0590, 0x05ff);
            AddCharSetToList("Arabic", 0x0600, 0x06ff);
            AddCharSetToList("Syriac", 0x0700, 0x074f);
            AddCharSetToList("Thaana", 0x0780, 0x07BF);
            AddCharSetToList("Devanagari", 0x0900, 0x097f);
            AddCharSetToList("Bengali", 0x0980, 0x09ff);
            AddCharSetToList("Gurmukhi", 0x0a00, 0x0a7f);
            AddCharSetToList("Gujarati", 0x0a80, 0x0aff);
            AddCharSetToList("Oriya", 0x0b00, 0x0b7f);
            AddCharSetToList("Tamil", 0x0b80, 0x0bff);
            AddCharSetToList("Telegu", 0x0c00, 0x0c7f);
            AddCharSetToList("Kannada", 0x0c80, 0x0cff);
            AddCharSetToList("Malayalam", 0x0d00, 0x0d7f);
            AddCharSetToList("Sinhala", 0x0d80, 0x0dff);
            AddCharSetToList("Tibetan", 0x0f00, 0x0fff);
            AddCharSetToList("Phags-pa", 0xa840, 0xa87f);
            AddCharSetToList("Limbu", 0x1900, 0x194f);
            AddCharSetToList("Syloti Nagri", 0xa800, 0xa82f);
            AddCharSetToList("CJK Unified Ideographs", 0x4e00, 0x9fff);
            AddCharSetToList("CJK Unified Ideographs Extension A", 0x3400, 0x4dff);
            AddCharSetToList("CJK Compatibility Ideographs", 0xf900, 0xfaff);
            AddCharSetToList("Bopomofo", 0x3100, 0x312F);
            AddCharSetToList("Hiragana", 0x3040, 0x309F);
            AddCharSetToList("Katakana", 0x30A0, 0x30FF);
            AddCharSetToList("Katakana Phonetic Extensions", 0x31F0, 0x31FF);
            AddCharSetToList("Hangul Jamo", 0x1100, 0x11ff);
            AddCharSetToList("Hangul Compatibility Jamo", 0x3130, 0x318F);
            AddCharSetToList("Hangul Syllables", 0xac00, 0xd7a3);
            AddCharSetToList("Yi", 0xa000, 0xa4cf);            
            AddCharSetToList("Currency Symbols", 0x20A0, 0x20CF);
            AddCharSetToList("Letterlike Symbols", 0x2100, 0x214F);
            AddCharSetToList("Number Forms", 0x2150, 0x218F);
            AddCharSetToList("Superscripts and Subscripts", 0x2070, 0x209F);
            AddCharSetToList("Mathematical Operators", 0x2200, 0x22ff);
            AddCharSetToList("Supplemental Mathematical Operators", 0x2A00, 0x2AFF);
            AddCharSetToList("Miscellaneous Mathematical Symbols-A", 0x27C0, 0x27EF);
            AddCharSetToList("Miscellaneous Mathematical Symbols-B", 0x2980, 0x29FF);
            AddCharSetToList("Arrows", 0x2190, 0x21ff);
            AddCharSetToList("Supplemental Arrows", 0x27F0, 0x27FF);
            AddCharSetToList("Control Pictures", 0x2400, 0x243F);
            AddCharSetToList("Miscellaneous Technical", 0x2300, 0x23ff);
            AddCharSetToList("Optical Character Recognition", 0x2440, 0x245F);
            AddCharSetToList("Box Drawing, Block Elements", 0x2500, 0x259F);
            AddCharSetToList("Geometric Shapes", 0x25a0, 0x25ff);
            AddCharSetToList("Miscellaneous Symbols", 0x2600, 0x26ff);
            AddCharSetToList("Dingbats", 0x2700, 0x27bf);
            AddCharSetToList("Yijing Hexagram Symbols", 0x4DC0, 0x4DFF);
            AddCharSetToList("Enclosed Alphanumerics", 0x2460, 0x24ff);
            AddCharSetToList("Enclosed CJK Letters and Months", 0x3200, 0x32ff);
            AddCharSetToList("CJK Compatibility", 0x3300, 0x33ff);
            AddCharSetToList("Braille Patterns", 0x2800, 0x28FF);

            // Unicode areas
            AddCharSetToList("Private-Use Characters", 0xE000, 0xF8FF);
            AddCharSetToList("Replacement Characters", 0xFFFC, 0xFFFD);
        }

        /// <summary>
        /// SetItemCheckState raises ItemCheck, which calls SelectAll on the view. Resetting
        /// selectedCharSet first keeps those side effects out of every set, and the later row
        /// selection reloads the view anyway.
        /// </summary>
        private void SelectSupportedScripts()
        {
            selectedCharSet = null;
            lbScripts.Items.Clear();

            Face face = charMapView.face;

            foreach (CharSet charSet in charSets)
            {
                if (charMapView.HasGlyphsInRange(charSet.range.Minimum, charSet.range.Maximum))
                {
                    int index = lbScripts.Items.Add(charSet);
                    // Ranges with no picks are not counted and stay unchecked, the default for a
                    // new row.
                    if (charSet.SelectedCharacters.Count > 0)
                    {
                        int charsInSet = 0;
                        int charsSelected = 0;

                        char c = face.GetFirstChar(charSet.range.Minimum);
                        while (c != 0 && c <= charSet.range.Maximum)
                        {
                            charsInSet++;
                            if (charSet.SelectedCharacters.Contains(c))
                            {
                                charsSelected++;
                            }
                            c = face.GetNextChar(c);
                        }

                        // Example: the font has 10 characters in the range; 10 picked gives
                        // Checked, 3 gives Indeterminate, and 0 leaves the row unchecked.
                        if (charsInSet == charsSelected)
                        {
                            lbScripts.SetItemCheckState(index, CheckState.Checked);
                        }
                        else if (charsSelected > 0)
                        {
                            lbScripts.SetItemCheckState(index, CheckState.Indeterminate);
                        }
                    }
                }
            }

            if (lbScripts.Items.Count > 0)
            {
                // Raises SelectedIndexChanged; selectedCharSet is null, so nothing is saved, and
                // the first range with its picks is loaded into the view.
                lbScripts.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Mirrors the view's selection on the current row. The ItemCheck this raises selects or
        /// clears all only for Checked or Unchecked, which already match the view, and does nothing
        /// for Indeterminate.
        /// </summary>
        private void UpdateCurrentCharSetCheckState()
        {
            if (charMapView.IsAllSelected)
            {
                lbScripts.SetItemCheckState(lbScripts.SelectedIndex, CheckState.Checked);
            }
            else if (charMapView.IsAllUnselected)
            {
                lbScripts.SetItemCheckState(lbScripts.SelectedIndex, CheckState.Unchecked);
            }
            else
            {
                lbScripts.SetItemCheckState(lbScripts.SelectedIndex, CheckState.Indeterminate);
            }
        }

        /// <summary>
        /// Merges instead of replacing: characters the view reports as selected are added once,
        /// those it reports as unselected are removed, and any it reports neither way keep their
        /// saved state. A null or empty array is skipped.
        /// </summary>
        private void SaveCurrentCharSetSelection()
        {
            if (selectedCharSet == null)
            {
                return;
            }

            char[] selectedChars = charMapView.SelectedCharacters;
            if (selectedChars != null && selectedChars.Length > 0)
            {
                foreach (char c in selectedChars)
                {
                    if (!selectedCharSet.SelectedCharacters.Contains(c))
                    {
                        selectedCharSet.SelectedCharacters.Add(c);
                    }
                }
            }

            char[] unselectedChars = charMapView.UnselectedCharacters;
            if (unselectedChars != null && unselectedChars.Length > 0)
            {
                foreach (char c in unselectedChars)
                {
                    if (selectedCharSet.SelectedCharacters.Contains(c))
                    {
                        selectedCharSet.SelectedCharacters.Remove(c);
                    }
                }
            }
        }

        private void lbScripts_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // Only Checked and Unchecked change the view; Indeterminate, set by code for partly
            // picked ranges, leaves the view's selection as it is.
            if (e.NewValue == CheckState.Checked)
            {
                charMapView.SelectAll();
            }
            else if (e.NewValue == CheckState.Unchecked)
            {
                charMapView.UnselectAll();
            }
        }

        private void lbScripts_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Has to run before selectedCharSet is reassigned, or the view's selection would be
            // merged into the newly chosen range.
            SaveCurrentCharSetSelection();
         
            selectedCharSet = lbScripts.SelectedItem as CharSet;

            if (selectedCharSet != null)
            {
                charMapView.UnicodeRange = selectedCharSet.range;
                // Restores the saved picks of this range into the view.
                charMapView.SelectChars(selectedCharSet.SelectedCharacters.ToArray());
            }
            else
            {
                // A null item clears the view's range.
                charMapView.UnicodeRange = null;
            }
        }

        private void charMapView_SelectedCharactersChanged(object sender, EventArgs e)
        {
            UpdateCurrentCharSetCheckState();
        }

        private void charMapView_MouseOverCharCodeChanged(object sender, EventArgs e)
        {
            // A code of 0 means no character is under the mouse.
            if (charMapView.MouseOverCharCode == 0)
            {
                lblMouseOverCharCode.Text = "()";
            }
            else
            {
                // X04 pads to at least four hex digits: 0x41 shows as U+0041.
                lblMouseOverCharCode.Text =
                    string.Format("U+{0:X04}", charMapView.MouseOverCharCode);
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // btnOk has DialogResult OK, so the form closes after this handler; merging here
            // stores the changes made in the last shown range before the caller reads the
            // selection properties. Cancel skips this merge, but ranges left earlier were already
            // merged.
            SaveCurrentCharSetSelection();
        }
    }
}
