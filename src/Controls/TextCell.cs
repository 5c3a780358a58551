using System;
using System.Drawing;
using System.Windows.Forms;

namespace Obrabex.Sdx.Controls
{
	/// <summary>
	/// Cell showing one line of text with its alignment and padding.
	/// </summary>
	public class TextCell : BaseCell
	{
		private string _text = string.Empty;

		public string Text
		{
			get { return _text; }
			set
			{
				// Null is stored as empty, so Text never returns null to measuring or drawing.
				_text = value ?? string.Empty;
				InvalidateCell();
			}
		}

		/// <summary>
		/// Subclasses can change these flags. The alignment flags are added on top of them in
		/// Paint.
		/// </summary>
		protected virtual TextFormatFlags GetFormatFlags()
		{
			return TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis;
		}

		public override Size GetPrefferedSize(int columnWidth)
		{
			Size text = TextRenderer.MeasureText(Text, Font);
			// MeasureText gives no height for empty text, so the font height keeps the row at
			// least one line tall.
			return new Size(text.Width + Padding.Horizontal, Math.Max(text.Height, Font.Height) + Padding.Vertical);
		}

		protected internal override void Paint(Graphics g)
		{
			TextFormatFlags flags = GetFormatFlags()
				| TextHelper.TranslateAlignmentForGDI(ContentAlignment)
				| TextHelper.TranslateLineAlignmentForGDI(ContentAlignment);
			// A cell that belongs to no list falls back to the system text color.
			Color color = OwnerList != null ? OwnerList.ForeColor : SystemColors.ControlText;
			TextRenderer.DrawText(g, Text, Font, ContentBounds, color, flags);
		}
	}
}
