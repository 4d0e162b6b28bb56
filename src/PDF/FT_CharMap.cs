namespace Evneno.PDF
{
    /// <summary>
    /// A face's character map, named by its encoding and its platform and encoding ids.
    /// </summary>
    internal class FT_CharMap
    {
        internal FT_Face face;
        internal FT_Encoding encoding;
        internal ushort platform_id;
        internal ushort encoding_id;
    }
}
