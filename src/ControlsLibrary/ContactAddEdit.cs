/*
 * A modal dialog for creating or editing an SdxContact: its name fields and up to three address
 * entries, which the user switches between through the emailType drop-down. Address entries are
 * held in a three-slot array that the text-box handlers fill as the user types and that
 * buttonOk_Click writes back into the contact. Name fields are copied into the contact on every
 * key-up or title change, and each copy re-runs validation, which enables or disables OK. Two
 * flags stop the form's own writes to its controls from being treated as user edits.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Obrabex.Sdx.Common;
using Obrabex.Sdx.Controls;
using Obrabex.Sdx.Controls.Properties;
using Obrabex.Sdx.ClientServer.CommonData;

namespace Obrabex.Sdx.ControlsLibrary
{
    public class ContactAddEdit : Form
    {
        /// <summary>
        /// Slot 0 holds the primary entry; slots 1 and 2 hold the others, matching the three items
        /// of emailType.
        /// </summary>
        private const int MAX_EMAIL_COUNT = 3;
        /// <summary>
        /// Set while Draw fills the controls, so change events raised by those writes do not copy
        /// half-filled controls back into the contact.
        /// </summary>
        private bool _disableValidate;
        private readonly SdxAddressEntry[] _emails = new SdxAddressEntry[MAX_EMAIL_COUNT];
        private readonly SdxContact _contact = new SdxContact();
        /// <summary>
        /// Set while emailType_SelectedIndexChanged loads a slot into the text boxes, so the
        /// TextChanged handlers do not write that load back into a slot.
        /// </summary>
        private bool _internalProcessing;

        private IContainer components;
        private GroupBox groupBox;
        private Button buttonOk;
        private Button buttonCancel;
        private Label label1;
        private Label label3;
        private Label label2;
        private Label label4;
        private PromptedTextBox textBoxEmail;
        private ComboBox comboBoxTitle;
        private TextBox textBoxLast;
        private TextBox textBoxMiddle;
        private TextBox textBoxFirst;
        private TextBox textBoxDisplayAs;
        private Label label7;
        private ErrorProvider errorProvider;
        private GradientPanel obrabexGradientPanel;
        private GroupBox groupBox1;
        private ComboBox emailType;
        private TextBox textBoxCompany;
        private Label label6;

        public ContactAddEdit()
        {            
            InitializeComponent();            
        }

        /// <summary>
        /// Returns the instance being edited. When the second constructor is used, this is the
        /// caller's own object, and name edits land in it as the user types, even if the dialog is
        /// then cancelled.
        /// </summary>
        public SdxContact Contact
        {
            get
            {
                return _contact;
            }
        }

        public ContactAddEdit(SdxContact contact) : this()
        {
            _contact = contact;
            buttonOk.Enabled = true;
            Draw();
        }

        /// <summary>
        /// Fills the slots once the form loads. Slot 0 takes PrimaryAddress. Entries whose Type is
        /// anything but Email fill slots 1 and 2 in list order, and the loop stops once slot 2 is
        /// used. Example: a list of Email, Secondary, Secondary, Secondary puts the two first
        /// Secondary entries in slots 1 and 2. Setting SelectedIndex to 0 raises
        /// emailType_SelectedIndexChanged, which shows slot 0.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if(_contact.PrimaryAddress != null)
            {
                _emails[0] = _contact.PrimaryAddress;
            }
            int i = 0;
            foreach(SdxAddressEntry address in _contact.AddressList)
            {
                if(address.Type != AddressType.Email)
                {
                    i++;
                    _emails[i] = address;
                }
                if(i == MAX_EMAIL_COUNT - 1) // zero relative
                {
                    break;
                }
            }
            emailType.SelectedIndex = 0;
        }
        
        /*
         * Utility Routines
         */

        /// <summary>
        /// Redraw the form
        /// </summary>
        private void Draw()
        {
            // don't worry about validation errors while changing values
            _disableValidate = true;
            // Setting the title text can select a list item and raise SelectedIndexChanged.
            // Without the flag, that event would overwrite the contact's names with the
            // still-empty text boxes.
            comboBoxTitle.Text = _contact.Title;
            textBoxFirst.Text = _contact.FirstName;
            textBoxMiddle.Text = _contact.MiddleName;
            textBoxLast.Text = _contact.LastName;
            textBoxCompany.Text = _contact.Company;
            _disableValidate = false;
            ValidateButton();
        }

        // OK button clicked
        private void buttonOk_Click(object sender, EventArgs e)
        {
            // Rebuilds the list from the slots in index order, skipping empty ones. Slot 0 is
            // saved as Email and the rest as Secondary, whatever type they were loaded with.
            _contact.AddressList.Clear();
            for (int i = 0; i < MAX_EMAIL_COUNT; i++)
            {
                var address = _emails[i];
                if(address != null) 
                {
                    address.Type = i > 0 ? AddressType.Secondary : AddressType.Email;
                    _contact.AddAddress(address);
                }
            }
            // Setting DialogResult closes the form when it is shown modally.
            DialogResult = DialogResult.OK;
        }

        private void textBox_KeyUp(object sender, KeyEventArgs e)
        {
            ValidateText();
        }

        private void comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ValidateText();
        }

        /// <summary>
        /// Validate text against contact if required
        /// </summary>
        private void ValidateText()
        {
            if (!_disableValidate)
            {
                // validate contact
                _contact.Title = comboBoxTitle.Text;
                _contact.FirstName = textBoxFirst.Text;
                _contact.MiddleName = textBoxMiddle.Text;
                _contact.LastName = textBoxLast.Text;
                _contact.Company = textBoxCompany.Text;
                ValidateButton();
            }
        }

        /// <summary>
        /// Validate
        /// </summary>
        private void ValidateButton()
        {
            // OK is enabled only when the contact's string form is non-empty and every filled slot
            // passes ObrabexIdWildcard.IsValid. A failing slot puts its error on textBoxEmail even
            // when another slot is the one shown.
            errorProvider.Clear();

            bool validation = true;
            if (string.IsNullOrEmpty(_contact.ToString()))
            {
                validation = false;
            }
            foreach (SdxAddressEntry e in _emails)
            {
                if (e != null && !ObrabexIdWildcard.IsValid(e.EmailAddress))
                {
                    errorProvider.SetError(textBoxEmail, Resources.contactAddEditEmailErrorMsg);
                    validation = false;
                }
            }

            buttonOk.Enabled = validation;
        }

        private void emailType_SelectedIndexChanged(object sender, EventArgs e)
        {
            _internalProcessing = true;
            // SelectedIndex is 0 to 2 here, since the list is a DropDownList with three items.
            var addressEntry = _emails[emailType.SelectedIndex];
            if(addressEntry != null)
            {
                textBoxEmail.Text = addressEntry.EmailAddress;
                textBoxDisplayAs.Text = addressEntry.DisplayAs;
            }
            else
            {
                textBoxEmail.Text = string.Empty;
                textBoxDisplayAs.Text = string.Empty;
            }
            _internalProcessing = false;
        }

        /// <summary>
        /// Validation is not run here; textBoxEmail's KeyUp handler runs it after this has stored
        /// the new text in the slot.
        /// </summary>
        private void textBoxEmail_TextChanged(object sender, EventArgs e)
        {
            if (_internalProcessing)
            {
                return;
            }
            int idx = emailType.SelectedIndex;
            // SelectedIndex is -1 before OnLoad selects a slot, so typing then is ignored.
            if(idx < 0 || idx >= MAX_EMAIL_COUNT)
            {
                return;
            }
            var current = _emails[idx];
            // An empty slot gets an entry on its first edit. The entry then stays even if both
            // boxes are cleared, so OK still saves it.
            if(current == null)
            {
                current = new SdxAddressEntry
                {
                    DisplayAs = textBoxDisplayAs.Text,
                    EmailAddress = textBoxEmail.Text
                };
                _emails[idx] = current;
            }
            else
            {
                current.DisplayAs = textBoxDisplayAs.Text;
                current.EmailAddress = textBoxEmail.Text;
            }
        }

        /// <summary>
        /// Mirrors textBoxEmail_TextChanged. Both handlers store both boxes, so the slot always
        /// matches what is shown.
        /// </summary>
        private void textBoxDisplayAs_TextChanged(object sender, EventArgs e)
        {
            if (_internalProcessing)
            {
                return;
            }
            var idx = emailType.SelectedIndex;
            if (idx < 0 || idx >= MAX_EMAIL_COUNT)
            {
                return;
            }
            var current = _emails[idx];
            if (current == null)
            {
                current = new SdxAddressEntry
                {
                    DisplayAs = textBoxDisplayAs.Text,
                    EmailAddress = textBoxEmail.Text
                };
                _emails[idx] = current;
            }
            else
            {
                current.DisplayAs = textBoxDisplayAs.Text;
                current.EmailAddress = textBoxEmail.Text;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires the handlers. OK starts disabled until validation or the
        /// editing constructor enables it. Cancel closes the form through its DialogResult, and
        /// AcceptButton and CancelButton bind Enter and Escape to the two buttons.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            groupBox = new GroupBox();
            textBoxCompany = new TextBox();
            label6 = new Label();
            comboBoxTitle = new ComboBox();
            textBoxLast = new TextBox();
            textBoxMiddle = new TextBox();
            textBoxFirst = new TextBox();
            label4 = new Label();
            label3 = new Label();
            label2 = new Label();
            label1 = new Label();
            textBoxDisplayAs = new TextBox();
            label7 = new Label();
            errorProvider = new ErrorProvider(components);
            groupBox1 = new GroupBox();
            emailType = new ComboBox();
            textBoxEmail = new PromptedTextBox();
            buttonOk = new Button();
            buttonCancel = new Button();
            obrabexGradientPanel = new GradientPanel();
            groupBox.SuspendLayout();
            ((ISupportInitialize)errorProvider).BeginInit();
            groupBox1.SuspendLayout();
            obrabexGradientPanel.SuspendLayout();
            SuspendLayout();
            //
            // groupBox
            //
            groupBox.Controls.Add(textBoxCompany);
            groupBox.Controls.Add(label6);
            groupBox.Controls.Add(comboBoxTitle);
            groupBox.Controls.Add(textBoxLast);
            groupBox.Controls.Add(textBoxMiddle);
            groupBox.Controls.Add(textBoxFirst);
            groupBox.Controls.Add(label4);
            groupBox.Controls.Add(label3);
            groupBox.Controls.Add(label2);
            groupBox.Controls.Add(label1);
            groupBox.ForeColor = Color.FromArgb(79, 171, 219);
            groupBox.Location = new Point(7, 11);
            groupBox.Name = "groupBox";
            groupBox.Size = new Size(400, 163);
            groupBox.TabIndex = 0;
            groupBox.TabStop = false;
            groupBox.Text = "Details";
            //
            // textBoxCompany
            //
            textBoxCompany.ForeColor = Color.Black;
            textBoxCompany.Location = new Point(143, 129);
            textBoxCompany.Name = "textBoxCompany";
            textBoxCompany.Size = new Size(233, 20);
            textBoxCompany.TabIndex = 6;
            textBoxCompany.KeyUp += textBox_KeyUp;
            //
            // label6
            //
            label6.AutoSize = true;
            label6.ForeColor = Color.Black;
            label6.Location = new Point(9, 132);
            label6.Name = "label6";
            label6.Size = new Size(54, 13);
            label6.TabIndex = 5;
            label6.Text = "Company:";
            //
            // comboBoxTitle
            //
            comboBoxTitle.ForeColor = Color.Black;
            comboBoxTitle.FormattingEnabled = true;
            comboBoxTitle.Items.AddRange(new object[] { "Dr.", "Miss.", "Mr.", "Mrs.", "Ms.", "Prof." });
            comboBoxTitle.Location = new Point(143, 23);
            comboBoxTitle.Name = "comboBoxTitle";
            comboBoxTitle.Size = new Size(233, 21);
            comboBoxTitle.TabIndex = 0;
            comboBoxTitle.SelectedIndexChanged += comboBox_SelectedIndexChanged;
            comboBoxTitle.KeyUp += textBox_KeyUp;
            //
            // textBoxLast
            //
            textBoxLast.ForeColor = Color.Black;
            textBoxLast.Location = new Point(143, 103);
            textBoxLast.Name = "textBoxLast";
            textBoxLast.Size = new Size(233, 20);
            textBoxLast.TabIndex = 3;
            textBoxLast.KeyUp += textBox_KeyUp;
            //
            // textBoxMiddle
            //
            textBoxMiddle.ForeColor = Color.Black;
            textBoxMiddle.Location = new Point(143, 77);
            textBoxMiddle.Name = "textBoxMiddle";
            textBoxMiddle.Size = new Size(233, 20);
            textBoxMiddle.TabIndex = 2;
            textBoxMiddle.KeyUp += textBox_KeyUp;
            //
            // textBoxFirst
            //
            textBoxFirst.ForeColor = Color.Black;
            textBoxFirst.Location = new Point(143, 50);
            textBoxFirst.Name = "textBoxFirst";
            textBoxFirst.Size = new Size(233, 20);
            textBoxFirst.TabIndex = 1;
            textBoxFirst.KeyUp += textBox_KeyUp;
            //
            // label4
            //
            label4.AutoSize = true;
            label4.ForeColor = Color.Black;
            label4.Location = new Point(9, 106);
            label4.Name = "label4";
            label4.Size = new Size(56, 13);
            label4.TabIndex = 3;
            label4.Text = "Lastname:";
            //
            // label3
            //
            label3.AutoSize = true;
            label3.ForeColor = Color.Black;
            label3.Location = new Point(9, 80);
            label3.Name = "label3";
            label3.Size = new Size(67, 13);
            label3.TabIndex = 2;
            label3.Text = "Middlename:";
            //
            // label2
            //
            label2.AutoSize = true;
            label2.ForeColor = Color.Black;
            label2.Location = new Point(9, 54);
            label2.Name = "label2";
            label2.Size = new Size(52, 13);
            label2.TabIndex = 1;
            label2.Text = "Firstname";
            //
            // label1
            //
            label1.AutoSize = true;
            label1.ForeColor = Color.Black;
            label1.Location = new Point(9, 26);
            label1.Name = "label1";
            label1.Size = new Size(30, 13);
            label1.TabIndex = 0;
            label1.Text = "Title:";
            //
            // textBoxDisplayAs
            //
            textBoxDisplayAs.ForeColor = Color.Black;
            textBoxDisplayAs.Location = new Point(143, 44);
            textBoxDisplayAs.Name = "textBoxDisplayAs";
            textBoxDisplayAs.Size = new Size(233, 20);
            textBoxDisplayAs.TabIndex = 2;
            textBoxDisplayAs.TextChanged += textBoxDisplayAs_TextChanged;
            textBoxDisplayAs.KeyUp += textBox_KeyUp;
            //
            // label7
            //
            label7.AutoSize = true;
            label7.ForeColor = Color.Black;
            label7.Location = new Point(9, 48);
            label7.Name = "label7";
            label7.Size = new Size(59, 13);
            label7.TabIndex = 5;
            label7.Text = "Display As:";
            //
            // errorProvider
            //
            errorProvider.ContainerControl = this;
            //
            // groupBox1
            //
            groupBox1.Controls.Add(textBoxDisplayAs);
            groupBox1.Controls.Add(label7);
            groupBox1.Controls.Add(emailType);
            groupBox1.Controls.Add(textBoxEmail);
            groupBox1.ForeColor = Color.FromArgb(79, 171, 219);
            groupBox1.Location = new Point(7, 180);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(400, 78);
            groupBox1.TabIndex = 1;
            groupBox1.TabStop = false;
            groupBox1.Text = "Switch ID";
            //
            // emailType
            //
            emailType.DropDownStyle = ComboBoxStyle.DropDownList;
            emailType.FormattingEnabled = true;
            emailType.Items.AddRange(new object[] { "Primary Switch ID", "Switch ID 2", "Switch ID 3" });
            emailType.Location = new Point(12, 18);
            emailType.Name = "emailType";
            emailType.Size = new Size(113, 21);
            emailType.TabIndex = 0;
            emailType.SelectedIndexChanged += emailType_SelectedIndexChanged;
            //
            // textBoxEmail
            //
            textBoxEmail.FocusSelect = true;
            textBoxEmail.ForeColor = Color.Black;
            textBoxEmail.Location = new Point(143, 18);
            textBoxEmail.Name = "textBoxEmail";
            textBoxEmail.PromptFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            textBoxEmail.PromptForeColor = SystemColors.GrayText;
            textBoxEmail.PromptText = "e.g user@example.com";
            textBoxEmail.Size = new Size(233, 20);
            textBoxEmail.TabIndex = 1;
            textBoxEmail.TextChanged += textBoxEmail_TextChanged;
            textBoxEmail.KeyUp += textBox_KeyUp;
            //
            // buttonOk
            //
            buttonOk.BackColor = SystemColors.Control;
            buttonOk.Enabled = false;
            buttonOk.Location = new Point(229, 10);
            buttonOk.Name = "buttonOk";
            buttonOk.Size = new Size(86, 30);
            buttonOk.TabIndex = 0;
            buttonOk.Text = "OK";
            buttonOk.UseVisualStyleBackColor = true;
            buttonOk.Click += buttonOk_Click;
            //
            // buttonCancel
            //
            buttonCancel.BackColor = SystemColors.Control;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(321, 10);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(86, 30);
            buttonCancel.TabIndex = 1;
            buttonCancel.Text = "Cancel";
            buttonCancel.UseVisualStyleBackColor = true;
            //
            // obrabexGradientPanel
            //
            obrabexGradientPanel.BackColor = Color.FromArgb(210, 226, 242);
            obrabexGradientPanel.Controls.Add(buttonCancel);
            obrabexGradientPanel.Controls.Add(buttonOk);
            obrabexGradientPanel.Dock = DockStyle.Bottom;
            obrabexGradientPanel.Location = new Point(0, 270);
            obrabexGradientPanel.Name = "obrabexGradientPanel";
            obrabexGradientPanel.Size = new Size(414, 48);
            obrabexGradientPanel.TabIndex = 2;
            obrabexGradientPanel.Theme = GradientThemes.FooterGradient;
            //
            // ContactAddEdit
            //
            AcceptButton = buttonOk;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            CancelButton = buttonCancel;
            ClientSize = new Size(414, 318);
            Controls.Add(groupBox1);
            Controls.Add(groupBox);
            Controls.Add(obrabexGradientPanel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ContactAddEdit";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Contact";
            groupBox.ResumeLayout(false);
            groupBox.PerformLayout();
            ((ISupportInitialize)errorProvider).EndInit();
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            obrabexGradientPanel.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
