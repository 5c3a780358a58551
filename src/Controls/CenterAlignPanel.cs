using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using System.ComponentModel;

namespace Obrabex.Sdx.Controls
{
    /// <summary>
    /// Panel that centres its components horizontally, calculating the component sizes
    /// automatically
    /// </summary>
    public class CenterAlignPanel : Panel
    {
        /// <summary>
        /// Private field holding the horizontal alignment. Defaults to Center.
        /// </summary>
        private HorizontalAlignment _horizontalAligment = HorizontalAlignment.Center;

        /// <summary>
        /// Private field holding the vertical alignment.
        /// </summary>
        private VerticalAlignment _verticalAligment;

        /// <summary>
        /// Overriden layout engine handling the ability to centre controls contained in the panel.
        /// </summary>
        public override LayoutEngine LayoutEngine
        {
            // A new engine object is returned on every call; the engine keeps no state, so this is
            // harmless.
            get { return new CenterAlignPanelHorizontialLayoutEngine(); }
        }

        /// <summary>
        /// Public accessor for property that determines how controls contained in the panel
        /// should be aligned vertically.
        /// </summary>
        [Category("Appearance")]
        public VerticalAlignment VerticalAligment
        {
            get { return _verticalAligment; }
            set
            {
                if (_verticalAligment != value)
                {
                    _verticalAligment = value;
                    // Changing the alignment reruns the layout immediately so the children are
                    // moved.
                    PerformLayout();
                }
            }
        }

        /// <summary>
        /// Public accessor for property that determines how controls contained in the panel
        /// should be aligned horizontally.
        /// </summary>
        [Category("Appearance"), DefaultValue(typeof(HorizontalAlignment), "Center")]
        public HorizontalAlignment HorizontalAlignment
        {
            get { return _horizontalAligment; }
            set
            {
                if (_horizontalAligment != value)
                {
                    _horizontalAligment = value;
                    PerformLayout();
                }
            }
        }
    }

    /// <summary>
    /// Overridden layout engine that lays out the child controls of the panel side by side,
    /// centred horizontally where there is space
    /// </summary>
    internal class CenterAlignPanelHorizontialLayoutEngine : LayoutEngine
    {
        /// <summary>
        /// Initlayouts the container - performs the super class initlayout
        /// </summary>
        /// <param name="child">Contains the child that is being initlayouted</param>
        /// <param name="specified">Contains the BoundsSpecified that was specified for the control</param>
        public override void InitLayout(object child, BoundsSpecified specified)
        {
            base.InitLayout(child, specified);
        }

        /// <summary>
        /// Lays out the container - positions the visible child controls from left to right,
        /// centred when there is space and optionally centred vertically
        /// </summary>
        /// <param name="container">Contains the container that is being layed out</param>
        /// <param name="layoutEventArgs">
        /// Contains the LayoutEventArgs for rest of the panel contained
        /// in the panel
        /// </param>
        /// <returns>Always returns false - the parent does not need to lay out again</returns>
        public override bool Layout(object container, LayoutEventArgs layoutEventArgs)
        {
            // The cast assumes the container is a CenterAlignPanel; any other container makes
            // panel null and the next line throws.
            var panel = container as CenterAlignPanel;
            var displayRect = panel.DisplayRectangle;
            var size = Size.Empty;

            // Calculate the size required to display all controls
            foreach (Control ctrl in panel.Controls)
            {
                // Auto-sized children are resized to their preferred size before being measured,
                // which changes their Size as a side effect of layout.
                if (ctrl.AutoSize)
                    ctrl.Size = ctrl.GetPreferredSize(Size.Empty);

                // Only visible controls are counted, as only they are placed below.
                if (ctrl.Visible)
                    size.Width += ctrl.Width + ctrl.Margin.Size.Width;
            }


            // When the content does not fit, placement starts at the display origin and the
            // children run past the right edge.
            int posX = displayRect.X;
            int posY = displayRect.Y;

            // center the display if there is space
            if (size.Width < displayRect.Width)
                posX = displayRect.Width / 2 - size.Width / 2;

            foreach (Control ctrl in panel.Controls)
            {
                if (ctrl.Visible)
                {
                    // Any vertical alignment other than Middle leaves the child at the top of the
                    // display area.
                    var childPosY = posY;

                    // If vertically aligning, position accordingly
                    switch (panel.VerticalAligment)
                    {
                        case VerticalAlignment.Middle:
                            // For a height of 40 and a 20 pixel child with a top margin of 4, the
                            // child is placed at 20 - 12 = 8, ignoring displayRect.Y.
                            childPosY = displayRect.Height / 2 - (ctrl.Height + ctrl.Margin.Top) / 2;
                            break;
                    }

                    ctrl.Location = new Point(posX, childPosY);
                    // The advance includes the full horizontal margin, left plus right, matching
                    // how the width was measured above.
                    posX += ctrl.Width + ctrl.Margin.Size.Width;
                }
            }

            // Return no changes made
            return false;
        }
    }
}
