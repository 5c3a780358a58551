namespace Obrabex.Sdx.ControlsLibrary
{
    /// <summary>
    /// The stages a <see cref="ConnectionTest"/> reports.
    /// </summary>
    public enum TestConnectionState
    {
        Connecting,
        Connected,
        Failed
    }

    /// <summary>
    /// Receives each stage of a <see cref="ConnectionTest"/>.
    /// </summary>
    public delegate void UpdateConnection(TestConnectionState state);
}
