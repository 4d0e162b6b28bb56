using System;
using System.Collections.Generic;

namespace Evneno.PDF
{
    internal partial class FreeTypeClass
    {
        private const int FT_Err_Invalid_Stream_Operation = 0x55;

        // The flags the hinters and loaders name unqualified; their enums and FT_Constants hold them.
        internal const int AF_EDGE_ROUND = (int)AF_Edge_Flags.AF_EDGE_ROUND;
        internal const int AF_EDGE_SERIF = (int)AF_Edge_Flags.AF_EDGE_SERIF;
        internal const int AF_EDGE_DONE = (int)AF_Edge_Flags.AF_EDGE_DONE;
        internal const int AF_FLAG_CONTROL = (int)AF_Flags.AF_FLAG_CONTROL;
        internal const int AF_LATIN_HINTS_HORZ_SNAP = (int)AF_Latin_Hints_Enum.AF_LATIN_HINTS_HORZ_SNAP;
        internal const int AF_LATIN_HINTS_VERT_SNAP = (int)AF_Latin_Hints_Enum.AF_LATIN_HINTS_VERT_SNAP;
        internal const int AF_LATIN_HINTS_STEM_ADJUST = (int)AF_Latin_Hints_Enum.AF_LATIN_HINTS_STEM_ADJUST;
        internal const int AF_LATIN_HINTS_MONO = (int)AF_Latin_Hints_Enum.AF_LATIN_HINTS_MONO;
        internal const int AF_SCALER_FLAG_NO_HORIZONTAL = (int)AF_ScalerFlags.AF_SCALER_FLAG_NO_HORIZONTAL;
        internal const int FT_LOAD_NO_SCALE = (int)FT_Constants.FT_LOAD_NO_SCALE;
        internal const int FT_STYLE_FLAG_ITALIC = FT_Constants.FT_STYLE_FLAG_ITALIC;

        /// <summary>
        /// (a * b) / 0x10000 for a 16.16 factor b, rounded half away from zero.
        /// </summary>
        internal static long FT_MulFix(long a, long b)
        {
            int s = 1;
            if (a < 0) { a = -a; s = -1; }
            if (b < 0) { b = -b; s = -s; }
            long c = (a * b + 0x8000L) >> 16;
            return s > 0 ? c : -c;
        }

        /// <summary>
        /// (a * 0x10000) / b, rounded half away from zero. A zero divisor gives 0x7FFFFFFF with
        /// the sign of a.
        /// </summary>
        internal static long FT_DivFix(long a, long b)
        {
            int s = 1;
            long q;
            if (a < 0) { a = -a; s = -1; }
            if (b < 0) { b = -b; s = -s; }
            if (b == 0)
                q = 0x7FFFFFFFL;
            else
                q = ((a << 16) + (b >> 1)) / b;
            return s < 0 ? -q : q;
        }

        /// <summary>
        /// (a * b) / c, rounded half away from zero. A zero divisor gives 0x7FFFFFFF with the
        /// sign of a * b.
        /// </summary>
        internal static long FT_MulDiv(long a, long b, long c)
        {
            int s = 1;
            if (a < 0) { a = -a; s = -1; }
            if (b < 0) { b = -b; s = -s; }
            if (c < 0) { c = -c; s = -s; }
            long d = c > 0 ? (a * b + (c >> 1)) / c : 0x7FFFFFFFL;
            return s > 0 ? d : -d;
        }

        // 26.6 pixel rounding and padding to a power of two n.
        internal static long FT_PIX_FLOOR(long x) { return x & ~63L; }
        internal static long FT_PIX_ROUND(long x) { return FT_PIX_FLOOR(x + 32); }
        internal static long FT_PIX_CEIL(long x) { return FT_PIX_FLOOR(x + 63); }
        internal static long FT_PAD_FLOOR(long x, long n) { return x & ~(n - 1); }

        /// <summary>
        /// The 16.16 value rounded to the nearest integer, halves away from zero.
        /// </summary>
        internal static long FIXED_TO_INT(long x)
        {
            return (x >= 0 ? (x + 0x8000L) & ~0xFFFFL : -((-x + 0x8000L) & ~0xFFFFL)) >> 16;
        }

        // Big-endian reads at p; the FT_NEXT_ forms move p past the value.
        internal static ushort FT_PEEK_USHORT(RavenColorPtr p) { return (ushort)((p[0] << 8) | p[1]); }
        internal static ushort FT_NEXT_USHORT(RavenColorPtr p) { ushort v = FT_PEEK_USHORT(p); p.Inc(2); return v; }
        internal static short FT_NEXT_SHORT(RavenColorPtr p) { return (short)FT_NEXT_USHORT(p); }

