/*
 * Produces ImageCell values either from one fixed image or from an image read off the source
 * through a property binding. When a fixed image is given, it takes priority and the binding is
 * never read.
 */
using System;
using System.Drawing;

namespace Obrabex.Sdx.Controls.Bindings
{
    public class ImageCellBinding : SinglePropertyBinding
    {
        private Image _img = null;

        /// <summary>
        /// Passes a null binding, so this mode relies only on the stored image.
        /// </summary>
        public ImageCellBinding(Image image) : base(null) 
        {
            if (image == null)
                throw new ArgumentNullException("image");
            _img = image;
        }

        public ImageCellBinding(PropertyBinding binding) : base(binding) { }

        public override BaseCell Bind(object source)
        {
            // A bound value that is not an Image becomes null through the as cast, which leads to
            // the BindingException below.
            var img = _img == null ? ReadBinding(source) as Image : _img;
            if (img == null)
                throw new BindingException(string.Format("Unable to convert property (Type={0}, Path={1}) to {2}",
                    source.GetType(), Binding.Value, typeof(Image)));

            return new ImageCell()
            {
                Image = img
            };
        }

        public override BaseCell Bind(BaseCell existing, object source)
        {
            var img = _img == null ? ReadBinding(source) as Image : _img;
            if (img == null)
                throw new BindingException(string.Format("Unable to convert property (Type={0}, Path={1}) to {2}",
                    source.GetType(), Binding.Value, typeof(Image)));

            // An existing ImageCell is updated in place. Any other cell, or null, is replaced by a
            // new ImageCell.
            ImageCell ic = existing as ImageCell;
            if (ic != null)
            {
                ic.Image = img;
                return ic;
            }
            else
            {
                return new ImageCell()
                {
                    Image = img
                };
            }   
        }
    }
}
