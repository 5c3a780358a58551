/*
 * Tests custom controls by rendering them to bitmaps and sampling pixels, and by checking their
 * layout. It covers ObrabexButton states and its drop-down menu, CenterAlignPanel centring,
 * FadeLabel's fade, RoundedPanel's corners and border, and the DialogHeader gradient switch.
 * Render draws a control into a new bitmap of its own size with DrawToBitmap, and callers own the
 * returned bitmap.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Obrabex.Sdx.Controls;
using Xunit;

namespace Obrabex.Sdx.Controls.Tests
{
    public class PanelsAndButtonsTests
    {
        private static Bitmap Render(Control control)
        {
            var bmp = new Bitmap(control.Width, control.Height);
            control.DrawToBitmap(bmp, new Rectangle(0, 0, control.Width, control.Height));
            return bmp;
        }

        [Fact]
        public void StyledButtonsDrawEachStateAndTheDropDownStaysHot()
        {
            using (var form = new Form { BackColor = Color.White })
            {
                var blue = new ObrabexButton { ButtonStyle = ObrabexButtonStyle.Blue, Size = new Size(80, 30), Text = "Blue" };
                form.Controls.Add(blue);
                // One disabled button per style is added, and every control is rendered once
                // below, so any style that fails to draw throws there. Those bitmaps are thrown
                // away.
                foreach (ObrabexButtonStyle style in Enum.GetValues(typeof(ObrabexButtonStyle)))
                    form.Controls.Add(new ObrabexButton { ButtonStyle = style, Text = style.ToString(), Enabled = false });
                form.Show();
                Ui.Pump();
                foreach (Control c in form.Controls)
                    Render(c).Dispose();

                // The pixel at (40, 25) is in the lower part of the 80 by 30 button. It gets
                // darker from normal to hover to pressed: 228 to 200 to 158 on red.
                Assert.Equal(Color.FromArgb(228, 239, 244).ToArgb(), Render(blue).GetPixel(40, 25).ToArgb());
                Ui.Raise(blue, "OnMouseEnter", EventArgs.Empty);
                Assert.Equal(Color.FromArgb(200, 219, 224).ToArgb(), Render(blue).GetPixel(40, 25).ToArgb());
                Ui.Raise(blue, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                Assert.Equal(Color.FromArgb(158, 169, 174).ToArgb(), Render(blue).GetPixel(40, 25).ToArgb());

                var menu = new ContextMenuStrip();
                menu.Items.Add("Item");
                var dropDown = new ObrabexButton { ButtonStyle = ObrabexButtonStyle.DropDown, ContextMenuStrip = menu, Size = new Size(80, 30) };
                form.Controls.Add(dropDown);
                // The colour is sampled before the click. While the menu is open, ShowingDropDown
                // stays true and the button draws differently. Closing the menu clears the flag.
                var plain = Render(dropDown).GetPixel(40, 25);
                dropDown.PerformClick();
                Ui.Pump();
                Assert.True(dropDown.ShowingDropDown);
                Assert.True(menu.Visible);
                Assert.NotEqual(plain.ToArgb(), Render(dropDown).GetPixel(40, 25).ToArgb());
                menu.Close();
                Ui.Pump();
                Assert.False(dropDown.ShowingDropDown);
            }
        }

        [Fact]
        public void CenterAlignPanelCentresOnlyVisibleChildren()
        {
            // Two visible 50-pixel buttons take 100 pixels of the 300, so the first starts at (300
            // - 100) / 2 = 100 and the second at 150. The hidden button takes no space.
            var panel = new CenterAlignPanel { Size = new Size(300, 40), Padding = Padding.Empty };
            var a = new Button { Size = new Size(50, 20), Margin = Padding.Empty };
            var hidden = new Button { Size = new Size(50, 20), Margin = Padding.Empty, Visible = false };
            var b = new Button { Size = new Size(50, 20), Margin = Padding.Empty };
            panel.Controls.AddRange(new Control[] { a, hidden, b });
            using (var form = new Form { ClientSize = new Size(300, 40) })
            {
                form.Controls.Add(panel);
                form.Show();
                panel.PerformLayout();
                Assert.Equal(100, a.Left);
                Assert.Equal(150, b.Left);
                Assert.Equal(0, a.Top);

                // Middle alignment centres vertically: (40 - 20) / 2 = 10.
                panel.VerticalAligment = VerticalAlignment.Middle;
                Assert.Equal(10, a.Top);
            }
        }

        [Fact]
        public void FadeLabelSetsAtOnceBeforeHandleAndFadesToFullyOpaqueAfter()
        {
            // Without a handle, the new text is set at once.
            var label = new FadeLabel();
            label.Text = "first";
            Assert.Equal("first", label.Text);
            using (var form = new Form())
            {
                form.Controls.Add(label);
                form.Show();
                // With a handle, Text keeps the old value while the fade runs.
                label.Text = "second";
                Assert.Equal("first", label.Text);
                // The loop polls the private opacity for up to five seconds, until the new text is
                // shown at opacity 1.0. It records whether the opacity dropped below 0.5 along the
                // way.
                var opacity = typeof(FadeLabel).GetField("_textOpacity", BindingFlags.NonPublic | BindingFlags.Instance);
                var until = DateTime.Now.AddSeconds(5);
                bool faded = false;
                while (DateTime.Now < until && !(label.Text == "second" && (double)opacity.GetValue(label) == 1.0))
                {
                    faded |= (double)opacity.GetValue(label) < 0.5;
                    Application.DoEvents();
                    Thread.Sleep(5);
                }
                Assert.True(faded);
                Assert.Equal("second", label.Text);
                Assert.Equal(1.0, (double)opacity.GetValue(label));
            }

            // A form that changes the text and closes at once must close, not hang.
            var closing = new Thread(() =>
            {
                // This form runs on its own message loop on a background thread, so a hang cannot
                // keep the test process alive. Join gives it five seconds to close.
                var quick = new Form();
                var fading = new FadeLabel();
                quick.Controls.Add(fading);
                quick.Shown += (s, e) => { fading.Text = "Saved"; quick.Close(); };
                Application.Run(quick);
            }) { IsBackground = true };
            closing.Start();
            Assert.True(closing.Join(5000), "the form did not close");
        }

        [Fact]
        public void RoundedPanelDrawsRoundedFillAndBorder()
        {
            using (var form = new Form { BackColor = Color.Red })
            {
                // Red form, yellow fill, blue border, radius 10. The centre must be yellow, the
                // rounded corner must not be, and the middle of the top edge must be more blue
                // than red.
                var panel = new RoundedPanel { Size = new Size(60, 40), BackColor = Color.Yellow, BorderColor = Color.Blue, Radius = 10 };
                form.Controls.Add(panel);
                form.Show();
                var bmp = Render(panel);
                Assert.Equal(Color.Yellow.ToArgb(), bmp.GetPixel(30, 20).ToArgb());
                Assert.NotEqual(Color.Yellow.ToArgb(), bmp.GetPixel(0, 0).ToArgb());
                var edge = bmp.GetPixel(30, 0);
                Assert.True(edge.B > edge.R, "border " + edge);
            }
        }

        [Fact]
        public void DialogHeaderShowsItsTextsAndBorderSwitchesTheGradient()
        {
            var header = new Obrabex.Sdx.ControlsLibrary.DialogHeader.DialogHeader
            {
                HeaderTitle = "Title",
                HeaderDescription = "Description",
                HeaderTextColor = Color.Green,
                HeaderImage = new Bitmap(32, 32)
            };
            // The header's first child is its gradient panel. Border chooses between the header
            // gradient and no theme, and the sampled pixel shows the gradient is not plain white.
            var gradient = (GradientPanel)header.Controls[0];
            Assert.True(header.Border);
            Assert.Equal(GradientThemes.HeaderGradient, gradient.Theme);
            Assert.NotEqual(Color.White.ToArgb(), Render(gradient).GetPixel(5, 70).ToArgb());
            header.Border = false;
            Assert.False(header.Border);
            Assert.Equal(GradientThemes.None, gradient.Theme);
            Assert.Equal("Title", header.HeaderTitle);
            Assert.Equal(Color.Green, header.HeaderTextColor);
        }
    }
}
