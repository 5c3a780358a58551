namespace Obrabex.Sdx.Controls.Bindings
{
    /// <summary>
    /// Turns a bound property's value into the value a cell shows.
    /// </summary>
    public interface IValueConverter
    {
        object Convert(object value);
    }
}
