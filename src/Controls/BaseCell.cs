using System;
using System.Drawing;
using SWF = System.Windows.Forms;

namespace Obrabex.Sdx.Controls
{
	/// <summary>
	/// Base of every cell of an <see cref="SdxListView"/> row: it knows its row and its bounds,
	/// measures and paints itself.
	/// </summary>
	public abstract class BaseCell : IDisposable
	{
		/// <summary>
		/// The cell's bounds in the list's client area, set by the last layout.
		/// </summary>
		protected Rectangle _cellBounds = Rectangle.Empty;
		private Row _parentRow;
		private Font _font;
		private SWF.Padding _padding = new SWF.Padding(2);
		private ContentAlignment _contentAlignment = ContentAlignment.MiddleLeft;

		/// <summary>
		/// The row holding this cell; a cell given to a row that is already in a list joins that
		/// list at once.
		/// </summary>
		public Row ParentRow
		{
			get { return _parentRow; }
			internal set
			{
				_parentRow = value;
				if (value != null && value.OwnerList != null)
					OnRowAdded(value.OwnerList);
			}
		}

		/// <summary>
		/// Space kept free between the cell's bounds and its content.
		/// </summary>
		public SWF.Padding Padding
		{
			get { return _padding; }
			set { _padding = value; InvalidateCell(); }
		}

		/// <summary>
		/// Where the content sits inside the cell.
		/// </summary>
		public ContentAlignment ContentAlignment
		{
			get { return _contentAlignment; }
			set { _contentAlignment = value; InvalidateCell(); }
		}

		/// <summary>
		/// The cell's font; unset, it is the list's font.
		/// </summary>
		public Font Font
		{
			get
			{
				if (_font != null)
					return _font;
				SdxListView list = OwnerList;
				return list != null ? list.Font : SWF.Control.DefaultFont;
			}
			set { _font = value; InvalidateCell(); }
		}

		/// <summary>
		/// The cell's bounds in the list's client area.
		/// </summary>
		public Rectangle Bounds
		{
			get { return _cellBounds; }
		}

		/// <summary>
		/// The bounds less the padding: where the content goes.
		/// </summary>
		protected Rectangle ContentBounds
		{
			get
			{
				return new Rectangle(_cellBounds.X + _padding.Left, _cellBounds.Y + _padding.Top,
					Math.Max(0, _cellBounds.Width - _padding.Horizontal), Math.Max(0, _cellBounds.Height - _padding.Vertical));
			}
		}

		/// <summary>
		/// The list the cell's row is shown in, or null.
		/// </summary>
		protected SdxListView OwnerList
		{
			get { return _parentRow != null ? _parentRow.OwnerList : null; }
		}

		/// <summary>
		/// Places the cell; called by the row's layout.
		/// </summary>
		internal virtual void PerformLayout(Rectangle bounds)
		{
			_cellBounds = bounds;
		}

		/// <summary>
		/// Called when the cell's row joins a list, so hosted controls can become its children.
		/// </summary>
		protected virtual void OnRowAdded(SdxListView list)
		{
		}

		internal void RowAdded(SdxListView list)
		{
			OnRowAdded(list);
		}

		/// <summary>
		/// Repaints the cell's area of the list.
		/// </summary>
		public void InvalidateCell()
		{
			SdxListView list = OwnerList;
			if (list != null)
				list.Invalidate(_cellBounds);
		}

		/// <summary>
		/// The size the cell wants within a column of the given width.
		/// </summary>
		public virtual Size GetPrefferedSize(int columnWidth)
		{
			return new Size(columnWidth, Font.Height + _padding.Vertical);
		}

		/// <summary>
		/// Paints the cell's content in its bounds.
		/// </summary>
		protected internal virtual void Paint(Graphics g)
		{
		}

		/// <summary>
		/// Releases what the cell holds.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
		}
	}
}
