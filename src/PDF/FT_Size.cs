namespace Evneno.PDF
{
    /// <summary>
    /// The root size object of a face. iinternal is untyped because the hinters keep their own
    /// globals there.
    /// </summary>
    internal class FT_Size
    {
        internal FT_Face face;
        internal FT_Size_Metrics metrics = new FT_Size_Metrics();
        internal object iinternal;
    }
}
