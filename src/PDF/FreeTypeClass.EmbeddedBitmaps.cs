/*
 * Reads a font's embedded-bitmap location table into the face and maps glyph indices to the byte
 * offsets of their bitmap images. tt_face_load_eblc parses the table header and the fixed 48-byte
 * strike records, then each strike's array of index sub-table headers. It hands each sub-table to
 * Load_SBit_Range, which by index format fills a per-glyph offset array, a constant image size
 * with shared metrics, or a list of glyph codes. find_sbit_range later reads those filled ranges
 * to turn a glyph index into an offset, and tt_face_load_strike_metrics turns a strike's
 * horizontal line metrics into size metrics. The face's sbit_strikes and num_sbit_strikes are the
 * shared state: loading must run before either lookup, and tt_face_free_eblc zeroes the counts
 * both lookups depend on.
 */
using System;
namespace Evneno.PDF
{
    partial class FreeTypeClass
    {
        /// <summary>
        /// Tags passed to face.goto_table by tt_face_load_eblc; TTAG_EBLC is tried first and
        /// TTAG_bloc only if that lookup fails.
        /// </summary>
        internal static UInt64 TTAG_EBLC;
        internal static UInt64 TTAG_bloc;
        /// <summary>
        /// Finds the first range of the strike whose first_glyph..last_glyph span holds
        /// glyph_index, then computes the glyph's image offset from that range's index format. On
        /// success it sets arange and aglyph_offset and returns 0; otherwise it clears both and
        /// returns 6. Only that first containing range is consulted: if a format 4 or 5 range
        /// covers the index but lists no matching code, later ranges are not searched.
        /// </summary>
        internal static int find_sbit_range(UInt32 glyph_index, TT_SBit_Strike strike, ref TT_SBit_Range arange, ref UInt64 aglyph_offset)
        {
            // Indices outside the strike's start_glyph..end_glyph bounds skip the range walk and
            // fall through to the failure return.
            if (((glyph_index >= strike.start_glyph) && (glyph_index <= strike.end_glyph)))
            {
                RavenPtr<TT_SBit_Range> range = new RavenPtr<TT_SBit_Range>(strike.sbit_ranges);
                // limit points num_ranges elements past the start, so the walk covers exactly the
                // ranges counted for the strike; after tt_face_free_eblc that count is 0 and
                // nothing is found.
                RavenPtr<TT_SBit_Range> limit = new RavenPtr<TT_SBit_Range>(range, strike.num_ranges);
                if ((range.buffer != null))
                {
                    for (; (range.offset < limit.offset); range++)
                    {
                        if (((glyph_index >= range.ptr.first_glyph) && (glyph_index <= range.ptr.last_glyph)))
                        {
                            // Position of the glyph inside the range; for example, first_glyph 10
                            // and glyph_index 13 give delta 3.
                            UInt16 delta = ((UInt16)((glyph_index - range.ptr.first_glyph)));
                            switch (range.ptr.index_format)
                            {
                                case 1:
                                case 3:
                                {
                                    // Formats 1 and 3 use the offset array built by
                                    // Load_SBit_Range, whose entries already include image_offset.
                                    aglyph_offset = range.ptr.glyph_offsets[delta];
                                    break;
                                }
                                case 2:
                                {
                                    // Constant-size images lie back to back: image_offset 1000,
                                    // image_size 20 and delta 3 give offset 1060.
                                    aglyph_offset = (range.ptr.image_offset + (range.ptr.image_size * delta));
                                    break;
                                }
                                case 4:
                                case 5:
                                {
                                    UInt64 nn;
                                    // Linear search of the codes read by Load_SBit_Range_Codes; nn
                                    // ends at the matching slot, or at num_glyphs if no code
                                    // matches.
                                    for (nn = 0u; (nn < range.ptr.num_glyphs); nn = (nn + 1u))
                                    {
                                        if ((range.ptr.glyph_codes[nn] == glyph_index))
                                        {
                                            if ((range.ptr.index_format == 4))
                                            {
                                                aglyph_offset = range.ptr.glyph_offsets[nn];
                                            }
                                            else
                                            {
                                                // Format 5 stores no per-glyph offsets, so the slot
                                                // number times the constant image_size is added to
                                                // image_offset.
                                                aglyph_offset = (range.ptr.image_offset + (nn * range.ptr.image_size));
                                            }
                                            break;
                                        }
                                    }
                                    // Reaching num_glyphs means the code is absent from the list,
                                    // and that case is handled like an unknown format.
                                    if ((nn < range.ptr.num_glyphs))
                                    {
                                        break;
                                    }
                                    goto default;
                                }
                                default:
                                {
                                    arange = null;
                                    aglyph_offset = 0u;
                                    return 6;
                                }
                            }
                            arange = range.ptr;
                            return 0;
                        }
                    }
                }
            }
            arange = null;
            aglyph_offset = 0u;
            return 6;
        }
        internal static int tt_load_sbit_metrics(FT_Stream stream, TT_SBit_Range range, TT_SBit_Metrics metrics)
        {
            return 0;
        }
        internal static int tt_face_load_sbit_image(TT_Face face, UInt64 strike_index, UInt32 glyph_index, UInt32 load_flags, FT_Stream stream, FT_Bitmap map, TT_SBit_Metrics metrics)
        {
            return 0;
        }
        /// <summary>
        /// Locates the table through TTAG_EBLC or TTAG_bloc, checks its 8-byte header, then reads
        /// every strike record and every range sub-table into face.sbit_strikes. It returns the
        /// error code held when it stops; 3 marks a rejected header or range.
        /// </summary>
        internal static int tt_face_load_eblc(TT_Face face, FT_Stream stream)
        {
            int error = 0;
            object memory = stream.memory;
            UInt64 count;
            UInt64 table_base;
            UInt16 dummy = 0;
            object[] hori_metrics = null;
            object[] vert_metrics = null;
            // Twelve one-byte fields per line-metrics record, all signed except the third
            // (max_width). The same layout is read twice per strike, first for horizontal and then
            // for vertical metrics, and the values are taken from the object array
            // FT_Stream_ReadFields fills, in field order.
            FT_Frame_Field[] line_metrics_fields = new FT_Frame_Field[] {new FT_Frame_Field(FT_Frame_Op.ft_frame_schar, 0, ref dummy), new FT_Frame_Field(FT_Frame_Op.ft_frame_schar, 0, ref dummy), new FT_Frame_Field(FT_Frame_Op.ft_frame_byte, 0, ref dummy), new FT_Frame_Field(FT_Frame_Op.ft_frame_schar, 0, ref dummy), new FT_Frame_Field(FT_Frame_Op.ft_frame_schar, 0, ref dummy), new FT_Frame_Field(FT_Frame_Op.ft_frame_schar, 0, ref dummy), new FT_Frame_Field(FT_Frame_Op.ft_frame_schar, 0, ref dummy), new FT_Frame_Field(FT_Frame_Op.ft_frame_schar, 0, ref dummy), new FT_Frame_Field(FT_Frame_Op.ft_frame_schar, 0, ref dummy), new FT_Frame_Field(FT_Frame_Op.ft_frame_schar, 0, ref dummy), new FT_Frame_Field(FT_Frame_Op.ft_frame_schar, 0, ref dummy), new FT_Frame_Field(FT_Frame_Op.ft_frame_schar, 0, ref dummy), new FT_Frame_Field(FT_Frame_Op.ft_frame_end, 0, ref dummy)};
            object[] strike_start = null;
            // Four big-endian 32-bit values open each strike record; only indices 0, 2 and 3 are
            // stored below.
            FT_Frame_Field[] strike_start_fields = new FT_Frame_Field[] {new FT_Frame_Field(FT_Frame_Op.ft_frame_ulong_be, 0, ref dummy), new FT_Frame_Field(FT_Frame_Op.ft_frame_ulong_be, 0, ref dummy), new FT_Frame_Field(FT_Frame_Op.ft_frame_ulong_be, 0, ref dummy), new FT_Frame_Field(FT_Frame_Op.ft_frame_ulong_be, 0, ref dummy), new FT_Frame_Field(FT_Frame_Op.ft_frame_end, 0, ref dummy)};
            object[] strike_end = null;
            // The closing eight bytes of a strike record: two 16-bit glyph bounds, then x_ppem,
            // y_ppem, bit_depth and a signed flags byte.
            FT_Frame_Field[] strike_end_fields = new FT_Frame_Field[] {new FT_Frame_Field(FT_Frame_Op.ft_frame_ushort_be, 0, ref dummy), new FT_Frame_Field(FT_Frame_Op.ft_frame_ushort_be, 0, ref dummy), new FT_Frame_Field(FT_Frame_Op.ft_frame_byte, 0, ref dummy), new FT_Frame_Field(FT_Frame_Op.ft_frame_byte, 0, ref dummy), new FT_Frame_Field(FT_Frame_Op.ft_frame_byte, 0, ref dummy), new FT_Frame_Field(FT_Frame_Op.ft_frame_schar, 0, ref dummy), new FT_Frame_Field(FT_Frame_Op.ft_frame_end, 0, ref dummy)};
            // Cleared first, so a face whose table is missing or whose header is rejected reports
            // no strikes.
            face.num_sbit_strikes = 0;
            table_base = 0u;
            error = face.goto_table(face, TTAG_EBLC, stream, ref table_base);
            if ((error != 0))
            {
                error = face.goto_table(face, TTAG_bloc, stream, ref table_base);
            }
            if ((error == 0))
            {
                UInt64 table_pos;
                Int64 version;
                // Table start after goto_table; every ranges_offset below is measured from this
                // position.
                table_pos = stream.pos;
                if (((error = FT_Stream_EnterFrame(stream, 8u)) == 0))
                {
                    version = FT_GET_LONG(stream);
                    count = FT_GET_ULONG(stream);
                    FT_Stream_ExitFrame(stream);
                    // The version must be exactly 131072 and the count must fit in 16 bits;
                    // anything else gives error 3 with no strikes allocated.
                    if (((version != 131072L) || (count >= 65536u)))
                    {
                        error = 3;
                    }
                    else
                    {
                        // Every strike object is created and the count published before any record
                        // is read.
                        face.sbit_strikes = new TT_SBit_Strike[count];
                        {
                            int i;
                            for (i = 0; (i < face.sbit_strikes.Length); i++)
                            {
                                face.sbit_strikes[i] = new TT_SBit_Strike();
                            }
                        }
                        face.num_sbit_strikes = count;
                        RavenPtr<TT_SBit_Strike> strike = new RavenPtr<TT_SBit_Strike>(face.sbit_strikes, 0);
                        UInt64 limit = count;
                        // Each strike record is 16 + 12 + 12 + 8 = 48 bytes, so one frame covers
                        // them all; 3 strikes, for example, need 144 bytes.
                        if (((error = FT_Stream_EnterFrame(stream, (48u * count))) == 0))
                        {
                            while ((limit > 0u))
                            {
                                // The four reads consume the frame in order, so their sequence
                                // must match the record layout. A failed read stops the loop and
                                // leaves the remaining strikes with their default values.
                                if (((FT_Stream_ReadFields(stream, strike_start_fields, ref strike_start) != 0) || (FT_Stream_ReadFields(stream, line_metrics_fields, ref hori_metrics) != 0) || (FT_Stream_ReadFields(stream, line_metrics_fields, ref vert_metrics) != 0) || (FT_Stream_ReadFields(stream, strike_end_fields, ref strike_end) != 0)))
                                {
                                    break;
                                }
                                strike.ptr.ranges_offset = Convert.ToUInt32(strike_start[0]);
                                strike.ptr.num_ranges = Convert.ToInt32(strike_start[2]);
                                strike.ptr.color_ref = Convert.ToUInt32(strike_start[3]);
                                strike.ptr.hori.ascender = Convert.ToSByte(hori_metrics[0]);
                                strike.ptr.hori.descender = Convert.ToSByte(hori_metrics[1]);
                                strike.ptr.hori.max_width = Convert.ToByte(hori_metrics[2]);
                                strike.ptr.hori.caret_slope_numerator = Convert.ToSByte(hori_metrics[3]);
                                strike.ptr.hori.caret_slope_denominator = Convert.ToSByte(hori_metrics[4]);
                                strike.ptr.hori.caret_offset = Convert.ToSByte(hori_metrics[5]);
                                strike.ptr.hori.min_origin_SB = Convert.ToSByte(hori_metrics[6]);
                                strike.ptr.hori.min_advance_SB = Convert.ToSByte(hori_metrics[7]);
                                strike.ptr.hori.max_before_BL = Convert.ToSByte(hori_metrics[8]);
                                strike.ptr.hori.min_after_BL = Convert.ToSByte(hori_metrics[9]);
                                strike.ptr.hori.pads[0] = Convert.ToSByte(hori_metrics[10]);
                                strike.ptr.hori.pads[1] = Convert.ToSByte(hori_metrics[11]);
                                strike.ptr.vert.ascender = Convert.ToSByte(vert_metrics[0]);
                                strike.ptr.vert.descender = Convert.ToSByte(vert_metrics[1]);
                                strike.ptr.vert.max_width = Convert.ToByte(vert_metrics[2]);
                                strike.ptr.vert.caret_slope_numerator = Convert.ToSByte(vert_metrics[3]);
                                strike.ptr.vert.caret_slope_denominator = Convert.ToSByte(vert_metrics[4]);
                                strike.ptr.vert.caret_offset = Convert.ToSByte(vert_metrics[5]);
                                strike.ptr.vert.min_origin_SB = Convert.ToSByte(vert_metrics[6]);
                                strike.ptr.vert.min_advance_SB = Convert.ToSByte(vert_metrics[7]);
                                strike.ptr.vert.max_before_BL = Convert.ToSByte(vert_metrics[8]);
                                strike.ptr.vert.min_after_BL = Convert.ToSByte(vert_metrics[9]);
                                strike.ptr.vert.pads[0] = Convert.ToSByte(vert_metrics[10]);
                                strike.ptr.vert.pads[1] = Convert.ToSByte(vert_metrics[11]);
                                strike.ptr.start_glyph = Convert.ToUInt16(strike_end[0]);
                                strike.ptr.end_glyph = Convert.ToUInt16(strike_end[1]);
                                strike.ptr.x_ppem = Convert.ToByte(strike_end[2]);
                                strike.ptr.y_ppem = Convert.ToByte(strike_end[3]);
                                strike.ptr.bit_depth = Convert.ToByte(strike_end[4]);
                                strike.ptr.flags = Convert.ToSByte(strike_end[5]);
                                limit = (limit - 1u);
                                strike++;
                            }
                            // Second pass: each strike's range array lies at its own ranges_offset
                            // elsewhere in the table, so all strike records are read before any
                            // seek.
                            FT_Stream_ExitFrame(stream);
                            {
                                RavenPtr<TT_SBit_Strike> strike1 = new RavenPtr<TT_SBit_Strike>(face.sbit_strikes, 0);
                                ulong limit1 = count;
                                while ((limit1 > 0u))
                                {
                                    RavenPtr<TT_SBit_Range> range;
                                    ulong j;
                                    j = ((UInt64)(strike1.ptr.num_ranges));
                                    // Each range header is 8 bytes (two 16-bit glyph bounds and a
                                    // 32-bit offset), so the frame size is num_ranges × 8.
                                    if ((((error = FT_Stream_Seek(stream, (table_pos + strike1.ptr.ranges_offset))) != 0) || ((error = FT_Stream_EnterFrame(stream, ((UInt64)(strike1.ptr.num_ranges)) * 8u)) != 0)))
                                    {
                                        break;
                                    }
                                    strike1.ptr.sbit_ranges = new TT_SBit_Range[strike1.ptr.num_ranges];
                                    {
                                        int i1;
                                        for (i1 = 0; (i1 < strike1.ptr.sbit_ranges.Length); i1++)
                                        {
                                            strike1.ptr.sbit_ranges[i1] = new TT_SBit_Range();
                                        }
                                    }
                                    range = new RavenPtr<TT_SBit_Range>(strike1.ptr.sbit_ranges, 0);
                                    while ((j > 0u))
                                    {
                                        range.ptr.first_glyph = FT_GET_USHORT(stream);
                                        range.ptr.last_glyph = FT_GET_USHORT(stream);
                                        // The sub-table offset counts from the start of the
                                        // strike's range array and is made absolute here; for
                                        // example, table_pos 100, ranges_offset 56 and entry 24
                                        // give 180.
                                        range.ptr.table_offset = (table_pos + strike1.ptr.ranges_offset + FT_GET_ULONG(stream));
                                        j = (j - 1u);
                                        range++;
                                    }
                                    FT_Stream_ExitFrame(stream);
                                    j = ((UInt64)(strike1.ptr.num_ranges));
                                    range = new RavenPtr<TT_SBit_Range>(strike1.ptr.sbit_ranges, 0);
                                    // Ranges are filled only after the whole array frame is
                                    // closed, because each needs its own seek to table_offset.
                                    while ((j > 0u))
                                    {
                                        if ((((error = FT_Stream_Seek(stream, range.ptr.table_offset)) != 0) || ((error = FT_Stream_EnterFrame(stream, 8u)) != 0)))
                                        {
                                            // Any failure while loading a range ends the whole
                                            // load at once, leaving this strike's later ranges and
                                            // later strikes unfilled.
                                            return error;
                                        }
                                        // The 8-byte sub-table header; Load_SBit_Range is called
                                        // right after it and reads the format-specific part that
                                        // follows.
                                        range.ptr.index_format = FT_GET_USHORT(stream);
                                        range.ptr.image_format = FT_GET_USHORT(stream);
                                        range.ptr.image_offset = (FT_GET_ULONG(stream));
                                        FT_Stream_ExitFrame(stream);
                                        error = Load_SBit_Range(range.ptr, stream);
                                        if ((error != 0))
                                        {
                                            return error;
                                        }
                                        j = (j - 1u);
                                        range++;
                                    }
                                    limit1 = (limit1 - 1u);
                                    strike1++;
                                }
                            }
                        }
                    }
                }
            }
            return error;
        }
        /// <summary>
        /// Reads the format-specific part of one index sub-table. Formats 1 and 3 give a per-glyph
        /// offset array, 2 a constant image size and metrics, 4 glyph codes with offsets, and 5
        /// constant metrics followed by codes; any other format returns 3.
        /// </summary>
        internal static int Load_SBit_Range(TT_SBit_Range range, FT_Stream stream)
        {
            int error = 0;
            object memory = stream.memory;
            switch (range.index_format)
            {
                case 1:
                case 3:
                {
                    UInt64 n;
                    UInt64 count;
                    UInt16 count_size;
                    bool large = (range.index_format == 1);
                    // An inverted glyph span is rejected before anything is read.
                    if ((range.last_glyph < range.first_glyph))
                    {
                        error = 3;
                        break;
                    }
                    // Glyph count of the inclusive span. One more offset than glyphs is read, the
                    // last one closing the final glyph's image: glyphs 10..14 give num_glyphs 5
                    // and 6 offsets, which is 24 bytes for format 1 or 12 for format 3.
                    count = (((UInt64)((UInt32)((range.last_glyph - range.first_glyph)))) + 1);
                    range.num_glyphs = count;
                    count = (count + 1);
                    count_size = ((UInt16)((large ? 4u : 2u)));
                    if ((error = FT_Stream_EnterFrame(stream, (count * count_size))) != 0)
                    {
                        break;
                    }
                    range.glyph_offsets = new UInt64[count];
                    for (n = 0u; (n < count); n = (n + 1u))
                    {
                        // Stored offsets already have image_offset added, so find_sbit_range uses
                        // them as they are.
                        range.glyph_offsets[n] = range.image_offset + (large ? FT_NEXT_ULONG(stream.cursor) : FT_NEXT_USHORT(stream.cursor));
                    }
                    FT_Stream_ExitFrame(stream);
                    break;
                }
                case 2:
                {
                    error = Load_SBit_Const_Metrics(range, stream);
                    break;
                }
                case 4:
                {
                    error = Load_SBit_Range_Codes(range, stream, true);
                    break;
                }
                case 5:
                {
                    // Format 5 data has the constant metrics block before the code list, so the
                    // order of these two reads matters.
                    error = Load_SBit_Const_Metrics(range, stream);
                    if ((error == 0))
                    {
                        error = Load_SBit_Range_Codes(range, stream, false);
                    }
                    break;
                }
                default:
                {
                    error = 3;
                    break;
                }
            }
            return error;
        }
        /// <summary>
        /// Reads a 32-bit image_size and then eight one-byte metrics shared by every glyph of a
        /// format 2 or 5 range; returns the first read error, otherwise 0.
        /// </summary>
        internal static int Load_SBit_Const_Metrics(TT_SBit_Range range, FT_Stream stream)
        {
            int error;
            UInt16 start;
            object[] fields = null;
            if ((error = FT_READ_ULONG(stream, ref range.image_size)) != 0)
            {
                return error;
            }
            start = 8;
            {
                FT_Frame_Field[] metrics_fields = new FT_Frame_Field[] {new FT_Frame_Field(FT_Frame_Op.ft_frame_start, 0, ref start), new FT_Frame_Field(FT_Frame_Op.ft_frame_byte, 0, ref start), new FT_Frame_Field(FT_Frame_Op.ft_frame_byte, 0, ref start), new FT_Frame_Field(FT_Frame_Op.ft_frame_schar, 0, ref start), new FT_Frame_Field(FT_Frame_Op.ft_frame_schar, 0, ref start), new FT_Frame_Field(FT_Frame_Op.ft_frame_byte, 0, ref start), new FT_Frame_Field(FT_Frame_Op.ft_frame_schar, 0, ref start), new FT_Frame_Field(FT_Frame_Op.ft_frame_schar, 0, ref start), new FT_Frame_Field(FT_Frame_Op.ft_frame_byte, 0, ref start), new FT_Frame_Field(FT_Frame_Op.ft_frame_end, 0, ref start)};
                if ((error = FT_Stream_ReadFields(stream, metrics_fields, ref fields)) != 0)
                {
                    return error;
                }
            }
            // The eight values come back in fields[0..7] in this order; bearings are signed and
            // the other four are unsigned.
            range.metrics.height = Convert.ToByte(fields[0]);
            range.metrics.width = Convert.ToByte(fields[1]);
            range.metrics.horiBearingX = Convert.ToSByte(fields[2]);
            range.metrics.horiBearingY = Convert.ToSByte(fields[3]);
            range.metrics.horiAdvance = Convert.ToByte(fields[4]);
            range.metrics.vertBearingX = Convert.ToSByte(fields[5]);
            range.metrics.vertBearingY = Convert.ToSByte(fields[6]);
            range.metrics.vertAdvance = Convert.ToByte(fields[7]);
            return 0;
        }
        /// <summary>
        /// Zeroes each loaded strike's num_ranges and then the face's strike count. After that,
        /// find_sbit_range finds no ranges and tt_face_load_strike_metrics rejects every index.
        /// </summary>
        internal static void tt_face_free_eblc(TT_Face face)
        {
            object memory = face.memory;
            RavenPtr<TT_SBit_Strike> strike = new RavenPtr<TT_SBit_Strike>(face.sbit_strikes, 0);
            // limit is computed from num_sbit_strikes, so this loop has to run before that count
            // is zeroed.
            RavenPtr<TT_SBit_Strike> limit = new RavenPtr<TT_SBit_Strike>(strike, ((int)(face.num_sbit_strikes)));
            if ((strike.buffer != null))
            {
                for (; (strike.offset < limit.offset); strike++)
                {
                    strike.ptr.num_ranges = 0;
                }
            }
            face.num_sbit_strikes = 0;
        }
        /// <summary>
        /// Copies a strike's ppem values and converts its horizontal line metrics by shifting each
        /// left by 6, which multiplies it by 64. Returns 6 when strike_index is not below
        /// num_sbit_strikes.
        /// </summary>
        internal static int tt_face_load_strike_metrics(TT_Face face, UInt64 strike_index, FT_Size_Metrics metrics)
        {
            TT_SBit_Strike strike;
            if ((strike_index >= face.num_sbit_strikes))
            {
                return 6;
            }
            strike = face.sbit_strikes[strike_index];
            metrics.x_ppem = strike.x_ppem;
            metrics.y_ppem = strike.y_ppem;
            metrics.ascender = ((strike.hori.ascender << 6));
            metrics.descender = ((strike.hori.descender << 6));
            // For example, min_origin_SB 1, max_width 10 and min_advance_SB 1 give 12 << 6 = 768.
            metrics.max_advance = (((strike.hori.min_origin_SB + strike.hori.max_width) + strike.hori.min_advance_SB) << 6);
            // Ascender 12 and descender −3 become 768 and −192, so height is 960.
            metrics.height = (metrics.ascender - metrics.descender);
            return 0;
        }
        /// <summary>
        /// Reads a 32-bit glyph count and then that many 16-bit glyph codes. When load_offsets is
        /// set (format 4), each code is followed by a 16-bit offset, which gets image_offset added.
        /// Returns the first read error, otherwise 0.
        /// </summary>
        internal static int Load_SBit_Range_Codes(TT_SBit_Range range, FT_Stream stream, bool load_offsets)
        {
            int error = 0;
            UInt64 num_glyphs = 0u;
            object memory = stream.memory;
            if ((error = FT_READ_ULONG(stream, ref num_glyphs)) != 0)
            {
                return error;
            }
            UInt64 limit;
            UInt64 size;
            if (load_offsets)
            {
                // 4 bytes per glyph with an offset and 2 without, so 3 glyphs need 12 or 6 bytes.
                size = (num_glyphs * 4u);
            }
            else
            {
                size = (num_glyphs * 2u);
            }
            if ((error = FT_Stream_EnterFrame(stream, size)) != 0)
            {
                return error;
            }
            // num_glyphs is set only after the frame is entered, so a failed read leaves the
            // range's previous count in place.
            range.num_glyphs = num_glyphs;
            if (load_offsets)
            {
                range.glyph_offsets = new UInt64[num_glyphs];
            }
            range.glyph_codes = new UInt16[num_glyphs];
            for (limit = 0u; (limit < num_glyphs); limit = (limit + 1u))
            {
                range.glyph_codes[limit] = FT_NEXT_USHORT(stream.cursor);
                if (load_offsets)
                {
                    range.glyph_offsets[limit] = range.image_offset + FT_NEXT_USHORT(stream.cursor);
                }
            }
            FT_Stream_ExitFrame(stream);
            return error;
        }
    }
}
