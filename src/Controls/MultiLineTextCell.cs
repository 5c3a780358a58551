using System.Drawing;
using System.Windows.Forms;

namespace Obrabex.Sdx.Controls
{
	/// <summary>
	/// Text cell that wraps words within the column width.
	/// </summary>
	public class MultiLineTextCell : TextCell
	{
		
		protected override TextFormatFlags GetFormatFlags()
		{
			return TextFormatFlags.WordBreak;
		}
	
		public override Size GetPrefferedSize(int columnWidth)
		{
			// A zero or negative width gives an empty size.
			if ( columnWidth  <= 0 )
				return Size.Empty;
			
			// Height 0 leaves height unbounded, so the result is the wrapped text's full height
			// for that width.
			Size computedSize = TextRenderer.MeasureText(this.Text, this.Font, new Size(columnWidth, 0), GetFormatFlags());
			
			//the numbers added here are necessary because of the GDI+ rendering algorithms result inconsistency.
			//GDI+, when drawing a rectangle, renders the text, in some cases, not in the given rectangle
			//but in a slightly larger one which when measured and drawn, the first measurments are
			//ERRONEOUS(now correct).
			//To fix this the SIZE must allow for one more line than is currently measured. THIS
			//IS ONLY FOR ONE LINE TEXT BEING RENDERED WITHIN A SINGLE LINE RECTANGLE! - TEXT ISN'T
			//MEASURED CORRECTLY IF IT'S RENDERERED INTO A SINGLE LINE (AT LEAST NOT USING THAT
			//MEASURE FUNCTION - DON'T KNOW WHAT GDI+ USES INTERNALLY!)
			return new Size(computedSize.Width + this.Padding.Size.Width, computedSize.Height + this.Padding.Size.Height + 3);
		}

	}
}
