/*
 * A row that holds one non-null data item and rebuilds its cells from a sequence of bound columns.
 * Each column's binding produces one cell from that item.
 */
using System;
using System.Collections.Generic;

namespace Obrabex.Sdx.Controls.Bindings
{
    /// <summary>
    /// A Row class which is bound to an item in a list
    /// </summary>
    public class DataBoundRow : Row
    {
        private object _boundItem;

        public DataBoundRow(object boundItem) 
        {
            if (boundItem == null) throw new ArgumentNullException("boundItem");
            _boundItem = boundItem;
        }

        public void Bind(IEnumerable<BoundColumn> columns)
        {
            // Cells are rebuilt from scratch and keyed by column position, so the first column's
            // cell goes under 0, the second under 1, and so on.
            Cells.Clear();
            int idx = 0;
            foreach (var col in columns)
            {
                var bc = col.Binding.Bind(Item);
                if (col.CellPadding != null)
                    bc.Padding = col.CellPadding.Value;
                bc.ContentAlignment = col.ContentAlignment;
                Cells.Add(idx++, bc);
            }
            OnPeformLayout(Bounds);
        }

        public object Item { get { return _boundItem; } }
    }
}
