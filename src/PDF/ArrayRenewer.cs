/*
 * Generic array helpers: one swaps an array for a resized copy, the other moves a range of
 * elements between arrays or within one array.
 */
namespace Evneno.PDF
{
internal class ArrayRenewer<BaseClass>
{
    internal static bool FT_RENEW_ARRAY( ref  BaseClass[] oldArray, uint oldsize, uint newsize )
    {
        // Copies the first min(oldsize, newsize) entries and leaves the rest at default. For
        // example, oldsize 3 and newsize 5 copy three entries and leave two defaults, and a null
        // oldArray gives all defaults. The method always returns false.
        BaseClass[] newArray = new BaseClass[ newsize ];
        for (int i = 0; i < newArray.Length; ++i )
        {
            if (oldArray!=null && (i < oldsize))
            {
                newArray[i] = oldArray[i];
            }
        }
        oldArray = newArray ;
        return false;
    }

    internal static void FT_ARRAY_MOVE
        ( BaseClass[] DestArray, int DestOffset, BaseClass[] SourceArray, int SrcOffset, int Size )
    {
        // Staging through a buffer lets the source and destination ranges overlap in the same
        // array; element k lands at DestOffset + k.
        BaseClass[] buffer = new BaseClass[Size];
        for ( int i = SrcOffset; i < SrcOffset + Size; ++i )
        {
            buffer[i - SrcOffset] = SourceArray[i];
        }
        for ( int i = SrcOffset; i < SrcOffset + Size; ++i )
        {
            DestArray[i + DestOffset - SrcOffset] = buffer[i - SrcOffset];
        }
    }
};
}
