/*
 * Holds a request type, width, height, and horizontal and vertical resolution.
 */
namespace Evneno.PDF
{
internal class FT_Size_Request
{
internal FT_Size_Request_Type type;
internal long width;
internal long height;
internal uint horiResolution;
internal uint vertResolution;
}
}
