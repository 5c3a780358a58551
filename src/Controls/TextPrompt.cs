using System;
using System.Drawing;
using System.Windows.Forms;

namespace Obrabex.Sdx.Controls
{
    /// <summary>
    /// The prompt and focus-select behaviour shared by the library's text boxes: the prompt is
    /// drawn while the box is empty and unfocused, and focusing the box can select all its text.
    /// </summary>
    internal sealed class TextPrompt
    {
        private const int WM_PAINT = 0x000F;
        private readonly TextBoxBase _box;
        private string _text = string.Empty;
        private Font _font;
        private Color _foreColor = SystemColors.GrayText;

        public TextPrompt(TextBoxBase box)
        {
            _box = box;
            _box.GotFocus += OnGotFocus;
            _box.LostFocus += (s, e) => _box.Invalidate();
            _box.TextChanged += (s, e) => _box.Invalidate();
        }

        public string Text
        {
            get { return _text; }
            set { _text = value ?? string.Empty; _box.Invalidate(); }
        }

        public Font Font
        {
            get { return _font ?? _box.Font; }
            set { _font = value; _box.Invalidate(); }
        }

        public Color ForeColor
        {
            get { return _foreColor; }
            set { _foreColor = value; _box.Invalidate(); }
        }

        public bool FocusSelect { get; set; }

        /// <summary>
        /// Draws the prompt over the box once it has painted itself; the owner calls this after
        /// its own WndProc.
        /// </summary>
        public void AfterWndProc(ref Message m)
        {
            if (m.Msg != WM_PAINT || _box.Focused || _box.TextLength > 0 || _text.Length == 0)
                return;
            using (var g = _box.CreateGraphics())
            {
                TextRenderer.DrawText(g, _text, Font, Rectangle.Inflate(_box.ClientRectangle, -2, 0), _foreColor,
                    TextFormatFlags.Left | TextFormatFlags.Top | TextFormatFlags.EndEllipsis);
            }
        }

        private void OnGotFocus(object sender, EventArgs e)
        {
            _box.Invalidate();
            if (FocusSelect)
                _box.SelectAll();
        }
    }
}
