namespace Evneno.PDF
{
    /// <summary>
    /// An extra parameter passed when opening a face: a tag and its data.
    /// </summary>
    internal class FT_Parameter
    {
        internal ulong tag;
        internal object data;
    }
}
