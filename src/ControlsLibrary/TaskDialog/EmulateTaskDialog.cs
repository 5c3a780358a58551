using System;
using System.Drawing;
using System.Windows.Forms;

namespace Obrabex.Sdx.ControlsLibrary.TaskDialog
{
    /// <summary>
    /// A form built from a <see cref="TaskDialog"/>: its title, main instruction, content, icon,
    /// one radio button a RadioButtons entry with the first checked, and the common buttons.
    /// </summary>
    public class EmulateTaskDialog : Form
    {
        /// <summary>
        /// Windows' numbers of the common buttons' results.
        /// </summary>
        private const int IdOk = 1;
        private const int IdCancel = 2;

        private readonly TaskDialog _taskDialog;
        private readonly FlowLayoutPanel _body;
        private readonly FlowLayoutPanel _buttons;

        public EmulateTaskDialog(TaskDialog taskDialog)
        {
            if (taskDialog == null)
                throw new ArgumentNullException("taskDialog");
            _taskDialog = taskDialog;
            // The result starts as Cancel, so closing by the close box or Esc without pressing a
            // button reports Cancel.
            TaskDialogResult = IdCancel;

            _body = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true, Padding = new Padding(10) };
            _buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Padding = new Padding(6) };
            SuspendLayout();
            // Docking places the last-added control first. Adding the body first lets the button
            // bar take the bottom edge and the body fill what is left.
            Controls.Add(_body);
            Controls.Add(_buttons);
            BuildBody();
            BuildButtons();

            Text = taskDialog.WindowTitle ?? string.Empty;
            BackColor = Color.White;
            // The height is 150 px plus 30 px per radio button. For example, three radio buttons
            // give a height of 240.
            ClientSize = new Size(440, 150 + 30 * (taskDialog.RadioButtons != null ? taskDialog.RadioButtons.Length : 0));
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            // When cancellation is not allowed, the title bar has no close box.
            ControlBox = taskDialog.AllowDialogCancellation;
            ResumeLayout(false);
        }

        /// <summary>
        /// The button that closed the dialog: 1 for OK, 2 for Cancel.
        /// </summary>
        public int TaskDialogResult { get; private set; }

        /// <summary>
        /// The ButtonId of the checked radio button, or 0.
        /// </summary>
        public int TaskDialogRadioButtonResult { get; private set; }

        private void BuildBody()
        {
            var header = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.LeftToRight, WrapContents = false };
            // Only the Information icon is shown. Any other MainIcon adds no picture.
            if (_taskDialog.MainIcon == TaskDialogIcon.Information)
                header.Controls.Add(new PictureBox { Image = SystemIcons.Information.ToBitmap(), Size = new Size(32, 32), SizeMode = PictureBoxSizeMode.CenterImage });
            header.Controls.Add(new Label
            {
                Text = _taskDialog.MainInstruction ?? string.Empty,
                AutoSize = true,
                Font = new Font(Font.FontFamily, 11f, FontStyle.Bold),
                ForeColor = Color.FromArgb(0, 51, 153),
                Margin = new Padding(3, 8, 3, 3)
            });
            _body.Controls.Add(header);
            // MaximumSize with a width of 390 and a height of 0 makes the label wrap at 390 px and
            // grow as tall as it needs.
            _body.Controls.Add(new Label { Text = _taskDialog.Content ?? string.Empty, AutoSize = true, MaximumSize = new Size(390, 0) });

            if (_taskDialog.RadioButtons == null)
                return;
            bool first = true;
            foreach (var button in _taskDialog.RadioButtons)
            {
                // Checked is set before the handler is attached, so CheckedChanged never fires for
                // the first button. That is why its id is recorded here.
                var radio = new RadioButton { Text = button.ButtonText, Tag = button.ButtonId, AutoSize = true, Checked = first };
                if (first)
                    TaskDialogRadioButtonResult = button.ButtonId;
                // Radio buttons in the same container uncheck one another, so only the newly
                // checked button records its id.
                radio.CheckedChanged += (s, e) =>
                {
                    var r = (RadioButton)s;
                    if (r.Checked)
                        TaskDialogRadioButtonResult = (int)r.Tag;
                };
                _body.Controls.Add(radio);
                first = false;
            }
        }

        private void BuildButtons()
        {
            // Cancel is added first. With right-to-left flow it ends up at the right, with OK to
            // its left.
            if ((_taskDialog.CommonButtons & TaskDialogCommonButtons.Cancel) != 0)
            {
                var cancel = AddButton("Cancel", IdCancel);
                // Esc triggers Cancel only when cancellation is allowed.
                if (_taskDialog.AllowDialogCancellation)
                    CancelButton = cancel;
            }
            // OK is added when requested, or when no other button exists, so the dialog always has
            // at least one button.
            if ((_taskDialog.CommonButtons & TaskDialogCommonButtons.Ok) != 0 || _buttons.Controls.Count == 0)
                AddButton("OK", IdOk);
            // DefaultButton is matched against the ids 1 and 2. Any other value leaves the dialog
            // without an AcceptButton.
            foreach (Button button in _buttons.Controls)
                if ((int)button.Tag == _taskDialog.DefaultButton)
                    AcceptButton = button;
        }

        private Button AddButton(string text, int id)
        {
            var button = new Button { Text = text, Tag = id, Size = new Size(80, 26) };
            button.Click += (s, e) =>
            {
                TaskDialogResult = id;
                // Setting DialogResult closes the modal form. Any id other than OK maps to Cancel.
                DialogResult = id == IdOk ? DialogResult.OK : DialogResult.Cancel;
            };
            _buttons.Controls.Add(button);
            return button;
        }
    }
}
