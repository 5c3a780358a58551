using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;
using Obrabex.Sdx.Controls.Bindings;

namespace Obrabex.Sdx.Controls
{
    /// <summary>
    /// A list of rows and columns: rows are laid out top to bottom, each as tall as its tallest
    /// cell, and cells left to right by column width. Cells paint themselves; hosted controls
    /// (edit box, check box, ...) are child controls of the list.
    /// </summary>
    public class SdxListView : Panel
    {
        /// <summary>
        /// Width of a column that the list has no entry for.
        /// </summary>
        internal const int DefaultColumnWidth = 100;

        private readonly List<BoundColumn> _columns = new List<BoundColumn>();
        private readonly RowCollection _rows;
        private Point _laidOutScroll;

        public SdxListView()
        {
            _rows = new RowCollection(this);
            AutoScroll = true;
            DoubleBuffered = true;
            BackColor = SystemColors.Window;
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
        }

        /// <summary>
        /// The columns, left to right; a column's width is the width of its cells.
        /// </summary>
        public List<BoundColumn> Columns
        {
            get { return _columns; }
        }

        /// <summary>
        /// The rows, top to bottom.
        /// </summary>
        public Collection<Row> Rows
        {
            get { return _rows; }
        }

        /// <summary>
        /// A hosted control hidden while it has the focus hands the focus to the list, so that it
        /// loses the focus as it does on Windows (Mono keeps the focus on a hidden control).
        /// </summary>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            e.Control.VisibleChanged += OnChildVisibleChanged;
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            e.Control.VisibleChanged -= OnChildVisibleChanged;
            base.OnControlRemoved(e);
        }

        private void OnChildVisibleChanged(object sender, System.EventArgs e)
        {
            var child = (Control)sender;
            if (!child.Visible && child.Focused)
                Focus();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            int width = 0;
            foreach (var column in _columns)
                width += column.Width;

            _laidOutScroll = AutoScrollPosition;
            int y = AutoScrollPosition.Y, right = width;
            foreach (var row in _rows)
            {
                int height = row.GetPreferredHeight();
                row.OnPeformLayout(new Rectangle(AutoScrollPosition.X, y, width, height));
                right = Math.Max(right, row.Bounds.Width);
                y += height;
            }
            AutoScrollMinSize = new Size(right, y - AutoScrollPosition.Y);
            base.OnLayout(levent);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Scrolling (wheel, bar, focus) moves the hosted controls but not the rows: lay out again.
            if (AutoScrollPosition != _laidOutScroll)
                PerformLayout();
            base.OnPaint(e);
            foreach (var row in _rows)
            {
                if (!row.Bounds.IntersectsWith(e.ClipRectangle))
                    continue;
                foreach (BaseCell cell in row.Cells)
                    cell.Paint(e.Graphics);
                e.Graphics.DrawLine(SystemPens.ControlLight, row.Bounds.Left, row.Bounds.Bottom - 1, row.Bounds.Right, row.Bounds.Bottom - 1);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _rows.Clear();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Rows of a list: adding one joins it to the list, removing one disposes its cells.
        /// </summary>
        private class RowCollection : Collection<Row>
        {
            private readonly SdxListView _list;

            public RowCollection(SdxListView list)
            {
                _list = list;
            }

            protected override void InsertItem(int index, Row item)
            {
                base.InsertItem(index, item);
                item.OwnerList = _list;
                _list.PerformLayout();
            }

            protected override void SetItem(int index, Row item)
            {
                Release(this[index]);
                base.SetItem(index, item);
                item.OwnerList = _list;
                _list.PerformLayout();
            }

            protected override void RemoveItem(int index)
            {
                Release(this[index]);
                base.RemoveItem(index);
                _list.PerformLayout();
            }

            protected override void ClearItems()
            {
                foreach (var row in this)
                    Release(row);
                base.ClearItems();
                _list.PerformLayout();
            }

            /// <summary>
            /// Disposes the row's cells without laying out the list while they are half released.
            /// </summary>
            private void Release(Row row)
            {
                _list.SuspendLayout();
                foreach (BaseCell cell in row.Cells)
                    cell.Dispose();
                row.OwnerList = null;
                _list.ResumeLayout(false);
            }
        }
    }
}
