/*
 * A login panel for a host window: it collects a trimmed user ID and a masked password, offers
 * three linked remember and auto sign-in checkboxes, and shows an inline error panel. The host
 * reads the entries through properties and hooks SignInButton, which is enabled only while both
 * fields hold text. The checkbox handlers keep a chain where auto sign-in needs remember password,
 * which needs remember me. Editing the user ID wipes the password, and SetFocus and ClearPassword
 * go through Control.Invoke so other threads can call them.
 */
using System;
using System.Windows.Forms;
using Obrabex.Sdx.Common;

namespace Obrabex.Sdx.Controls.SharedUI
{
    /// <summary>
    /// Defines the behaviour of the login control to show the necessary login details.
	/// Provides a Login control that does not use modal Dialogbox. The host window should handle the logic for login panel visibility. 
    /// When the host window initializes it can attach to the sign-in button to get userid and password of the signin attempt.   
    /// </summary>
    public class LoginFormDetails : UserControl
    {
		/// <summary>
		/// Constructor
		/// </summary>
		public LoginFormDetails()
        {
			// The tooltip setup below needs this to run first, because toolTip is created here.
			InitializeComponent();

			// Setup tooltips
			toolTip.IsBalloon = true;
			toolTip.ToolTipIcon = ToolTipIcon.Info;
			toolTip.ToolTipTitle = "Enter Switch ID";
			toolTip.SetToolTip(Username, Properties.Resources.signinFormUserIDToolTip);
        }

		/// <summary>
		/// Display an error message from login when something goes wrong
		/// </summary>
		/// <param name="message">The message to display</param>
		public void ShowErrorMessage(string message)
		{
			// A null or empty message only hides the panel; the old ErrorText stays and shows
			// again with the next message.
			if (!string.IsNullOrEmpty(message))
			{
				ErrorPanel.Visible = true;
				ErrorText.Text = message;
			}
			else
			{
				ErrorPanel.Visible = false;
			}
		}

		/// <summary>
		/// Set a password for random login
		/// </summary>
		/// <param name="password">The password to set</param>
		public void SetRandomPassword(string password)
		{
			// Call this after setting User, because a user ID change wipes the password. Setting
			// Text raises TextChanged, which re-checks the sign-in button.
			InputPassword.Text = password;
		}

		#region Properties

		#region SignInButton

		/// <summary>
		/// Button to start signin process
		/// </summary>
		public Button SignInButton
		{
			get
			{
				return buttonSignin;
			}
		}

		#endregion

		#region User

		/// <summary>
		/// The username entered by the user
		/// </summary>
		public string User
		{
			get
			{
				// The value is trimmed, so "  bob " gives "bob" and a user ID of only spaces reads
				// as empty.
				return Username.Text.Trim();
			}
			set
			{
				// A null value throws here. Any change to the text also runs Username_TextChanged,
				// which clears the password.
				Username.Text = value.Trim();
			}
		}

		#endregion

		#region Password

		/// <summary>
		/// The password entered by the user
		/// </summary>
		public string Password
		{
			get
			{
				// Unlike User, this is not trimmed, so spaces count as a password.
				return InputPassword.Text;
			}
		}

		#endregion

		#region RememberMe

		/// <summary>
		/// Should we remember the user
		/// </summary>
		public bool RememberMe
		{
			get
			{
				return checkBoxRememberMe.Checked;
			}
			set
			{
				checkBoxRememberMe.Checked = value;
			}
		}

		#endregion

		#region RememberPassword

		/// <summary>
		/// Should we remember the password
		/// </summary>
		public bool RememberPassword
		{
			get
			{
				return checkBoxRememberPwd.Checked;
			}
			set
			{
				checkBoxRememberPwd.Checked = value;
			}
		}

		#endregion

		#region AutoSignIn

		/// <summary>
		/// Should we automatically sign the user in
		/// </summary>
		public bool AutoSignIn
		{
			get
			{
				return checkBoxAutoSignIn.Checked;
			}
			set
			{
				checkBoxAutoSignIn.Checked = value;
			}
		}

		#endregion

		#region SupportAutoSignIn

		/// <summary>
		/// Should automatic signin be supported
		/// </summary>
		public bool SupportAutoSignIn
		{
			get
			{
				// Hiding the box does not uncheck it, so AutoSignIn can still return true while it
				// is hidden.
				return checkBoxAutoSignIn.Visible;
			}
			set
			{
				checkBoxAutoSignIn.Visible = value;
			}
		}

		#endregion

