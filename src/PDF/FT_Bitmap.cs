namespace Evneno.PDF
{
  /*************************************************************************/
  /*                                                                       */
  /* <Struct>                                                              */
  /*    FT_Bitmap                                                          */
  /*                                                                       */
  /* <Description>                                                         */
  /*    A structure used to describe a bitmap or pixmap to the raster.     */
  /*    Note that we now manage pixmaps of various depth through the       */
  /*    "pixel_mode" field.                                                */
  /*                                                                       */
  /* <Fields>                                                              */
  /*    rows        :: The number of bitmap rows.                          */
  /*                                                                       */
  /*    width       :: The number of pixels in bitmap row.                 */
  /*                                                                       */
  /*    pitch       :: The pitch's absolute value is the number of bytes   */
  /*                   taken by one bitmap row, including padding.         */
  /*                   However, the pitch is positive when the bitmap has  */
  /*                   a 'down' flow, and negative when it has an 'up'     */
  /*                   flow.  In all cases, the pitch is an offset to add  */
  /*                   to a bitmap pointer in order to go down one row.    */
  /*                                                                       */
  /*    buffer      :: A typeless pointer into the bitmap buffer.          */
  /*                   This value should be aligned on 32-bit boundaries   */
  /*                   in most cases.  In case of 'down' flow bitmaps      */
  /*                   (when pitch is positive), the bitmap is assumed     */
  /*                   to look like a trivial C array :                    */
  /*                                                                       */
  /*                     for ( y = 0; y < bit.rows*bit.pitch; y += bit.pitch ) */
  /*                     {                                                 */
  /*                       for ( x = 0; x < bit.width; x++ )               */
  /*                       {                                               */
  /*                         do_something_with_pixel( bit.buffer[y+x] );   */
  /*                       }                                               */
  /*                     }                                                 */
  /*                                                                       */
  /*                   Generally, for 8-bit pixmaps, "buffer" will point   */
  /*                   to a vector of unsigned chars.  For 1-bit           */
  /*                   bitmaps, it is a bit map of width "(width+7) & -8)  */
  /*                                                                       */
  /*    Note that for 1-bit bitmaps, pixels are packed in a per-byte       */
  /*    big-endian format.  MSB of first byte is left-most pixel.          */
  /*                                                                       */
  /*    As far as grayscale pixmaps are concerned, palette specification   */
  /*    is left to the application.  However, we generally use a          */
  /*    256-gray levels palette where each value maps to 1/255 of the      */
  /*    [0.0;1.0] segment.  We also provide a special pixel format for     */
  /*    4-gray levels where each "nibble" in the buffer uses the same      */
  /*    convention.                                                        */
  /*                                                                       */
  /*    For multi-gray pixmaps, we use a specific format called            */
  /*    "grays".  In this format, each pixel uses "flow_bits_per_pixel"    */
  /*    bits.  It is packed in big-endian bytes.  The "pitch" is           */
  /*    "flow_bits_per_pixel * width".  For example, a 3 bits              */
  /*    anti-aliased glyph has a pitch of 3 times its width, and 2         */
  /*    pixels are packed in a byte.                                       */
  /*                                                                       */
  /*    num_grays   :: This field is only used with the "FT_PIXEL_MODE_GRAY" */
  /*                   value; it gives the number of gray levels used to   */
  /*                   populate the pixmap.  Usually, 256 in                  */
  /*                                                                       */
  /*    pixel_mode  :: The "pixel_mode" describes how the bitmap pixel     */
  /*                   values are to be interpreted.  See the              */
  /*                   FT_PIXEL_MODEx constants below.  This is a VERY     */
  /*                   IMPORTANT field !!                                  */
  /*                                                                       */
  /*    palette_mode:: This field is only used with paletted pixel modes,  */
  /*                   and refers to the type of palette used to index     */
  /*                   pixel gray levels.                                  */
  /*                                                                       */
  /*    palette     :: A typeless pointer. It can be used to point to a    */
  /*                   specific palette (e.g. a TrueColor one) for         */
  /*                   some pixel modes.                                   */
  /*                                                                       */
  internal class FT_Bitmap
  {
    internal int rows ;
    internal int width ;
    internal int pitch ;
    internal byte[] buffer ;
    internal short num_grays ;
    internal char pixel_mode ;
    internal char palette_mode ;
    internal object palette ;
  } ;

}
