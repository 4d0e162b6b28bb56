/*
 * Size request kinds numbered 0 to 4; NOMINAL is the zero default and FT_SIZE_REQUEST_TYPE_MAX = 5
 * is one past the last.
 */
namespace Evneno.PDF
{
    internal enum FT_Size_Request_Type
    {
        FT_SIZE_REQUEST_TYPE_NOMINAL = 0,
        FT_SIZE_REQUEST_TYPE_REAL_DIM = 1,
        FT_SIZE_REQUEST_TYPE_BBOX = 2,
        FT_SIZE_REQUEST_TYPE_CELL = 3,
        FT_SIZE_REQUEST_TYPE_SCALES = 4,
        FT_SIZE_REQUEST_TYPE_MAX = 5,
    }
}