		#endregion

		#region Callbacks

		/// <summary>
		/// Show the ForgetMe link or not
		/// </summary>
		/// <param name="show">True to show, false to hide</param>
		public void ShowForgetMeLink(bool show)
		{
			ForgetMeLink.Visible = show;
		}

		/// <summary>
		/// Event handler for when the user changes the value in the username or password fields
		/// </summary>
		/// <param name="sender">the source of the event</param>
		/// <param name="e">additional event data</param>
		private void UserTextChanged(object sender, EventArgs e)
		{
			EnableSignInButton();
		}

        private void EnableSignInButton()
        {
            FormsHelper.Invoke(this, () =>
                {
                    // Both checks must pass: with User "  " and password "x", User trims to empty
                    // and the button stays disabled.
                    if (!String.IsNullOrEmpty(InputPassword.Text) && !String.IsNullOrEmpty(User))
                    {
                        buttonSignin.Enabled = true;
                    }
                    else
                    {
                        buttonSignin.Enabled = false;
                    }
                }
            );
        }

		/// <summary>
		/// Set the focus on the control
		/// </summary>
		public void SetFocus()
		{
			// This may be called from another thread so we need to invoke
			Invoke(new MethodInvoker(() =>
				{
					// With both fields filled, focus goes back to the user ID rather than the
					// password.
					if (String.IsNullOrEmpty(Username.Text))
					{
						Username.Focus();
					}
					else if (String.IsNullOrEmpty(InputPassword.Text))
					{
						InputPassword.Focus();
					}
					else
					{
						Username.Focus();
					}
				}
			));
		}

		#region CheckBox events

		/// <summary>
		/// Event handler for when the "Remember me" checkbox changes
		/// </summary>
		/// <param name="sender">the source of the event</param>
		/// <param name="e">additional event data</param>
		private void checkBoxRememberMe_CheckedChanged(object sender, EventArgs e)
		{
			// If the remember me checkbox is unchecked, 
			// all other checkboxes most also be deselected
			if (!checkBoxRememberMe.Checked) {
				// Unchecking remember password raises its own handler, which also clears auto
				// sign-in and enables the password box.
				checkBoxRememberPwd.Checked = false;
			    checkBoxAutoSignIn.Checked = false;
			}
		}

		/// <summary>
		/// Event handler for when the "Remember my password" checkbox changes
		/// </summary>
		/// <param name="sender">the source of the event</param>
		/// <param name="e">additional event data</param>
		private void checkBoxRememberPwd_CheckedChanged(object sender, EventArgs e)
		{
			// If the remember password checkbox is checked, 
			// the remember me checkbox must also be checked
			if (checkBoxRememberPwd.Checked) {
				// This sets RememberMe only to true, which does not run its clearing branch, so it
				// cannot loop back here.
				checkBoxRememberMe.Checked = true;
			}
			else
			{
				// Without a saved password, auto sign-in cannot stay on, so the chain is kept from
				// the middle.
				checkBoxAutoSignIn.Checked = false;
				// If the remember password checkbox is unchecked, 
				// user needs to enter their password  
				InputPassword.Enabled = true;
			}
		}

		/// <summary>
		/// Event handler for "Automatically Signin" checkbox changes
		/// </summary>
		/// <param name="sender">the source of the event</param>
		/// <param name="e">additional event data</param>
		private void checkBoxAutoSignIn_CheckedChanged(object sender, EventArgs e)
		{
			// If the autosignin checkbox is checked, 
			// remember me and remember password both need to be checked
			if (checkBoxAutoSignIn.Checked) {
				// Checking remember password runs its handler, which sets remember me again; it is
				// already true, so nothing more changes.
				checkBoxRememberMe.Checked = true;
				checkBoxRememberPwd.Checked = true;
			}
		}

		#endregion

		#region TextField events

		/// <summary>
		/// Event handler for when any of the text in the username field changes
		/// </summary>
		/// <param name="sender">the source of the event</param>
		/// <param name="e">additional event data</param>
		private void Username_TextChanged(object sender, EventArgs e)
		{
			// Changing the userid clears the password so it has to be entered again
			InputPassword.Enabled = true;
			// If the password was already empty, no TextChanged fires, so the explicit call below
			// is what re-checks the button.
			InputPassword.Text = string.Empty;
			EnableSignInButton();
		}

        internal void ClearPassword()
        {
			Invoke(new MethodInvoker(() =>
				{
					// Clearing the text raises InputPassword's TextChanged on the UI thread, which
					// disables the sign-in button.
					InputPassword.Text = String.Empty;
				}
			));
        }

