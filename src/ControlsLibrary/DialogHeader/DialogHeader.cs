/*
 * A user control that shows a title, a description and an image on a gradient panel. Its
 * properties read and write the designer-created child controls directly, so the control keeps no
 * state of its own. Border is carried by the panel's gradient theme.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Obrabex.Sdx.Controls;

namespace Obrabex.Sdx.ControlsLibrary.DialogHeader
{
    public partial class DialogHeader : UserControl
    {
        public DialogHeader()
        {
            // Must run before any property is used, since every property dereferences a child
            // control that is null until this call creates it.
            this.InitializeComponent();
        }

        public Image HeaderImage
        {
            get { return this.pbHeaderImage.Image; }
            set { this.pbHeaderImage.Image = value; }
        }

        public string HeaderTitle
        {
            get { return this.lblTitle.Text; }
            set { this.lblTitle.Text = value; }
        }

        public string HeaderDescription
        {
            get { return this.lblDescription.Text; }
            set { this.lblDescription.Text = value; }
        }

        public System.Drawing.Color HeaderTextColor
        {
            get { return this.lblTitle.ForeColor; }
            set { this.lblTitle.ForeColor = value; }
        }

        [DefaultValue(typeof(bool), "true")]
        public bool Border {
            // Reads true only for the header theme, so any other theme set on the panel reads as
            // false; setting false always chooses the None theme.
            get { return this.obrabexGradientPanel.Theme == GradientThemes.HeaderGradient; }
            set { this.obrabexGradientPanel.Theme = value ? GradientThemes.HeaderGradient : GradientThemes.None; }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Runs only when disposing from code and a container exists; base.Dispose then
            // releases the child controls.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
