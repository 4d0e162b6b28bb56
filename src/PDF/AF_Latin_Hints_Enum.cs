/*
 * Hinting option bits; each value is a distinct power of two, so they can be OR-ed together.
 */
namespace Evneno.PDF
{
    internal enum AF_Latin_Hints_Enum
    {
        AF_LATIN_HINTS_HORZ_SNAP = 1,
        AF_LATIN_HINTS_VERT_SNAP = 2,
        AF_LATIN_HINTS_STEM_ADJUST = 4,
        AF_LATIN_HINTS_MONO = 8,
    }
}
