/*
 * Describes one field of a binary frame layout. Building fields in order with one shared offset
 * variable gives each field its position.
 */
namespace Evneno.PDF
{
  internal class FT_Frame_Field
  {
      // Translated from inline expression
      internal FT_Frame_Op value;

      /* offset of field in current structure */
      internal byte size;
      internal ushort offset;
      internal FT_Frame_Field(FT_Frame_Op v, byte s, ref ushort off)
      {
        value = v;
          
        // Fixed-width ops override the passed size: 1 for byte or schar, 2 for 16-bit, 4 for
        // 32-bit. Any other op keeps s.
        switch(v)
          {
          case(FT_Frame_Op.ft_frame_byte):
          case(FT_Frame_Op.ft_frame_schar):
            s = 1 ;
            break ;

          case(FT_Frame_Op.ft_frame_ushort_be):
          case(FT_Frame_Op.ft_frame_short_be):
          case(FT_Frame_Op.ft_frame_ushort_le):
          case(FT_Frame_Op.ft_frame_short_le):
            s = 2 ;
            break ;

          case(FT_Frame_Op.ft_frame_ulong_be):
          case(FT_Frame_Op.ft_frame_long_be):
          case(FT_Frame_Op.ft_frame_ulong_le):
          case(FT_Frame_Op.ft_frame_long_le):
            s = 4 ;
            break ;
        }

        // The field records the running offset, then advances it. For example, with off 4, a
        // ushort_be field gets offset 4 and off becomes 6.
        size = s;
        offset = off;
        off += size;

        // A frame start or a zero op resets the running offset, so the next field begins at 0.
        if ((v == (FT_Frame_Op.ft_frame_start)) || (v == 0))
        {
          off = 0;
        }
    }
  }
}
