/*
 * Delegate type that destroys one list item's data, with a user object passed along.
 */
namespace Evneno.PDF
{
    internal delegate void FT_List_Destructor(FT_Memory memory, object data, object user);
}
