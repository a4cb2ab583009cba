/*
 * Builds bitmap fonts from TrueType files. It scans a folder of .ttf files into families and
 * styles, renders the selected character set with the selected face into one texture, and writes
 * that texture plus a descriptor that lists each character's cell and metrics. GenerateFontBitmap
 * does the core work: RefreshPreview calls it for the on-screen preview after almost every option
 * change, and btnBuildFont_Click calls it again for export. Each call refills the shared
 * fontGlyphs, fontDescChars and metric fields and keeps its Face open, and the XML and PopCap
 * descriptor writers read only those fields, so a generation has to run before a descriptor is
 * written. The character set comes from tbChars and is kept deduplicated and sorted in charset, so
 * its order sets the order of the cells and of the descriptor entries.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Text;

namespace FontBuilder
{
    /// <summary>
    /// The single window of the tool. Rendering options are not copied into fields;
    /// GenerateFontBitmap and the writers read them straight from the controls each time they run,
    /// so a control's current state always decides the output.
    /// </summary>
    public class FormMain : Form
    {
        /// <summary>
        /// Assigning a different Face reference re-renders the preview. Assigning the instance that
        /// is already selected does nothing, so repeated assignments cost nothing.
        /// </summary>
        public Face SelectedFace
        {
            get { return selectedFace; }
            set
            {
                if (selectedFace != value)
                {
                    selectedFace = value;
                    RefreshPreview();
                }
            }
        }

        /// <summary>
        /// Family and style fall back to an empty string while no face is selected, so callers
        /// never receive null.
        /// </summary>
        public string SelectedFamily => selectedFace != null ? selectedFace.Family : "";
        public string SelectedStyle => selectedFace != null ? selectedFace.Style : "";
        /// <summary>
        /// Parses the size box text directly. ValidateParams checks the same text with TryParse and
        /// also requires a value of at least 1.
        /// </summary>
        public int SelectedSize => int.Parse(cboFontSize.Text);
        /// <summary>
        /// Never returns null. It is empty until ValidateCharsetString first fills charset.
        /// </summary>
        public string CharSet => charset != null ? charset : "";

        /// <summary>
        /// The folder path is written as UTF-16 into a buffer the caller supplies as a raw pointer.
        /// The constructor allocates that buffer, reads the result and frees it.
        /// </summary>
        [DllImport("shell32", EntryPoint = "SHGetFolderPath", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        private static extern int SHGetFolderPath(nint hwndOwner, int nFolder, nint hToken, uint dwFlags, nint pszPath);

        /// <summary>
        /// Folder scanned for .ttf files. It is set once from the shell call in the constructor and
        /// again from the folder dialog.
        /// </summary>
        private string fontsDirectory = "";
        /// <summary>
        /// Distinct characters of tbChars in ascending char order, rebuilt by ValidateCharsetString
        /// on every text change.
        /// </summary>
        private string charset;
        private Face selectedFace;

        /// <summary>
        /// Face used by the most recent generation. It stays open so that kerning lookups on
        /// fontGlyphs still work when a descriptor is written later.
        /// </summary>
        private Face fontFace;
        /// <summary>
        /// Parallel to charset and fontDescChars: entry i is the glyph for character i, the
        /// missing-glyph substitute, or null.
        /// </summary>
        private Glyph[] fontGlyphs;
        /// <summary>
        /// Per-character cell, advance and draw offset from the last generation. The descriptor
        /// writers emit it in this order.
        /// </summary>
        private CharDesc[] fontDescChars;
        /// <summary>
        /// Advance of the space character, or 0 when the set has no space or its glyph is null. The
        /// PopCap writer outputs an extra width line only when this is positive.
        /// </summary>
        private int fontSpaceWidth;
        /// <summary>
        /// Largest BearingY among the non-null glyphs. It places the baseline inside every cell.
        /// </summary>
        private int fontMaxGlyphAscent;
        private int fontMaxGlyphDescent;
        /// <summary>
        /// Sum of the largest ascent and the largest descent, so one cell height fits every glyph.
        /// </summary>
        private int fontHeight;
        /// <summary>
        /// Widest cell including the left and right margins and the grid column, counted only for
        /// glyphs of nonzero width. Column layout uses it as the texture width.
        /// </summary>
        private int fontMaxGlyphWidth;

        /// <summary>
        /// Created once and reused, so a character selection made in the dialog is still there when
        /// the dialog opens again.
        /// </summary>
        private FormCharMap formCharMap;

        /// <summary>
        /// One entry per distinct family name, each holding the styles found for it.
        /// LoadFontsThreadProc fills it and FontsLoaded copies it into the family combo box.
        /// </summary>
        public List<FontFamilyInfo> Families = new List<FontFamilyInfo>();

        /// <summary>
        /// Wraps the path of a character-set file so that list controls show only its base name.
        /// </summary>
        public class CharsetPresetInfo
        {
            public string filePath;
            public CharsetPresetInfo(string path)
            {
                filePath = path;
            }
            /// <summary>
            /// Shows the file name without folder or extension, e.g. "sets/latin.txt" is displayed
            /// as "latin".
            /// </summary>
            public override string ToString()
            {
                return Path.GetFileNameWithoutExtension(filePath);
            }
        }

        /// <summary>
        /// Layout of one character as written to the descriptors: width is the glyph advance, rect
        /// is the cell inside the texture without the grid row and column, and offset is how far
        /// the cell is shifted when drawn.
        /// </summary>
        private struct CharDesc
        {
            public char c;
            public int width;
            public Rectangle rect;
            public Point offset;
        }

        /// <summary>
        /// States for ParseLocals when it reads tab-separated lines of id, English text and local
        /// text, of which only the local text is collected.
        /// </summary>
        private enum ParseLocalsState
        {
            SkipId,
            SkipEnglish,
            ScanLocalText,
            SeekNewLine,
        }

        /// <summary>
        /// Resolves the default fonts folder, sets up the output options, then builds the character
        /// set and loads the font list. That order means the first preview already has characters
        /// to render.
        /// </summary>
        public unsafe FormMain()
        {
            InitializeComponent();

            // 1024 bytes hold 512 UTF-16 characters. The string is read up to the first null
            // character the call writes.
            IntPtr foldernamePtr = Marshal.AllocHGlobal(1024);
            SHGetFolderPath(IntPtr.Zero, 0x0014, IntPtr.Zero, 0, foldernamePtr);
            fontsDirectory = new string((char*)foldernamePtr);
            editFontsDirectory.Text = fontsDirectory;
            Marshal.FreeHGlobal(foldernamePtr);

            formCharMap = new FormCharMap();
            // Starts the character box with the map's current selection. That assignment fires
            // tbChars_TextChanged.
            tbChars.Text = formCharMap.SelectedCharacters;

            // Removes the fourth page (index 3) of the tab control, the Effects page, whose
            // controls are all created disabled.
            tabControl1.TabPages.RemoveAt(3);

            cboImageFileFormat.Items.Clear();
            cboImageFileFormat.Items.AddRange(new object[] { ImageFileFormat.PNG, ImageFileFormat.TGA, ImageFileFormat.BMP, ImageFileFormat.JPEG });
            // Selecting PNG fires cboImageFileFormat_SelectedIndexChanged, which replaces the
            // color format items created by the designer with the formats of PNG.
            cboImageFileFormat.SelectedIndex = 0;
            cboSchemeFileFormat.SelectedIndex = 0;
            // Index 1 is UTF-8, the same encoding cboSchemeFileFormat_SelectedIndexChanged chooses
            // for the XML format at index 0.
            cboSchemeEncoding.SelectedIndex = 1;

            ValidateCharsetString();
            LoadFontsList();
        }

        /// <summary>
        /// Disables every tab and shows a placeholder item while the folder is scanned, so no
        /// option can trigger a preview against a half-filled list.
        /// </summary>
        private void LoadFontsList()
        {
            tabControl1.Enabled = false;
            cboFontFamily.Items.Clear();
            cboFontFamily.Items.Add("Loading fonts...");
            cboFontFamily.SelectedIndex = 0;
            // Sorting is switched on before the real items arrive, so families are listed by their
            // display text and not in scan order.
            cboFontFamily.Sorted = true;
            // Called directly, so the scan runs on the calling thread and the window does not
            // respond until it finishes.
            LoadFontsThreadProc(this);
        }

        /// <summary>
        /// Groups every readable .ttf file of the fonts folder by family name and records each file
        /// as one style of its family. A file that fails to open is skipped through the empty
        /// catch.
        /// </summary>
        private static void LoadFontsThreadProc(object objectForm)
        {
            FormMain form = objectForm as FormMain;
            form.Families.Clear();
            // Without a SearchOption only the top folder is searched, and only files matching
            // "*.ttf".
            string[] paths = Directory.GetFiles(form.fontsDirectory, "*.ttf");
            foreach (string path in paths)
            {
                try
                {
                    Face face = new Face(path);
                    try
                    {
                        // Two files with the same family name, such as a regular and a bold file,
                        // end up as two styles under one FontFamilyInfo.
                        FontFamilyInfo family = form.FindFamily(face.Family);
                        if (family == null)
                        {
                            family = new FontFamilyInfo();
                            family.Name = face.Family;
                            form.Families.Add(family);
                        }
                        FontFamilyItem item = new FontFamilyItem();
                        item.Style = face.Style;
                        item.Path = path;
                        family.Items.Add(item);
                    }
                    finally { face?.Dispose(); }
                }
                catch (Exception) { }
            }
            // FontsLoaded touches controls, so it is marshalled to the UI thread when this runs on
            // another thread, and called directly otherwise.
            if (form.InvokeRequired)
                form.Invoke(new MethodInvoker(form.FontsLoaded));
            else
                form.FontsLoaded();
        }

        /// <summary>
        /// Fills the family box from Families, picks a default family, and enables the tabs again.
        /// </summary>
        private void FontsLoaded()
        {
            FontFamilyInfo defaultFamily = null;
            cboFontFamily.Items.Clear();
            foreach (FontFamilyInfo family in Families)
            {
                cboFontFamily.Items.Add(family);
                // One family name, when present, is chosen as the default over the first entry of
                // the sorted list.
                if (family.Name == "Arial Unicode MS")
                    defaultFamily = family;
            }
            // With no families the box is disabled and shows a message, so no face can be
            // selected.
            if (cboFontFamily.Items.Count == 0)
            {
                cboFontFamily.Enabled = false;
                cboFontFamily.Items.Add("No TrueType fonts");
                cboFontFamily.SelectedIndex = 0;
            }
            else
            {
                cboFontFamily.Enabled = true;
                // Setting the selection fires cboFontFamily_SelectedIndexChanged, which fills the
                // styles and, through cboFontStyle_SelectedIndexChanged, renders the first
                // preview.
                if (defaultFamily != null)
                    cboFontFamily.SelectedItem = defaultFamily;
                else
                    cboFontFamily.SelectedIndex = 0;
                // Index 5 of the designer's size list is "14".
                cboFontSize.SelectedIndex = 5;
            }
            tabControl1.Enabled = true;
        }

        /// <summary>
        /// Turns the raw text into a set: duplicates are dropped and the characters are sorted by
        /// code, e.g. "bca a" becomes " abc" with the space first. Newlines and other control
        /// characters stay in the set.
        /// </summary>
        private void ValidateCharsetString()
        {
            List<char> chars = new List<char>(256);
            string text = tbChars.Text;
            for (int i = 0; i < text.Length; ++i)
            {
                char ch = text[i];
                if (!chars.Contains(ch)) chars.Add(ch);
            }
            // Chars compare by numeric code, so the texture cells and descriptor entries follow
            // code order and not the order they were typed in.
            chars.Sort();
            charset = new string(chars.ToArray());
        }

        /// <summary>
        /// Linear search by exact, case-sensitive name. Returns null when the family is not yet in
        /// Families.
        /// </summary>
        private FontFamilyInfo FindFamily(string name)
        {
            foreach (FontFamilyInfo family in Families)
            {
                if (family.Name == name)
                    return family;
            }
            return null;
        }

        private static void RefreshPreviewThreadProc(object obj)
        {
        }

        /// <summary>
        /// Re-renders the preview texture from the current options, or shows a red crossed
        /// placeholder when the options cannot produce one.
        /// </summary>
        private void RefreshPreview()
        {
            // The image file name follows the font family, style and size even when the options
            // are invalid.
            UpdateImageFileName();
            Bitmap bmp = null;
            if (ValidateParams() && cboFontStyle.SelectedItem != null)
            {
                // preview = true lets GenerateFontBitmap leave out the grid pass unless Draw Grid
                // is on.
                bmp = GenerateFontBitmap(((FontFamilyItem)cboFontStyle.SelectedItem).Path, CharSet, true);
            }
            // Build Font is enabled only after a texture was produced, so an export never starts
            // from invalid options.
            btnMakeFont.Enabled = bmp != null;
            if (bmp == null)
            {
                bmp = new Bitmap(256, 256);
                using (Graphics graphics = Graphics.FromImage(bmp))
                {
                    graphics.Clear(Color.FromArgb(0));
                    graphics.DrawRectangle(Pens.Red, 0, 0, 255, 255);
                    graphics.DrawLine(Pens.Red, 0, 0, 255, 255);
                    graphics.DrawLine(Pens.Red, 0, 255, 255, 0);
                }
            }
            // The old image is disposed only after the picture box holds the new one, so the
            // control never paints a disposed bitmap.
            Image img = picboxPreview.Image;
            picboxPreview.Image = bmp;
            if (img != null) img.Dispose();
        }

        /// <summary>
        /// Requires a selected family, a size that parses as an integer of at least 1, and font and
        /// grid colors whose RGB parts differ.
        /// </summary>
        private bool ValidateParams()
        {
            if (cboFontFamily.SelectedIndex == -1)
                return false;
            int size = 0;
            if (!int.TryParse(cboFontSize.Text, out size) || size < 1)
                return false;
            Color cFont = lblFontColor.BackColor;
            Color cGrid = lblGridColor.BackColor;
            // Alpha is masked off, so opaque white and semi-transparent white count as equal, and
            // a grid in the font color would be indistinguishable from the glyphs.
            if ((cFont.ToArgb() & 0x00FFFFFF) == (cGrid.ToArgb() & 0x00FFFFFF))
                return false;
            return true;
        }

        /// <summary>
        /// Renders chars with the face at path into one ARGB texture and records each character's
        /// cell in fontDescChars. It first measures every glyph, then chooses cell positions by the
        /// selected layout (row, column or box), draws the glyphs, and finally, when needed, writes
        /// grid lines straight into the pixel memory.
        /// </summary>
        private unsafe Bitmap GenerateFontBitmap(string path, string chars, bool preview)
        {
            // gridSize is 1 when either the grid or the one-pixel separator is on. It reserves one
            // extra column to the right of each cell and one row above it.
            int gridSize = ((chkGrid.Checked || chkOnePixelSeparator.Checked) ? 1 : 0);
            Bitmap bmp = null;
            int leftMargin = (int)spnMarginLeft.Value;
            int rightMargin = (int)spnMarginRight.Value;
            int topMargin = (int)spnMarginTop.Value;
            int bottomMargin = (int)spnMarginBottom.Value;
            int count = chars.Length;
            // glyphWidths[i] == 0 marks a character that gets no cell, either because its glyph is
            // empty or because it has no glyph and no substitute.
            int[] glyphWidths = new int[count];
            // fontDescChars and fontGlyphs are replaced before any work, so a descriptor written
            // afterwards always describes this generation.
            fontDescChars = new CharDesc[count];
            fontGlyphs = new Glyph[count];
            Size textureSize = new Size();
            Point[] points = new Point[count];
            int cellHeight = 0;
            fontSpaceWidth = 0;
            // The face lives as long as fontGlyphs, whose kerning the descriptor writers read, and
            // is released when the next generation replaces them.
            fontFace?.Dispose();
            Face face = fontFace = new Face(path);
            {
                // Parsed as float, while ValidateParams only accepted integer text, so sizes like
                // "14" arrive as 14.0.
                face.Size = float.Parse(cboFontSize.Text);
                // The scale boxes hold percent: 150 becomes a factor of 1.5.
                face.ScaleX = (float)spnScaleX.Value / 100f;
                face.ScaleY = (float)spnScaleY.Value / 100f;
                face.RenderMode = chkSmoothing.Checked ? GlyphRenderMode.Normal : GlyphRenderMode.Mono;
                face.IsUsingFreeTypeAutohinting = chkFreeTypeAutohinting.Checked;
                if (chkFauxItalic.Checked)
                {
                    face.Deflection = 10.0f;
                }
                if (chkFauxBold.Checked)
                {
                    // Faux bold thickens in proportion to the face height read after the size was
                    // set, e.g. a height of 20 gives 0.6.
                    face.Thickening = 0.03f * face.Height;
                }
                fontMaxGlyphAscent = 0;
                fontMaxGlyphDescent = 0;
                fontMaxGlyphWidth = 0;
                Glyph missingGlyph = null;
                // The missing-glyph substitute is the first character after '@' that GetNextChar
                // yields with a nonzero width and height. Its box is drawn wherever the font has
                // no glyph.
                if (chkShowMissingGlyphs.Checked)
                {
                    char chMiss = face.GetNextChar('@');
                    while (chMiss != 0)
                    {
                        Glyph gMiss = face.GetGlyph(chMiss);
                        if (gMiss.Width > 0 && gMiss.Height > 0)
                        {
                            missingGlyph = gMiss;
                            break;
                        }
                        chMiss = face.GetNextChar(chMiss);
                    }
                }
                int totalWidth = 0;
                int i;
                for (i = 0; i < count; ++i)
                {
                    fontGlyphs[i] = face.GetGlyph(chars[i]);
                    if (fontGlyphs[i] == null)
                    {
                        fontGlyphs[i] = missingGlyph;
                    }
                    if (fontGlyphs[i] != null)
                    {
                        glyphWidths[i] = fontGlyphs[i].Width;
                        // Cell width is left margin + glyph width + right margin + grid column,
                        // e.g. 1 + 9 + 1 + 1 = 12.
                        int glwidth = leftMargin + fontGlyphs[i].Width + rightMargin + gridSize;
                        // Glyphs with zero width, such as a space, take no room in the texture but
                        // still add their advance, ascent and descent.
                        if (glyphWidths[i] > 0)
                        {
                            totalWidth += glwidth;
                            if (glwidth > fontMaxGlyphWidth)
                                fontMaxGlyphWidth = glwidth;
                        }
                        fontDescChars[i].c = chars[i];
                        fontDescChars[i].width = fontGlyphs[i].Advance;
                        // Shifts the drawing position so that the left margin is left out, e.g.
                        // BearingX 2 with margin 1 gives an offset of 1.
                        fontDescChars[i].offset.X = glyphWidths[i] > 0 ? fontGlyphs[i].BearingX - leftMargin : 0;
                        int glyphAscent = fontGlyphs[i].BearingY;
                        // Descent is the part below the baseline, e.g. BearingY 10 and Height 14
                        // give ascent 10 and descent 4.
                        int glyphDescent = fontGlyphs[i].Height - glyphAscent;
                        if (glyphAscent > fontMaxGlyphAscent) fontMaxGlyphAscent = glyphAscent;
                        if (glyphDescent > fontMaxGlyphDescent) fontMaxGlyphDescent = glyphDescent;
                        // The set holds each character once, so at most one space sets the width.
                        if (chars[i] == ' ') fontSpaceWidth = fontGlyphs[i].Advance;
                    }
                    else
                    {
                        // Without a glyph or substitute the character keeps its code but gets zero
                        // width and no cell.
                        glyphWidths[i] = 0;
                        fontDescChars[i].c = chars[i];
                        fontDescChars[i].width = 0;
                        fontDescChars[i].offset.X = 0;
                        continue;
                    }
                }
                fontHeight = fontMaxGlyphAscent + fontMaxGlyphDescent;
                // Every cell row has the same height: top margin + fontHeight + bottom margin +
                // grid row.
                cellHeight = topMargin + fontHeight + bottomMargin + gridSize;
                // Row layout: all cells sit side by side in one row of height cellHeight, in
                // charset order.
                if (radLayoutX.Checked)
                {
                    textureSize.Width = totalWidth;
                    textureSize.Height = cellHeight;
                    Point pt = new Point();
                    for (i = 0; i < count; ++i)
                    {
                        if (glyphWidths[i] != 0)
                        {
                            int boxWidth = leftMargin + glyphWidths[i] + rightMargin + gridSize;
                            if (pt.X + boxWidth > textureSize.Width)
                                textureSize.Width = pt.X + boxWidth;
                            points[i] = pt;
                            pt.X += boxWidth;
                        }
                    }

                }
                else if (radLayoutY.Checked)
                {
                    // Column layout: one cell per row, stacked at multiples of cellHeight, with
                    // the texture as wide as the widest cell.
                    textureSize.Width = fontMaxGlyphWidth;
                    Point pt = new Point();
                    for (i = 0; i < count; ++i)
                    {
                        if (glyphWidths[i] != 0)
                        {
                            points[i] = pt;
                            pt.Y += cellHeight;
                        }
                    }
                    textureSize.Height = pt.Y;
                }
                else
                {
                    // Box layout starts from a square whose area equals the total cell area, e.g.
                    // totalWidth 1000 and cellHeight 20 give area 20000 and a side of 141.
                    int totalArea = totalWidth * cellHeight;
                    int atlasSide = (int)Math.Floor(Math.Sqrt(totalArea));
                    textureSize.Width = textureSize.Height = atlasSide;

                    if (chkPow2Width.Checked)
                    {
                        // Rounds the width up to a power of two, e.g. 141 becomes 256, and the
                        // height then keeps roughly the same area: 20000 / 256 = 78.
                        textureSize.Width = 1 << (int)Math.Ceiling(Math.Log10(textureSize.Width) / Math.Log10(2));
                        // Next pow2 > Sqrt should decrease x2 from totalArea
                        textureSize.Height = totalArea / textureSize.Width;
                    }

                    if (chkPow2Height.Checked)
                        textureSize.Height = 1 << (int)Math.Round(Math.Log10(textureSize.Height) / Math.Log10(2));
                    else
                        textureSize.Height = cellHeight * (int)Math.Ceiling((double)textureSize.Height / cellHeight);


                    // Step for widening the texture without Pow2 Width: half the widest cell, or 2
                    // when that cell is narrower than 2 pixels, e.g. 15 gives 7.
                    int cntColumnsMin = (fontMaxGlyphWidth >= 2) ? fontMaxGlyphWidth / 2 : 2;
                    int helpWidth = 0;
                    // Packs the cells left to right into rows. If a cell does not fit below the
                    // last row, it grows the smaller dimension and packs everything again from the
                    // start.
                    while (true)
                    {
                        Point pt = new Point();
                        bool outOfSpace = false;
                        helpWidth = 0;
                        for (i = 0; i < count; ++i)
                        {
                            if (glyphWidths[i] != 0)
                            {
                                int boxWidth = leftMargin + glyphWidths[i] + rightMargin + gridSize;
                                // The >= test also wraps a cell that would end exactly at the
                                // right edge. A cell wider than the texture still goes alone at
                                // the start of a new row.
                                if (pt.X + boxWidth >= textureSize.Width)
                                {
                                    pt.X = 0;
                                    pt.Y += cellHeight;
                                }
                                if (pt.Y + cellHeight > textureSize.Height)
                                {
                                    outOfSpace = true;
                                    break;
                                }
                                points[i] = pt;
                                pt.X += boxWidth;

                                // helpWidth records the farthest right edge used, so the texture
                                // can later be cut to the width actually filled.
                                if (pt.X > helpWidth)
                                    helpWidth = pt.X;
                            }
                        }
                        if (outOfSpace == false)
                            break;

                        // increase texture size
                        if (textureSize.Width > textureSize.Height)
                        {
                            if (chkPow2Height.Checked)
                                textureSize.Height *= 2;
                            else
                                textureSize.Height += cellHeight;
                        }
                        else
                        {
                            if (chkPow2Width.Checked == true)
                                textureSize.Width *= 2;
                            else
                                textureSize.Width += cntColumnsMin;
                        }
                    }
                    // Drops the unused columns on the right. The power-of-two rounding below may
                    // widen the texture again.
                    textureSize.Width = helpWidth;
                }
                // Applies to every layout: ceiling rounding to a power of two, e.g. a width of 300
                // becomes 512.
                if (chkPow2Width.Checked)
                    textureSize.Width = 1 << (int)Math.Ceiling(Math.Log10(textureSize.Width) / Math.Log10(2));
                if (chkPow2Height.Checked)
                    textureSize.Height = 1 << (int)Math.Ceiling(Math.Log10(textureSize.Height) / Math.Log10(2));

                // Keeps the Bitmap size positive, e.g. a row layout whose characters all have zero
                // width would give a width of 0.
                if (textureSize.Width < 1)
                    textureSize.Width = 1;
                if (textureSize.Height < 1)
                    textureSize.Height = 1;

                // Outline pen for substitute boxes, in the font color.
                Pen pen = new Pen(lblFontColor.BackColor);

                // The caption shows the texture size for both preview and export calls.
                groupBoxPreview.Text = string.Format("Preview ({0} x {1})", textureSize.Width, textureSize.Height);

                bmp = new Bitmap(textureSize.Width, textureSize.Height, PixelFormat.Format32bppArgb);

                Graphics graphics = Graphics.FromImage(bmp);
                try
                {
                    // Clears to the font color at zero alpha, so every pixel no glyph covers
                    // carries the font's RGB with full transparency.
                    Color colorTransparent = Color.FromArgb(0, lblFontColor.BackColor);
                    graphics.Clear(colorTransparent);
                    // The glyphs are blended over the cleared background; the cells never overlap,
                    // so each keeps its own pixels.

                    for (i = 0; i < count; ++i)
                    {
                        if (glyphWidths[i] > 0)
                        {
                            fontDescChars[i].rect.X = points[i].X;
                            // The cell starts gridSize rows below its layout point, leaving the
                            // row above it for the horizontal grid line.
                            fontDescChars[i].rect.Y = points[i].Y + gridSize;
                            fontDescChars[i].rect.Width = leftMargin + glyphWidths[i] + rightMargin;
                            fontDescChars[i].rect.Height = topMargin + fontHeight + bottomMargin;
                            // A negative Y offset equal to the top margin takes the top padding
                            // back out when the cell is drawn.
                            fontDescChars[i].offset.Y = -topMargin;
                        }
                        else
                        {
                            fontDescChars[i].rect.X = 0;
                            fontDescChars[i].rect.Y = 0;
                            fontDescChars[i].rect.Width = 0;
                            fontDescChars[i].rect.Height = 0;
                            fontDescChars[i].offset.Y = 0;
                            continue;
                        }
                        if (fontGlyphs[i] != null)
                        {
                            // Characters that use the substitute get only an outline of its size,
                            // not its image, so they stand out in the texture.
                            if (fontGlyphs[i] == missingGlyph)
                            {
                                graphics.DrawRectangle(pen,
                                    fontDescChars[i].rect.X + leftMargin,
                                    fontDescChars[i].rect.Y + topMargin + fontMaxGlyphAscent - fontGlyphs[i].BearingY,
                                    missingGlyph.Width - 1,
                                    missingGlyph.Height - 1);
                            }
                            else
                            {
                                // The glyph image is requested already colored in the font color.
                                // A null image leaves the cell empty.
                                var img = fontGlyphs[i].GetImage(lblFontColor.BackColor);
                                if (img != null)
                                    graphics.DrawImage(img,
                                        fontDescChars[i].rect.X + leftMargin,
                                        fontDescChars[i].rect.Y + topMargin + fontMaxGlyphAscent - fontGlyphs[i].BearingY);
                            }
                        }
                    }
                }
                finally { graphics?.Dispose(); pen.Dispose(); }
            }
            // Without the grid, the preview can return the bitmap as drawn. Exported images go
            // through the grid pass only when a separator or the grid reserves space for it.
            if ((preview && !chkGrid.Checked) || gridSize == 0)
            {
                return bmp;
            }
            // Direct pixel writes need the bitmap locked in the same 32-bit ARGB format it was
            // created with.
            BitmapData bits = bmp.LockBits(new Rectangle(0, 0, textureSize.Width, textureSize.Height),
                ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            // The preview always shows an opaque grid. An exported grid keeps the grid color in
            // RGB but has alpha 0 unless Grid in Alpha Channel is checked.
            uint colorGrid = (uint)Color.FromArgb(preview || chkGridInAlphaChannel.Checked ? 255 : 0, lblGridColor.BackColor).ToArgb();
            // Stride / 4 is the number of 32-bit pixels from one row to the next.
            int BitmapWidthWithPadding = bits.Stride / 4;
            int offsetToGrid = cellHeight * BitmapWidthWithPadding;
            // The pointer starts one cell row above the pixel data, so the first row change moves
            // it onto row 0. It is only read after that first move.
            uint* p32 = (uint*)((int*)bits.Scan0.ToPointer() - offsetToGrid);
            int maxYPoint2 = -1;
            for (int i = 0; i < count; ++i)
            {
                // Y is never smaller than in earlier cells, so a larger Y means a new cell row
                // begins. p32 then moves one cellHeight down to the row reserved for that row's
                // horizontal line.
                if (maxYPoint2 < points[i].Y)
                {
                    maxYPoint2 = points[i].Y;
                    p32 += offsetToGrid;
                    uint* p32h = p32;
                    // The horizontal line spans the full texture width, including columns right of
                    // the last cell.
                    int countHorizontalGridPixels = textureSize.Width;
                    while (countHorizontalGridPixels > 0)
                    {
                        *p32h = colorGrid;
                        countHorizontalGridPixels--;
                        p32h++;
                    }
                }
                if (glyphWidths[i] > 0)
                {
                    // Goes one row below the horizontal line, to the column just after the cell's
                    // right margin: the grid column included in every box width.
                    int offsetToVerticalGridLine = BitmapWidthWithPadding + points[i].X + leftMargin + glyphWidths[i] + rightMargin;
                    uint* p32v = p32 + offsetToVerticalGridLine;


                    // cellHeight - 1 pixels reach down to the next row's horizontal line without
                    // drawing over it.
                    int verticalGridPixels = cellHeight - 1;
                    while (verticalGridPixels > 0)
                    {
                        *p32v = colorGrid;
                        verticalGridPixels--;
                        p32v += BitmapWidthWithPadding;
                    }
                }
            }
            bmp.UnlockBits(bits);
            return bmp;
        }

        /// <summary>
        /// Collects into sChars the distinct printable characters of the third tab-separated field
        /// of each line, e.g. "7\tHello\tHallo\r\n" adds H, a, l and o unless they are already
        /// present.
        /// </summary>
        private void ParseLocals(ref string sChars, StreamReader file)
        {
            ParseLocalsState state = ParseLocalsState.SkipId;
            int i = file.Read();
            while ((i = file.Read()) != -1)
            {
                switch (state)
                {
                    case ParseLocalsState.SkipId:
                        switch (i)
                        {
                            case 0x0009:
                                state = ParseLocalsState.SkipEnglish;
                                break;
                            // A '/' in the first field turns the whole line into a comment,
                            // skipped up to its line feed.
                            case 0x002F:
                                state = ParseLocalsState.SeekNewLine;
                                break;
                        }
                        break;
                    case ParseLocalsState.SkipEnglish:
                        switch (i)
                        {
                            case 0x0009:
                                state = ParseLocalsState.ScanLocalText;
                                break;
                            case 0x000A:
                                state = ParseLocalsState.SkipId;
                                break;
                        }
                        break;
                    case ParseLocalsState.ScanLocalText:
                        switch (i)
                        {
                            // A tab or carriage return ends the local text. A line feed without a
                            // carriage return goes straight to the next line.
                            case 0x0009:
                            case 0x000D:
                                state = ParseLocalsState.SeekNewLine;
                                break;
                            case 0x000A:
                                state = ParseLocalsState.SkipId;
                                break;
                            default:
                                // Control characters are ignored. A printable one is added only if
                                // it is not already in sChars, so characters keep the order of
                                // their first appearance.
                                if (!char.IsControl((char)i))
                                {
                                    bool dupe = false;
                                    foreach (char j in sChars)
                                    {
                                        if (i == j)
                                        {
                                            dupe = true;
                                            break;
                                        }
                                    }
                                    if (!dupe)
                                        sChars += ((char)i).ToString();
                                }
                                break;
                        }
                        break;
                    case ParseLocalsState.SeekNewLine:
                        if (i == 0x000A)
                            state = ParseLocalsState.SkipId;
                        break;
                }
            }
            return;
        }
        /// <summary>
        /// Event-handler form of RefreshPreview, wired by InitializeComponent to most option
        /// controls.
        /// </summary>
        private void RefreshPreview(object sender, EventArgs e)
        {
            RefreshPreview();
        }

        /// <summary>
        /// Writes bmp as an uncompressed TGA: 32-bit BGRA by default, 24-bit BGR for
        /// Format24bppRgb, or 8-bit grayscale holding the alpha channel for Format8bppIndexed.
        /// Returns false only when the user cancels a failed file open.
        /// </summary>
        private bool SaveImageAsTga(Bitmap bmp, string sFileName, PixelFormat pixelFormat)
        {
            FileStream fileStream = null;
            // Keeps trying to create the file until it opens or the user presses Cancel.
            while (fileStream == null)
            {
                try
                {
                    fileStream = new FileStream(sFileName,
                        FileMode.Create, FileAccess.Write);
                }
                catch
                {
                    DialogResult r = MessageBox.Show("Cannot create or rewrite font image file:\n\n'" + sFileName + "'.\n\nRetry?",
                        "Can't write file",
                        MessageBoxButtons.RetryCancel,
                        MessageBoxIcon.Error);
                    if (r == DialogResult.Cancel)
                        return false;
                }
            }
            BinaryWriter writer = new BinaryWriter(fileStream);
            // Any other pixel format, including 32-bit RGB without alpha, falls through to 32-bit
            // true color (image type 2).
            byte imageType = 2;
            byte pixelSize = 32;
            switch (pixelFormat)
            {
                case PixelFormat.Format24bppRgb:
                    imageType = 2;
                    pixelSize = 24;
                    break;
                case PixelFormat.Format8bppIndexed:
                    imageType = 3;
                    pixelSize = 8;
                    break;
                default:
                    break;
            }
            // The 18-byte header has no ID field and no color map. ImageDescriptor 0 declares a
            // bottom-left origin, which is why rows are written from the bottom up.
            writer.Write((Byte)0);     // IDLength
            writer.Write((Byte)0);     // ColorMapType
            writer.Write(imageType); // ImageType
            writer.Write((UInt16)0);   // FirstEntryIndex
            writer.Write((UInt16)0);   // ColorMapLength
            writer.Write((Byte)0);     // ColorMapEntrySize
            writer.Write((UInt16)0);   // OriginX
            writer.Write((UInt16)0);   // OriginY
            writer.Write((UInt16)bmp.Width); // Width
            writer.Write((UInt16)bmp.Height); // Height
            writer.Write(pixelSize);   // PixelDepth
            writer.Write((Byte)0);     // ImageDescriptor
            for (int y = bmp.Height - 1; y >= 0; --y)
            {
                if (imageType == 2)
                {
                    if (pixelSize == 32)
                    {
                        for (int x = 0; x < bmp.Width; ++x)
                        {
                            Color c = bmp.GetPixel(x, y);
                            // BinaryWriter writes the ARGB integer little-endian, giving bytes B,
                            // G, R, A, the order TGA expects for 32-bit pixels.
                            writer.Write(c.ToArgb());
                        }
                    }
                    else if (pixelSize == 24)
                    {
                        for (int x = 0; x < bmp.Width; ++x)
                        {
                            Color c = bmp.GetPixel(x, y);
                            writer.Write(c.B);
                            writer.Write(c.G);
                            writer.Write(c.R);
                        }
                    }
                }
                else if (imageType == 3)
                {
                    for (int x = 0; x < bmp.Width; ++x)
                    {
                        Color c = bmp.GetPixel(x, y);
                        // Image type 3 is grayscale. The glyph coverage stored in alpha becomes
                        // the gray level.
                        writer.Write(c.A);
                    }
                }
            }
            writer.Close();
            fileStream.Close();
            return true;
        }

        /// <summary>
        /// Writes the XML descriptor: a Font element with the font settings, one Char element per
        /// charset entry, then one Kerning element per glyph pair with a nonzero kerning. If the
        /// file cannot be created and the user cancels, nothing is written.
        /// </summary>
        private void WriteBeltaNoDescriptor(string fileName, Encoding encoding)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Encoding = encoding;
            settings.Indent = true;
            XmlWriter xmlDoc = null;
            while (xmlDoc == null)
            {
                try
                {
                    xmlDoc = XmlWriter.Create(fileName, settings);
                }
                catch
                {
                    DialogResult r = MessageBox.Show("Cannot create or rewrite font description file:\n\n'" + fileName + "'.\n\nRetry?",
                        "Can't write file",
                        MessageBoxButtons.RetryCancel,
                        MessageBoxIcon.Error);
                    if (r == DialogResult.Cancel)
                        return;
                }
            }

            xmlDoc.WriteStartElement("Font");
            xmlDoc.WriteAttributeString("family", cboFontFamily.Text);
            xmlDoc.WriteAttributeString("style", cboFontStyle.Text);
            xmlDoc.WriteAttributeString("size", cboFontSize.Text);
            // Height is fontHeight from the last generation, without margins or grid.
            xmlDoc.WriteAttributeString("height", fontHeight.ToString());
            // Spacing attributes appear only when they are nonzero, so readers have to treat a
            // missing attribute as 0.
            if (spnCharSpacing.Value != 0)
                xmlDoc.WriteAttributeString("spacing", spnCharSpacing.Value.ToString());
            if (spnLineSpacing.Value != 0)
                xmlDoc.WriteAttributeString("linespacing", spnLineSpacing.Value.ToString());
            for (int i = 0; i < fontDescChars.Length; ++i)
            {
                xmlDoc.WriteStartElement("Char");
                // An EncoderFallbackException from writing the code is caught, so the element and
                // its remaining attributes are still written.
                try
                {
                    xmlDoc.WriteAttributeString("code", fontDescChars[i].c.ToString());
                }
                catch (EncoderFallbackException) { }
                xmlDoc.WriteAttributeString("width", fontDescChars[i].width.ToString());
                // Rect is written as "X Y Width Height", e.g. "12 1 11 18". Characters without a
                // cell give "0 0 0 0".
                string rt = string.Format("{0} {1} {2} {3}",
                    fontDescChars[i].rect.X,
                    fontDescChars[i].rect.Y,
                    fontDescChars[i].rect.Width,
                    fontDescChars[i].rect.Height);
                xmlDoc.WriteAttributeString("rect", rt);
                string of = string.Format("{0} {1}",
                    fontDescChars[i].offset.X,
                    fontDescChars[i].offset.Y);
                xmlDoc.WriteAttributeString("offset", of);

                xmlDoc.WriteEndElement();
            }
            // Checks every ordered pair of non-null glyphs, so n glyphs cost n × (n − 1) kerning
            // lookups on the Face kept open from the last generation.
            foreach (Glyph left in fontGlyphs)
            {
                if (left != null)
                {
                    foreach (Glyph right in fontGlyphs)
                    {
                        // Pairs are compared by reference, so a character is never paired with
                        // itself, and characters that share the missing-glyph substitute are never
                        // paired with one another.
                        if (right != null && left != right)
                        {
                            int kernOfs = left.GetKerning(right);
                            if (kernOfs != 0)
                            {
                                xmlDoc.WriteStartElement("Kerning");
                                // The pair attribute is the two characters joined, e.g. "AV".
                                xmlDoc.WriteAttributeString("pair", left.Char.ToString() + right.Char.ToString());
                                xmlDoc.WriteAttributeString("offset", kernOfs.ToString());
                                xmlDoc.WriteEndElement();
                            }
                        }
                    }
                }
            }
            xmlDoc.WriteEndElement();
            xmlDoc.Close();
        }

        /// <summary>
        /// Writes a PopCap text descriptor: four parallel Define lists (characters, widths, rects,
        /// offsets) in charset order, then layer commands that tie them to the image file name.
        /// </summary>
        private void WritePopCapDescriptor(string fileName, Encoding encoding)
        {
            using (StreamWriter writer = new StreamWriter(fileName, false, encoding))
            {
                writer.Write("Define CharList");
                for (int i = 0; i < fontDescChars.Length; ++i)
                {
                    // Sixteen entries per line. The first line opens the list with " ( " and later
                    // lines are indented three spaces.
                    if ((i % 16) == 0)
                    {
                        writer.WriteLine();
                        writer.Write((i == 0) ? " ( " : "   ");
                    }
                    switch (fontDescChars[i].c)
                    {
                        // A single quote is written inside double quotes and a backslash as an
                        // escaped pair, while every other character goes between single quotes.
                        case '\'':
                            writer.Write("\"'\"");
                            break;
                        case '\\':
                            writer.Write("'\\\\'");
                            break;
                        default:
                            writer.Write('\'');
                            writer.Write(fontDescChars[i].c);
                            writer.Write('\'');
                            break;
                    }
                    // The last entry closes the list with ");" and a blank line, and every other
                    // entry is followed by ", ".
                    if (i == fontDescChars.Length - 1)
                    {
                        writer.WriteLine(");");
                        writer.WriteLine();
                    }
                    else
                        writer.Write(", ");
                }

                writer.Write("Define WidthList");
                for (int i = 0; i < fontDescChars.Length; ++i)
                {
                    if ((i % 16) == 0)
                    {
                        writer.WriteLine();
                        writer.Write((i == 0) ? " ( " : "   ");
                    }
                    // Widths are padded to three characters so the columns line up.
                    writer.Write("{0,3}", fontDescChars[i].width);
                    if (i == fontDescChars.Length - 1)
                    {
                        writer.WriteLine(");");
                        writer.WriteLine();
                    }
                    else
                        writer.Write(", ");
                }

                writer.Write("Define RectList");
                for (int i = 0; i < fontDescChars.Length; ++i)
                {
                    // Rects are longer, so four go on one line, e.g. "(  12,  1, 11, 18)".
                    if ((i % 4) == 0)
                    {
                        writer.WriteLine();
                        writer.Write((i == 0) ? " ( " : "   ");
                    }
                    Rectangle rect = fontDescChars[i].rect;
                    writer.Write("( {0,3},{1,3},{2,3},{3,3})", rect.X, rect.Y, rect.Width, rect.Height);
                    if (i == fontDescChars.Length - 1)
                    {
                        writer.WriteLine(");");
                        writer.WriteLine();
                    }
                    else
                        writer.Write(", ");
                }

                writer.Write("Define OffsetList");
                for (int i = 0; i < fontDescChars.Length; ++i)
                {
                    // Offsets go eight to a line, as "(dx,dy)".
                    if ((i % 8) == 0)
                    {
                        writer.WriteLine();
                        writer.Write((i == 0) ? " ( " : "   ");
                    }
                    Point point = fontDescChars[i].offset;
                    writer.Write("({0,2},{1,2})", point.X, point.Y);
                    if (i == fontDescChars.Length - 1)
                    {
                        writer.WriteLine(");");
                        writer.WriteLine();
                    }
                    else
                        writer.Write(", ");
                }
                int topMargin = (int)spnMarginTop.Value;
                writer.WriteLine("CreateLayer               Main;");
                writer.WriteLine("LayerSetImage             Main '" + editImageTitle.Text + "';");
                // The ascent includes the top margin, because the cells in the texture start with
                // that padding.
                writer.WriteLine("LayerSetAscent            Main " + (fontMaxGlyphAscent + topMargin).ToString() + ";");
                writer.WriteLine("LayerSetCharWidths        Main CharList WidthList;");
                // Sets the space width separately, since a space has no cell in the texture and
                // would otherwise only appear in the width list.
                if (fontSpaceWidth > 0)
                    writer.WriteLine("LayerSetCharWidths        Main (' ') (" + fontSpaceWidth.ToString() + ");");
                writer.WriteLine("LayerSetImageMap          Main CharList RectList;");
                writer.WriteLine("LayerSetCharOffsets       Main CharList OffsetList;");
                writer.WriteLine("LayerSetAscentPadding     Main " + topMargin.ToString() + ";");
                writer.WriteLine("LayerSetLineSpacingOffset Main " + spnLineSpacing.Value.ToString() + ";");
                writer.WriteLine("LayerSetPointSize         Main " + cboFontSize.Text + ";");
                writer.WriteLine("");
                writer.WriteLine("SetDefaultPointSize  " + cboFontSize.Text + ";");
                writer.Close();
            }
        }

        /// <summary>
        /// Set when the image title changes, through editImageTitle_TextChanged. While it is set,
        /// UpdateImageFileName leaves the title alone.
        /// </summary>
        bool imageFileNameTextChanged;

        /// <summary>
        /// Fills the image title from family, style and size with the spaces removed, e.g. "My
        /// Font", "Bold", "12" give "MyFontBold12". A "regular" style in any letter case is left
        /// out.
        /// </summary>
        private void UpdateImageFileName()
        {
            if (imageFileNameTextChanged)
                return;
            string fileName = cboFontFamily.Text;
            if (string.Compare(cboFontStyle.Text, "regular", true) != 0)
                fileName += cboFontStyle.Text;
            fileName += cboFontSize.Text;
            if (fileName != null && fileName.Length > 0)
            {
                int i = 0;
                // Removes spaces in place: i only advances when no character was removed, so runs
                // of spaces are fully dropped.
                while (i < fileName.Length)
                {
                    if (fileName[i] == ' ')
                        fileName = fileName.Remove(i, 1);
                    else
                        ++i;
                }
            }
            editImageTitle.Text = fileName;
            // Assigning the text above fired editImageTitle_TextChanged and set the flag. Clearing
            // it again keeps the title following the font instead of being treated as a user edit.
            imageFileNameTextChanged = false;
        }

        /// <summary>
        /// Set once the scheme title changes for any reason other than being copied from the image
        /// title, after which the copying stops.
        /// </summary>
        bool schemeFileNameTextChanged;

        /// <summary>
        /// Centers the preview picture in the panel when it is smaller than the visible area and
        /// pins it to the top-left corner otherwise, so scrolling covers the whole picture.
        /// </summary>
        private void CenterPreview()
        {
            // Scroll is reset first because Left and Top are set relative to the scrolled view.
            panPreview.AutoScrollPosition = new Point(0, 0);
            if (panPreview.ClientSize.Width > picboxPreview.Width)
                picboxPreview.Left = (panPreview.ClientSize.Width - picboxPreview.Width) / 2;
            else
                picboxPreview.Left = 0;
            if (panPreview.ClientSize.Height > picboxPreview.Height)
                picboxPreview.Top = (panPreview.ClientSize.Height - picboxPreview.Height) / 2;
            else
                picboxPreview.Top = 0;
        }

        private void picboxPreview_Resize(object sender, EventArgs e)
        {
            CenterPreview();
        }

        private void panPreview_Resize(object sender, EventArgs e)
        {
            CenterPreview();
        }

        /// <summary>
        /// Exports the selected face: an image when Image is checked, then a descriptor when
        /// Descriptor is checked. Both use the settings in the controls at the time of the click.
        /// </summary>
        private void btnBuildFont_Click(object sender, EventArgs e)
        {
            FontFamilyItem item = (FontFamilyItem)cboFontStyle.SelectedItem;
            if (item == null)
                return;
            if (chkImage.Checked)
            {
                // Generates again with preview = false, so the grid pass also runs for the
                // one-pixel separator, with the exported grid alpha. This also refreshes the data
                // the descriptor reads next.
                using (Bitmap bmp = GenerateFontBitmap(item.Path, CharSet, false))
                {
                    if (bmp != null)
                    {
                        string sExt = ".png";
                        ImageFormat imgFormat = ImageFormat.Png;
                        // Index 0 is PNG, the default. TGA does not use imgFormat because
                        // SaveImageAsTga writes that file itself.
                        switch (cboImageFileFormat.SelectedIndex)
                        {
                            case 1:
                                sExt = ".tga";
                                break;
                            case 2:
                                sExt = ".bmp";
                                imgFormat = ImageFormat.Bmp;
                                break;
                            case 3:
                                sExt = ".jpg";
                                imgFormat = ImageFormat.Jpeg;
                                break;
                        }
                        ImageColorFormat colorFormat = cboImageColorFormat.SelectedItem as ImageColorFormat;
                        string fileName = Path.Combine(editOutputDirectory.Text, editImageTitle.Text + sExt);
                        if (sExt == ".tga")
                        {
                            SaveImageAsTga(bmp, fileName, colorFormat.Format);
                        }
                        else
                        {
                            Bitmap target = null;
                            // 32-bit ARGB is saved as drawn. Other formats are first drawn onto a
                            // new bitmap cleared with the preview background color, which turns
                            // the transparency into that color.
                            if (colorFormat.Format == PixelFormat.Format32bppArgb)
                            {
                                target = bmp;
                            }
                            else
                            {
                                target = new Bitmap(bmp.Width, bmp.Height, colorFormat.Format);
                                Graphics g = Graphics.FromImage(target);
                                try
                                {
                                    g.Clear(lblPreviewBackColor.BackColor);
                                    g.DrawImageUnscaled(bmp, 0, 0);
                                }
                                finally { g?.Dispose(); }
                            }
                            target.Save(fileName, imgFormat);
                            target.Dispose();
                        }
                    }
                }
            }

            // The descriptor is written after the image, so with Image checked it uses the cells
            // just exported. Otherwise it uses the last preview, whose cells are the same because
            // the preview flag only affects the grid pass.
            if (!chkDescriptor.Checked)
                return;
            switch (cboSchemeFileFormat.SelectedIndex)
            {
                case 0:
                    {
                        string fileName = Path.Combine(editOutputDirectory.Text, editSchemeTitle.Text);
                        Encoding enc = Encoding.UTF8;
                        // Encoding indices follow the combo box items: 0 ANSI (Encoding.Default),
                        // 1 UTF-8 (default), 2 UTF-16, 3 UTF-16BE.
                        switch (cboSchemeEncoding.SelectedIndex)
                        {
                            case 0:
                                enc = Encoding.Default;
                                break;
                            case 2:
                                enc = Encoding.Unicode;
                                break;
                            case 3:
                                enc = Encoding.BigEndianUnicode;
                                break;
                        }
                        // The extension is added here, so the scheme title field holds only the
                        // base name.
                        WriteBeltaNoDescriptor(fileName + ".xml", enc);
                    }
                    break;
                case 1:
                    {
                        string fileName = Path.Combine(editOutputDirectory.Text, editSchemeTitle.Text);
                        Encoding enc = Encoding.UTF8;
                        switch (cboSchemeEncoding.SelectedIndex)
                        {
                            case 0:
                                enc = Encoding.Default;
                                break;
                            case 2:
                                enc = Encoding.Unicode;
                                break;
                            case 3:
                                enc = Encoding.BigEndianUnicode;
                                break;
                        }
                        WritePopCapDescriptor(fileName + ".txt", enc);
                    }
                    break;
            }
        }

        /// <summary>
        /// Switching folders clears Families and scans the new folder at once.
        /// </summary>
        private void btnChangeFontsDir_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            dialog.RootFolder = Environment.SpecialFolder.MyComputer;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                fontsDirectory = dialog.SelectedPath;
                editFontsDirectory.Text = fontsDirectory;
                LoadFontsList();
            }
        }

        /// <summary>
        /// Lists the styles of the selected family and selects "Regular" when it exists (the last
        /// match if the name occurs more than once), otherwise the first style. When the selection
        /// is a message string and not a family, the style list is only cleared.
        /// </summary>
        private void cboFontFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
            FontFamilyInfo family = cboFontFamily.SelectedItem as FontFamilyInfo;
            cboFontStyle.Items.Clear();
            int defaultIndex = 0;
            if (family != null)
            {
                foreach (FontFamilyItem style in family.Items)
                {
                    cboFontStyle.Items.Add(style);
                    if (string.Compare(style.Style, "Regular", true) == 0)
                        defaultIndex = cboFontStyle.Items.Count - 1;
                }
                cboFontStyle.SelectedIndex = defaultIndex;
                // The style box can be changed only when there is more than one style to choose
                // from.
                cboFontStyle.Enabled = cboFontStyle.Items.Count > 1;
            }
        }

        /// <summary>
        /// Shows the chosen file's name and renders the preview again. It runs whenever the family
        /// change above selects a style.
        /// </summary>
        private void cboFontStyle_SelectedIndexChanged(object sender, EventArgs e)
        {
            var item = cboFontStyle.SelectedItem as FontFamilyItem;
            if (item != null)
                lblFileName.Text = "File: " + Path.GetFileName(item.Path);
            else
                lblFileName.Text = "";
            RefreshPreview();
        }

        /// <summary>
        /// Keeps charset in step with the text before rendering, since GenerateFontBitmap reads
        /// CharSet.
        /// </summary>
        private void tbChars_TextChanged(object sender, EventArgs e)
        {
            ValidateCharsetString();
            RefreshPreview();
        }

        /// <summary>
        /// Replaces the character box with the whole file. The TextChanged handler then rebuilds
        /// the charset and the preview.
        /// </summary>
        private void btnImportChars_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*";
            dialog.RestoreDirectory = true;
            dialog.CheckFileExists = true;
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                // A byte order mark selects the encoding. Without one the file is read with the
                // system's default ANSI code page.
                using (StreamReader file = new StreamReader(dialog.FileName, Encoding.Default, true))
                {
                    tbChars.Text = file.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// Saves the raw box text, not the deduplicated charset, in the encoding matching the
        /// chosen filter.
        /// </summary>
        private void btnExportChars_Click(object sender, EventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.OverwritePrompt = true;
            dialog.RestoreDirectory = true;
            dialog.Filter = "Text files Unicode (*.txt)|*.txt|Text files UTF-8 (*.txt)|*.txt|Text files UTF-16BE (*.txt)|*.txt";
            dialog.DefaultExt = "txt";
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                Encoding encoding = null;
                // FilterIndex is 1-based and follows the order of the filter string: UTF-16,
                // UTF-8, UTF-16BE.
                switch (dialog.FilterIndex)
                {
                    case 1: encoding = Encoding.Unicode; break;
                    case 2: encoding = Encoding.UTF8; break;
                    case 3: encoding = Encoding.BigEndianUnicode; break;
                }
                StreamWriter file = new StreamWriter(dialog.FileName, false, encoding);
                try
                {
                    file.Write(tbChars.Text);
                    file.Close();
                }
                finally { file?.Dispose(); }
            }
        }

        /// <summary>
        /// The font color is used to color glyphs and is checked against the grid color, so
        /// changing it renders the preview again.
        /// </summary>
        private void lblFontColor_Click(object sender, EventArgs e)
        {
            ColorDialog dialog = new ColorDialog();
            dialog.Color = lblFontColor.BackColor;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                lblFontColor.BackColor = dialog.Color;
                RefreshPreview();
            }
        }

        /// <summary>
        /// The background color only changes how the preview is shown and what color fills
        /// transparent pixels when exporting formats without alpha, so no new rendering is needed.
        /// </summary>
        private void lblBackgroundColor_Click(object sender, EventArgs e)
        {
            ColorDialog dialog = new ColorDialog();
            dialog.Color = lblPreviewBackColor.BackColor;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                lblPreviewBackColor.BackColor = dialog.Color;
                picboxPreview.BackColor = dialog.Color;
            }
        }

        /// <summary>
        /// Grid color takes part in ValidateParams and in the grid pass, so the preview is rendered
        /// again.
        /// </summary>
        private void lblGridColor_Click(object sender, EventArgs e)
        {
            ColorDialog dialog = new ColorDialog();
            dialog.Color = lblGridColor.BackColor;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                lblGridColor.BackColor = dialog.Color;
                RefreshPreview();
            }
        }
        
        private void btnChangeOutputDir_Click(object sender, EventArgs e)
        {
            DialogResult result = folderBrowserDialog1.ShowDialog();
            if (result == DialogResult.OK)
                editOutputDirectory.Text = folderBrowserDialog1.SelectedPath;
        }

        /// <summary>
        /// Image output options can be edited only while image output is on.
        /// </summary>
        private void chkImage_CheckedChanged(object sender, EventArgs e)
        {
            bool enabled = chkImage.Checked;
            cboImageFileFormat.Enabled = enabled;
            cboImageColorFormat.Enabled = enabled;
            editImageTitle.Enabled = enabled;
        }

        /// <summary>
        /// Descriptor options can be edited only while descriptor output is on.
        /// </summary>
        private void chkScheme_CheckedChanged(object sender, EventArgs e)
        {
            bool enabled = chkDescriptor.Checked;
            cboSchemeEncoding.Enabled = enabled;
            cboSchemeFileFormat.Enabled = enabled;
            editSchemeTitle.Enabled = enabled;
        }

        /// <summary>
        /// Replaces the color format choices with those of the selected file format. A format
        /// without any leaves the box empty and disabled.
        /// </summary>
        private void cboImageFileFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            ImageFileFormat fmt = cboImageFileFormat.SelectedItem as ImageFileFormat;
            if (fmt != null)
            {
                cboImageColorFormat.Items.Clear();
                if (fmt.ColorFormats != null && fmt.ColorFormats.Length > 0)
                {
                    cboImageColorFormat.Items.AddRange(fmt.ColorFormats);
                    cboImageColorFormat.SelectedIndex = 0;
                    cboImageColorFormat.Enabled = true;
                }
                else
                {
                    cboImageColorFormat.SelectedIndex = -1;
                    cboImageColorFormat.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Each descriptor format comes with its usual encoding: UTF-8 for XML and ANSI for the
        /// PopCap text.
        /// </summary>
        private void cboSchemeFileFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboSchemeFileFormat.SelectedIndex == 0)
                cboSchemeEncoding.SelectedIndex = 1;
            else if (cboSchemeFileFormat.SelectedIndex == 1)
                cboSchemeEncoding.SelectedIndex = 0;
        }

        /// <summary>
        /// Opens the character map on the selected font file. On OK the box takes the characters
        /// the dialog reports as present in that font.
        /// </summary>
        private void btnSelectFromCharMap_Click(object sender, EventArgs e)
        {
            FontFamilyItem item = cboFontStyle.SelectedItem as FontFamilyItem;
            if (item == null)
                return;
            formCharMap.FontPath = item.Path;
            if (formCharMap.ShowDialog() == DialogResult.OK)
            {
                tbChars.Text = formCharMap.SelectedCharactersInFont;
            }
        }

        /// <summary>
        /// The scheme title copies the image title until it is edited on its own. The flag is
        /// cleared after the copy because setting Text fires editSchemeTitle_TextChanged.
        /// </summary>
        private void editImageTitle_TextChanged(object sender, EventArgs e)
        {
            imageFileNameTextChanged = true;
            if (!schemeFileNameTextChanged)
            {
                editSchemeTitle.Text = editImageTitle.Text;
                schemeFileNameTextChanged = false;
            }
        }

        private void editSchemeTitle_TextChanged(object sender, EventArgs e)
        {
            schemeFileNameTextChanged = true;
        }

        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Most option controls call RefreshPreview when they change. The spacing
        /// boxes and Grid in Alpha Channel are not wired, because they only affect exported files.
        /// The spacing boxes' minimum of decimal bits {100, 0, 0, int.MinValue} is -100, since the
        /// sign bit is set.
        /// </summary>
        private void InitializeComponent()
        {
            spnMarginLeft = new NumericUpDown();
            spnMarginBottom = new NumericUpDown();
            spnMarginRight = new NumericUpDown();
            spnMarginTop = new NumericUpDown();
            radLayoutY = new RadioButton();
            chkOnePixelSeparator = new CheckBox();
            radLayoutX = new RadioButton();
            radLayoutBox = new RadioButton();
            chkPow2Height = new CheckBox();
            chkPow2Width = new CheckBox();
            chkFauxBold = new CheckBox();
            chkFauxItalic = new CheckBox();
            chkShowMissingGlyphs = new CheckBox();
            chkFreeTypeAutohinting = new CheckBox();
            chkSmoothing = new CheckBox();
            lblFontColor = new Label();
            lblPreviewBackColor = new Label();
            spnScaleX = new NumericUpDown();
            spnScaleY = new NumericUpDown();
            spnCharSpacing = new NumericUpDown();
            spnLineSpacing = new NumericUpDown();
            chkGrid = new CheckBox();
            chkGridInAlphaChannel = new CheckBox();
            lblGridColor = new Label();
            groupBoxPreview = new GroupBox();
            panPreview = new Panel();
            picboxPreview = new PictureBox();
            cboFontFamily = new ComboBox();
            cboFontStyle = new ComboBox();
            cboFontSize = new ComboBox();
            btnMakeFont = new Button();
            tabControl1 = new TabControl();
            tabPage1 = new TabPage();
            lblFileName = new Label();
            editFontsDirectory = new TextBox();
            btnChangeFontsDir = new Button();
            tabPage2 = new TabPage();
            btnExportChars = new Button();
            tbChars = new RichTextBox();
            btnSelectFromCharMap = new Button();
            btnImportChars = new Button();
            tabPage3 = new TabPage();
            chkUniformCellHeight = new CheckBox();
            chkUniformCellWidth = new CheckBox();
            tabPage4 = new TabPage();
            comboBox1 = new ComboBox();
            numericUpDown7 = new NumericUpDown();
            numericUpDown6 = new NumericUpDown();
            numericUpDown5 = new NumericUpDown();
            numericUpDown4 = new NumericUpDown();
            numericUpDown3 = new NumericUpDown();
            label25 = new Label();
            comboBox3 = new ComboBox();
            numericUpDown2 = new NumericUpDown();
            numericUpDown1 = new NumericUpDown();
            label22 = new Label();
            groupBox7 = new GroupBox();
            checkBox1 = new CheckBox();
            checkBox2 = new CheckBox();
            tabPage5 = new TabPage();
            groupBox3 = new GroupBox();
            groupBox2 = new GroupBox();
            cboSchemeEncoding = new ComboBox();
            cboSchemeFileFormat = new ComboBox();
            editOutputDirectory = new TextBox();
            cboImageFileFormat = new ComboBox();
            cboImageColorFormat = new ComboBox();
            chkImage = new CheckBox();
            chkDescriptor = new CheckBox();
            editSchemeTitle = new TextBox();
            btnChangeOutputDir = new Button();
            editImageTitle = new TextBox();
            folderBrowserDialog1 = new FolderBrowserDialog();
            GroupBox groupBox1 = new GroupBox();
            Label label4 = new Label();
            Label label1 = new Label();
            Label label2 = new Label();
            Label label3 = new Label();
            Label label5 = new Label();
            Label label8 = new Label();
            Label label13 = new Label();
            Label label14 = new Label();
            Label label17 = new Label();
            Label label18 = new Label();
            Label label23 = new Label();
            Label label20 = new Label();
            Label label24 = new Label();
            Label label19 = new Label();
            Label label21 = new Label();
            Label label26 = new Label();
            Label label27 = new Label();
            Label label28 = new Label();
            Label label29 = new Label();
            Label label6 = new Label();
            GroupBox groupBox8 = new GroupBox();
            GroupBox groupBox6 = new GroupBox();
            GroupBox groupBox5 = new GroupBox();
            GroupBox groupBox4 = new GroupBox();
            Label label7 = new Label();
            Label label30 = new Label();
            Label label31 = new Label();
            Label label32 = new Label();
            GroupBox groupBox9 = new GroupBox();
            Label label16 = new Label();
            Label label15 = new Label();
            Label label12 = new Label();
            Label label33 = new Label();
            Label label11 = new Label();
            Label label10 = new Label();
            Label label9 = new Label();
            groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)spnMarginLeft).BeginInit();
            ((System.ComponentModel.ISupportInitialize)spnMarginBottom).BeginInit();
            ((System.ComponentModel.ISupportInitialize)spnMarginRight).BeginInit();
            ((System.ComponentModel.ISupportInitialize)spnMarginTop).BeginInit();
            groupBox8.SuspendLayout();
            groupBox6.SuspendLayout();
            groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)spnScaleX).BeginInit();
            ((System.ComponentModel.ISupportInitialize)spnScaleY).BeginInit();
            groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)spnCharSpacing).BeginInit();
            ((System.ComponentModel.ISupportInitialize)spnLineSpacing).BeginInit();
            groupBox9.SuspendLayout();
            groupBoxPreview.SuspendLayout();
            panPreview.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)picboxPreview).BeginInit();
            tabControl1.SuspendLayout();
            tabPage1.SuspendLayout();
            tabPage2.SuspendLayout();
            tabPage3.SuspendLayout();
            tabPage4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)numericUpDown7).BeginInit();
            ((System.ComponentModel.ISupportInitialize)numericUpDown6).BeginInit();
            ((System.ComponentModel.ISupportInitialize)numericUpDown5).BeginInit();
            ((System.ComponentModel.ISupportInitialize)numericUpDown4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)numericUpDown3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)numericUpDown2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)numericUpDown1).BeginInit();
            tabPage5.SuspendLayout();
            SuspendLayout();
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(label4);
            groupBox1.Controls.Add(spnMarginLeft);
            groupBox1.Controls.Add(spnMarginBottom);
            groupBox1.Controls.Add(label1);
            groupBox1.Controls.Add(label2);
            groupBox1.Controls.Add(spnMarginRight);
            groupBox1.Controls.Add(label3);
            groupBox1.Controls.Add(spnMarginTop);
            groupBox1.Location = new Point(6, 97);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(280, 71);
            groupBox1.TabIndex = 17;
            groupBox1.TabStop = false;
            groupBox1.Text = "Padding";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new Point(146, 43);
            label4.Name = "label4";
            label4.Size = new Size(43, 13);
            label4.TabIndex = 21;
            label4.Text = "Bottom:";
            // 
            // spnMarginLeft
            // 
            spnMarginLeft.Location = new Point(63, 17);
            spnMarginLeft.Name = "spnMarginLeft";
            spnMarginLeft.Size = new Size(60, 18);
            spnMarginLeft.TabIndex = 14;
            spnMarginLeft.TextAlign = HorizontalAlignment.Center;
            spnMarginLeft.ValueChanged += new EventHandler(RefreshPreview);
            // 
            // spnMarginBottom
            // 
            spnMarginBottom.Location = new Point(203, 41);
            spnMarginBottom.Name = "spnMarginBottom";
            spnMarginBottom.Size = new Size(60, 18);
            spnMarginBottom.TabIndex = 13;
            spnMarginBottom.TextAlign = HorizontalAlignment.Center;
            spnMarginBottom.ValueChanged += new EventHandler(RefreshPreview);
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(6, 19);
            label1.Name = "label1";
            label1.Size = new Size(28, 13);
            label1.TabIndex = 18;
            label1.Text = "Left:";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(6, 43);
            label2.Name = "label2";
            label2.Size = new Size(34, 13);
            label2.TabIndex = 19;
            label2.Text = "Right:";
            // 
            // spnMarginRight
            // 
            spnMarginRight.Location = new Point(63, 41);
            spnMarginRight.Name = "spnMarginRight";
            spnMarginRight.Size = new Size(60, 18);
            spnMarginRight.TabIndex = 15;
            spnMarginRight.TextAlign = HorizontalAlignment.Center;
            spnMarginRight.ValueChanged += new EventHandler(RefreshPreview);
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new Point(146, 19);
            label3.Name = "label3";
            label3.Size = new Size(27, 13);
            label3.TabIndex = 20;
            label3.Text = "Top:";
            // 
            // spnMarginTop
            // 
            spnMarginTop.Location = new Point(203, 17);
            spnMarginTop.Name = "spnMarginTop";
            spnMarginTop.Size = new Size(60, 18);
            spnMarginTop.TabIndex = 12;
            spnMarginTop.TextAlign = HorizontalAlignment.Center;
            spnMarginTop.ValueChanged += new EventHandler(RefreshPreview);
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new Point(6, 20);
            label5.Name = "label5";
            label5.Size = new Size(58, 13);
            label5.TabIndex = 18;
            label5.Text = "Font Color:";
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Location = new Point(6, 44);
            label8.Name = "label8";
            label8.Size = new Size(93, 13);
            label8.TabIndex = 22;
            label8.Text = "Background Color:";
            // 
            // label13
            // 
            label13.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            label13.AutoSize = true;
            label13.Location = new Point(105, -13);
            label13.Name = "label13";
            label13.Size = new Size(16, 13);
            label13.TabIndex = 22;
            label13.Text = "%";
            // 
            // label14
            // 
            label14.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            label14.AutoSize = true;
            label14.Location = new Point(258, -13);
            label14.Name = "label14";
            label14.Size = new Size(16, 13);
            label14.TabIndex = 26;
            label14.Text = "%";
            // 
            // label17
            // 
            label17.AutoSize = true;
            label17.Location = new Point(6, 23);
            label17.Name = "label17";
            label17.Size = new Size(56, 13);
            label17.TabIndex = 27;
            label17.Text = "Horizontal:";
            // 
            // label18
            // 
            label18.AutoSize = true;
            label18.Location = new Point(146, 23);
            label18.Name = "label18";
            label18.Size = new Size(44, 13);
            label18.TabIndex = 28;
            label18.Text = "Vertical:";
            // 
            // label23
            // 
            label23.AutoSize = true;
            label23.Location = new Point(73, 61);
            label23.Name = "label23";
            label23.Size = new Size(30, 13);
            label23.TabIndex = 40;
            label23.Text = "Size:";
            // 
            // label20
            // 
            label20.AutoSize = true;
            label20.Location = new Point(73, 11);
            label20.Name = "label20";
            label20.Size = new Size(60, 13);
            label20.TabIndex = 42;
            label20.Text = "Opacity, %:";
            // 
            // label24
            // 
            label24.AutoSize = true;
            label24.Location = new Point(73, 36);
            label24.Name = "label24";
            label24.Size = new Size(67, 13);
            label24.TabIndex = 45;
            label24.Text = "Blend Mode:";
            // 
            // label19
            // 
            label19.AutoSize = true;
            label19.Location = new Point(73, 123);
            label19.Name = "label19";
            label19.Size = new Size(67, 13);
            label19.TabIndex = 50;
            label19.Text = "Blend Mode:";
            // 
            // label21
            // 
            label21.AutoSize = true;
            label21.Location = new Point(73, 98);
            label21.Name = "label21";
            label21.Size = new Size(60, 13);
            label21.TabIndex = 48;
            label21.Text = "Opacity, %:";
            // 
            // label26
            // 
            label26.AutoSize = true;
            label26.Location = new Point(73, 148);
            label26.Name = "label26";
            label26.Size = new Size(37, 13);
            label26.TabIndex = 52;
            label26.Text = "Angle:";
            // 
            // label27
            // 
            label27.AutoSize = true;
            label27.Location = new Point(73, 172);
            label27.Name = "label27";
            label27.Size = new Size(51, 13);
            label27.TabIndex = 54;
            label27.Text = "Distance:";
            // 
            // label28
            // 
            label28.AutoSize = true;
            label28.Location = new Point(73, 196);
            label28.Name = "label28";
            label28.Size = new Size(59, 13);
            label28.TabIndex = 56;
            label28.Text = "Spread, %:";
            // 
            // label29
            // 
            label29.AutoSize = true;
            label29.Location = new Point(73, 220);
            label29.Name = "label29";
            label29.Size = new Size(30, 13);
            label29.TabIndex = 58;
            label29.Text = "Size:";
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new Point(146, 18);
            label6.Name = "label6";
            label6.Size = new Size(56, 13);
            label6.TabIndex = 20;
            label6.Text = "Grid Color:";
            // 
            // groupBox8
            // 
            groupBox8.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupBox8.Controls.Add(radLayoutY);
            groupBox8.Controls.Add(chkOnePixelSeparator);
            groupBox8.Controls.Add(radLayoutX);
            groupBox8.Controls.Add(radLayoutBox);
            groupBox8.Controls.Add(chkPow2Height);
            groupBox8.Controls.Add(chkPow2Width);
            groupBox8.Location = new Point(6, 6);
            groupBox8.Name = "groupBox8";
            groupBox8.Size = new Size(280, 88);
            groupBox8.TabIndex = 30;
            groupBox8.TabStop = false;
            groupBox8.Text = "Layout";
            // 
            // radLayoutY
            // 
            radLayoutY.AutoSize = true;
            radLayoutY.Location = new Point(9, 50);
            radLayoutY.Name = "radLayoutY";
            radLayoutY.Size = new Size(60, 17);
            radLayoutY.TabIndex = 5;
            radLayoutY.Text = "Column";
            radLayoutY.UseVisualStyleBackColor = true;
            radLayoutY.CheckedChanged += new EventHandler(RefreshPreview);
            // 
            // chkOnePixelSeparator
            // 
            chkOnePixelSeparator.AutoSize = true;
            chkOnePixelSeparator.Checked = true;
            chkOnePixelSeparator.CheckState = CheckState.Checked;
            chkOnePixelSeparator.Location = new Point(149, 16);
            chkOnePixelSeparator.Name = "chkOnePixelSeparator";
            chkOnePixelSeparator.Size = new Size(120, 17);
            chkOnePixelSeparator.TabIndex = 31;
            chkOnePixelSeparator.Text = "One Pixel Separator";
            chkOnePixelSeparator.UseVisualStyleBackColor = true;
            chkOnePixelSeparator.CheckedChanged += new EventHandler(RefreshPreview);
            // 
            // radLayoutX
            // 
            radLayoutX.AutoSize = true;
            radLayoutX.Location = new Point(9, 33);
            radLayoutX.Name = "radLayoutX";
            radLayoutX.Size = new Size(46, 17);
            radLayoutX.TabIndex = 4;
            radLayoutX.Text = "Row";
            radLayoutX.UseVisualStyleBackColor = true;
            radLayoutX.CheckedChanged += new EventHandler(RefreshPreview);
            // 
            // radLayoutBox
            // 
            radLayoutBox.AutoSize = true;
            radLayoutBox.Checked = true;
            radLayoutBox.Location = new Point(9, 16);
            radLayoutBox.Name = "radLayoutBox";
            radLayoutBox.Size = new Size(43, 17);
            radLayoutBox.TabIndex = 3;
            radLayoutBox.TabStop = true;
            radLayoutBox.Text = "Box";
            radLayoutBox.UseVisualStyleBackColor = true;
            radLayoutBox.CheckedChanged += new EventHandler(RefreshPreview);
            // 
            // chkPow2Height
            // 
            chkPow2Height.AutoSize = true;
            chkPow2Height.Checked = true;
            chkPow2Height.CheckState = CheckState.Checked;
            chkPow2Height.Location = new Point(149, 62);
            chkPow2Height.Name = "chkPow2Height";
            chkPow2Height.Size = new Size(86, 17);
            chkPow2Height.TabIndex = 2;
            chkPow2Height.Text = "Pow2 Height";
            chkPow2Height.UseVisualStyleBackColor = true;
            chkPow2Height.CheckedChanged += new EventHandler(RefreshPreview);
            // 
            // chkPow2Width
            // 
            chkPow2Width.AutoSize = true;
            chkPow2Width.Checked = true;
            chkPow2Width.CheckState = CheckState.Checked;
            chkPow2Width.Location = new Point(149, 39);
            chkPow2Width.Name = "chkPow2Width";
            chkPow2Width.Size = new Size(82, 17);
            chkPow2Width.TabIndex = 1;
            chkPow2Width.Text = "Pow2 Width";
            chkPow2Width.UseVisualStyleBackColor = true;
            chkPow2Width.CheckedChanged += new EventHandler(RefreshPreview);
            // 
            // groupBox6
            // 
            groupBox6.Controls.Add(chkFauxBold);
            groupBox6.Controls.Add(chkFauxItalic);
            groupBox6.Controls.Add(chkShowMissingGlyphs);
            groupBox6.Controls.Add(chkFreeTypeAutohinting);
            groupBox6.Controls.Add(label5);
            groupBox6.Controls.Add(chkSmoothing);
            groupBox6.Controls.Add(lblFontColor);
            groupBox6.Controls.Add(label8);
            groupBox6.Controls.Add(lblPreviewBackColor);
            groupBox6.Location = new Point(6, 107);
            groupBox6.Name = "groupBox6";
            groupBox6.Size = new Size(280, 114);
            groupBox6.TabIndex = 29;
            groupBox6.TabStop = false;
            groupBox6.Text = "Options";
            // 
            // chkFauxBold
            // 
            chkFauxBold.AutoSize = true;
            chkFauxBold.Location = new Point(9, 65);
            chkFauxBold.Name = "chkFauxBold";
            chkFauxBold.Size = new Size(73, 17);
            chkFauxBold.TabIndex = 32;
            chkFauxBold.Text = "Faux Bold";
            chkFauxBold.UseVisualStyleBackColor = true;
            chkFauxBold.CheckedChanged += new EventHandler(RefreshPreview);
            // 
            // chkFauxItalic
            // 
            chkFauxItalic.AutoSize = true;
            chkFauxItalic.Location = new Point(9, 88);
            chkFauxItalic.Name = "chkFauxItalic";
            chkFauxItalic.Size = new Size(73, 17);
            chkFauxItalic.TabIndex = 31;
            chkFauxItalic.Text = "Faux Italic";
            chkFauxItalic.UseVisualStyleBackColor = true;
            chkFauxItalic.CheckedChanged += new EventHandler(RefreshPreview);
            // 
            // chkShowMissingGlyphs
            // 
            chkShowMissingGlyphs.AutoSize = true;
            chkShowMissingGlyphs.Location = new Point(149, 88);
            chkShowMissingGlyphs.Name = "chkShowMissingGlyphs";
            chkShowMissingGlyphs.Size = new Size(123, 17);
            chkShowMissingGlyphs.TabIndex = 30;
            chkShowMissingGlyphs.Text = "Show missing glyphs";
            chkShowMissingGlyphs.UseVisualStyleBackColor = true;
            chkShowMissingGlyphs.CheckedChanged += new EventHandler(RefreshPreview);
            // 
            // chkFreeTypeAutohinting
            // 
            chkFreeTypeAutohinting.AutoSize = true;
            chkFreeTypeAutohinting.Location = new Point(149, 65);
            chkFreeTypeAutohinting.Name = "chkFreeTypeAutohinting";
            chkFreeTypeAutohinting.Size = new Size(125, 17);
            chkFreeTypeAutohinting.TabIndex = 28;
            chkFreeTypeAutohinting.Text = "FreeType Autohinting";
            chkFreeTypeAutohinting.UseVisualStyleBackColor = true;
            chkFreeTypeAutohinting.CheckedChanged += new EventHandler(RefreshPreview);
            // 
            // chkSmoothing
            // 
            chkSmoothing.AutoSize = true;
            chkSmoothing.Checked = true;
            chkSmoothing.CheckState = CheckState.Checked;
            chkSmoothing.Location = new Point(149, 19);
            chkSmoothing.Name = "chkSmoothing";
            chkSmoothing.Size = new Size(76, 17);
            chkSmoothing.TabIndex = 7;
            chkSmoothing.Text = "Smoothing";
            chkSmoothing.UseVisualStyleBackColor = true;
            chkSmoothing.CheckedChanged += new EventHandler(RefreshPreview);
            // 
            // lblFontColor
            // 
            lblFontColor.BackColor = Color.White;
            lblFontColor.BorderStyle = BorderStyle.FixedSingle;
            lblFontColor.Location = new Point(113, 17);
            lblFontColor.Name = "lblFontColor";
            lblFontColor.Size = new Size(30, 19);
            lblFontColor.TabIndex = 17;
            lblFontColor.TextAlign = ContentAlignment.MiddleCenter;
            lblFontColor.Click += new EventHandler(lblFontColor_Click);
            // 
            // lblPreviewBackColor
            // 
            lblPreviewBackColor.BackColor = Color.Black;
            lblPreviewBackColor.BorderStyle = BorderStyle.FixedSingle;
            lblPreviewBackColor.Location = new Point(113, 41);
            lblPreviewBackColor.Name = "lblPreviewBackColor";
            lblPreviewBackColor.Size = new Size(30, 19);
            lblPreviewBackColor.TabIndex = 21;
            lblPreviewBackColor.TextAlign = ContentAlignment.MiddleCenter;
            lblPreviewBackColor.Click += new EventHandler(lblBackgroundColor_Click);
            // 
            // groupBox5
            // 
            groupBox5.Controls.Add(label18);
            groupBox5.Controls.Add(label17);
            groupBox5.Controls.Add(label13);
            groupBox5.Controls.Add(spnScaleX);
            groupBox5.Controls.Add(label14);
            groupBox5.Controls.Add(spnScaleY);
            groupBox5.Location = new Point(6, 224);
            groupBox5.Name = "groupBox5";
            groupBox5.Size = new Size(280, 51);
            groupBox5.TabIndex = 27;
            groupBox5.TabStop = false;
            groupBox5.Text = "Scale, %";
            // 
            // spnScaleX
            // 
            spnScaleX.Location = new Point(83, 21);
            spnScaleX.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            spnScaleX.Name = "spnScaleX";
            spnScaleX.Size = new Size(60, 18);
            spnScaleX.TabIndex = 22;
            spnScaleX.TextAlign = HorizontalAlignment.Center;
            spnScaleX.Value = new decimal(new int[] { 100, 0, 0, 0 });
            spnScaleX.ValueChanged += new EventHandler(RefreshPreview);
            // 
            // spnScaleY
            // 
            spnScaleY.Location = new Point(203, 21);
            spnScaleY.Name = "spnScaleY";
            spnScaleY.Size = new Size(60, 18);
            spnScaleY.TabIndex = 23;
            spnScaleY.TextAlign = HorizontalAlignment.Center;
            spnScaleY.Value = new decimal(new int[] { 100, 0, 0, 0 });
            spnScaleY.ValueChanged += new EventHandler(RefreshPreview);
            // 
            // groupBox4
            // 
            groupBox4.Controls.Add(label7);
            groupBox4.Controls.Add(label30);
            groupBox4.Controls.Add(label31);
            groupBox4.Controls.Add(spnCharSpacing);
            groupBox4.Controls.Add(label32);
            groupBox4.Controls.Add(spnLineSpacing);
            groupBox4.Location = new Point(6, 278);
            groupBox4.Name = "groupBox4";
            groupBox4.Size = new Size(280, 51);
            groupBox4.TabIndex = 32;
            groupBox4.TabStop = false;
            groupBox4.Text = "Spacing";
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Location = new Point(146, 23);
            label7.Name = "label7";
            label7.Size = new Size(30, 13);
            label7.TabIndex = 28;
            label7.Text = "Line:";
            // 
            // label30
            // 
            label30.AutoSize = true;
            label30.Location = new Point(6, 23);
            label30.Name = "label30";
            label30.Size = new Size(32, 13);
            label30.TabIndex = 27;
            label30.Text = "Char:";
            // 
            // label31
            // 
            label31.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            label31.AutoSize = true;
            label31.Location = new Point(105, -13);
            label31.Name = "label31";
            label31.Size = new Size(16, 13);
            label31.TabIndex = 22;
            label31.Text = "%";
            // 
            // spnCharSpacing
            // 
            spnCharSpacing.Location = new Point(83, 21);
            spnCharSpacing.Minimum = new decimal(new int[] { 100, 0, 0, int.MinValue });
            spnCharSpacing.Name = "spnCharSpacing";
            spnCharSpacing.Size = new Size(60, 18);
            spnCharSpacing.TabIndex = 22;
            spnCharSpacing.TextAlign = HorizontalAlignment.Center;
            // 
            // label32
            // 
            label32.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            label32.AutoSize = true;
            label32.Location = new Point(258, -13);
            label32.Name = "label32";
            label32.Size = new Size(16, 13);
            label32.TabIndex = 26;
            label32.Text = "%";
            // 
            // spnLineSpacing
            // 
            spnLineSpacing.Location = new Point(203, 21);
            spnLineSpacing.Minimum = new decimal(new int[] { 100, 0, 0, int.MinValue });
            spnLineSpacing.Name = "spnLineSpacing";
            spnLineSpacing.Size = new Size(60, 18);
            spnLineSpacing.TabIndex = 23;
            spnLineSpacing.TextAlign = HorizontalAlignment.Center;
            // 
            // groupBox9
            // 
            groupBox9.Controls.Add(chkGrid);
            groupBox9.Controls.Add(chkGridInAlphaChannel);
            groupBox9.Controls.Add(label6);
            groupBox9.Controls.Add(lblGridColor);
            groupBox9.Location = new Point(6, 171);
            groupBox9.Name = "groupBox9";
            groupBox9.Size = new Size(280, 65);
            groupBox9.TabIndex = 32;
            groupBox9.TabStop = false;
            groupBox9.Text = "Grid";
            // 
            // chkGrid
            // 
            chkGrid.AutoSize = true;
            chkGrid.Location = new Point(6, 17);
            chkGrid.Name = "chkGrid";
            chkGrid.Size = new Size(73, 17);
            chkGrid.TabIndex = 0;
            chkGrid.Text = "Draw Grid";
            chkGrid.UseVisualStyleBackColor = true;
            chkGrid.CheckedChanged += new EventHandler(RefreshPreview);
            // 
            // chkGridInAlphaChannel
            // 
            chkGridInAlphaChannel.AutoSize = true;
            chkGridInAlphaChannel.Location = new Point(6, 40);
            chkGridInAlphaChannel.Name = "chkGridInAlphaChannel";
            chkGridInAlphaChannel.Size = new Size(128, 17);
            chkGridInAlphaChannel.TabIndex = 29;
            chkGridInAlphaChannel.Text = "Grid in Alpha Channel";
            chkGridInAlphaChannel.UseVisualStyleBackColor = true;
            // 
            // lblGridColor
            // 
            lblGridColor.BackColor = Color.Magenta;
            lblGridColor.BorderStyle = BorderStyle.FixedSingle;
            lblGridColor.Location = new Point(208, 15);
            lblGridColor.Name = "lblGridColor";
            lblGridColor.Size = new Size(30, 19);
            lblGridColor.TabIndex = 19;
            lblGridColor.TextAlign = ContentAlignment.MiddleCenter;
            lblGridColor.Click += new EventHandler(lblGridColor_Click);
            // 
            // label16
            // 
            label16.AutoSize = true;
            label16.Location = new Point(3, 151);
            label16.Name = "label16";
            label16.Size = new Size(56, 13);
            label16.TabIndex = 25;
            label16.Text = "File Name:";
            // 
            // label15
            // 
            label15.AutoSize = true;
            label15.Location = new Point(3, 91);
            label15.Name = "label15";
            label15.Size = new Size(56, 13);
            label15.TabIndex = 20;
            label15.Text = "File Name:";
            // 
            // label12
            // 
            label12.AutoSize = true;
            label12.Location = new Point(3, 7);
            label12.Name = "label12";
            label12.Size = new Size(86, 13);
            label12.TabIndex = 18;
            label12.Text = "Output Directory:";
            // 
            // label33
            // 
            label33.AutoSize = true;
            label33.Location = new Point(3, 7);
            label33.Name = "label33";
            label33.Size = new Size(80, 13);
            label33.TabIndex = 30;
            label33.Text = "Fonts Directory:";
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.Location = new Point(227, 49);
            label11.Name = "label11";
            label11.Size = new Size(30, 13);
            label11.TabIndex = 28;
            label11.Text = "Size:";
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Location = new Point(152, 49);
            label10.Name = "label10";
            label10.Size = new Size(33, 13);
            label10.TabIndex = 27;
            label10.Text = "Style:";
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Location = new Point(3, 49);
            label9.Name = "label9";
            label9.Size = new Size(39, 13);
            label9.TabIndex = 26;
            label9.Text = "Family:";
            // 
            // groupBoxPreview
            // 
            groupBoxPreview.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            groupBoxPreview.Controls.Add(panPreview);
            groupBoxPreview.Location = new Point(311, 5);
            groupBoxPreview.Name = "groupBoxPreview";
            groupBoxPreview.Size = new Size(338, 393);
            groupBoxPreview.TabIndex = 23;
            groupBoxPreview.TabStop = false;
            groupBoxPreview.Text = "Preview";
            // 
            // panPreview
            // 
            panPreview.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            panPreview.AutoScroll = true;
            panPreview.Controls.Add(picboxPreview);
            panPreview.Location = new Point(6, 18);
            panPreview.Name = "panPreview";
            panPreview.Size = new Size(326, 369);
            panPreview.TabIndex = 23;
            panPreview.Resize += new EventHandler(panPreview_Resize);
            // 
            // picboxPreview
            // 
            picboxPreview.BackColor = Color.Black;
            picboxPreview.BorderStyle = BorderStyle.FixedSingle;
            picboxPreview.Location = new Point(3, 3);
            picboxPreview.Name = "picboxPreview";
            picboxPreview.Size = new Size(256, 256);
            picboxPreview.SizeMode = PictureBoxSizeMode.AutoSize;
            picboxPreview.TabIndex = 22;
            picboxPreview.TabStop = false;
            picboxPreview.Resize += new EventHandler(picboxPreview_Resize);
            // 
            // cboFontFamily
            // 
            cboFontFamily.DropDownStyle = ComboBoxStyle.DropDownList;
            cboFontFamily.FormattingEnabled = true;
            cboFontFamily.Location = new Point(6, 65);
            cboFontFamily.MaxDropDownItems = 40;
            cboFontFamily.Name = "cboFontFamily";
            cboFontFamily.Size = new Size(143, 20);
            cboFontFamily.Sorted = true;
            cboFontFamily.TabIndex = 4;
            cboFontFamily.SelectedIndexChanged += new EventHandler(cboFontFamily_SelectedIndexChanged);
            // 
            // cboFontStyle
            // 
            cboFontStyle.DropDownStyle = ComboBoxStyle.DropDownList;
            cboFontStyle.FormattingEnabled = true;
            cboFontStyle.Location = new Point(155, 65);
            cboFontStyle.Name = "cboFontStyle";
            cboFontStyle.Size = new Size(69, 20);
            cboFontStyle.TabIndex = 16;
            cboFontStyle.SelectedIndexChanged += new EventHandler(cboFontStyle_SelectedIndexChanged);
            // 
            // cboFontSize
            // 
            cboFontSize.FormattingEnabled = true;
            cboFontSize.Items.AddRange(new object[] {
                "8",
                "9",
                "10",
                "11",
                "12",
                "14",
                "16",
                "18",
                "20",
                "22",
                "24",
                "26",
                "28",
                "36",
                "48",
                "72"});
            cboFontSize.Location = new Point(230, 65);
            cboFontSize.MaxDropDownItems = 40;
            cboFontSize.Name = "cboFontSize";
            cboFontSize.Size = new Size(59, 20);
            cboFontSize.TabIndex = 5;
            cboFontSize.TextChanged += new EventHandler(RefreshPreview);
            // 
            // btnMakeFont
            // 
            btnMakeFont.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnMakeFont.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            btnMakeFont.Location = new Point(5, 370);
            btnMakeFont.Name = "btnMakeFont";
            btnMakeFont.Size = new Size(300, 28);
            btnMakeFont.TabIndex = 20;
            btnMakeFont.Text = "Build Font";
            btnMakeFont.UseVisualStyleBackColor = true;
            btnMakeFont.Click += new EventHandler(btnBuildFont_Click);
            // 
            // tabControl1
            // 
            tabControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            tabControl1.Controls.Add(tabPage1);
            tabControl1.Controls.Add(tabPage2);
            tabControl1.Controls.Add(tabPage3);
            tabControl1.Controls.Add(tabPage4);
            tabControl1.Controls.Add(tabPage5);
            tabControl1.Location = new Point(5, 5);
            tabControl1.Name = "tabControl1";
            tabControl1.SelectedIndex = 0;
            tabControl1.Size = new Size(300, 359);
            tabControl1.TabIndex = 25;
            // 
            // tabPage1
            // 
            tabPage1.Controls.Add(lblFileName);
            tabPage1.Controls.Add(editFontsDirectory);
            tabPage1.Controls.Add(groupBox6);
            tabPage1.Controls.Add(label11);
            tabPage1.Controls.Add(groupBox4);
            tabPage1.Controls.Add(label10);
            tabPage1.Controls.Add(label33);
            tabPage1.Controls.Add(groupBox5);
            tabPage1.Controls.Add(btnChangeFontsDir);
            tabPage1.Controls.Add(label9);
            tabPage1.Controls.Add(cboFontSize);
            tabPage1.Controls.Add(cboFontStyle);
            tabPage1.Controls.Add(cboFontFamily);
            tabPage1.Location = new Point(4, 21);
            tabPage1.Name = "tabPage1";
            tabPage1.Size = new Size(292, 334);
            tabPage1.TabIndex = 5;
            tabPage1.Text = "Font";
            tabPage1.UseVisualStyleBackColor = true;
            // 
            // lblFileName
            // 
            lblFileName.Location = new Point(3, 88);
            lblFileName.Name = "lblFileName";
            lblFileName.Size = new Size(284, 16);
            lblFileName.TabIndex = 34;
            // 
            // editFontsDirectory
            // 
            editFontsDirectory.Location = new Point(6, 23);
            editFontsDirectory.Name = "editFontsDirectory";
            editFontsDirectory.ReadOnly = true;
            editFontsDirectory.Size = new Size(202, 18);
            editFontsDirectory.TabIndex = 31;
            // 
            // btnChangeFontsDir
            // 
            btnChangeFontsDir.Location = new Point(214, 21);
            btnChangeFontsDir.Name = "btnChangeFontsDir";
            btnChangeFontsDir.Size = new Size(75, 23);
            btnChangeFontsDir.TabIndex = 29;
            btnChangeFontsDir.Text = "Change...";
            btnChangeFontsDir.UseVisualStyleBackColor = true;
            btnChangeFontsDir.Click += new EventHandler(btnChangeFontsDir_Click);
            // 
            // tabPage2
            // 
            tabPage2.Controls.Add(btnExportChars);
            tabPage2.Controls.Add(tbChars);
            tabPage2.Controls.Add(btnSelectFromCharMap);
            tabPage2.Controls.Add(btnImportChars);
            tabPage2.Location = new Point(4, 21);
            tabPage2.Name = "tabPage2";
            tabPage2.Padding = new Padding(3);
            tabPage2.Size = new Size(292, 334);
            tabPage2.TabIndex = 0;
            tabPage2.Text = "Characters";
            tabPage2.UseVisualStyleBackColor = true;
            // 
            // btnExportChars
            // 
            btnExportChars.Location = new Point(155, 35);
            btnExportChars.Name = "btnExportChars";
            btnExportChars.Size = new Size(131, 23);
            btnExportChars.TabIndex = 38;
            btnExportChars.Text = "Export to File";
            btnExportChars.UseVisualStyleBackColor = true;
            btnExportChars.Click += new EventHandler(btnExportChars_Click);
            // 
            // tbChars
            // 
            tbChars.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            tbChars.DetectUrls = false;
            tbChars.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            tbChars.Location = new Point(6, 64);
            tbChars.Name = "tbChars";
            tbChars.Size = new Size(280, 264);
            tbChars.TabIndex = 35;
            tbChars.Text = "";
            tbChars.TextChanged += new EventHandler(tbChars_TextChanged);
            // 
            // btnSelectFromCharMap
            // 
            btnSelectFromCharMap.Location = new Point(6, 6);
            btnSelectFromCharMap.Name = "btnSelectFromCharMap";
            btnSelectFromCharMap.Size = new Size(131, 23);
            btnSelectFromCharMap.TabIndex = 37;
            btnSelectFromCharMap.Text = "Select from Char Map";
            btnSelectFromCharMap.UseVisualStyleBackColor = true;
            btnSelectFromCharMap.Click += new EventHandler(btnSelectFromCharMap_Click);
            // 
            // btnImportChars
            // 
            btnImportChars.Location = new Point(155, 6);
            btnImportChars.Name = "btnImportChars";
            btnImportChars.Size = new Size(131, 23);
            btnImportChars.TabIndex = 36;
            btnImportChars.Text = "Import from File";
            btnImportChars.UseVisualStyleBackColor = true;
            btnImportChars.Click += new EventHandler(btnImportChars_Click);
            // 
            // tabPage3
            // 
            tabPage3.Controls.Add(chkUniformCellHeight);
            tabPage3.Controls.Add(chkUniformCellWidth);
            tabPage3.Controls.Add(groupBox9);
            tabPage3.Controls.Add(groupBox8);
            tabPage3.Controls.Add(groupBox1);
            tabPage3.Location = new Point(4, 21);
            tabPage3.Name = "tabPage3";
            tabPage3.Padding = new Padding(3);
            tabPage3.Size = new Size(292, 334);
            tabPage3.TabIndex = 1;
            tabPage3.Text = "Layout";
            tabPage3.UseVisualStyleBackColor = true;
            // 
            // chkUniformCellHeight
            // 
            chkUniformCellHeight.AutoSize = true;
            chkUniformCellHeight.Checked = true;
            chkUniformCellHeight.CheckState = CheckState.Checked;
            chkUniformCellHeight.Location = new Point(6, 277);
            chkUniformCellHeight.Name = "chkUniformCellHeight";
            chkUniformCellHeight.Size = new Size(114, 17);
            chkUniformCellHeight.TabIndex = 34;
            chkUniformCellHeight.Text = "Uniform Cell Height";
            chkUniformCellHeight.UseVisualStyleBackColor = true;
            chkUniformCellHeight.Visible = false;
            chkUniformCellHeight.CheckedChanged += new EventHandler(RefreshPreview);
            // 
            // chkUniformCellWidth
            // 
            chkUniformCellWidth.AutoSize = true;
            chkUniformCellWidth.Location = new Point(6, 254);
            chkUniformCellWidth.Name = "chkUniformCellWidth";
            chkUniformCellWidth.Size = new Size(110, 17);
            chkUniformCellWidth.TabIndex = 33;
            chkUniformCellWidth.Text = "Uniform Cell Width";
            chkUniformCellWidth.UseVisualStyleBackColor = true;
            chkUniformCellWidth.Visible = false;
            chkUniformCellWidth.CheckedChanged += new EventHandler(RefreshPreview);
            // 
            // tabPage4
            // 
            tabPage4.Controls.Add(comboBox1);
            tabPage4.Controls.Add(numericUpDown7);
            tabPage4.Controls.Add(label29);
            tabPage4.Controls.Add(numericUpDown6);
            tabPage4.Controls.Add(label28);
            tabPage4.Controls.Add(numericUpDown5);
            tabPage4.Controls.Add(label27);
            tabPage4.Controls.Add(numericUpDown4);
            tabPage4.Controls.Add(label26);
            tabPage4.Controls.Add(label19);
            tabPage4.Controls.Add(numericUpDown3);
            tabPage4.Controls.Add(label21);
            tabPage4.Controls.Add(label25);
            tabPage4.Controls.Add(comboBox3);
            tabPage4.Controls.Add(label24);
            tabPage4.Controls.Add(numericUpDown2);
            tabPage4.Controls.Add(numericUpDown1);
            tabPage4.Controls.Add(label20);
            tabPage4.Controls.Add(label23);
            tabPage4.Controls.Add(label22);
            tabPage4.Controls.Add(groupBox7);
            tabPage4.Controls.Add(checkBox1);
            tabPage4.Controls.Add(checkBox2);
            tabPage4.Location = new Point(4, 21);
            tabPage4.Name = "tabPage4";
            tabPage4.Size = new Size(292, 334);
            tabPage4.TabIndex = 4;
            tabPage4.Text = "Effects";
            tabPage4.UseVisualStyleBackColor = true;
            // 
            // comboBox1
            // 
            comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox1.Enabled = false;
            comboBox1.FormattingEnabled = true;
            comboBox1.Items.AddRange(new object[] {
                "Normal",
                "Multiply",
                "Additive"});
            comboBox1.Location = new Point(155, 120);
            comboBox1.Name = "comboBox1";
            comboBox1.Size = new Size(96, 20);
            comboBox1.TabIndex = 60;
            // 
            // numericUpDown7
            // 
            numericUpDown7.Enabled = false;
            numericUpDown7.Location = new Point(155, 218);
            numericUpDown7.Name = "numericUpDown7";
            numericUpDown7.Size = new Size(60, 18);
            numericUpDown7.TabIndex = 59;
            numericUpDown7.TextAlign = HorizontalAlignment.Center;
            numericUpDown7.Value = new decimal(new int[] { 5, 0, 0, 0 });
            // 
            // numericUpDown6
            // 
            numericUpDown6.Enabled = false;
            numericUpDown6.Location = new Point(155, 194);
            numericUpDown6.Name = "numericUpDown6";
            numericUpDown6.Size = new Size(60, 18);
            numericUpDown6.TabIndex = 57;
            numericUpDown6.TextAlign = HorizontalAlignment.Center;
            // 
            // numericUpDown5
            // 
            numericUpDown5.Enabled = false;
            numericUpDown5.Location = new Point(155, 170);
            numericUpDown5.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            numericUpDown5.Name = "numericUpDown5";
            numericUpDown5.Size = new Size(60, 18);
            numericUpDown5.TabIndex = 55;
            numericUpDown5.TextAlign = HorizontalAlignment.Center;
            numericUpDown5.Value = new decimal(new int[] { 3, 0, 0, 0 });
            // 
            // numericUpDown4
            // 
            numericUpDown4.Enabled = false;
            numericUpDown4.Location = new Point(155, 146);
            numericUpDown4.Maximum = new decimal(new int[] { 360, 0, 0, 0 });
            numericUpDown4.Name = "numericUpDown4";
            numericUpDown4.Size = new Size(60, 18);
            numericUpDown4.TabIndex = 53;
            numericUpDown4.TextAlign = HorizontalAlignment.Center;
            numericUpDown4.Value = new decimal(new int[] { 120, 0, 0, 0 });
            // 
            // numericUpDown3
            // 
            numericUpDown3.Enabled = false;
            numericUpDown3.Location = new Point(155, 96);
            numericUpDown3.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            numericUpDown3.Name = "numericUpDown3";
            numericUpDown3.Size = new Size(60, 18);
            numericUpDown3.TabIndex = 49;
            numericUpDown3.TextAlign = HorizontalAlignment.Center;
            numericUpDown3.Value = new decimal(new int[] { 100, 0, 0, 0 });
            // 
            // label25
            // 
            label25.BackColor = Color.Black;
            label25.BorderStyle = BorderStyle.FixedSingle;
            label25.Enabled = false;
            label25.Location = new Point(221, 95);
            label25.Name = "label25";
            label25.Size = new Size(30, 19);
            label25.TabIndex = 47;
            label25.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // comboBox3
            // 
            comboBox3.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox3.Enabled = false;
            comboBox3.FormattingEnabled = true;
            comboBox3.Items.AddRange(new object[] {
                "Normal",
                "Multiply",
                "Additive"});
            comboBox3.Location = new Point(155, 33);
            comboBox3.Name = "comboBox3";
            comboBox3.Size = new Size(96, 20);
            comboBox3.TabIndex = 46;
            // 
            // numericUpDown2
            // 
            numericUpDown2.Enabled = false;
            numericUpDown2.Location = new Point(155, 59);
            numericUpDown2.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            numericUpDown2.Name = "numericUpDown2";
            numericUpDown2.Size = new Size(60, 18);
            numericUpDown2.TabIndex = 44;
            numericUpDown2.TextAlign = HorizontalAlignment.Center;
            numericUpDown2.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numericUpDown1
            // 
            numericUpDown1.Enabled = false;
            numericUpDown1.Location = new Point(155, 9);
            numericUpDown1.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            numericUpDown1.Name = "numericUpDown1";
            numericUpDown1.Size = new Size(60, 18);
            numericUpDown1.TabIndex = 43;
            numericUpDown1.TextAlign = HorizontalAlignment.Center;
            numericUpDown1.Value = new decimal(new int[] { 100, 0, 0, 0 });
            // 
            // label22
            // 
            label22.BackColor = Color.Red;
            label22.BorderStyle = BorderStyle.FixedSingle;
            label22.Enabled = false;
            label22.Location = new Point(221, 8);
            label22.Name = "label22";
            label22.Size = new Size(30, 19);
            label22.TabIndex = 38;
            label22.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // groupBox7
            // 
            groupBox7.Location = new Point(4, 80);
            groupBox7.Name = "groupBox7";
            groupBox7.Size = new Size(286, 8);
            groupBox7.TabIndex = 37;
            groupBox7.TabStop = false;
            // 
            // checkBox1
            // 
            checkBox1.AutoSize = true;
            checkBox1.Enabled = false;
            checkBox1.Location = new Point(6, 9);
            checkBox1.Name = "checkBox1";
            checkBox1.Size = new Size(56, 17);
            checkBox1.TabIndex = 29;
            checkBox1.Text = "Stroke";
            checkBox1.UseVisualStyleBackColor = true;
            // 
            // checkBox2
            // 
            checkBox2.AutoSize = true;
            checkBox2.Enabled = false;
            checkBox2.Location = new Point(6, 96);
            checkBox2.Name = "checkBox2";
            checkBox2.Size = new Size(65, 17);
            checkBox2.TabIndex = 30;
            checkBox2.Text = "Shadow";
            checkBox2.UseVisualStyleBackColor = true;
            // 
            // tabPage5
            // 
            tabPage5.Controls.Add(groupBox3);
            tabPage5.Controls.Add(groupBox2);
            tabPage5.Controls.Add(label16);
            tabPage5.Controls.Add(cboSchemeEncoding);
            tabPage5.Controls.Add(cboSchemeFileFormat);
            tabPage5.Controls.Add(editOutputDirectory);
            tabPage5.Controls.Add(label15);
            tabPage5.Controls.Add(cboImageFileFormat);
            tabPage5.Controls.Add(label12);
            tabPage5.Controls.Add(cboImageColorFormat);
            tabPage5.Controls.Add(chkImage);
            tabPage5.Controls.Add(chkDescriptor);
            tabPage5.Controls.Add(editSchemeTitle);
            tabPage5.Controls.Add(btnChangeOutputDir);
            tabPage5.Controls.Add(editImageTitle);
            tabPage5.Location = new Point(4, 21);
            tabPage5.Name = "tabPage5";
            tabPage5.Size = new Size(292, 334);
            tabPage5.TabIndex = 3;
            tabPage5.Text = "Output";
            tabPage5.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            groupBox3.Location = new Point(3, 48);
            groupBox3.Name = "groupBox3";
            groupBox3.Size = new Size(286, 8);
            groupBox3.TabIndex = 27;
            groupBox3.TabStop = false;
            // 
            // groupBox2
            // 
            groupBox2.Location = new Point(4, 108);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new Size(286, 8);
            groupBox2.TabIndex = 26;
            groupBox2.TabStop = false;
            // 
            // cboSchemeEncoding
            // 
            cboSchemeEncoding.DropDownStyle = ComboBoxStyle.DropDownList;
            cboSchemeEncoding.FormattingEnabled = true;
            cboSchemeEncoding.Items.AddRange(new object[] {
                "ANSI",
                "UTF-8",
                "UTF-16",
                "UTF-16BE"});
            cboSchemeEncoding.Location = new Point(214, 122);
            cboSchemeEncoding.Name = "cboSchemeEncoding";
            cboSchemeEncoding.Size = new Size(75, 20);
            cboSchemeEncoding.TabIndex = 24;
            // 
            // cboSchemeFileFormat
            // 
            cboSchemeFileFormat.DropDownStyle = ComboBoxStyle.DropDownList;
            cboSchemeFileFormat.FormattingEnabled = true;
            cboSchemeFileFormat.Items.AddRange(new object[] {
                "BeltaNo (*.xml)",
                "PopCap 1.3 (*.txt)"});
            cboSchemeFileFormat.Location = new Point(85, 122);
            cboSchemeFileFormat.Name = "cboSchemeFileFormat";
            cboSchemeFileFormat.Size = new Size(123, 20);
            cboSchemeFileFormat.TabIndex = 23;
            cboSchemeFileFormat.SelectedIndexChanged += new EventHandler(cboSchemeFileFormat_SelectedIndexChanged);
            // 
            // editOutputDirectory
            // 
            editOutputDirectory.Location = new Point(6, 23);
            editOutputDirectory.Name = "editOutputDirectory";
            editOutputDirectory.ReadOnly = true;
            editOutputDirectory.Size = new Size(202, 18);
            editOutputDirectory.TabIndex = 22;
            editOutputDirectory.Text = ".";
            // 
            // cboImageFileFormat
            // 
            cboImageFileFormat.DropDownStyle = ComboBoxStyle.DropDownList;
            cboImageFileFormat.FormattingEnabled = true;
            cboImageFileFormat.Location = new Point(85, 62);
            cboImageFileFormat.Name = "cboImageFileFormat";
            cboImageFileFormat.Size = new Size(66, 20);
            cboImageFileFormat.TabIndex = 19;
            cboImageFileFormat.SelectedIndexChanged += new EventHandler(cboImageFileFormat_SelectedIndexChanged);
            // 
            // cboImageColorFormat
            // 
            cboImageColorFormat.DropDownStyle = ComboBoxStyle.DropDownList;
            cboImageColorFormat.FormattingEnabled = true;
            cboImageColorFormat.Items.AddRange(new object[] {
                "RGB with Alpha (32-bit)",
                "RGB (32-bit)",
                "RGB (24-bit)",
                "Black and White (8-bit)"});
            cboImageColorFormat.Location = new Point(155, 62);
            cboImageColorFormat.Name = "cboImageColorFormat";
            cboImageColorFormat.Size = new Size(132, 20);
            cboImageColorFormat.TabIndex = 17;
            // 
            // chkImage
            // 
            chkImage.AutoSize = true;
            chkImage.Checked = true;
            chkImage.CheckState = CheckState.Checked;
            chkImage.Location = new Point(6, 64);
            chkImage.Name = "chkImage";
            chkImage.Size = new Size(55, 17);
            chkImage.TabIndex = 6;
            chkImage.Text = "Image";
            chkImage.UseVisualStyleBackColor = true;
            chkImage.CheckedChanged += new EventHandler(chkImage_CheckedChanged);
            // 
            // chkDescriptor
            // 
            chkDescriptor.AutoSize = true;
            chkDescriptor.Checked = true;
            chkDescriptor.CheckState = CheckState.Checked;
            chkDescriptor.Location = new Point(6, 124);
            chkDescriptor.Name = "chkDescriptor";
            chkDescriptor.Size = new Size(73, 17);
            chkDescriptor.TabIndex = 7;
            chkDescriptor.Text = "Descriptor";
            chkDescriptor.UseVisualStyleBackColor = true;
            chkDescriptor.CheckedChanged += new EventHandler(chkScheme_CheckedChanged);
            // 
            // editSchemeTitle
            // 
            editSchemeTitle.Location = new Point(85, 148);
            editSchemeTitle.Name = "editSchemeTitle";
            editSchemeTitle.Size = new Size(204, 18);
            editSchemeTitle.TabIndex = 5;
            editSchemeTitle.TextChanged += new EventHandler(editSchemeTitle_TextChanged);
            // 
            // btnChangeOutputDir
            // 
            btnChangeOutputDir.Location = new Point(214, 21);
            btnChangeOutputDir.Name = "btnChangeOutputDir";
            btnChangeOutputDir.Size = new Size(75, 23);
            btnChangeOutputDir.TabIndex = 4;
            btnChangeOutputDir.Text = "Change...";
            btnChangeOutputDir.UseVisualStyleBackColor = true;
            btnChangeOutputDir.Click += new EventHandler(btnChangeOutputDir_Click);
            // 
            // editImageTitle
            // 
            editImageTitle.Location = new Point(85, 88);
            editImageTitle.Name = "editImageTitle";
            editImageTitle.Size = new Size(204, 18);
            editImageTitle.TabIndex = 0;
            editImageTitle.TextChanged += new EventHandler(editImageTitle_TextChanged);
            // 
            // folderBrowserDialog1
            // 
            folderBrowserDialog1.Description = "Please, specify the folder to be used as the output directory:";
            folderBrowserDialog1.RootFolder = Environment.SpecialFolder.MyComputer;
            // 
            // FormMain
            // 
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(653, 405);
            Controls.Add(tabControl1);
            Controls.Add(btnMakeFont);
            Controls.Add(groupBoxPreview);
            Font = new Font("Microsoft Sans Serif", 7F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            MinimumSize = new Size(318, 432);
            Name = "FormMain";
            ShowIcon = false;
            SizeGripStyle = SizeGripStyle.Hide;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "BeltaNo Font Builder (Beta)";
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)spnMarginLeft).EndInit();
            ((System.ComponentModel.ISupportInitialize)spnMarginBottom).EndInit();
            ((System.ComponentModel.ISupportInitialize)spnMarginRight).EndInit();
            ((System.ComponentModel.ISupportInitialize)spnMarginTop).EndInit();
            groupBox8.ResumeLayout(false);
            groupBox8.PerformLayout();
            groupBox6.ResumeLayout(false);
            groupBox6.PerformLayout();
            groupBox5.ResumeLayout(false);
            groupBox5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)spnScaleX).EndInit();
            ((System.ComponentModel.ISupportInitialize)spnScaleY).EndInit();
            groupBox4.ResumeLayout(false);
            groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)spnCharSpacing).EndInit();
            ((System.ComponentModel.ISupportInitialize)spnLineSpacing).EndInit();
            groupBox9.ResumeLayout(false);
            groupBox9.PerformLayout();
            groupBoxPreview.ResumeLayout(false);
            panPreview.ResumeLayout(false);
            panPreview.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)picboxPreview).EndInit();
            tabControl1.ResumeLayout(false);
            tabPage1.ResumeLayout(false);
            tabPage1.PerformLayout();
            tabPage2.ResumeLayout(false);
            tabPage3.ResumeLayout(false);
            tabPage3.PerformLayout();
            tabPage4.ResumeLayout(false);
            tabPage4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)numericUpDown7).EndInit();
            ((System.ComponentModel.ISupportInitialize)numericUpDown6).EndInit();
            ((System.ComponentModel.ISupportInitialize)numericUpDown5).EndInit();
            ((System.ComponentModel.ISupportInitialize)numericUpDown4).EndInit();
            ((System.ComponentModel.ISupportInitialize)numericUpDown3).EndInit();
            ((System.ComponentModel.ISupportInitialize)numericUpDown2).EndInit();
            ((System.ComponentModel.ISupportInitialize)numericUpDown1).EndInit();
            tabPage5.ResumeLayout(false);
            tabPage5.PerformLayout();
            ResumeLayout(false);
        }

        /// <summary>
        /// Controls read by the generation and export code. Label BackColor values store the chosen
        /// font, grid and preview background colors.
        /// </summary>
        private ComboBox cboFontFamily;
        private ComboBox cboFontSize;
        private NumericUpDown spnMarginTop;
        private NumericUpDown spnMarginBottom;
        private NumericUpDown spnMarginLeft;
        private NumericUpDown spnMarginRight;
        private ComboBox cboFontStyle;
        private CheckBox chkSmoothing;
        private Label lblFontColor;
        private Label lblGridColor;
        private PictureBox picboxPreview;
        private Panel panPreview;
        private Button btnMakeFont;
        private CheckBox chkGrid;
        private Label lblPreviewBackColor;
        private TabControl tabControl1;
        private TabPage tabPage3;
        private TabPage tabPage5;
        private NumericUpDown spnScaleX;
        private NumericUpDown spnScaleY;
        private TextBox editImageTitle;
        private Button btnChangeOutputDir;
        private TextBox editSchemeTitle;
        private CheckBox chkDescriptor;
        private CheckBox chkImage;
        private ComboBox cboImageColorFormat;
        private FolderBrowserDialog folderBrowserDialog1;
        private ComboBox cboImageFileFormat;
        private TextBox editOutputDirectory;
        private ComboBox cboSchemeFileFormat;
        private ComboBox cboSchemeEncoding;
        private GroupBox groupBox2;
        private GroupBox groupBox3;
        private CheckBox chkFreeTypeAutohinting;
        private CheckBox chkGridInAlphaChannel;
        private TabPage tabPage4;
        private Label label22;
        private GroupBox groupBox7;
        private CheckBox checkBox1;
        private CheckBox checkBox2;
        private NumericUpDown numericUpDown2;
        private NumericUpDown numericUpDown1;
        private ComboBox comboBox3;
        private NumericUpDown numericUpDown3;
        private Label label25;
        private NumericUpDown numericUpDown4;
        private NumericUpDown numericUpDown7;
        private NumericUpDown numericUpDown6;
        private NumericUpDown numericUpDown5;
        private ComboBox comboBox1;
        private RadioButton radLayoutY;
        private RadioButton radLayoutX;
        private RadioButton radLayoutBox;
        private CheckBox chkPow2Height;
        private CheckBox chkPow2Width;
        private GroupBox groupBoxPreview;
        private CheckBox chkShowMissingGlyphs;
        private CheckBox chkOnePixelSeparator;
        private TabPage tabPage2;
        private RichTextBox tbChars;
        private Button btnSelectFromCharMap;
        private Button btnImportChars;
        private Button btnExportChars;
        private CheckBox chkFauxItalic;
        private CheckBox chkFauxBold;
        private NumericUpDown spnCharSpacing;
        private NumericUpDown spnLineSpacing;
        private TabPage tabPage1;
        private CheckBox chkUniformCellHeight;
        private CheckBox chkUniformCellWidth;
        private TextBox editFontsDirectory;
        private Button btnChangeFontsDir;
        private Label lblFileName;
    }
}
