/*
 * Draws a value as a bar inside a one-pixel border, with the filled width given by the value's
 * position between Minimum and Maximum. Every setter repaints the cell. The preferred height is a
 * fixed 14 pixels plus padding, whatever the column width.
 */
using System;
using System.Drawing;

namespace Obrabex.Sdx.Controls
{
	/// <summary>
	/// Cell showing a value between a minimum and a maximum as a bar.
	/// </summary>
	public class ProgressCell : BaseCell
	{
		private long _minimum;
		private long _maximum = 100;
		private long _value;

		public long Minimum
		{
			get { return _minimum; }
			set { _minimum = value; InvalidateCell(); }
		}

		public long Maximum
		{
			get { return _maximum; }
			set { _maximum = value; InvalidateCell(); }
		}

		public long Value
		{
			get { return _value; }
			set { _value = value; InvalidateCell(); }
		}

		/// <summary>
		/// The filled share of the bar, from 0 to 1.
		/// </summary>
		private double Fraction
		{
			get
			{
				// An empty or inverted range gives an empty bar instead of a division by zero.
				if (_maximum <= _minimum)
					return 0;
				// For example, with minimum 0, maximum 200 and value 50 the result is 0.25. Values
				// below or above the range clamp to 0 or 1.
				return Math.Max(0.0, Math.Min(1.0, (double)(_value - _minimum) / (_maximum - _minimum)));
			}
		}

		public override Size GetPrefferedSize(int columnWidth)
		{
			return new Size(columnWidth, 14 + Padding.Vertical);
		}

		protected internal override void Paint(Graphics g)
		{
			Rectangle rc = ContentBounds;
			// A width or height below 2 leaves no room inside the border, so nothing is drawn.
			if (rc.Width < 2 || rc.Height < 2)
				return;
			g.FillRectangle(SystemBrushes.Window, rc);
			// The fill sits inside the border. With a content width of 102 and Fraction 0.5 it is
			// (102-2)*0.5 = 50 pixels wide, and the cast truncates any fraction of a pixel.
			var fill = new Rectangle(rc.X + 1, rc.Y + 1, (int)((rc.Width - 2) * Fraction), rc.Height - 2);
			if (fill.Width > 0)
				g.FillRectangle(SystemBrushes.Highlight, fill);
			g.DrawRectangle(SystemPens.ControlDark, rc.X, rc.Y, rc.Width - 1, rc.Height - 1);
		}
	}
}
