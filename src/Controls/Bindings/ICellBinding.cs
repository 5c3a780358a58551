namespace Obrabex.Sdx.Controls.Bindings
{
    /// <summary>
    /// Makes the cell of one column from a bound item.
    /// </summary>
    public interface ICellBinding
    {
        /// <summary>
        /// Makes a new cell for the source.
        /// </summary>
        BaseCell Bind(object source);

        /// <summary>
        /// Updates the existing cell for the source where it is of the right kind, else makes a
        /// new one.
        /// </summary>
        BaseCell Bind(BaseCell existingCell, object source);
    }
}
