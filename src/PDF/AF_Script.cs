/*
 * Script identifiers numbered 0 to 4, with AF_SCRIPT_MAX = 5 one past the last.
 */
namespace Evneno.PDF
{
    internal enum AF_Script
    {
        AF_SCRIPT_NONE = 0,
        AF_SCRIPT_LATIN = 1,
        AF_SCRIPT_CJK = 2,
        AF_SCRIPT_INDIC = 3,
        AF_SCRIPT_LATIN2 = 4,
        AF_SCRIPT_MAX = 5,
    }
}
