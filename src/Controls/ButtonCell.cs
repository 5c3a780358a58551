/*
 * Hosts an ObrabexButton in a cell, exposing it as Button.
 */
namespace Obrabex.Sdx.Controls
{
	public class ButtonCell:CellControlHost
	{
		public ButtonCell():base(new ObrabexButton())
		{

		}
		
		public ObrabexButton Button
		{
			get
			{
				return this.Control as ObrabexButton;
			}
		}
	}
}