        internal void DisplayUserIdError(string title, string details)
        {
            // The new title stays after this tip closes, so later hovers over the user ID box show
            // it instead of the constructor's title.
            toolTip.ToolTipTitle = title;
            toolTip.Show(details, Username);
        }

        private void ForgetMeLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
			// Unchecking RememberMe also clears the other two boxes through the handlers. Clearing
			// Username wipes the password a second time.
			RememberMe = false;
			RememberPassword = false;
			InputPassword.Text = String.Empty;
			Username.Text = String.Empty;
			UserLoginToken.Delete();
			ShowForgetMeLink(false);
        }

		#endregion
		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// The container owns toolTip and is disposed in Dispose below.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button buttonSignin;
		private System.Windows.Forms.CheckBox checkBoxAutoSignIn;
		private System.Windows.Forms.CheckBox checkBoxRememberPwd;
		private System.Windows.Forms.CheckBox checkBoxRememberMe;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelLoginComponents;
		private System.Windows.Forms.TextBox Username;
		private System.Windows.Forms.TextBox InputPassword;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.TableLayoutPanel MainTableLayout;
		private System.Windows.Forms.Panel ErrorContainerPanel;
		private RoundedPanel ErrorPanel;
		private System.Windows.Forms.TableLayoutPanel ErrorPanelTableLayout;
		private System.Windows.Forms.PictureBox ErrorImage;
		private System.Windows.Forms.Label ErrorText;
		private System.Windows.Forms.TableLayoutPanel SettingsTableLayout;
		private System.Windows.Forms.LinkLabel ForgetMeLink;