        internal static ulong FT_NEXT_ULONG(RavenColorPtr p)
        {
            ulong v = ((ulong)p[0] << 24) | ((ulong)p[1] << 16) | ((ulong)p[2] << 8) | p[3];
            p.Inc(4);
            return v;
        }

        // Reads from the current frame; 0 when the frame holds too few bytes.
        internal static ushort FT_GET_USHORT(FT_Stream stream)
        {
            return stream.cursor.offset + 1 < stream.limit.offset ? FT_NEXT_USHORT(stream.cursor) : (ushort)0;
        }

        internal static ulong FT_GET_ULONG(FT_Stream stream)
        {
            return stream.cursor.offset + 3 < stream.limit.offset ? FT_NEXT_ULONG(stream.cursor) : 0UL;
        }

        internal static long FT_GET_LONG(FT_Stream stream) { return (int)FT_GET_ULONG(stream); }

        /// <summary>
        /// The n bytes at the stream position, outside any frame, with the position moved past
        /// them; null when the stream holds fewer.
        /// </summary>
        private static RavenColorPtr ft_stream_read_value(FT_Stream stream, int n)
        {
            RavenColorPtr p;
            if (stream.pos + (ulong)(n - 1) >= stream.size)
                return null;
            if (stream.read != null)
            {
                byte[] reads = new byte[n];
                if (stream.read(stream, stream.pos, reads, (ulong)n) != (ulong)n)
                    return null;
                p = new RavenColorPtr(reads);
            }
            else
            {
                p = new RavenColorPtr(stream.bbase, stream.pos);
            }
            stream.pos += (ulong)n;
            return p;
        }

        // value is 0 when the read fails.
        internal static int FT_READ_USHORT(FT_Stream stream, ref ushort value)
        {
            RavenColorPtr p = ft_stream_read_value(stream, 2);
            value = p != null ? FT_NEXT_USHORT(p) : (ushort)0;
            return p != null ? 0 : FT_Err_Invalid_Stream_Operation;
        }

        internal static int FT_READ_ULONG(FT_Stream stream, ref ulong value)
        {
            RavenColorPtr p = ft_stream_read_value(stream, 4);
            value = p != null ? FT_NEXT_ULONG(p) : 0UL;
            return p != null ? 0 : FT_Err_Invalid_Stream_Operation;
        }

        internal static int FT_READ_ULONG_LE(FT_Stream stream, ref ulong value)
        {
            RavenColorPtr p = ft_stream_read_value(stream, 4);
            value = p != null ? ((ulong)p[3] << 24) | ((ulong)p[2] << 16) | ((ulong)p[1] << 8) | p[0] : 0UL;
            return p != null ? 0 : FT_Err_Invalid_Stream_Operation;
        }

        /// <summary>
        /// A stream with a read function is asked to seek (a read of 0 bytes); a memory stream may
        /// seek up to its size, the first position after the data included.
        /// </summary>
        internal static int FT_Stream_Seek(FT_Stream stream, ulong pos)
        {
            int error = 0;
            if (stream.read != null)
            {
                if (stream.read(stream, pos, null, 0) != 0)
                    error = FT_Err_Invalid_Stream_Operation;
            }
            else if (pos > stream.size)
            {
                error = FT_Err_Invalid_Stream_Operation;
            }
            if (error == 0)
                stream.pos = pos;
            return error;
        }

        internal static int FT_Stream_Skip(FT_Stream stream, ulong distance)
        {
            return FT_Stream_Seek(stream, stream.pos + distance);
        }

        /// <summary>
        /// Reads count bytes at the stream position into buffer and moves past what was read; an
        /// error when fewer than count bytes were there.
        /// </summary>
        internal static int FT_Stream_Read(FT_Stream stream, byte[] buffer, ulong count)
        {
            ulong pos = stream.pos;
            ulong read_bytes;
            if (pos >= stream.size)
                return FT_Err_Invalid_Stream_Operation;
            if (stream.read != null)
            {
                read_bytes = stream.read(stream, pos, buffer, count);
            }
            else
            {
                read_bytes = Math.Min(stream.size - pos, count);
                Array.Copy(stream.bbase, (long)pos, buffer, 0, (long)read_bytes);
            }
            stream.pos = pos + read_bytes;
            return read_bytes < count ? FT_Err_Invalid_Stream_Operation : 0;
        }

