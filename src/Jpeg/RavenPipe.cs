namespace Evneno.Jpeg
{
    /// <summary>
    /// The drawing pipe that PipeFunc is handed; nothing in this library runs one.
    /// </summary>
    internal class RavenPipe
    {
    }
}
