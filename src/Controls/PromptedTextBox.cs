/*
 * Adds prompt settings to a text box by passing every one of them through to a single TextPrompt
 * created for this box. Each window message is first handled by the base text box and then given
 * to the same TextPrompt.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Obrabex.Sdx.Controls
{
    /// <summary>
    /// A text box that shows a prompt while it is empty and unfocused, and can select all its
    /// text when focused.
    /// </summary>
    public class PromptedTextBox : TextBox
    {
        private readonly TextPrompt _prompt;

        public PromptedTextBox()
        {
            _prompt = new TextPrompt(this);
        }

        [Category("Appearance"), DefaultValue("")]
        public string PromptText
        {
            get { return _prompt.Text; }
            set { _prompt.Text = value; }
        }

        [Category("Appearance")]
        public Font PromptFont
        {
            get { return _prompt.Font; }
            set { _prompt.Font = value; }
        }

        [Category("Appearance")]
        public Color PromptForeColor
        {
            get { return _prompt.ForeColor; }
            set { _prompt.ForeColor = value; }
        }

        [Category("Behavior"), DefaultValue(false)]
        public bool FocusSelect
        {
            get { return _prompt.FocusSelect; }
            set { _prompt.FocusSelect = value; }
        }

        protected override void WndProc(ref Message m)
        {
            // The base handler runs first, so the TextPrompt works on the box's state after the
            // message has taken effect.
            base.WndProc(ref m);
            _prompt.AfterWndProc(ref m);
        }
    }
}
