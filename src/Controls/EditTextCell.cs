/*
 * Adds in-place editing to a text cell. Edit raises BeforeEdit, then fills a hidden TextBox with
 * the current text, shows it over the cell bounds and focuses it. Escape or Return hide the box,
 * and Escape also marks the edit as cancelled. The typed text is committed only from the LostFocus
 * handler, where ChangeLabel raises AfterEdit and, unless it is vetoed, stores the text and
 * repaints. The TextBox joins the owning list's controls when the row is added and is repositioned
 * on each layout.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using SWF = System.Windows.Forms;

namespace Obrabex.Sdx.Controls
{
	
	public class EditTextCell:TextCell
	{
		public event System.EventHandler<EditCellAfterEditEventArgs> AfterEdit;
		public event System.EventHandler<CancelEventArgs> BeforeEdit;

		//TextBox is better in Dialog-like environment than RichTextBox (which has also plenty syncrhonization issues in default mode - although this can be easly fixed)
		public SWF.TextBox _textBox;
		/// <summary>
		/// True while the text box is shown, so repeated Edit or CancelEdit calls do nothing.
		/// </summary>
		private bool _editMode = false;
		/// <summary>
		/// Set by Escape so the next ChangeLabel discards the text; ChangeLabel always resets it
		/// afterwards.
		/// </summary>
		private bool _editCancelled = false;
		
		public EditTextCell():base()
		{
			_textBox = new SWF.TextBox();
			// Placed two pixels below the cell's top edge.
			_textBox.Bounds = new Rectangle(_cellBounds.X, _cellBounds.Y+2, _cellBounds.Width, _cellBounds.Height);
			
			_textBox.KeyDown += OnTextBoxKeyDown;
			_textBox.LostFocus += OnTextBoxLostFocus;
			
			_textBox.Visible = false;
		}

		internal override void PerformLayout(System.Drawing.Rectangle bounds) {
			base.PerformLayout(bounds);
			
			_textBox.Bounds = new Rectangle(_cellBounds.X, _cellBounds.Y+2, _cellBounds.Width, _cellBounds.Height);
		}
		/// <summary>
		/// Override of BaseCell.OnRowAdded that places this cells textbox in the listview.
		/// </summary>
		override protected void OnRowAdded(SdxListView list)
		{
			base.OnRowAdded (list);
			// The list becomes the textbox's parent, so it can be shown over the row.
			list.Controls.Add(_textBox);
		}
		
		override protected void Dispose(bool disposing)
		{
			if (_textBox != null ) 
			{
				if ( this.ParentRow.OwnerList != null)
				{
					this.ParentRow.OwnerList.Controls.Remove(_textBox);
					_textBox.Dispose();
					_textBox = null;
				}
			}
			base.Dispose (disposing);
		}
		
		public void Edit()
		{
			if ( _editMode == false )
			{
				CancelEventArgs args = new CancelEventArgs();
				OnBeforeEdit(args);
				
				if ( args.Cancel == true )
					return;
				
				_textBox.Text = Text;
				_textBox.SelectAll();
				_textBox.Show();
				_textBox.Focus();
				_editMode = true;
			}
		}
		
		public void CancelEdit()
		{
			if ( _editMode == true )
			{
				if ( _textBox != null)
					_textBox.Hide();
				_editMode = false;
			}
		}

		protected virtual void OnBeforeEdit(CancelEventArgs args) {
			if ( this.BeforeEdit != null )
				this.BeforeEdit(this, args);
		}
		
		void OnTextBoxLostFocus(object sender, EventArgs e)
		{
			SWF.TextBox _tb = sender as SWF.TextBox;
			
			CancelEdit();
			
			ChangeLabel(_tb.Text);
		}
		
		void OnTextBoxKeyDown(object sender, SWF.KeyEventArgs e)
		{
			if ( e.KeyCode == SWF.Keys.Escape )
			{
				_editCancelled = true;
				CancelEdit();
			}
			else if ( e.KeyCode == SWF.Keys.Return)
			{
				CancelEdit();
			}
		}
		
		private void ChangeLabel(string newLabel)
		{
			// Empty text or an edit cancelled with Escape leaves Text unchanged.
			if ( !String.IsNullOrEmpty(newLabel) && _editCancelled == false)
			{
				EditCellAfterEditEventArgs args = new EditCellAfterEditEventArgs(this.ParentRow, newLabel);
				OnAfterEdit(args);
				
				// AfterEdit handlers can reject the new text by setting CancelEdit.
				if ( args.CancelEdit == false )
				{
					Text = newLabel;
					InvalidateCell();
				}
			}
			_editCancelled = false;
		}
		
		private void OnAfterEdit(EditCellAfterEditEventArgs args) {
			if ( this.AfterEdit != null )
				this.AfterEdit(this, args);
		}
	}
}
