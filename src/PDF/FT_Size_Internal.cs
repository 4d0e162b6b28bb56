/*
 * Empty class with no fields or members, so its instances carry no state.
 */
namespace Evneno.PDF
{
internal class FT_Size_Internal
{
};
}
