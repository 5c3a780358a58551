using System;
using Obrabex.Sdx.Client.Tray;
using Obrabex.Sdx.ControlsLibrary.RichEdit;
namespace Obrabex.Sdx.ControlsLibrary
{
    partial class ContactsViewer
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            if (!m_disposed)
            {
                if (disposing)
                {
                    SystemTrayMonitor.Login -= new EventHandler<UserLoginEventsArgs>(SystemTrayMonitor_OnUserLogin);
                    SystemTrayMonitor.ProcessStateChanged -= new System.EventHandler(SystemTrayMonitor_OnTrayStarted);
                }
                m_disposed = true;
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var addressBookResolver1 = new AddressBookResolver();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContactsViewer));
            this.buttonTo = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.recipientListEntryBox = new Obrabex.Sdx.ControlsLibrary.RichEdit.RecipientListEntryBox();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.obrabexGradientPanel = new Obrabex.Sdx.Controls.GradientPanel();
            this.tabControlContacts = new Obrabex.Sdx.Controls.SDXTabControl();
            this.tabPageObrabex = new System.Windows.Forms.TabPage();
            this.lblWarning = new System.Windows.Forms.Label();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.buttonEdit = new System.Windows.Forms.Button();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.listViewObrabexContacts = new System.Windows.Forms.ListView();
            this.columnHeaderObrabexName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderObrabexEmail = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderObrabexCompany = new System.Windows.Forms.ColumnHeader();
            this.tabPageOutlook = new System.Windows.Forms.TabPage();
            this.buttonRefresh = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.listViewOutlookContacts = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.tabPageGAL = new System.Windows.Forms.TabPage();
            this.pbProgressIndicator = new System.Windows.Forms.PictureBox();
            this.buttonSearch = new System.Windows.Forms.Button();
            this.textBoxGalSearch = new System.Windows.Forms.TextBox();
            this.listViewGalContacts = new System.Windows.Forms.ListView();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.dialogHeader = new Obrabex.Sdx.ControlsLibrary.DialogHeader.DialogHeader();
            this.panel1.SuspendLayout();
            this.obrabexGradientPanel.SuspendLayout();
            this.tabControlContacts.SuspendLayout();
            this.tabPageObrabex.SuspendLayout();
            this.tabPageOutlook.SuspendLayout();
            this.tabPageGAL.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbProgressIndicator)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonTo
            // 
            this.buttonTo.BackColor = System.Drawing.SystemColors.Control;
            this.buttonTo.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonTo.Location = new System.Drawing.Point(11, 6);
            this.buttonTo.Name = "buttonTo";
            this.buttonTo.Size = new System.Drawing.Size(105, 23);
            this.buttonTo.TabIndex = 0;
            this.buttonTo.Text = "To ->";
            this.buttonTo.UseVisualStyleBackColor = true;
            this.buttonTo.Click += new System.EventHandler(this.buttonTo_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.recipientListEntryBox);
            this.panel1.Controls.Add(this.buttonTo);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 420);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(736, 105);
            this.panel1.TabIndex = 1;
            // 
            // recipientListEntryBox
            // 
            this.recipientListEntryBox.AutoComplete = true;
            this.recipientListEntryBox.AutoGrow = false;
            this.recipientListEntryBox.BackColor = System.Drawing.Color.White;
            this.recipientListEntryBox.BorderColour = System.Drawing.Color.DarkGray;
            this.recipientListEntryBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.recipientListEntryBox.EnableAutoDragDrop = true;
            this.recipientListEntryBox.FocusSelect = true;
            this.recipientListEntryBox.Font = new System.Drawing.Font("Verdana", 8.5F);
            this.recipientListEntryBox.Host = addressBookResolver1;
            this.recipientListEntryBox.ListSeparator = "; ";
            this.recipientListEntryBox.Location = new System.Drawing.Point(124, 6);
            this.recipientListEntryBox.MaximumSize = new System.Drawing.Size(604, 90);
            this.recipientListEntryBox.MinAutoCompleteChars = 2;
            this.recipientListEntryBox.MinimumSize = new System.Drawing.Size(604, 90);
            this.recipientListEntryBox.Name = "recipientListEntryBox";
            this.recipientListEntryBox.PromptFont = new System.Drawing.Font("Verdana", 8.5F);
            this.recipientListEntryBox.PromptForeColor = System.Drawing.SystemColors.GrayText;
            this.recipientListEntryBox.PromptText = "";
            this.recipientListEntryBox.ResolveTimerInterval = 2000;
            this.recipientListEntryBox.ScrollPos = new System.Drawing.Point(0, 0);
            this.recipientListEntryBox.Size = new System.Drawing.Size(604, 90);
            this.recipientListEntryBox.TabIndex = 1;
            this.recipientListEntryBox.Text = "";

            // 
            // buttonOk
            // 
            this.buttonOk.BackColor = System.Drawing.SystemColors.Control;
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Location = new System.Drawing.Point(550, 11);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(86, 30);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.BackColor = System.Drawing.SystemColors.Control;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(642, 11);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(86, 30);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // obrabexGradientPanel
            // 
            this.obrabexGradientPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(210)))), ((int)(((byte)(226)))), ((int)(((byte)(242)))));
            this.obrabexGradientPanel.Controls.Add(this.buttonCancel);
            this.obrabexGradientPanel.Controls.Add(this.buttonOk);
            this.obrabexGradientPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.obrabexGradientPanel.Location = new System.Drawing.Point(0, 525);
            this.obrabexGradientPanel.Name = "obrabexGradientPanel";
            this.obrabexGradientPanel.Size = new System.Drawing.Size(736, 48);
            this.obrabexGradientPanel.TabIndex = 2;
            this.obrabexGradientPanel.Theme = Obrabex.Sdx.Controls.GradientThemes.FooterGradient;
            // 
            // tabControlContacts
            // 
            this.tabControlContacts.Controls.Add(this.tabPageObrabex);
            this.tabControlContacts.Controls.Add(this.tabPageOutlook);
            this.tabControlContacts.Controls.Add(this.tabPageGAL);
            this.tabControlContacts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlContacts.HotTrack = true;
            this.tabControlContacts.Location = new System.Drawing.Point(0, 70);
            this.tabControlContacts.Name = "tabControlContacts";
            this.tabControlContacts.SelectedIndex = 0;
            this.tabControlContacts.Size = new System.Drawing.Size(736, 503);
            this.tabControlContacts.TabIndex = 0;
            this.tabControlContacts.TabStop = false;
            this.tabControlContacts.SelectedIndexChanged += new System.EventHandler(this.tabControlContacts_SelectedIndexChanged);
            // 
            // tabPageObrabex
            // 
            this.tabPageObrabex.BackColor = System.Drawing.Color.White;
            this.tabPageObrabex.Controls.Add(this.lblWarning);
            this.tabPageObrabex.Controls.Add(this.buttonDelete);
            this.tabPageObrabex.Controls.Add(this.buttonEdit);
            this.tabPageObrabex.Controls.Add(this.buttonAdd);
            this.tabPageObrabex.Controls.Add(this.listViewObrabexContacts);
            this.tabPageObrabex.Location = new System.Drawing.Point(4, 25);
            this.tabPageObrabex.Name = "tabPageObrabex";
            this.tabPageObrabex.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageObrabex.Size = new System.Drawing.Size(728, 474);
            this.tabPageObrabex.TabIndex = 0;
            this.tabPageObrabex.Text = "Switch Contacts";
            // 
            // lblWarning
            // 
            this.lblWarning.AutoSize = true;
            this.lblWarning.ForeColor = System.Drawing.Color.Maroon;
            this.lblWarning.Location = new System.Drawing.Point(8, 295);
            this.lblWarning.Name = "lblWarning";
            this.lblWarning.Size = new System.Drawing.Size(321, 13);
            this.lblWarning.TabIndex = 4;
            this.lblWarning.Text = "You must be signed into Obrabex Switch to access Switch contacts.";
            this.lblWarning.Visible = false;
            // 
            // buttonDelete
            // 
            this.buttonDelete.BackColor = System.Drawing.SystemColors.Control;
            this.buttonDelete.Location = new System.Drawing.Point(650, 290);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(75, 23);
            this.buttonDelete.TabIndex = 3;
            this.buttonDelete.Text = "Delete";
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonEdit
            // 
            this.buttonEdit.BackColor = System.Drawing.SystemColors.Control;
            this.buttonEdit.Location = new System.Drawing.Point(569, 290);
            this.buttonEdit.Name = "buttonEdit";
            this.buttonEdit.Size = new System.Drawing.Size(75, 23);
            this.buttonEdit.TabIndex = 2;
            this.buttonEdit.Text = "Edit";
            this.buttonEdit.UseVisualStyleBackColor = true;
            this.buttonEdit.Click += new System.EventHandler(this.buttonEdit_Click);
            // 
            // buttonAdd
            // 
            this.buttonAdd.BackColor = System.Drawing.SystemColors.Control;
            this.buttonAdd.Location = new System.Drawing.Point(488, 290);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(75, 23);
            this.buttonAdd.TabIndex = 1;
            this.buttonAdd.Text = "Add";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // listViewObrabexContacts
            // 
            this.listViewObrabexContacts.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderObrabexName,
            this.columnHeaderObrabexEmail,
            this.columnHeaderObrabexCompany});
            this.listViewObrabexContacts.FullRowSelect = true;
            this.listViewObrabexContacts.HideSelection = false;
            this.listViewObrabexContacts.Location = new System.Drawing.Point(7, 6);
            this.listViewObrabexContacts.Name = "listViewObrabexContacts";
            this.listViewObrabexContacts.Size = new System.Drawing.Size(717, 278);
            this.listViewObrabexContacts.TabIndex = 0;
            this.listViewObrabexContacts.UseCompatibleStateImageBehavior = false;
            this.listViewObrabexContacts.View = System.Windows.Forms.View.Details;
            this.listViewObrabexContacts.DoubleClick += new System.EventHandler(this.listContacts_DoubleClick);
            this.listViewObrabexContacts.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewObrabexContacts_KeyDown);
            // 
            // columnHeaderObrabexName
            // 
            this.columnHeaderObrabexName.Text = "Name";
            this.columnHeaderObrabexName.Width = 261;
            // 
            // columnHeaderObrabexEmail
            // 
            this.columnHeaderObrabexEmail.Text = "Email";
            this.columnHeaderObrabexEmail.Width = 235;
            // 
            // columnHeaderObrabexCompany
            // 
            this.columnHeaderObrabexCompany.Text = "Company";
            this.columnHeaderObrabexCompany.Width = 201;
            // 
            // tabPageOutlook
            // 
            this.tabPageOutlook.BackColor = System.Drawing.Color.White;
            this.tabPageOutlook.Controls.Add(this.buttonRefresh);
            this.tabPageOutlook.Controls.Add(this.label1);
            this.tabPageOutlook.Controls.Add(this.listViewOutlookContacts);
            this.tabPageOutlook.Location = new System.Drawing.Point(4, 25);
            this.tabPageOutlook.Name = "tabPageOutlook";
            this.tabPageOutlook.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageOutlook.Size = new System.Drawing.Size(728, 474);
            this.tabPageOutlook.TabIndex = 1;
            this.tabPageOutlook.Text = "Outlook Contacts";
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.BackColor = System.Drawing.SystemColors.Control;
            this.buttonRefresh.Location = new System.Drawing.Point(650, 290);
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Size = new System.Drawing.Size(75, 23);
            this.buttonRefresh.TabIndex = 4;
            this.buttonRefresh.Text = "Refresh";
            this.buttonRefresh.UseVisualStyleBackColor = true;
            this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(6, 287);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(638, 29);
            this.label1.TabIndex = 0;
            this.label1.Text = "Note: You may see a security dialog from Outlook. Please allow access for 5 minutes while we will cache your contacts from Outlook for this session.\r\n\r\n";
            // 
            // listViewOutlookContacts
            // 
            this.listViewOutlookContacts.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader5});
            this.listViewOutlookContacts.FullRowSelect = true;
            this.listViewOutlookContacts.HideSelection = false;
            this.listViewOutlookContacts.Location = new System.Drawing.Point(7, 6);
            this.listViewOutlookContacts.Name = "listViewOutlookContacts";
            this.listViewOutlookContacts.Size = new System.Drawing.Size(717, 278);
            this.listViewOutlookContacts.TabIndex = 1;
            this.listViewOutlookContacts.UseCompatibleStateImageBehavior = false;
            this.listViewOutlookContacts.View = System.Windows.Forms.View.Details;
            this.listViewOutlookContacts.DoubleClick += new System.EventHandler(this.listContacts_DoubleClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Name";
            this.columnHeader1.Width = 251;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Email";
            this.columnHeader2.Width = 235;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Company";
            this.columnHeader5.Width = 206;
            // 
            // tabPageGAL
            // 
            this.tabPageGAL.BackColor = System.Drawing.Color.White;
            this.tabPageGAL.Controls.Add(this.pbProgressIndicator);
            this.tabPageGAL.Controls.Add(this.buttonSearch);
            this.tabPageGAL.Controls.Add(this.textBoxGalSearch);
            this.tabPageGAL.Controls.Add(this.listViewGalContacts);
            this.tabPageGAL.Location = new System.Drawing.Point(4, 25);
            this.tabPageGAL.Name = "tabPageGAL";
            this.tabPageGAL.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageGAL.Size = new System.Drawing.Size(728, 474);
            this.tabPageGAL.TabIndex = 2;
            this.tabPageGAL.Text = "Global Address List";
            // 
            // pbProgressIndicator
            // 
            this.pbProgressIndicator.BackColor = System.Drawing.Color.White;
            this.pbProgressIndicator.Image = global::Obrabex.Sdx.Controls.Properties.Resources.indicator;
            this.pbProgressIndicator.Location = new System.Drawing.Point(419, 288);
            this.pbProgressIndicator.Name = "pbProgressIndicator";
            this.pbProgressIndicator.Size = new System.Drawing.Size(26, 22);
            this.pbProgressIndicator.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbProgressIndicator.TabIndex = 1;
            this.pbProgressIndicator.TabStop = false;
            this.pbProgressIndicator.Visible = false;
            // 
            // buttonSearch
            // 
            this.buttonSearch.BackColor = System.Drawing.SystemColors.Control;
            this.buttonSearch.Location = new System.Drawing.Point(649, 290);
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Size = new System.Drawing.Size(75, 23);
            this.buttonSearch.TabIndex = 4;
            this.buttonSearch.Text = "Search";
            this.buttonSearch.UseVisualStyleBackColor = true;
            this.buttonSearch.Click += new System.EventHandler(this.buttonSearch_Click);
            // 
            // textBoxGalSearch
            // 
            this.textBoxGalSearch.Location = new System.Drawing.Point(451, 290);
            this.textBoxGalSearch.Name = "textBoxGalSearch";
            this.textBoxGalSearch.Size = new System.Drawing.Size(192, 20);
            this.textBoxGalSearch.TabIndex = 3;
            this.textBoxGalSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxGalSearch_KeyDown);
            // 
            // listViewGalContacts
            // 
            this.listViewGalContacts.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader6});
            this.listViewGalContacts.FullRowSelect = true;
            this.listViewGalContacts.HideSelection = false;
            this.listViewGalContacts.Location = new System.Drawing.Point(7, 6);
            this.listViewGalContacts.Name = "listViewGalContacts";
            this.listViewGalContacts.Size = new System.Drawing.Size(717, 278);
            this.listViewGalContacts.TabIndex = 2;
            this.listViewGalContacts.UseCompatibleStateImageBehavior = false;
            this.listViewGalContacts.View = System.Windows.Forms.View.Details;
            this.listViewGalContacts.DoubleClick += new System.EventHandler(this.listContacts_DoubleClick);
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Name";
            this.columnHeader3.Width = 261;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Email";
            this.columnHeader4.Width = 235;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Company";
            this.columnHeader6.Width = 201;
            // 
            // dialogHeader
            // 
            this.dialogHeader.BackColor = System.Drawing.Color.White;
            this.dialogHeader.Border = false;
            this.dialogHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.dialogHeader.HeaderDescription = "From here you can manage your Switch contacts and import contacts";
            this.dialogHeader.HeaderImage = ((System.Drawing.Image)(resources.GetObject("dialogHeader.HeaderImage")));
            this.dialogHeader.HeaderTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(41)))), ((int)(((byte)(145)))), ((int)(((byte)(199)))));
            this.dialogHeader.HeaderTitle = "Contact Manager";
            this.dialogHeader.Location = new System.Drawing.Point(0, 0);
            this.dialogHeader.Name = "dialogHeader";
            this.dialogHeader.Size = new System.Drawing.Size(736, 70);
            this.dialogHeader.TabIndex = 3;
            this.dialogHeader.TabStop = false;
            // 
            // ContactsViewer
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(736, 573);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.obrabexGradientPanel);
            this.Controls.Add(this.tabControlContacts);
            this.Controls.Add(this.dialogHeader);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ContactsViewer";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Contacts";
            this.panel1.ResumeLayout(false);
            this.obrabexGradientPanel.ResumeLayout(false);
            this.tabControlContacts.ResumeLayout(false);
            this.tabPageObrabex.ResumeLayout(false);
            this.tabPageObrabex.PerformLayout();
            this.tabPageOutlook.ResumeLayout(false);
            this.tabPageGAL.ResumeLayout(false);
            this.tabPageGAL.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbProgressIndicator)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.Button buttonTo;
        private Controls.SDXTabControl tabControlContacts;
        private System.Windows.Forms.TabPage tabPageObrabex;
        private System.Windows.Forms.TabPage tabPageOutlook;
        private System.Windows.Forms.Button buttonDelete;
        private System.Windows.Forms.Button buttonEdit;
        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.ListView listViewObrabexContacts;        
        private System.Windows.Forms.ColumnHeader columnHeaderObrabexName;
        private System.Windows.Forms.ColumnHeader columnHeaderObrabexEmail;
        private System.Windows.Forms.ListView listViewOutlookContacts;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonRefresh;
        private System.Windows.Forms.TabPage tabPageGAL;
        private System.Windows.Forms.Button buttonSearch;
        private System.Windows.Forms.TextBox textBoxGalSearch;
        private System.Windows.Forms.ListView listViewGalContacts;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private DialogHeader.DialogHeader dialogHeader;
        private Controls.GradientPanel obrabexGradientPanel;
        private System.Windows.Forms.Panel panel1;
        private RecipientListEntryBox recipientListEntryBox;
        private System.Windows.Forms.Label lblWarning;
        private System.Windows.Forms.PictureBox pbProgressIndicator;
        private System.Windows.Forms.ColumnHeader columnHeaderObrabexCompany;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
    }
}
