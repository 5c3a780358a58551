/*
 * Hosts a Windows Forms text box in a cell, exposed through the TextBox property.
 */
using SWF = System.Windows.Forms;
namespace Obrabex.Sdx.Controls
{
	public class TextBoxCell:CellControlHost
	{
		public TextBoxCell():base(new SWF.TextBox())
		{
		}
		
		public SWF.TextBox TextBox
		{
			get
			{
				return this.Control as SWF.TextBox;
			}
		}
	}
}
