/*
 * Hooks the button's mouse events to keep hover and pressed flags, and invalidates the button on
 * each change so the next Paint shows the new state. All five Draw hooks are empty here, so
 * derived renderers supply the looks, while the text is drawn by this class. Entering the button
 * restarts the fade from 0; leaving stops the timer and resets the fade and both flags. Dispose
 * stops the timer and unhooks the mouse handlers, so a renderer that has been replaced no longer
 * reacts to the button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Obrabex.Sdx.Controls.Internal
{
    /// <summary>
    /// Base of the button renderers: follows the button's state (disabled, pressed, hover,
    /// focus), fades _opactity from 0 to 1 while the mouse is over it, calls the matching Draw
    /// method and then draws the button's text.
    /// </summary>
    internal class BaseButtonRenderer : IDisposable
    {
        /// <summary>
        /// The hover fade, from 0 to 1.
        /// </summary>
        protected float _opactity;

        /// <summary>
        /// Milliseconds between two steps of the hover fade.
        /// </summary>
        protected int _animateDelay = 30;

        private readonly ButtonBase _button;
        private readonly Timer _fadeTimer = new Timer();
        private bool _mouseOver;
        private bool _pressed;

        public BaseButtonRenderer(ButtonBase button)
        {
            if (button == null)
                throw new ArgumentNullException("button");
            _button = button;
            _fadeTimer.Tick += OnFadeTick;
            _button.MouseEnter += OnMouseEnter;
            _button.MouseLeave += OnMouseLeave;
            _button.MouseDown += OnMouseDown;
            _button.MouseUp += OnMouseUp;
        }

        /// <summary>
        /// Paints the button in its current state, then its text.
        /// </summary>
        public void Paint(Graphics g)
        {
            var bounds = _button.ClientRectangle;
            // One pixel less in width and height keeps a border drawn with DrawRectangle on these
            // bounds inside the client area, because its right and bottom edges fall on X+Width
            // and Y+Height.
            bounds.Width -= 1;
            bounds.Height -= 1;

            // The order sets the priority: disabled wins over pressed, and pressed wins over
            // hover.
            if (!_button.Enabled)
                DrawDisabledButton(g, bounds);
            else if (_pressed)
                DrawPushedButton(g, bounds);
            else if (_mouseOver)
                DrawMouseOverButton(g, bounds);
            else
                DrawButtonBackground(g, bounds);

            // The focus look is drawn on top of the chosen background, and only for an enabled
            // button.
            if (_button.Enabled && _button.Focused)
                DrawFocus(g, bounds);

            DrawText(g, _button.ClientRectangle);
        }

        protected virtual void DrawMouseOverButton(Graphics g, Rectangle clipRectangle)
        {
        }

        protected virtual void DrawDisabledButton(Graphics g, Rectangle clipRectangle)
        {
        }

        protected virtual void DrawFocus(Graphics g, Rectangle clipRectangle)
        {
        }

        protected virtual void DrawButtonBackground(Graphics g, Rectangle clipRectangle)
        {
        }

        protected virtual void DrawPushedButton(Graphics g, Rectangle clipRectangle)
        {
        }

        private void DrawText(Graphics g, Rectangle bounds)
        {
            var flags = TextFormatFlags.WordBreak
                | TextHelper.TranslateAlignmentForGDI(_button.TextAlign)
                | TextHelper.TranslateLineAlignmentForGDI(_button.TextAlign);
            var color = _button.Enabled ? _button.ForeColor : SystemColors.GrayText;
            // Negative inflation shrinks each side. For example, a padding of 4 on the left and
            // right (Horizontal 8) takes 4+2 = 6 pixels off each side.
            bounds = Rectangle.Inflate(bounds, -_button.Padding.Horizontal / 2 - 2, -_button.Padding.Vertical / 2 - 2);
            TextRenderer.DrawText(g, _button.Text, _button.Font, bounds, color, flags);
        }

        private void OnMouseEnter(object sender, EventArgs e)
        {
            _mouseOver = true;
            _opactity = 0f;
            // Math.Max keeps the interval at 1 or more, because a Windows Forms Timer rejects an
            // interval below 1.
            _fadeTimer.Interval = Math.Max(1, _animateDelay);
            _fadeTimer.Start();
            _button.Invalidate();
        }

        private void OnMouseLeave(object sender, EventArgs e)
        {
            _mouseOver = false;
            // Leaving also clears pressed, so a press dragged off the button does not stay drawn
            // as pushed.
            _pressed = false;
            _fadeTimer.Stop();
            _opactity = 0f;
            _button.Invalidate();
        }

        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            // Only the left button puts the button in the pressed state, while any button's
            // release clears it.
            if (e.Button != MouseButtons.Left)
                return;
            _pressed = true;
            _button.Invalidate();
        }

        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            _pressed = false;
            _button.Invalidate();
        }

        private void OnFadeTick(object sender, EventArgs e)
        {
            // Starting from 0, about ten ticks reach 1, which is roughly 300 ms at the default 30
            // ms delay. The clamp holds the value at 1 and stops the timer.
            _opactity = Math.Min(1f, _opactity + 0.1f);
            if (_opactity >= 1f)
                _fadeTimer.Stop();
            _button.Invalidate();
        }

        public void Dispose()
        {
            _fadeTimer.Dispose();
            _button.MouseEnter -= OnMouseEnter;
            _button.MouseLeave -= OnMouseLeave;
            _button.MouseDown -= OnMouseDown;
            _button.MouseUp -= OnMouseUp;
        }
    }
}