        /// <summary>
        /// Makes the next count bytes the current frame (cursor to limit) and moves the position
        /// past them. A memory stream's frame addresses its data; a read stream's frame is read into
        /// a buffer of its own, held in bbase until FT_Stream_ExitFrame.
        /// </summary>
        internal static int FT_Stream_EnterFrame(FT_Stream stream, ulong count)
        {
            if (stream.read != null)
            {
                if (count > stream.size)
                    return FT_Err_Invalid_Stream_Operation;
                stream.bbase = new byte[count];
                ulong read_bytes = stream.read(stream, stream.pos, stream.bbase, count);
                if (read_bytes < count)
                {
                    stream.bbase = null;
                    return FT_Err_Invalid_Stream_Operation;
                }
                stream.cursor = new RavenColorPtr(stream.bbase);
                stream.pos += read_bytes;
            }
            else
            {
                if (stream.pos >= stream.size || stream.size - stream.pos < count)
                    return FT_Err_Invalid_Stream_Operation;
                stream.cursor = new RavenColorPtr(stream.bbase, stream.pos);
                stream.pos += count;
            }
            stream.limit = new RavenColorPtr(stream.cursor, count);
            return 0;
        }

        internal static void FT_Stream_ExitFrame(FT_Stream stream)
        {
            if (stream.read != null)
                stream.bbase = null;
            stream.cursor = null;
            stream.limit = null;
        }

        /// <summary>
        /// Releases bytes taken out of a frame. A memory stream's bytes are its own data, and a read
        /// stream's copy is left to the garbage collector, so nothing remains to be done.
        /// </summary>
        internal static void FT_Stream_ReleaseFrame(FT_Stream stream, RavenColorPtr bytes)
        {
        }

        /// <summary>
        /// Reads the values the fields describe, in order, into values: signed ops sign-extended,
        /// all as long. A frame-start field opens a frame of its offset's size, which is closed
        /// again at the end; otherwise the values come from the frame already open. The end
        /// field stops the reading.
        /// </summary>
        internal static int FT_Stream_ReadFields(FT_Stream stream, FT_Frame_Field[] fields, ref object[] values)
        {
            int error = 0;
            bool frame_accessed = false;
            RavenColorPtr cursor = stream.cursor;
            List<object> read = new List<object>();

            foreach (FT_Frame_Field field in fields)
            {
                ulong value;
                int sign_shift;

                switch (field.value)
                {
                    case FT_Frame_Op.ft_frame_start:
                        error = FT_Stream_EnterFrame(stream, field.offset);
                        if (error != 0)
                            goto Exit;
                        frame_accessed = true;
                        cursor = stream.cursor;
                        continue;

                    case FT_Frame_Op.ft_frame_byte:
                    case FT_Frame_Op.ft_frame_schar:
                        value = cursor.ptr;
                        cursor.Inc(1);
                        sign_shift = 56;
                        break;

                    case FT_Frame_Op.ft_frame_ushort_be:
                    case FT_Frame_Op.ft_frame_short_be:
                        value = FT_NEXT_USHORT(cursor);
                        sign_shift = 48;
                        break;

                    case FT_Frame_Op.ft_frame_ushort_le:
                    case FT_Frame_Op.ft_frame_short_le:
                        value = (ulong)(cursor[0] | (cursor[1] << 8));
                        cursor.Inc(2);
                        sign_shift = 48;
                        break;

                    case FT_Frame_Op.ft_frame_ulong_be:
                    case FT_Frame_Op.ft_frame_long_be:
                        value = FT_NEXT_ULONG(cursor);
                        sign_shift = 32;
                        break;

                    case FT_Frame_Op.ft_frame_ulong_le:
                    case FT_Frame_Op.ft_frame_long_le:
                        value = ((ulong)cursor[3] << 24) | ((ulong)cursor[2] << 16) | ((ulong)cursor[1] << 8) | cursor[0];
                        cursor.Inc(4);
                        sign_shift = 32;
                        break;

                    default:
                        // the end of the fields
                        stream.cursor = cursor;
                        goto Exit;
                }

                if (((int)field.value & 1) != 0)
                    read.Add((long)(value << sign_shift) >> sign_shift);
                else
                    read.Add((long)value);
            }

        Exit:
            values = read.ToArray();
            // close the frame if it was opened by this read
            if (frame_accessed)
                FT_Stream_ExitFrame(stream);
            return error;
        }

        internal static bool ft_isdigit(int x) { return (uint)(x - '0') < 10; }
        internal static bool ft_isxdigit(int x) { return ft_isdigit(x) || (uint)(x - 'a') < 6 || (uint)(x - 'A') < 6; }

        /// <summary>
        /// A PostScript space (space, tab, CR, LF, FF, NUL) or special character.
        /// </summary>
        internal static bool IS_PS_DELIM(int ch)
        {
            return " \t\r\n\f\0/()<>[]{}%".IndexOf((char)ch) >= 0;
        }

