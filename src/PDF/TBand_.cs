namespace Evneno.PDF
{
internal class TBand_
{
    internal short y_min ; /* band's minimum */
    internal short y_max ; /* band's maximum */
} ;
}
