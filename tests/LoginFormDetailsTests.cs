/*
 * Tests the LoginFormDetails sign-in panel. It checks when the sign-in button is enabled, how the
 * user ID is trimmed, and that changing the user clears the password. It also covers the error
 * panel, how the three remember boxes depend on one another, and the forget-me link. The link
 * resets every field and deletes the token file named by the OBRABEX_LOGIN_TOKEN environment
 * variable. Each test docks the panel in a form through Show and drives it only after the form is
 * visible.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Obrabex.Common.Crypto;
using Obrabex.Sdx.Controls.SharedUI;
using Xunit;

namespace Obrabex.Sdx.Controls.Tests
{
    public class LoginFormDetailsTests
    {
        private static LoginFormDetails Show(Form form)
        {
            var panel = new LoginFormDetails { Dock = DockStyle.Fill };
            form.Controls.Add(panel);
            form.Show();
            Ui.Pump();
            return panel;
        }

        [Fact]
        public void HostSignsInWithUserAndPassword()
        {
            using (var form = new Form { ClientSize = new System.Drawing.Size(422, 427) })
            {
                var panel = Show(form);
                Assert.False(panel.SignInButton.Enabled);
                // The user is set with surrounding spaces. The user ID seen at sign-in has them
                // trimmed.
                panel.User = " user@example.com ";
                panel.SetRandomPassword("secret");
                Assert.True(panel.SignInButton.Enabled);

                LoginEventArgs signIn = null;
                // The test's own click handler builds the sign-in arguments and wraps the password
                // in a Secret. It is disposed once checked.
                panel.SignInButton.Click += (s, e) => signIn = new LoginEventArgs(panel.User, Secret.FromString(panel.Password));
                panel.SignInButton.PerformClick();
                Assert.Equal("user@example.com", signIn.UserId);
                signIn.Dispose();

                // Changing the user clears the password.
                panel.User = "other@example.com";
                Assert.Equal("", panel.Password);
                Assert.False(panel.SignInButton.Enabled);
                // An empty user ID is refused by LoginEventArgs itself.
                Assert.Throws<ArgumentException>(() => new LoginEventArgs("", Secret.FromString("x")));

                panel.ShowErrorMessage("Sign in failed");
                var error = Ui.Find<RoundedPanel>(panel, "ErrorPanel");
                Assert.True(error.Visible);
                Assert.Equal("Sign in failed", Ui.Find<Label>(panel, "ErrorText").Text);
                Assert.NotNull(Ui.Find<PictureBox>(panel, "ErrorImage").Image);
                // A null message hides the error panel again.
                panel.ShowErrorMessage(null);
                Assert.False(error.Visible);
            }
        }

        [Fact]
        public void RememberBoxesCascade()
        {
            using (var form = new Form())
            {
                var panel = Show(form);
                // AutoSignIn turns on both remember boxes. Clearing RememberPassword clears
                // AutoSignIn but keeps RememberMe, and clearing RememberMe clears
                // RememberPassword.
                panel.AutoSignIn = true;
                Assert.True(panel.RememberMe);
                Assert.True(panel.RememberPassword);
                panel.RememberPassword = false;
                Assert.False(panel.AutoSignIn);
                Assert.True(panel.RememberMe);
                panel.RememberPassword = true;
                panel.RememberMe = false;
                Assert.False(panel.RememberPassword);
            }
        }

        [Fact]
        public void UserOfOnlySpacesLeavesSignInDisabled()
        {
            using (var form = new Form())
            {
                var panel = Show(form);
                // The text box is set directly. A user of only spaces counts as empty, so a
                // password alone does not enable sign-in.
                Ui.Find<TextBox>(panel, "Username").Text = "   ";
                panel.SetRandomPassword("secret");
                Assert.False(panel.SignInButton.Enabled);
            }
        }

        [Fact]
        public void ForgetMeClearsEverythingAndDeletesTheToken()
        {
            // The variable points at an existing temporary file, so the test can check that the
            // link deletes it.
            var token = Path.GetTempFileName();
            Environment.SetEnvironmentVariable("OBRABEX_LOGIN_TOKEN", token);
            using (var form = new Form())
            {
                var panel = Show(form);
                panel.User = "user@example.com";
                panel.SetRandomPassword("secret");
                panel.AutoSignIn = true;
                panel.ShowForgetMeLink(true);
                var link = Ui.Find<LinkLabel>(panel, "ForgetMeLink");
                Assert.True(link.Visible);

                Ui.Raise(link, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(link.Links[0]));

                Assert.Equal("", panel.User);
                Assert.Equal("", panel.Password);
                Assert.False(panel.RememberMe || panel.RememberPassword || panel.AutoSignIn);
                Assert.False(File.Exists(token));
                Assert.False(link.Visible);
            }
        }
    }
}
