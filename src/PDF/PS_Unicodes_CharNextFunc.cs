/*
 * Delegate type advancing a Unicode value by reference, returning a uint.
 */
namespace Evneno.PDF
{
    internal delegate uint PS_Unicodes_CharNextFunc(PS_Unicodes unicodes, ref uint unicode);
}