        /// <summary>
        /// True when cur starts with token followed by a delimiter, or by the one byte before limit.
        /// </summary>
        internal static bool IS_PS_TOKEN(RavenColorPtr cur, RavenColorPtr limit, string token)
        {
            int size = token.Length + 1;
            return cur[0] == token[0]
                && (cur.offset + size == limit.offset || (cur.offset + size < limit.offset && IS_PS_DELIM(cur[size - 1])))
                && cur.Compare(token) == 0;
        }

        internal static void ft_validator_init(FT_Validator valid, RavenColorPtr bbase, RavenColorPtr limit, FT_ValidationLevel level)
        {
            valid.bbase = bbase;
            valid.limit = limit;
            valid.level = level;
            valid.error = 0;
        }

        internal static void ft_cmap_done_internal(FT_CMap cmap)
        {
            if (cmap.clazz.done != null)
                cmap.clazz.done(cmap);
        }

        /// <summary>
        /// Hands the memory object to its own free function.
        /// </summary>
        internal static void FT_Done_Memory(FT_Memory memory)
        {
            memory.free(memory, memory);
        }

        internal static int FT_GlyphLoader_New(FT_Memory memory, ref FT_GlyphLoader aloader)
        {
            FT_GlyphLoader loader = new FT_GlyphLoader();
            loader.memory = memory;
            aloader = loader;
            return 0;
        }

        /// <summary>
        /// Appends node at the tail of list.
        /// </summary>
        internal static void FT_List_Add(FT_List list, FT_ListNode node)
        {
            FT_ListNode before = list.tail;
            node.next = null;
            node.prev = before;
            if (before != null)
                before.next = node;
            else
                list.head = node;
            list.tail = node;
        }

        /// <summary>
        /// Makes the face's first charmap of the encoding current. For Unicode, a UCS-4 map
        /// (Microsoft 3/10, Apple 0/4) is preferred, else the last Unicode map. Errors: 0x23 no
        /// face, 6 encoding NONE or not found, 0x26 no charmaps or no Unicode map.
        /// </summary>
        internal static int FT_Select_Charmap(FT_Face face, FT_Encoding encoding)
        {
            FT_CharMap found = null;
            if (face == null)
                return 0x23;
            if (encoding == FT_Encoding.FT_ENCODING_NONE)
                return 6;
            if (face.charmaps == null)
                return 0x26;
            for (int i = face.num_charmaps - 1; i >= 0; i--)
            {
                FT_CharMap cur = face.charmaps[i];
                if (cur.encoding != encoding)
                    continue;
                if (encoding != FT_Encoding.FT_ENCODING_UNICODE)
                {
                    found = cur;
                }
                else if ((cur.platform_id == 3 && cur.encoding_id == 10) || (cur.platform_id == 0 && cur.encoding_id == 4))
                {
                    found = cur;
                    break;
                }
                else if (found == null)
                {
                    found = cur;
                }
            }
            if (found == null)
                return encoding == FT_Encoding.FT_ENCODING_UNICODE ? 0x26 : 6;
            face.charmap = found;
            return 0;
        }

        /// <summary>
        /// Makes charmap current if it is one of the face's. Errors: 0x23 no face, 0x26 no
        /// charmaps, 6 not the face's.
        /// </summary>
        internal static int FT_Set_Charmap(FT_Face face, FT_CharMap charmap)
        {
            if (face == null)
                return 0x23;
            if (face.charmaps == null)
                return 0x26;
            for (int i = 0; i < face.num_charmaps; i++)
            {
                if (face.charmaps[i] == charmap)
                {
                    face.charmap = charmap;
                    return 0;
                }
            }
            return 6;
        }

        /// <summary>
        /// The glyph index of charcode in the current charmap; 0 when there is none.
        /// </summary>
        internal static uint FT_Get_Char_Index(FT_Face face, uint charcode)
        {
            if (face == null || face.charmap == null)
                return 0;
            FT_CMap cmap = (FT_CMap)face.charmap;
            return cmap.clazz.char_index(cmap, charcode);
        }

        internal static bool AF_HINTS_DO_HORIZONTAL(AF_GlyphHints h)
        {
            return (h.scaler_flags & (uint)AF_ScalerFlags.AF_SCALER_FLAG_NO_HORIZONTAL) == 0;
        }

        internal static bool AF_HINTS_DO_VERTICAL(AF_GlyphHints h)
        {
            return (h.scaler_flags & (uint)AF_ScalerFlags.AF_SCALER_FLAG_NO_VERTICAL) == 0;
        }
    }
}
