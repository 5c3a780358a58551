using System.Collections;
using System.Collections.Generic;
namespace Obrabex.Sdx.Controls
{
	/// <summary>
	/// Cells are keyed by column index, so columns may be sparse and enumeration follows the
	/// dictionary's own order rather than column order.
	/// </summary>
	public class CellCollection : IEnumerable<BaseCell>
	{
		private readonly Row _row;
		//Dictionary is a heavier structure but allows to store more than just a list impl.
		private readonly Dictionary<int, BaseCell> _cells = new Dictionary<int, BaseCell>();
		
		public CellCollection(Row owner)
		{
			_row = owner;
		}
		
		public void Add(int column, BaseCell cell)
		{
			// The owning row is set before storing so the cell knows its row as soon as it is
			// reachable.
			cell.ParentRow = _row;
			this[column] = cell;
		}

		public void Clear()
		{
			_cells.Clear();
		}
		
		public BaseCell this[int column]
		{
			// Setting an existing column replaces its cell; it never throws on a duplicate key.
			set{
				if ( _cells.ContainsKey(column) )
				 	_cells[column] = value;
				else
					_cells.Add(column, value);
			}
			// Returns null when the column has no cell.
			get{
				BaseCell tempCell = null;
				_cells.TryGetValue(column, out tempCell);
				return tempCell;
			}
		}		
		
		/// <summary>
		/// The columns that hold a cell.
		/// </summary>
		internal IEnumerable<int> Columns {
			get { return _cells.Keys; }
		}

		public IEnumerator<BaseCell> GetEnumerator() {
			return _cells.Values.GetEnumerator();
		}
		
		IEnumerator IEnumerable.GetEnumerator() {
			return GetEnumerator();
		}
	}
}
