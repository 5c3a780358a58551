/*
 * Turns ButtonStyle into a renderer and hands painting to it. The Standard style leaves the
 * renderer null, so the stock Button paint is used. Changing the style disposes the old renderer
 * before creating the next one, so only one set of mouse handlers stays on the button. In the
 * drop-down style, OnClick marks the renderer as showing, subscribes to the menu's Closed event
 * and shows the menu. The Closed handler removes itself and clears the mark, so each open of the
 * menu has exactly one handler attached.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Obrabex.Sdx.Controls.Internal;

namespace Obrabex.Sdx.Controls
{
    /// <summary>
    /// The looks an <see cref="ObrabexButton"/> can have: the plain button, or one renderer each.
    /// </summary>
    public enum ObrabexButtonStyle
    {
        Standard,
        Blue,
        Round,
        DropDown,
        Transparent,
        Wizard
    }

    /// <summary>
    /// A button drawn by one of the library's renderers. In the drop-down style a click shows the
    /// button's ContextMenuStrip under it, and the button keeps its hover look while it is open.
    /// </summary>
    public class ObrabexButton : Button
    {
        private ObrabexButtonStyle _style = ObrabexButtonStyle.Standard;
        private BaseButtonRenderer _renderer;

        public ObrabexButton()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        /// <summary>
        /// Picks the renderer that draws the button.
        /// </summary>
        [Category("Appearance"), DefaultValue(typeof(ObrabexButtonStyle), "Standard")]
        public ObrabexButtonStyle ButtonStyle
        {
            get { return _style; }
            set
            {
                // Setting the current style again returns early, so the renderer and its hover
                // state are kept.
                if (_style == value)
                    return;
                _style = value;
                if (_renderer != null)
                    _renderer.Dispose();
                _renderer = CreateRenderer(value);
                Invalidate();
            }
        }

        /// <summary>
        /// True while the drop-down menu is open.
        /// </summary>
        [Browsable(false)]
        public bool ShowingDropDown
        {
            get
            {
                var dropDown = _renderer as SdxDropDownButtonRenderer;
                return dropDown != null && dropDown.ShowingDropDown;
            }
        }

        private BaseButtonRenderer CreateRenderer(ObrabexButtonStyle style)
        {
            switch (style)
            {
                case ObrabexButtonStyle.Blue:
                    return new BlueButtonRenderer(this);
                case ObrabexButtonStyle.Round:
                    return new RoundButtonRenderer(this);
                case ObrabexButtonStyle.DropDown:
                    return new SdxDropDownButtonRenderer(this);
                case ObrabexButtonStyle.Transparent:
                    return new TransparentButtonRenderer(this);
                case ObrabexButtonStyle.Wizard:
                    return new WizardButtonRenderer(this);
                default:
                    return null;
            }
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            if (_renderer == null)
            {
                base.OnPaint(pevent);
                return;
            }
            // A BackColor that is not fully opaque, such as Transparent, is replaced by the
            // parent's colour so the cleared area matches the parent. Without a parent, the
            // button's own colour is used.
            Color back = BackColor.A == 255 || Parent == null ? BackColor : Parent.BackColor;
            pevent.Graphics.Clear(back);
            _renderer.Paint(pevent.Graphics);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            var dropDown = _renderer as SdxDropDownButtonRenderer;
            // With any other style, or with no ContextMenuStrip, the click stays an ordinary
            // click.
            if (dropDown == null || ContextMenuStrip == null)
                return;
            dropDown.ShowingDropDown = true;
            ContextMenuStrip.Closed += OnDropDownClosed;
            // The point (0, Height) in button coordinates puts the menu's top-left corner at the
            // button's bottom-left corner.
            ContextMenuStrip.Show(this, new Point(0, Height));
            Invalidate();
        }

        private void OnDropDownClosed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            ((ToolStripDropDown)sender).Closed -= OnDropDownClosed;
            // The style may have changed while the menu was open, so the renderer is checked again
            // before the mark is cleared.
            var dropDown = _renderer as SdxDropDownButtonRenderer;
            if (dropDown != null)
                dropDown.ShowingDropDown = false;
            Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            // Disposing the renderer unhooks it from this button's mouse events before the button
            // itself goes away.
            if (disposing && _renderer != null)
            {
                _renderer.Dispose();
                _renderer = null;
            }
            base.Dispose(disposing);
        }
    }
}
