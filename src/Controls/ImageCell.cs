using System.Drawing;

namespace Obrabex.Sdx.Controls
{
	/// <summary>
	/// Cell showing an image, placed in its bounds by its alignment.
	/// </summary>
	public class ImageCell : BaseCell
	{
		private Image _image;

		public Image Image
		{
			get { return _image; }
			set
			{
				_image = value;
				InvalidateCell();
			}
		}

		public override Size GetPrefferedSize(int columnWidth)
		{
			if (_image == null)
				return base.GetPrefferedSize(columnWidth);
			return new Size(_image.Width + Padding.Horizontal, _image.Height + Padding.Vertical);
		}

		protected internal override void Paint(Graphics g)
		{
			if (_image == null)
				return;
			Rectangle rc = ContentBounds;
			int x = rc.X, y = rc.Y;
			int align = (int)ContentAlignment;
			// ContentAlignment is one bit a position: 1-4 top, 16-64 middle, 256-1024 bottom.
			if ((align & 0x222) != 0)
				x += (rc.Width - _image.Width) / 2;
			else if ((align & 0x444) != 0)
				x += rc.Width - _image.Width;
			if ((align & 0x070) != 0)
				y += (rc.Height - _image.Height) / 2;
			else if ((align & 0x700) != 0)
				y += rc.Height - _image.Height;
			g.DrawImage(_image, new Rectangle(x, y, _image.Width, _image.Height));
		}
	}
}
