using System.Collections;
using System.Windows.Forms;

namespace Obrabex.Sdx.ControlsLibrary
{
    /// <summary>
    /// Sorts ListViewItems by the text of one column in natural order (see
    /// <see cref="StringLogicalComparer"/>), ascending or descending.
    /// </summary>
    public class ListViewColumnSorter : IComparer
    {
        /// <summary>
        /// The column whose text is compared; 0 is the item's own text.
        /// </summary>
        public int SortColumn { get; set; }

        /// <summary>
        /// Ascending, descending, or None to leave the order as it is.
        /// </summary>
        public SortOrder SortOrder { get; set; }

        public int Compare(object x, object y)
        {
            if (SortOrder == SortOrder.None)
                return 0;
            int result = StringLogicalComparer.Compare(ColumnText(x as ListViewItem), ColumnText(y as ListViewItem));
            return SortOrder == SortOrder.Descending ? -result : result;
        }

        private string ColumnText(ListViewItem item)
        {
            if (item == null || SortColumn >= item.SubItems.Count)
                return null;
            return item.SubItems[SortColumn].Text;
        }
    }
}
