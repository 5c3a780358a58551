using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Obrabex.Sdx.Controls
{
    /// <summary>
    /// Label that animates the transition from one text to another text,
    /// fading out the old text and fading in the new text
    /// </summary>
    public class FadeLabel : Label
    {
        /// <summary>
        /// Private field holding the new text to set and fade in
        /// </summary>
        private string _newText;

        /// <summary>
        /// Private field holding the text opacity - animated
        /// </summary>
        private double _textOpacity = 1.0;

        /// <summary>
        /// Private field holding true if the control has been disposed, false
        /// if not
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Private field holding the dispose lock to be used with locking _disposed
        /// </summary>
        private readonly object _disposeLock = new object();

        /// <summary>
        /// Overridden on paint - paints using the opacity property instead of
        /// just the foreground colour
        /// </summary>
        /// <param name="pe">Contains the paint event arguments</param>
        protected override void OnPaint(PaintEventArgs pe)
        {
            // The string format is created on every paint and never disposed.
            var stringFormat = TextHelper.CreateStringFormat(this, TextAlign, AutoEllipsis, UseMnemonic);

            // Nothing at all is drawn while disabled, so a disabled label shows no text.
            if (Enabled)
            {
                // Opacity 0.5 gives alpha 127. The value must stay within 0 to 1, because FromArgb
                // throws for alpha outside 0 to 255.
                var alpha = (int)(_textOpacity * 255.0);

                using (var foreBrush = new SolidBrush(Color.FromArgb(alpha, ForeColor)))
                {
                    pe.Graphics.DrawString(
                      Text,
                      Font,
                      foreBrush,
                      ClientRectangle,
                      stringFormat);
                }
            }
        }

        /// <summary>
        /// Overriden OnCreateControl - defers to the base implementation
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
        }

        /// <summary>
        /// Overridden dispose method marked to assert _disposed when the control
        /// is being disposed
        /// </summary>
        /// <param name="disposing">Contains whether the object is being disposed</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The flag is set under the same lock that the fade thread holds while posting,
                // so once disposal passes this point no further steps are posted.
                lock (_disposeLock)
                {
                    _disposed = true;
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Performs the animation of the text - when the window handle is created
        /// start a thread pool item to create the animation between the old text
        /// and new text
        /// </summary>
        /// <param name="text">Text value to transition to</param>
        private void ChangeText(string text)
        {
            // Before the handle exists, Invoke cannot be used, so the text is set directly without
            // animating.
            if (IsHandleCreated)
            {
                // Only one pending text is kept, so a quick second change overwrites it while an
                // earlier fade is still running.
                _newText = text;
                ThreadPool.QueueUserWorkItem(FadeTextThread);
            }
            else
            {
                base.Text = text;
            }
        }

        /// <summary>
        /// Returns the text formatting flags for how to display the text
        /// </summary>
        private TextFormatFlags CreateTextFormatFlags()
        {
            // The result of this subtraction is passed in but not used by the overload below.
            return CreateTextFormatFlags(Size - GetBorderAndPadding());
        }

        /// <summary>
        /// Builds the formatting flags text control needs to draw, taking in account the size constraints
        /// (fix up for transparency problems in Win2XP with GDI text rendering; doesn't cause AutoSize
        /// re-evaluation a la UseGdiPlusTextRendering with SetStyle(ResizeRedraw, true) and AutoSize == false
        /// version which screws up text if a resize hasn't occurred.
        /// </summary>
        /// <param name="constraints">Constraint size to use for drawing</param>
        /// <returns>Returns the TextFormatFlags to use when drawing</returns>
        private TextFormatFlags CreateTextFormatFlags(Size constraints)
        {
            var flags = TextHelper.CreateTextFormatFlags(this, TextAlign, AutoEllipsis, UseMnemonic);

            return flags;
        }

        /// <summary>
        /// Returns the amount of border and padding (if any) that will be applied to the specified bounds.
        /// This emulates the .NET implementation because it is not exposed publicly.
        /// </summary>
        private Size GetBorderAndPadding()
        {
            var sz = Padding.Size;

            // GDI+ formula
            if (UseCompatibleTextRendering)
            {
                // These are fixed pixel allowances for the GDI+ text rendering path.
                if (BorderStyle == BorderStyle.None)
                {
                    sz.Height += 3;
                }
                else
                {
                    sz.Height += 6;
                    sz.Width += 2;
                }
            }
            else
            {
                // GDI formula
                sz += SizeFromClientSize(Size.Empty);

                // Adds 2 pixels in each direction for a 3D border on top of the non-client size.
                if (BorderStyle == BorderStyle.Fixed3D)
                {
                    sz += new Size(2, 2);
                }
            }

            return sz;
        }

        /// <summary>
        /// Animates the new text in - fading the old text out, and the new text in. Invokes itself to allow flicker free
        /// fading of text
        /// </summary>
        /// <param name="p">State object. Not used</param>
        private void FadeTextThread(object p)
        {
            // About eleven steps of 20 ms fade the text out, roughly 220 ms. Floating point
            // rounding can stop the loop before the value reaches exactly 0.
            for (double i = 1.0; i >= 0; i -= 0.1)
            {
                // The unlocked check skips the lock cheaply once disposed; the second check inside
                // the lock closes the race with Dispose.
                if (!_disposed)
                {
                    lock (_disposeLock)
                    {
                        if (_disposed)
                        {
                            return;
                        }

                        // Each step posts its own opacity; posting, rather than waiting for the
                        // UI thread while holding the lock, lets a Dispose on that thread go on.
                        double opacity = i;
                        BeginInvoke((MethodInvoker)(() => TextOpacity = opacity));
                    }
                }
                Thread.Sleep(20);
            }

            if (!_disposed)
            {
                lock (_disposeLock)
                {
                    if (!_disposed)
                    {
                        BeginInvoke((MethodInvoker)(() =>
                            {
                                // The text is swapped at zero opacity, between the fade out
                                // and the fade in.
                                base.Text = _newText;
                            }));
                    }
                }
            }

            // This fades back in over about 220 ms. Each step is rounded to a tenth, so the last
            // one is fully opaque.
            for (double i = 0.0; i <= 1.0; i += 0.1)
            {
                if (!_disposed)
                {
                    lock (_disposeLock)
                    {
                        if (_disposed)
                        {
                            break;
                        }

                        double opacity = Math.Round(i, 1);
                        BeginInvoke((MethodInvoker)(() => TextOpacity = opacity));
                    }
                }

                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Overriden text property that handles setting the text value internally and
        /// then applying the change to the label. Performs a compare before applying
        /// the change
        /// </summary>
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                // Equal text does not restart the fade. A null value throws here, because Equals
                // is called on the existing text.
                if (!base.Text.Equals(value))
                    ChangeText(value);
            }
        }

        /// <summary>
        /// Property exposing the local _textOpacity field. Not browseable in the IDE
        /// </summary>
        [Browsable(false)]
        internal double TextOpacity
        {
            get { return _textOpacity; }
            set
            {
                // Repaints only when the value actually changes.
                if (_textOpacity != value)
                {
                    _textOpacity = value;
                    Invalidate();
                }
            }
        }
    }
}
