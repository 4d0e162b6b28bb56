namespace Evneno.PDF
{
    /// <summary>
    /// A standard width: org in font units, cur scaled, fit rounded to the grid.
    /// </summary>
    internal class AF_Width
    {
        internal long org;
        internal long cur;
        internal long fit;
    }
}
