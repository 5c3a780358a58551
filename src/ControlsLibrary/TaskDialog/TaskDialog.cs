using System;

namespace Obrabex.Sdx.ControlsLibrary.TaskDialog
{
    /// <summary>
    /// Icons a task dialog can show.
    /// </summary>
    public enum TaskDialogIcon
    {
        None,
        Information
    }

    /// <summary>
    /// The common buttons of a task dialog, combined as flags.
    /// </summary>
    [Flags]
    public enum TaskDialogCommonButtons
    {
        None = 0,
        Ok = 0x0001,
        Cancel = 0x0008
    }

    /// <summary>
    /// A button or radio button of a task dialog.
    /// </summary>
    public class TaskDialogButton
    {
        public string ButtonText { get; set; }
        public int ButtonId { get; set; }
    }

    /// <summary>
    /// Describes a task dialog; <see cref="EmulateTaskDialog"/> shows it.
    /// </summary>
    public class TaskDialog
    {
        public string WindowTitle { get; set; }
        public string MainInstruction { get; set; }
        public string Content { get; set; }
        public TaskDialogIcon MainIcon { get; set; }
        public TaskDialogIcon FooterIcon { get; set; }
        public TaskDialogButton[] RadioButtons { get; set; }
        public TaskDialogCommonButtons CommonButtons { get; set; }

        /// <summary>
        /// The id of the button that is the default: 1 for OK, 2 for Cancel.
        /// </summary>
        public int DefaultButton { get; set; }

        /// <summary>
        /// Whether Esc and the close box cancel the dialog.
        /// </summary>
        public bool AllowDialogCancellation { get; set; }
    }
}
