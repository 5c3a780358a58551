/*
 * Hosts a Windows Forms combo box in a cell, exposed through the ComboBox property.
 */
using SWF = System.Windows.Forms;
namespace Obrabex.Sdx.Controls
{
	public class ComboBoxCell:CellControlHost
	{
		public ComboBoxCell():base(new SWF.ComboBox())
		{
		}
		
		public SWF.ComboBox ComboBox
		{
			get
			{
				return this.Control as SWF.ComboBox;
			}
		}
	}
}
