/*
 * Hosts a Windows Forms check box with a transparent background in a cell and exposes its checked
 * state.
 */
using System.Drawing;
using SWF = System.Windows.Forms;
namespace Obrabex.Sdx.Controls
{
	public class CheckBoxCell:CellControlHost
	{
		public CheckBoxCell():base(new SWF.CheckBox())
		{
			Control.BackColor =  Color.Transparent;
		}

		public SWF.CheckBox CheckBox
		{
			get
			{
				return this.Control as SWF.CheckBox;
			}
		}
		
		internal override void PerformLayout(Rectangle bounds) {
			base.PerformLayout(bounds);
		}
		
		public bool Checked
		{
			get
			{
				// Returns false when the hosted control is not a CheckBox, because the as cast
				// then yields null.
				if ( CheckBox == null )
					return false;
				return CheckBox.Checked;
			}
			set
			{
				CheckBox.Checked = value;
			}
		}
	}
}
