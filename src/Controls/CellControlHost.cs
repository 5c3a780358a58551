/*
 * Wraps a Windows Forms control as a list cell. When the row joins a list, the control is added to
 * the list's child controls. Each layout moves the control to the cell's padded content bounds,
 * and disposing the cell takes the control off its parent and disposes it.
 */
using System;
using System.Drawing;
using SWF = System.Windows.Forms;

namespace Obrabex.Sdx.Controls
{
	/// <summary>
	/// Cell hosting a control, which becomes a child of the list and is placed inside the cell.
	/// </summary>
	public class CellControlHost : BaseCell
	{
		private SWF.Control _control;

		public CellControlHost(SWF.Control control)
		{
			if (control == null)
				throw new ArgumentNullException("control");
			_control = control;
		}

		public SWF.Control Control
		{
			get { return _control; }
		}

		internal override void PerformLayout(Rectangle bounds)
		{
			base.PerformLayout(bounds);
			_control.Bounds = ContentBounds;
		}

		protected override void OnRowAdded(SdxListView list)
		{
			base.OnRowAdded(list);
			list.Controls.Add(_control);
		}

		public override Size GetPrefferedSize(int columnWidth)
		{
			// Height follows the hosted control's current height plus padding, and the width fills
			// the column.
			return new Size(columnWidth, _control.Height + Padding.Vertical);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && _control != null)
			{
				if (_control.Parent != null)
					_control.Parent.Controls.Remove(_control);
				_control.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
