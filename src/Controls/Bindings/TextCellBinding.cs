/*
 * Turns a bound value into the text of a TextCell by calling ToString on it, reusing a passed
 * TextCell or creating a new one.
 */
namespace Obrabex.Sdx.Controls.Bindings
{
    public class TextCellBinding : SinglePropertyBinding
    {
        public TextCellBinding(PropertyBinding binding)
            : base(binding)
        {
        }

        public override BaseCell Bind(object source)
        {
            // Passing null as the existing cell always yields a new TextCell.
            return Bind(null, source);
        }

        public override BaseCell Bind(BaseCell existingCell, object source)
        {
            var txt = ReadBinding(source);
            TextCell tc = existingCell as TextCell;
            if (tc != null)
            {
                tc.Text = txt.ToString();
                return tc;
            }
            else
            {
                return new TextCell()
                {
                    Text = txt.ToString()
                };
            }
        }
    }
}
