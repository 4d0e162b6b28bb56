/*
 * A cell with x, cover, area and a next link.
 */
namespace Evneno.PDF
{
internal class TCell
{
    internal long x ;
    internal long cover ;
    internal long area ;
    internal TCell next ;

	/// <summary>
	/// Copies all four fields, including next, so the copy shares the original's successor.
	/// </summary>
	internal void CopyFrom(TCell c)
	{
		x = c.x ;
		cover = c.cover ;
		area = c.area ;
		next = c.next ;
	}
}
}
