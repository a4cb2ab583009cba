/*
 * Shows the characters a font face maps within a Unicode range as a grid of fixed 32 by 40 pixel
 * cells, and lets the user toggle their selection by clicking or dragging. Setting FontPath or
 * UnicodeRange rebuilds the cell list from the face's character map and then recomputes scrolling;
 * resizing recomputes how many whole columns and rows fit. The mouse handlers map a pixel to a
 * list index through firstVisibleRow and numVisibleColumns, keep selectedCellsCount in step with
 * each cell's flag, and raise the two events. Painting renders the clipped area into an offscreen
 * bitmap, loading each cell's glyph image the first time the cell is drawn.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace FontBuilder
{
	public class CharMapView : System.Windows.Forms.ScrollableControl
	{
		#region Variables

		/// <summary>
		/// Hit-testing, invalidation, scrolling and painting all divide or multiply by these two
		/// sizes, so changing one changes the whole layout.
		/// </summary>
		private const int CellWidth = 32;
		private const int CellHeight = 40;

        private string fontPath = "";
        /// <summary>
        /// Ordered as the face's character map yields codes; a cell's index is row *
        /// numVisibleColumns + column, counting rows from the top of the list.
        /// </summary>
        private List<CharCell> cells = new List<CharCell>();

		private VScrollBar vscrollBar;

		private UnicodeRange unicodeRange;
        /// <summary>
        /// Replaced whenever FontPath is set to a non-empty path; an empty path leaves the previous
        /// face in place.
        /// </summary>
        public Face face;
        private int numVisibleRows;
		private int numVisibleColumns;
		private int numRows;
		/// <summary>
		/// List row shown at the top of the view; it doubles as the scroll bar value.
		/// </summary>
		private int firstVisibleRow;

		/// <summary>
		/// Drag state: 0 means no drag, 1 means cells passed over get selected, -1 means they get
		/// unselected. OnMouseDown sets it from the clicked cell's new state; OnMouseUp and
		/// OnMouseLeave reset it.
		/// </summary>
		private int drawMode;
		/// <summary>
		/// Cached count of selected cells so IsAllSelected and IsAllUnselected need no scan; every
		/// path that flips a cell's flag must adjust it.
		/// </summary>
		private int selectedCellsCount;
		/// <summary>
		/// Stays 0 while the pointer is over no cell.
		/// </summary>
		private int mouseOverCharCode;

		public event EventHandler SelectedCharactersChanged;

		public event EventHandler MouseOverCharCodeChanged;

		private IContainer components;

		#endregion

		#region Constructors

		public CharMapView()
			: base()
		{
            InitializeComponent();

            // vscrollBar
            this.vscrollBar = new VScrollBar();
            this.vscrollBar.Dock = DockStyle.Right;
            this.vscrollBar.Scroll += new ScrollEventHandler(this.vscrollBar_Scroll);
            this.Controls.Add(this.vscrollBar);

            // Runs before any size is known; OnSizeChanged runs it again once the visible row and
            // column counts are computed.
            InitializeVScrollSettings();
		}

		#endregion

		#region Properties

		public int MouseOverCharCode
		{
			get { return mouseOverCharCode; }
		}

		public bool IsAllSelected
		{
			// With no cells the count is 0, so IsAllSelected and IsAllUnselected are both true.
			get { return (selectedCellsCount == cells.Count); }
		}

		public bool IsAllUnselected
		{
			get { return (selectedCellsCount == 0); }
		}

		public char[] SelectedCharacters
		{
			get
			{
				// Characters come back in grid order; the capacity is an upper bound and never
				// needs to grow.
				List<char> chars = new List<char>(cells.Count);
				foreach (CharCell cell in cells)
				{
					if (cell.isSelected)
					{
						chars.Add(cell.ch);
					}
				}
				return chars.ToArray();
			}
		}

		public char[] UnselectedCharacters
		{
			get
			{
				List<char> chars = new List<char>(cells.Count);
				foreach (CharCell cell in cells)
				{
					if (!cell.isSelected)
					{
						chars.Add(cell.ch);
					}
				}
				return chars.ToArray();
			}
		}

		public string FontPath
		{
			get { return fontPath; }
			set
			{
				fontPath = value;

				// A null or empty path skips loading, so the cells below are rebuilt from whatever
				// face was already set.
				if (fontPath != null && fontPath.Length > 0)
				{
					this.face = new Face(this.fontPath);
				}

				if (this.face != null)
				{
					this.face.Size = 18.0f;
				}

				// Rebuilding the cells also clears the selection, and the row count follows the new
				// cells.
				this.InitializeCellsList();
				this.InitializeVScrollSettings();
			}
		}

		public UnicodeRange UnicodeRange
		{
			get { return unicodeRange; }
			set
			{
				// A null range leaves the grid empty, because InitializeCellsList returns right
				// after clearing.
				unicodeRange = value;

				this.InitializeCellsList();
				this.InitializeVScrollSettings();
			}
		}

		#endregion

		#region Methods

        /// <summary>
        /// Asking for the next mapped code after from - 1 yields the first mapped code at or above
        /// from. A result of 0 is taken to mean the map has no further codes. For example, with
        /// from 'A' and to 'Z', a face returning 'C' gives true, and one returning a code past 'Z'
        /// gives false.
        /// </summary>
        public bool HasGlyphsInRange(char from, char to)
        {
            if (this.face == null)
            {
                return false;
            }

            char nextCharCode = this.face.GetNextChar((char)(from - 1));

            return (nextCharCode != 0 && nextCharCode <= to);
        }

		/// <summary>
		/// Each character selects at most the first matching cell. Cells that are already selected
		/// are not counted again, so duplicates in the array keep selectedCellsCount correct.
		/// Characters with no cell are ignored. Unlike the mouse handlers, this raises no
		/// SelectedCharactersChanged event.
		/// </summary>
		public void SelectChars(char[] chars)
		{
			foreach (char ch in chars)
			{
				foreach (CharCell cell in cells)
				{
					if (cell.ch == ch)
					{
						if (cell.isSelected)
						{
							break;
						}

						cell.isSelected = true;
						selectedCellsCount++;
						break;
					}
				}
			}

			this.Invalidate();
			// Update forces the invalidated area to repaint immediately instead of waiting for the
			// message queue.
			this.Update();
		}

		/// <summary>
		/// Raises no SelectedCharactersChanged event; callers that need one must raise it
		/// themselves.
		/// </summary>
		public void SelectAll()
		{
			selectedCellsCount = cells.Count;

			foreach (CharCell cell in cells)
			{
				cell.isSelected = true;
			}

			this.Invalidate();
			this.Update();
		}

		public void UnselectAll()
		{
			selectedCellsCount = 0;

			foreach (CharCell cell in cells)
			{
				cell.isSelected = false;
			}

			this.Invalidate();
			this.Update();
		}

		private void InitializeVScrollSettings()
		{
			// Rows are rounded up so a partly filled last row still counts: 100 cells in 9 columns
			// give 12 rows.
			numRows = (int)Math.Ceiling((double)cells.Count / numVisibleColumns);

			if (numRows <= numVisibleRows)
			{
				vscrollBar.Enabled = false;
				// Everything fits, so the view is pinned to the first row.
				firstVisibleRow = 0;
			}
			else
			{
				vscrollBar.Enabled = true;
				vscrollBar.Minimum = 0;
				// With 12 rows and 10 visible rows, Maximum is 11 and LargeChange is 10, so the
				// highest value the user can scroll to is 11 - 10 + 1 = 2.
				vscrollBar.Maximum = numRows - 1;
				vscrollBar.LargeChange = numVisibleRows;
				vscrollBar.SmallChange = 1;

				// Keeps the last page full after the cell count shrinks or the view grows, and
				// matches the highest reachable scroll value of numRows - numVisibleRows.
				if (firstVisibleRow > (numRows - numVisibleRows))
				{
					firstVisibleRow = numRows - numVisibleRows;
				}
			}
			vscrollBar.Value = firstVisibleRow;
		}

		/// <summary>
		/// Starts from the code the face returns for the range minimum and follows GetNextChar
		/// until it returns 0 or passes the range maximum. Glyphs and images are left null for
		/// OnPaint to fill on first draw. Callers must run InitializeVScrollSettings afterwards,
		/// because the row count depends on the new list.
		/// </summary>
		private void InitializeCellsList()
		{
			cells.Clear();
			selectedCellsCount = 0;

			if (this.face == null || unicodeRange == null)
			{
				return;
			}

			char charCode = this.face.GetFirstChar(unicodeRange.Minimum);

			while (charCode != 0 && charCode <= unicodeRange.Maximum)
			{
				CharCell cell = new CharCell();
				cell.ch = charCode;

				cell.glyph = null;
				cell.image = null;

				cells.Add(cell);

				charCode = this.face.GetNextChar(charCode);
			}

			this.Invalidate();
		}

		private void InvalidateCell(int visibleColumn, int visibleRow)
		{
			// Positions are visible grid positions, not list indices; partial cells past the last
			// whole column or row are never invalidated.
			if (visibleColumn < numVisibleColumns && visibleRow < numVisibleRows)
			{
				this.Invalidate(new Rectangle(
					visibleColumn * CellWidth,
					visibleRow * CellHeight,
					CellWidth, CellHeight));
			}
		}

		private void SetMouseOverCharCode(int code)
		{
			// The event fires only on a change, so moving within one cell raises it once.
			if (mouseOverCharCode != code)
			{
				mouseOverCharCode = code;

				if (MouseOverCharCodeChanged != null)
				{
					MouseOverCharCodeChanged(this, EventArgs.Empty);
				}
			}
		}

		#endregion

		#region Overrides

		protected override void
		OnSizeChanged(EventArgs e)
		{
			// Only whole columns and rows count, and the scroll bar's width is taken off first: a
			// control 300 wide with a 17-pixel bar gives 283 / 32 = 8 columns, and a height of 410
			// gives 10 rows.
			numVisibleColumns = (this.Width - this.vscrollBar.Width) / CellWidth;
			numVisibleRows = this.Height / CellHeight;

			this.InitializeVScrollSettings();

			base.OnSizeChanged(e);
		}

		#region Mouse

		protected override void
			   OnMouseMove(MouseEventArgs e)
		{
			bool selectedCharacterChanged = false;

			// Example: a pointer at (70, 85) falls in column 2, row 2; with firstVisibleRow 3 and
			// 8 columns, the index is 8 * 5 + 2 = 42.
			int column = e.X / CharMapView.CellWidth;
			int row = e.Y / CharMapView.CellHeight;
			int realRow = row + firstVisibleRow;

			// Row is offset by the scroll position before mapping to the list. Only whole visible
			// cells count: a column past numVisibleColumns would land on a cell in the next row.
			int index = numVisibleColumns * realRow + column;
			// Shadows the field on purpose: it collects this move's result, with 0 standing for no
			// cell, and SetMouseOverCharCode then stores it.
			int mouseOverCharCode = 0;

			if (index >= 0 && index < cells.Count && e.X >= 0 && e.Y >= 0 &&
				column < numVisibleColumns && row < numVisibleRows)
			{
				CharCell cell = cells[index];

				if (drawMode != 0)
				{
					// The cell is forced to the drag's state rather than toggled, so passing over
					// the same cell twice in one drag leaves it as the first pass set it.
					bool selected = (drawMode == 1);
					if (cell.isSelected != selected)
					{
						if (selected)
						{
							selectedCellsCount++;
						}
						else
						{
							selectedCellsCount--;
						}

						cell.isSelected = selected;
						selectedCharacterChanged = true;

						// Only this cell is marked for repaint; it is drawn at the next paint
						// rather than at once.
						this.InvalidateCell(column, row);
					}
				}

				mouseOverCharCode = cell.ch;
			}

			// Runs on every move, so moving onto a gap or an empty cell resets the code to 0.
			this.SetMouseOverCharCode(mouseOverCharCode);

			if (selectedCharacterChanged && SelectedCharactersChanged != null)
			{
				SelectedCharactersChanged(this, EventArgs.Empty);
			}

			base.OnMouseMove(e);
		}

		protected override void
		OnMouseDown(MouseEventArgs e)
		{
			int column = e.X / CharMapView.CellWidth;
			int row = e.Y / CharMapView.CellHeight;
			int realRow = row + firstVisibleRow;

			int index = numVisibleColumns * realRow + column;
			bool characterSelectionChanged = false;

			// Unlike OnMouseMove, there is no lower bound check here. The partial column and row
			// past the whole cells hold no cell.
			if (index < cells.Count && column < numVisibleColumns && row < numVisibleRows)
			{
				CharCell cell = cells[index];
				// Any mouse button toggles the cell. Its new state sets the drag direction, so the
				// moves that follow select or unselect to match.
				cell.isSelected = !cell.isSelected;
				if (cell.isSelected)
				{
					selectedCellsCount++;
				}
				else
				{
					selectedCellsCount--;
				}

				this.drawMode = (cell.isSelected ? 1 : -1);
				characterSelectionChanged = true;
				this.InvalidateCell(column, row);
			}

			if (characterSelectionChanged && SelectedCharactersChanged != null)
			{
				SelectedCharactersChanged(this, EventArgs.Empty);
			}

			base.OnMouseDown(e);
		}

		protected override void
		OnMouseUp(MouseEventArgs e)
		{
			// Ends the drag, so later moves only report the character under the pointer.
			this.drawMode = 0;

			base.OnMouseUp(e);
		}

		protected override void
		OnMouseLeave(EventArgs e)
		{
			// Ending the drag here means that coming back in with the button still held does not
			// keep changing cells.
			this.drawMode = 0;
			this.SetMouseOverCharCode(0);

			base.OnMouseLeave(e);
		}

		#endregion

		#region Draw

		/// <summary>
		/// OnPaint covers the whole clip rectangle with its own bitmap, so no separate background
		/// is drawn.
		/// </summary>
		protected override void
		OnPaintBackground(PaintEventArgs pevent)
		{
		}

		protected override void
		OnPaint(PaintEventArgs pe)
		{
			// A Bitmap cannot be created with a zero width or height, so an empty clip is skipped
			// before any allocation.
			if (pe.ClipRectangle.Width <= 0 || pe.ClipRectangle.Height <= 0)
			{
				return;
			}

			// Init pens and brushes
			Pen gridPen = new Pen(Color.Black);

			Color backgroundColor = Color.White;
			Color selectedBackgroundColor = Color.FromArgb(64, 128, 128);

			Brush selectedBackgroundBrush = new SolidBrush(selectedBackgroundColor);
			Brush disabledBackgroundBrush = new SolidBrush(SystemColors.ControlDark);

			// Calculate visible area
			int leftColumn = (int)Math.Floor((float)pe.ClipRectangle.Left / CharMapView.CellWidth);
			// Column and row ranges are inclusive. A clip from x = 0 to 64 gives leftColumn 0 and
			// rightColumn ceil(63 / 32) = 2.
			int rightColumn = (int)Math.Ceiling(((float)pe.ClipRectangle.Right - 1) / CharMapView.CellWidth);
			int topRow = (int)Math.Floor((float)pe.ClipRectangle.Top / CharMapView.CellHeight);
			int bottomRow = (int)Math.Ceiling(((float)pe.ClipRectangle.Bottom - 1) / CharMapView.CellHeight);

			// Clamping to whole visible cells leaves any partial column or row past them with only
			// the grid lines and the white background.
			if (rightColumn >= numVisibleColumns)
			{
				rightColumn = numVisibleColumns - 1;
			}
			if (bottomRow >= numVisibleRows)
			{
				bottomRow = numVisibleRows - 1;
			}

			// Cell origins are relative to the bitmap, which starts at the clip's top-left corner.
			// A clip starting at x = 40 gives leftColumn 1 and startX = 32 - 40 = -8, so the first
			// cell starts just outside the bitmap.
			int startX = leftColumn * CellWidth - pe.ClipRectangle.X;
			int startY = topRow * CellHeight - pe.ClipRectangle.Y;

			using (Bitmap bitmap = new Bitmap(pe.ClipRectangle.Width, pe.ClipRectangle.Height, pe.Graphics))
			{
				using (Graphics g = Graphics.FromImage(bitmap))
				{
					g.Clear(backgroundColor);

					// Draw lines
					int pixelX = startX;
					while (pixelX < pe.ClipRectangle.Right)
					{
						g.DrawLine(gridPen, pixelX, 0, pixelX, pe.ClipRectangle.Height);
						pixelX += CharMapView.CellWidth;
					}
					int pixelY = startY;
					while (pixelY < pe.ClipRectangle.Bottom)
					{
						g.DrawLine(gridPen, 0, pixelY, pe.ClipRectangle.Width, pixelY);
						pixelY += CharMapView.CellHeight;
					}

					// Draw cells
					if (this.face != null)
					{
						pixelY = startY;
						int pixelX2 = startX;
						for (int yIndex = topRow; yIndex <= bottomRow; yIndex++)
						{
							pixelX2 = startX;
							for (int xIndex = leftColumn; xIndex <= rightColumn; xIndex++)
							{
								// Uses the same row-major mapping as the mouse handlers, offset by
								// the scroll position.
								int cellIndex = (this.firstVisibleRow + yIndex) * this.numVisibleColumns + xIndex;
								if (cellIndex < cells.Count)
								{
									CharCell cell = cells[cellIndex];

									if (cell.isSelected)
									{
										g.FillRectangle(selectedBackgroundBrush, pixelX2 + 1, pixelY + 1, CellWidth - 1, CellHeight - 1);
									}
									// The glyph and its black image are made once and cached on
									// the cell; rebuilding the cell list discards the cache.
									if (cell.glyph == null)
									{
										cell.glyph = this.face.GetGlyph(cell.ch);
										cell.image = cell.glyph.GetImage(Color.Black);
									}

									if (cell.image != null)
									{
										// Centres the image in the cell: a glyph 14 pixels wide is
										// placed (32 - 14) / 2 = 9 pixels in from the cell's left
										// edge.
										g.DrawImageUnscaled(cell.image, pixelX2 + ((CellWidth - cell.glyph.Width) / 2), pixelY + ((CellHeight - cell.glyph.Height) / 2));
									}
								}
								else
								{
									// Grid positions past the last character are shaded so they
									// read as empty.
									g.FillRectangle(disabledBackgroundBrush, pixelX2 + 1, pixelY + 1, CellWidth - 1, CellHeight - 1);
								}

								pixelX2 += CharMapView.CellWidth;
							}
							pixelY += CharMapView.CellHeight;
						}
					}
				}

				// The finished bitmap is copied onto the control at the clip's position in one
				// call.
				pe.Graphics.DrawImageUnscaled(bitmap, pe.ClipRectangle);
			}

			gridPen.Dispose();
			selectedBackgroundBrush.Dispose();
			disabledBackgroundBrush.Dispose();

			base.OnPaint(pe);
		}

		#endregion

		#endregion

		#region Events

		private void vscrollBar_Scroll(object sender, ScrollEventArgs e)
		{
			// The view is redrawn only when the top row actually changes, and Update makes the
			// redraw happen at once.
			if (firstVisibleRow != e.NewValue)
			{
				firstVisibleRow = e.NewValue;
				this.Invalidate();
				this.Update();
			}
		}

		#endregion

		#region IDisposable

		protected override void
		Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		#endregion

		#region Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		#endregion

		#region Private class

		/// <summary>
		/// A class rather than a struct, so changes made through foreach variables and list lookups
		/// land on the stored cell itself.
		/// </summary>
		private class CharCell
		{
			public char ch;
			public Glyph glyph;
			public System.Drawing.Image image;
			public bool isSelected;
		}

		#endregion
	}
}
