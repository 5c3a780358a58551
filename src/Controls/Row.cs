using System;
using System.Drawing;

namespace Obrabex.Sdx.Controls
{
	/// <summary>
	/// A row of an <see cref="SdxListView"/>: its cells, keyed by column, laid out left to right.
	/// </summary>
	public class Row
	{
		private readonly CellCollection _cells;
		private SdxListView _ownerList;

		public Row()
		{
			_cells = new CellCollection(this);
		}

		public CellCollection Cells
		{
			get { return _cells; }
		}

		/// <summary>
		/// The row's bounds in the list's client area, set by the last layout.
		/// </summary>
		public Rectangle Bounds { get; private set; }

		/// <summary>
		/// The list showing this row, or null; joining a list hands it to every cell.
		/// </summary>
		public SdxListView OwnerList
		{
			get { return _ownerList; }
			internal set
			{
				_ownerList = value;
				if (value != null)
					foreach (BaseCell cell in _cells)
						cell.RowAdded(value);
			}
		}

		/// <summary>
		/// As tall as the tallest cell in its column width.
		/// </summary>
		internal int GetPreferredHeight()
		{
			int height = _ownerList != null ? _ownerList.Font.Height + 4 : 0;
			foreach (int column in _cells.Columns)
				height = Math.Max(height, _cells[column].GetPrefferedSize(ColumnWidth(column)).Height);
			return height;
		}

		/// <summary>
		/// Places the row in the given bounds, widened to hold its cells, and each cell in its
		/// column, left to right. A row whose cells now want another height lays out the list.
		/// </summary>
		protected internal virtual void OnPeformLayout(Rectangle bounds)
		{
			Bounds = bounds;
			if (_ownerList == null)
				return;
			if (bounds.Height != GetPreferredHeight())
			{
				_ownerList.PerformLayout();
				return;
			}
			foreach (int column in _cells.Columns)
			{
				int x = bounds.X;
				for (int i = 0; i < column; i++)
					x += ColumnWidth(i);
				var cellBounds = new Rectangle(x, bounds.Y, ColumnWidth(column), bounds.Height);
				_cells[column].PerformLayout(cellBounds);
				Bounds = Rectangle.Union(Bounds, cellBounds);
			}
			_ownerList.Invalidate(Bounds);
		}

		private int ColumnWidth(int column)
		{
			if (_ownerList == null || column >= _ownerList.Columns.Count)
				return SdxListView.DefaultColumnWidth;
			return _ownerList.Columns[column].Width;
		}
	}
}
