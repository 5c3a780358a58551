namespace Obrabex.Sdx.Controls
{
    /// <summary>
    /// How a panel places its children vertically.
    /// </summary>
    public enum VerticalAlignment
    {
        Top,
        Middle,
        Bottom
    }
}
