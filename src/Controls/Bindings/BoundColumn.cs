using System.Drawing;
using System.Windows.Forms;

namespace Obrabex.Sdx.Controls.Bindings
{
    /// <summary>
    /// A column of an <see cref="SdxListView"/>: its width and, for data-bound rows, the binding
    /// that makes its cells.
    /// </summary>
    public class BoundColumn
    {
        public BoundColumn()
        {
            Width = SdxListView.DefaultColumnWidth;
            ContentAlignment = ContentAlignment.MiddleLeft;
        }

        public BoundColumn(ICellBinding binding, int width) : this()
        {
            Binding = binding;
            Width = width;
        }

        public ICellBinding Binding { get; set; }

        /// <summary>
        /// Padding given to the column's cells; null keeps the cell's own.
        /// </summary>
        public Padding? CellPadding { get; set; }

        public ContentAlignment ContentAlignment { get; set; }

        public int Width { get; set; }
    }
}
