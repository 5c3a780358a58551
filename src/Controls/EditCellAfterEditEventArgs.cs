using System;

namespace Obrabex.Sdx.Controls
{
	/// <summary>
	/// Raised when an in-place edit ends with a new label; setting CancelEdit keeps the old one.
	/// </summary>
	public class EditCellAfterEditEventArgs : EventArgs
	{
		public EditCellAfterEditEventArgs(Row row, string newLabel)
		{
			Row = row;
			NewLabel = newLabel;
		}

		public Row Row { get; private set; }

		public string NewLabel { get; private set; }

		public bool CancelEdit { get; set; }
	}
}
