/*
 * Turns a ContentAlignment into the two text layout forms used for drawing: a StringFormat for
 * GDI+ Graphics.DrawString and TextFormatFlags for GDI TextRenderer. Both paths test the value
 * against the four masks below, checking bottom before middle and right before centre. When no
 * mask matches, they fall back to top and left.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Obrabex.Sdx.Controls
{
    /// <summary>
    /// Class providing support for creating StringFormat and TextFormatFlags for TextRenderer and GDI+.
    /// </summary>
    internal class TextHelper
    {
        /// <summary>
        /// Each mask joins the three ContentAlignment values of one column or row, so a single AND
        /// tells which column or row a value lies in. Top and Left need no mask because they are
        /// the fallback.
        /// </summary>
        private const ContentAlignment ANYRIGHT = ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight;
        private const ContentAlignment ANYCENTER = ContentAlignment.TopCenter | ContentAlignment.MiddleCenter | ContentAlignment.BottomCenter;
        private const ContentAlignment ANYBOTTOM = ContentAlignment.BottomLeft | ContentAlignment.BottomCenter | ContentAlignment.BottomRight;
        private const ContentAlignment ANYMIDDLE = ContentAlignment.MiddleLeft | ContentAlignment.MiddleCenter | ContentAlignment.MiddleRight;

        /// <summary>
        /// Returns the TextFormatFlags
        /// </summary>
        public static TextFormatFlags CreateTextFormatFlags(Control ctrl, ContentAlignment align, bool showEllipse, bool useMnemonic)
        {
            // TextBoxControl and WordBreak are always set, so text wraps at word boundaries. The
            // two translations then add one vertical and one horizontal flag; for example,
            // MiddleRight gives VerticalCenter | Right.
            TextFormatFlags flags = TextFormatFlags.Default;
            flags |= TextFormatFlags.TextBoxControl;
            flags |= TextFormatFlags.WordBreak;
            flags |= TranslateAlignmentForGDI(align);
            flags |= TranslateLineAlignmentForGDI(align);
            if (showEllipse) flags |= TextFormatFlags.EndEllipsis;
            flags |= TextFormatFlags.HidePrefix;

            return flags;
        }

        /// <summary>
        /// Returns the string format for the specified arguments
        /// </summary>
        public static StringFormat CreateStringFormat(Control ctrl, ContentAlignment align, bool showEllipsis, bool useMnemonic)
        {
            // Each call builds and returns a new StringFormat.
            StringFormat stringFormat = StringFormatForAlignment(align);
            // Only an explicit RightToLeft.Yes sets right-to-left direction; Inherit is not
            // resolved against the parent here.
            if (ctrl.RightToLeft == RightToLeft.Yes)
            {
                stringFormat.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
            }

            if (showEllipsis)
            {
                stringFormat.Trimming = StringTrimming.EllipsisCharacter;
                // LineLimit keeps only whole lines in the layout box, so the ellipsis falls on the
                // last complete line rather than on a clipped one.
                stringFormat.FormatFlags |= StringFormatFlags.LineLimit;
            }
            if (!useMnemonic)
            {
                // With no hotkey prefix, an ampersand is drawn literally instead of underlining
                // the next character.
                stringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            }
            if (ctrl.AutoSize)
            {
                stringFormat.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
            }

            return stringFormat;
        }

        private static StringFormat StringFormatForAlignment(ContentAlignment align)
        {
            StringFormat format = new StringFormat();
            format.Alignment = TranslateAlignment(align);
            format.LineAlignment = TranslateLineAlignment(align);
            return format;
        }

        private static StringAlignment TranslateLineAlignment(ContentAlignment align)
        {
            // BottomCenter yields Far and MiddleLeft yields Center; TopLeft, TopCenter and
            // TopRight fall through to Near.
            if ((align & ANYBOTTOM) != 0)
            {
                return StringAlignment.Far;
            }
            if ((align & ANYMIDDLE) != 0)
            {
                return StringAlignment.Center;
            }
            return StringAlignment.Near;
        }

        private static StringAlignment TranslateAlignment(ContentAlignment align)
        {
            if ((align & ANYRIGHT) != 0)
            {
                return StringAlignment.Far;
            }
            if ((align & ANYCENTER) != 0)
            {
                return StringAlignment.Center;
            }

            return StringAlignment.Near;
        }

        /// <summary>
        /// Returns the vertical flag, Bottom or VerticalCenter, while TranslateLineAlignmentForGDI
        /// returns the horizontal one. CreateTextFormatFlags ORs both together, so the pair covers
        /// both axes.
        /// </summary>
        internal static TextFormatFlags TranslateAlignmentForGDI(ContentAlignment align)
        {
            if ((align & ANYBOTTOM) != 0)
            {
                return TextFormatFlags.Bottom;
            }
            if ((align & ANYMIDDLE) != 0)
            {
                return TextFormatFlags.VerticalCenter;
            }
            return TextFormatFlags.Default;
        }

        internal static TextFormatFlags TranslateLineAlignmentForGDI(ContentAlignment align)
        {
            if ((align & ANYRIGHT) != 0)
            {
                return TextFormatFlags.Right;
            }
            if ((align & ANYCENTER) != 0)
            {
                return TextFormatFlags.HorizontalCenter;
            }
            return TextFormatFlags.Default;
        }
    }
}