		/// <summary>
		///  Overridden dispose to clean up the designer generated components.
		/// </summary>
		/// <param name="disposing"> true if managed resources should be disposed; otherwise, false. </param>
		protected override void Dispose(bool disposing)
        {
            // Only the components container is released here. The child controls are left to
            // base.Dispose.
            if ((disposing) && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		/// <summary>
		///  Required method for Designer support - do not modify
		///  the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			this.buttonSignin = new System.Windows.Forms.Button();
			this.checkBoxAutoSignIn = new System.Windows.Forms.CheckBox();
			this.checkBoxRememberPwd = new System.Windows.Forms.CheckBox();
			this.checkBoxRememberMe = new System.Windows.Forms.CheckBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.tableLayoutPanelLoginComponents = new System.Windows.Forms.TableLayoutPanel();
			this.SettingsTableLayout = new System.Windows.Forms.TableLayoutPanel();
			this.ForgetMeLink = new System.Windows.Forms.LinkLabel();
			this.Username = new System.Windows.Forms.TextBox();
			this.InputPassword = new System.Windows.Forms.TextBox();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.MainTableLayout = new System.Windows.Forms.TableLayoutPanel();
			this.ErrorContainerPanel = new System.Windows.Forms.Panel();
			this.ErrorPanel = new Obrabex.Sdx.Controls.RoundedPanel();
			this.ErrorPanelTableLayout = new System.Windows.Forms.TableLayoutPanel();
			this.ErrorImage = new System.Windows.Forms.PictureBox();
			this.ErrorText = new System.Windows.Forms.Label();
			this.tableLayoutPanelLoginComponents.SuspendLayout();
			this.SettingsTableLayout.SuspendLayout();
			this.MainTableLayout.SuspendLayout();
			this.ErrorContainerPanel.SuspendLayout();
			this.ErrorPanel.SuspendLayout();
			this.ErrorPanelTableLayout.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ErrorImage)).BeginInit();
			this.SuspendLayout();
			// 
			// buttonSignin
			// 
			this.buttonSignin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonSignin.BackColor = System.Drawing.SystemColors.Control;
			this.buttonSignin.Enabled = false;
			this.buttonSignin.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonSignin.Location = new System.Drawing.Point(338, 186);
			this.buttonSignin.Name = "buttonSignin";
			this.buttonSignin.Size = new System.Drawing.Size(75, 30);
			this.buttonSignin.TabIndex = 5;
			this.buttonSignin.Text = "Sign in";
			this.buttonSignin.UseVisualStyleBackColor = true;
			// 
			// checkBoxAutoSignIn
			// 
			this.checkBoxAutoSignIn.AutoSize = true;
			this.checkBoxAutoSignIn.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.checkBoxAutoSignIn.ForeColor = System.Drawing.Color.DimGray;
			this.checkBoxAutoSignIn.Location = new System.Drawing.Point(3, 43);
			this.checkBoxAutoSignIn.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
			this.checkBoxAutoSignIn.Name = "checkBoxAutoSignIn";
			this.checkBoxAutoSignIn.Size = new System.Drawing.Size(160, 19);
			this.checkBoxAutoSignIn.TabIndex = 4;
			this.checkBoxAutoSignIn.Text = "Sign me in automatically";
			this.checkBoxAutoSignIn.UseVisualStyleBackColor = true;
			this.checkBoxAutoSignIn.CheckedChanged += new System.EventHandler(this.checkBoxAutoSignIn_CheckedChanged);
			// 
			// checkBoxRememberPwd
			// 
			this.checkBoxRememberPwd.AutoSize = true;
			this.checkBoxRememberPwd.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.checkBoxRememberPwd.ForeColor = System.Drawing.Color.DimGray;
			this.checkBoxRememberPwd.Location = new System.Drawing.Point(3, 22);
			this.checkBoxRememberPwd.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
			this.checkBoxRememberPwd.Name = "checkBoxRememberPwd";
			this.checkBoxRememberPwd.Size = new System.Drawing.Size(166, 19);
			this.checkBoxRememberPwd.TabIndex = 3;
			this.checkBoxRememberPwd.Text = "Remember my password";
			this.checkBoxRememberPwd.UseVisualStyleBackColor = true;
			this.checkBoxRememberPwd.CheckedChanged += new System.EventHandler(this.checkBoxRememberPwd_CheckedChanged);
			// 
			// checkBoxRememberMe
			// 
			this.checkBoxRememberMe.AutoSize = true;
			this.checkBoxRememberMe.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.checkBoxRememberMe.ForeColor = System.Drawing.Color.DimGray;
			this.checkBoxRememberMe.Location = new System.Drawing.Point(3, 1);
			this.checkBoxRememberMe.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
			this.checkBoxRememberMe.Name = "checkBoxRememberMe";
			this.checkBoxRememberMe.Size = new System.Drawing.Size(162, 19);
			this.checkBoxRememberMe.TabIndex = 2;
			this.checkBoxRememberMe.Text = "Remember my Switch ID";
			this.checkBoxRememberMe.UseVisualStyleBackColor = true;
			this.checkBoxRememberMe.CheckedChanged += new System.EventHandler(this.checkBoxRememberMe_CheckedChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label2.Location = new System.Drawing.Point(2, 63);
			this.label2.Margin = new System.Windows.Forms.Padding(2, 3, 3, 3);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(66, 15);
			this.label2.TabIndex = 1;
			this.label2.Text = "Password:";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new System.Drawing.Point(2, 3);
			this.label1.Margin = new System.Windows.Forms.Padding(2, 3, 3, 3);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(178, 15);
			this.label1.TabIndex = 0;
			this.label1.Text = "Switch ID (user@domain.com):";
			// 
			// tableLayoutPanelLoginComponents
			// 
			this.tableLayoutPanelLoginComponents.BackColor = System.Drawing.Color.White;
			this.tableLayoutPanelLoginComponents.ColumnCount = 1;
			this.tableLayoutPanelLoginComponents.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanelLoginComponents.Controls.Add(this.SettingsTableLayout, 0, 4);
			this.tableLayoutPanelLoginComponents.Controls.Add(this.label1, 0, 0);
			this.tableLayoutPanelLoginComponents.Controls.Add(this.label2, 0, 2);
			this.tableLayoutPanelLoginComponents.Controls.Add(this.buttonSignin, 0, 5);
			this.tableLayoutPanelLoginComponents.Controls.Add(this.Username, 0, 1);
			this.tableLayoutPanelLoginComponents.Controls.Add(this.InputPassword, 0, 3);
			this.tableLayoutPanelLoginComponents.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanelLoginComponents.Location = new System.Drawing.Point(3, 64);
			this.tableLayoutPanelLoginComponents.Name = "tableLayoutPanelLoginComponents";
			this.tableLayoutPanelLoginComponents.RowCount = 6;
			this.tableLayoutPanelLoginComponents.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelLoginComponents.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelLoginComponents.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelLoginComponents.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelLoginComponents.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelLoginComponents.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanelLoginComponents.Size = new System.Drawing.Size(416, 360);
			this.tableLayoutPanelLoginComponents.TabIndex = 1;
			// 
			// SettingsTableLayout
			// 
			this.SettingsTableLayout.AutoSize = true;
			this.SettingsTableLayout.ColumnCount = 2;
			this.SettingsTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.SettingsTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.SettingsTableLayout.Controls.Add(this.checkBoxRememberMe, 0, 0);
			this.SettingsTableLayout.Controls.Add(this.checkBoxRememberPwd, 0, 1);
			this.SettingsTableLayout.Controls.Add(this.checkBoxAutoSignIn, 0, 2);
			this.SettingsTableLayout.Controls.Add(this.ForgetMeLink, 1, 0);
			this.SettingsTableLayout.Dock = System.Windows.Forms.DockStyle.Fill;
			this.SettingsTableLayout.Location = new System.Drawing.Point(0, 120);
			this.SettingsTableLayout.Margin = new System.Windows.Forms.Padding(0);
			this.SettingsTableLayout.Name = "SettingsTableLayout";
			this.SettingsTableLayout.RowCount = 3;
			this.SettingsTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.SettingsTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.SettingsTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.SettingsTableLayout.Size = new System.Drawing.Size(416, 63);
			this.SettingsTableLayout.TabIndex = 3;
			// 
			// ForgetMeLink
			// 
			this.ForgetMeLink.AutoSize = true;
			this.ForgetMeLink.Dock = System.Windows.Forms.DockStyle.Right;
			this.ForgetMeLink.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ForgetMeLink.Location = new System.Drawing.Point(352, 2);
			this.ForgetMeLink.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.ForgetMeLink.Name = "ForgetMeLink";
			this.ForgetMeLink.Size = new System.Drawing.Size(61, 17);
			this.ForgetMeLink.TabIndex = 5;
			this.ForgetMeLink.TabStop = true;
			this.ForgetMeLink.Text = "Forget Me";
			this.ForgetMeLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ForgetMeLink_LinkClicked);
			// 
			// Username
			// 
			this.Username.Dock = System.Windows.Forms.DockStyle.Top;
			this.Username.Font = new System.Drawing.Font("Arial", 9F);
			this.Username.Location = new System.Drawing.Point(3, 24);
			this.Username.Margin = new System.Windows.Forms.Padding(3, 3, 3, 15);
			this.Username.Name = "Username";
			this.Username.Size = new System.Drawing.Size(410, 21);
			this.Username.TabIndex = 0;
			this.Username.TextChanged += new System.EventHandler(this.Username_TextChanged);
			// 
			// InputPassword
			// 
			this.InputPassword.Dock = System.Windows.Forms.DockStyle.Top;
			this.InputPassword.Font = new System.Drawing.Font("Arial", 9F);
			this.InputPassword.Location = new System.Drawing.Point(3, 84);
			this.InputPassword.Margin = new System.Windows.Forms.Padding(3, 3, 3, 15);
			this.InputPassword.Name = "InputPassword";
			this.InputPassword.PasswordChar = '*';
			this.InputPassword.Size = new System.Drawing.Size(410, 21);
			this.InputPassword.TabIndex = 1;
			this.InputPassword.TextChanged += new System.EventHandler(this.UserTextChanged);
			// 
			// toolTip
			// 
			this.toolTip.AutoPopDelay = 5000;
			this.toolTip.InitialDelay = 100;
			this.toolTip.ReshowDelay = 100;
			this.toolTip.ShowAlways = true;
			// 
			// MainTableLayout
			// 
			this.MainTableLayout.ColumnCount = 1;
			this.MainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.MainTableLayout.Controls.Add(this.ErrorContainerPanel, 0, 0);
			this.MainTableLayout.Controls.Add(this.tableLayoutPanelLoginComponents, 0, 1);
			this.MainTableLayout.Dock = System.Windows.Forms.DockStyle.Fill;
			this.MainTableLayout.Location = new System.Drawing.Point(0, 0);
			this.MainTableLayout.Name = "MainTableLayout";
			this.MainTableLayout.RowCount = 2;
			this.MainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.MainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.MainTableLayout.Size = new System.Drawing.Size(422, 427);
			this.MainTableLayout.TabIndex = 2;
			// 
			// ErrorContainerPanel
			// 
			this.ErrorContainerPanel.AutoSize = true;
			this.ErrorContainerPanel.Controls.Add(this.ErrorPanel);
			this.ErrorContainerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ErrorContainerPanel.Location = new System.Drawing.Point(3, 3);
			this.ErrorContainerPanel.MinimumSize = new System.Drawing.Size(0, 38);
			this.ErrorContainerPanel.Name = "ErrorContainerPanel";
			this.ErrorContainerPanel.Size = new System.Drawing.Size(416, 55);
			this.ErrorContainerPanel.TabIndex = 2;
			// 
			// ErrorPanel
			// 
			this.ErrorPanel.AutoSize = true;
			this.ErrorPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.ErrorPanel.BackColor = System.Drawing.Color.LemonChiffon;
			this.ErrorPanel.BorderColor = System.Drawing.Color.LightSlateGray;
			this.ErrorPanel.Controls.Add(this.ErrorPanelTableLayout);
			this.ErrorPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ErrorPanel.Location = new System.Drawing.Point(0, 0);
			this.ErrorPanel.MinimumSize = new System.Drawing.Size(0, 38);
			this.ErrorPanel.Name = "ErrorPanel";
			this.ErrorPanel.Padding = new System.Windows.Forms.Padding(5);
			this.ErrorPanel.Size = new System.Drawing.Size(416, 55);
			this.ErrorPanel.TabIndex = 3;
			this.ErrorPanel.Visible = false;
			// 
			// ErrorPanelTableLayout
			// 
			this.ErrorPanelTableLayout.AutoSize = true;
			this.ErrorPanelTableLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.ErrorPanelTableLayout.BackColor = System.Drawing.Color.Transparent;
			this.ErrorPanelTableLayout.ColumnCount = 2;
			this.ErrorPanelTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.ErrorPanelTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.ErrorPanelTableLayout.Controls.Add(this.ErrorImage, 0, 0);
			this.ErrorPanelTableLayout.Controls.Add(this.ErrorText, 1, 0);
			this.ErrorPanelTableLayout.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ErrorPanelTableLayout.Location = new System.Drawing.Point(5, 5);
			this.ErrorPanelTableLayout.Margin = new System.Windows.Forms.Padding(0);
			this.ErrorPanelTableLayout.Name = "ErrorPanelTableLayout";
			this.ErrorPanelTableLayout.RowCount = 1;
			this.ErrorPanelTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.ErrorPanelTableLayout.Size = new System.Drawing.Size(406, 45);
			this.ErrorPanelTableLayout.TabIndex = 0;
			// 
			// ErrorImage	
			// 
			this.ErrorImage.BackColor = System.Drawing.Color.Transparent;
			this.ErrorImage.Image = global::Obrabex.Sdx.Controls.Properties.Resources.warn1616;
			this.ErrorImage.Location = new System.Drawing.Point(3, 3);
			this.ErrorImage.Name = "ErrorImage";
			this.ErrorImage.Size = new System.Drawing.Size(16, 16);
			this.ErrorImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.ErrorImage.TabIndex = 0;
			this.ErrorImage.TabStop = false;
			// 
			// ErrorText
			// 
			this.ErrorText.AutoSize = true;
			this.ErrorText.BackColor = System.Drawing.Color.Transparent;
			this.ErrorText.Dock = System.Windows.Forms.DockStyle.Top;
			this.ErrorText.Location = new System.Drawing.Point(25, 3);
			this.ErrorText.Margin = new System.Windows.Forms.Padding(3);
			this.ErrorText.MaximumSize = new System.Drawing.Size(220, 0);
			this.ErrorText.Name = "ErrorText";
			this.ErrorText.Size = new System.Drawing.Size(220, 39);
			this.ErrorText.TabIndex = 1;
			this.ErrorText.Text = "This is a long message that warns the users that there sign in failed and should" +
    " try to help them get the issue fixed need.";
			// 
			// LoginFormDetails
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.MainTableLayout);
			this.DoubleBuffered = true;
			this.Name = "LoginFormDetails";
			this.Size = new System.Drawing.Size(422, 427);
			this.tableLayoutPanelLoginComponents.ResumeLayout(false);
			this.tableLayoutPanelLoginComponents.PerformLayout();
			this.SettingsTableLayout.ResumeLayout(false);
			this.SettingsTableLayout.PerformLayout();
			this.MainTableLayout.ResumeLayout(false);
			this.MainTableLayout.PerformLayout();
			this.ErrorContainerPanel.ResumeLayout(false);
			this.ErrorContainerPanel.PerformLayout();
			this.ErrorPanel.ResumeLayout(false);
			this.ErrorPanel.PerformLayout();
			this.ErrorPanelTableLayout.ResumeLayout(false);
			this.ErrorPanelTableLayout.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.ErrorImage)).EndInit();
			this.ResumeLayout(false);

        }
		#endregion
    }
}
