/*
 * Auto-hints glyphs for the latin script by measuring a face's blue zones (reference heights such
 * as cap height, x-height and baseline), scaling them and the stem widths to the current size, and
 * moving each glyph's stem edges onto the pixel grid. af_latin_metrics_init runs once per face and
 * fills the metrics from sample glyphs loaded unscaled. af_latin_metrics_scale_dim turns those
 * font-unit values into 26.6 fixed-point pixel values, where 64 is one pixel. af_latin_hints_init
 * copies the scales into the glyph hints and sets snapping flags from the render mode.
 * af_latin_hints_apply then, per enabled dimension, builds segments, groups them into edges, ties
 * vertical edges to blue zones, places the edges and aligns the remaining points before saving the
 * outline.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Security.Cryptography;

namespace Evneno.PDF
{
    internal partial class FreeTypeClass
    {

        /// <summary>
        /// Six sample strings, one per blue zone; the array index is cast to AF_Latin_Blue_Enum in
        /// af_latin_metrics_init_blues, so their order must match that enum. Each character's
        /// extreme point contributes one height to its zone.
        /// </summary>
        static string[] af_latin_blue_chars = { "THEZOCQS", "HEZLOCUS", "fijkdbh", "xzroesc", "xzroesc", "pqgjy" };

        /// <summary>
        /// Splits every contour into segments: maximal runs of consecutive points whose out_dir is
        /// the axis's major direction, with one fixed sign per run. Each segment gets pos (midpoint
        /// of its extent along u), min/max coordinates and height along v, and a round flag.
        /// Returns the error of af_axis_hints_new_segment if allocation fails, otherwise 0.
        /// </summary>
        internal static int af_latin_hints_compute_segments(AF_GlyphHints hints, AF_Dimension dim)
        {
            AF_AxisHints axis = hints.axis[(int)dim];
            FT_Memory memory = hints.memory;
            int error = 0;
            AF_Segment seg = null;

            AF_Segment segment = new AF_Segment();
            // Template copied into each new segment by CopyFrom, so every segment starts with
            // score 32000 and no flags.
            segment.score = 32000;
            segment.flags = 0;

            RavenPtr<AF_Point> contour;

            AF_Direction major_dir, segment_dir;

            // The sign of a direction value gives its orientation; taking the magnitude lets
            // points running either way along the major axis start a segment, while segment_dir
            // keeps the signed value of the run being built.
            major_dir = (AF_Direction)Math.Abs((sbyte)axis.major_dir);
            segment_dir = major_dir;

            // Segments are rebuilt from scratch on each call; earlier ones are discarded by
            // resetting the count.
            axis.num_segments = 0;

            /* set up (u,v) in each point */
            if (dim == AF_Dimension.AF_DIMENSION_HORZ)
            {
                // For the horizontal dimension u is the x coordinate and v the y coordinate, so
                // segment positions are x values and their extent runs in y.
                RavenPtr<AF_Point> point = new RavenPtr<AF_Point>(hints.points, 0);
                RavenPtr<AF_Point> limit = new RavenPtr<AF_Point>(point, hints.num_points);

                for (; point.offset < limit.offset; point++)
                {
                    point.ptr.u = ((point).ptr.fx);
                    point.ptr.v = ((point).ptr.fy);
                }
            }
            else
            {
                RavenPtr<AF_Point> point = new RavenPtr<AF_Point>(hints.points, 0);
                RavenPtr<AF_Point> limit = new RavenPtr<AF_Point>(point, hints.num_points);

                for (; point.offset < limit.offset; point++)
                {
                    // For the vertical dimension the roles swap: u is y and v is x, letting the
                    // rest of the function work in (u,v) only.
                    point.ptr.u = ((point).ptr.fy);
                    point.ptr.v = ((point).ptr.fx);
                }
            }

            /* do each contour separately */
            for (int n = 0; n < hints.num_contours; n++)
            {
                // contours[n] points at the contour's first point; points are linked in a ring
                // through prev and next.
                contour = hints.contours[n];
                AF_Point point = contour[0];
                AF_Point last = point.prev;
                bool on_edge = false;
                // Sentinels outside any font-unit coordinate, so the first point of a segment sets
                // both bounds.
                long min_pos = 32000;
                long max_pos = -32000;
                long u, v;
                bool passed;

                // A contour whose first point is its own predecessor has one point and cannot form
                // a segment.
                if (point == last)
                /* skip singleton point contours */
                {
                    continue;
                }

                // If the contour starts in the middle of a major-direction run, walking back to
                // the run's start keeps that run from being split into two segments at the
                // wraparound.
                if (Math.Abs(last.out_dir) == (int)major_dir &&
                    Math.Abs(point.out_dir) == (int)major_dir)
                {
                    /* we are already on an edge, try to locate its start */
                    last = point;

                    for (; ;)
                    {
                        point = point.prev;
                        if (Math.Abs(point.out_dir) != (int)major_dir)
                        {
                            point = point.next;
                            break;
                        }

                        // Every point of the contour runs along the major direction; stop after a
                        // full lap instead of looping forever.
                        if (point == last)
                            break;
                    }
                }

                // last marks where the walk begins and ends; passed lets the loop reach this point
                // twice, so the lap closes any segment still open at the start.
                last = point;
                passed = false;

                for (; ;)
                {
                    if (on_edge)
                    {
                        u = point.u;
                        if (u < min_pos)
                            min_pos = u;

                        if (u > max_pos)
                            max_pos = u;

                        // A segment ends when the direction changes sign or axis, or when the walk
                        // returns to the starting point.
                        if (point.out_dir != (sbyte)segment_dir || point == last)
                        {
                            /* we are just leaving an edge; record a new segment! */
                            seg.last = point;
                            // pos is the midpoint of the smallest and largest u seen on the run;
                            // for example u values 100, 104 and 98 give (98 + 104) >> 1 = 101.
                            seg.pos = (short)((min_pos + max_pos) >> 1);

                            /* a segment is round if either its first or last point
                             * is a control point */
                            if (((seg.first.flags | (point.flags)) & AF_FLAG_CONTROL) != 0)
                                seg.flags = (byte)(seg.flags | AF_EDGE_ROUND);

                            // The extent along v spans only the first and last points of the run,
                            // not the points between them.
                            min_pos = max_pos = point.v;

                            v = seg.first.v;
                            if (v < min_pos)
                                min_pos = v;
                            if (v > max_pos)
                                max_pos = v;

                            seg.min_coord = (short)min_pos;
                            seg.max_coord = (short)max_pos;
                            seg.height = (short)(seg.max_coord - seg.min_coord);

                            on_edge = false;
                            // Clearing seg means no segment is open; the code below may open a new
                            // one on this same point.
                            seg = null;

                            /* fallthrough */
                        }
                    }

                    /* now exit if we are at the start/end point of the contour! */
                    if (point == last)
                    {
                        // Second visit to the starting point: the whole ring has been walked and
                        // any segment ending there is already closed.
                        if (passed)
                            break;
                        passed = true;
                    }

                    if (!on_edge && Math.Abs(point.out_dir) == (int)major_dir)
                    /* this is the start of a new segment! */
                    {
                        // The signed direction of the opening point fixes the run's direction, so
                        // a reversal ends the segment at the check above.
                        segment_dir = (AF_Direction)point.out_dir;

                        /* clear current flags to create a new one */
                        error = af_axis_hints_new_segment(axis, memory, ref seg);
                        if (error != 0)
                            return error;

                        // Resets the newly allocated segment from the template before setting its
                        // own fields.
                        seg.CopyFrom(segment);
                        seg.dir = (sbyte)segment_dir;

                        min_pos = max_pos = point.u;
                        seg.first = point;
                        seg.last = point;
                        // Records the contour's first point as the segment's contour.
                        seg.contour = contour.ptr;
                        on_edge = true;
                    }

                    point = point.next;
                }
            }

            // Finalize
            RavenPtr<AF_Segment> segments = new RavenPtr<AF_Segment>(axis.segments, 0);
            // Marks the end of the segment array; the loop below uses num_segments directly.
            RavenPtr<AF_Segment> segment_limit = new RavenPtr<AF_Segment>(segments, axis.num_segments);
            if (axis.segments != null)
            {
                for (int i = 0; i < axis.num_segments; i++)
                {
                    // Lengthens each segment by half of how far its outer neighbours keep going in
                    // the same v direction, so a stroke ending in a curve or slant counts as
                    // somewhat longer than its straight part.
                    AF_Segment seg2 = segments[i];
                    AF_Point first = seg2.first;
                    AF_Point last = seg2.last;

                    long first_v = first.v;
                    long last_v = last.v;

                    // A one-point segment has no v direction to extend.
                    if (first == last)
                        continue;

                    if (first_v < last_v)
                    {
                        AF_Point p2 = first.prev;

                        // Runs upward: a predecessor below the first point continues the stroke,
                        // e.g. first.v 100 and prev.v 80 add (100 - 80) / 2 = 10 to the height.
                        if (p2.v < first_v)
                            seg2.height = (short)(seg2.height + (first_v - p2.v) / 2);

                        p2 = last.next;
                        if (p2.v > last_v)
                            seg2.height = (short)(seg2.height + (p2.v - last_v) / 2);
                    }
                    else
                    {
                        // Runs downward: the same rule mirrored, extending when the predecessor
                        // lies above and the successor below.
                        AF_Point p2 = first.prev;
                        if (p2.v > first_v)
                            seg2.height = (short)(seg2.height + (p2.v - first_v) / 2);

                        p2 = last.next;
                        if (p2.v < last_v)
                            seg2.height = (short)(seg2.height + (last_v - p2.v) / 2);
                    }
                }
            }
            return error;
        }

        /// <summary>
        /// Fills the latin metrics for a face: unit size, standard stem widths measured on 'o',
        /// blue zones and the digit check. It always returns 0; when no charmap can be selected the
        /// measurements are skipped and the hinter is left without widths and blues for this face.
        /// </summary>
        internal static int af_latin_metrics_init(AF_ScriptMetrics m, FT_Face face)
        {
            AF_LatinMetrics metrics = (AF_LatinMetrics)m;
            int error = 0;
            FT_CharMap oldmap = face.charmap;
            uint nn;
            // Charmaps are tried in this order; FT_ENCODING_NONE ends the list and is never
            // selected.
            FT_Encoding[] encodings =
            {
                FT_Encoding.FT_ENCODING_UNICODE,
                FT_Encoding.FT_ENCODING_APPLE_ROMAN,
                FT_Encoding.FT_ENCODING_ADOBE_STANDARD,
                FT_Encoding.FT_ENCODING_ADOBE_LATIN_1,
		        FT_Encoding.FT_ENCODING_NONE
            };

            metrics.units_per_em = face.units_per_EM;

            // Stops at the first encoding FT_Select_Charmap accepts; if all fail, error keeps the
            // last failure code.
            for (nn = 0; encodings[nn] != FT_Encoding.FT_ENCODING_NONE; nn++)
            {
                error = FT_Select_Charmap(face, encodings[nn]);
                if (error == 0)
                    break;
            }

            /* if no Unicode/symbol charmap was found, we disable hinting for */
            /* this face; it generally happens with .pfb fonts... */
            if (error == 0)
            {
                // These calls look glyphs up by character code, so they need the charmap selected
                // above.
                af_latin_metrics_init_widths(metrics, face, 'o');
                af_latin_metrics_init_blues(metrics, face);

                af_latin_metrics_check_digits(metrics, face);
            }

            /* restore charmap */
            FT_Set_Charmap(face, oldmap);

            /* ignore any error; we simply disable the hinter for this face!! */
            return 0;
        }

        /// <summary>
        /// Zones measured at the top of glyphs (capital, small f and lowercase tops); the rest are
        /// bottom zones. Used both to choose highest versus lowest points and for the sign test of
        /// the overshoot.
        /// </summary>
        internal static bool AF_LATIN_IS_TOP_BLUE(AF_Latin_Blue_Enum b)
        {
            return (b == AF_Latin_Blue_Enum.AF_LATIN_BLUE_CAPITAL_TOP ||
                    b == AF_Latin_Blue_Enum.AF_LATIN_BLUE_SMALL_F_TOP ||
                    b == AF_Latin_Blue_Enum.AF_LATIN_BLUE_SMALL_TOP);
        }

        /// <summary>
        /// Measures each blue zone in font units. For each sample character it finds the glyph's
        /// highest or lowest point, classifies it as flat or round by its neighbours, and stores
        /// the middle flat value as the reference (rref) and the middle round value as the
        /// overshoot (shoot). A zone with no usable glyphs gets no entry.
        /// </summary>
        private static void af_latin_metrics_init_blues(AF_LatinMetrics metrics, FT_Face face)
        {
            long[] flats = new long[FT_Constants.AF_LATIN_MAX_TEST_CHARACTERS];
            long[] rounds = new long[FT_Constants.AF_LATIN_MAX_TEST_CHARACTERS];

            int nflats;
            int nrounds;

            int blue;
            int error = 0;

            AF_LatinAxis axis = metrics.axis[(int)AF_Dimension.AF_DIMENSION_VERT];
            FT_GlyphSlot glyph = face.glyph;

            for (blue = 0; blue < 6; blue++)
            {
                // The sample strings are ASCII, so each UTF-8 byte converted to char below equals
                // the original character.
                byte[] alternate = Encoding.UTF8.GetBytes(af_latin_blue_chars[blue]);

                nflats = 0;
                nrounds = 0;

                for (int i = 0; i < alternate.Length; i++)
                {
                    char ch = (char)alternate[i];
                    uint glyph_index;
                    int best_point, best_contour_first, best_contour_last;
                    long best_pos;
                    bool round = false;

                    glyph_index = FT_Get_Char_Index(face, ch);
                    // Glyph index 0 means the character is missing from the face; it just
                    // contributes nothing.
                    if (glyph_index == 0)
                        continue;
                    // FT_LOAD_NO_SCALE keeps coordinates in font units, the unit of every blue
                    // value stored here.
                    error = FT_Load_Glyph(face, glyph_index, FT_LOAD_NO_SCALE);
                    if (error != 0 || glyph.outline.n_points <= 0)
                        continue;

                    // Now increase the blue by the glyph's contents.
                    RavenPtr<FT_Vector> points = new RavenPtr<FT_Vector>(glyph.outline.points, 0);

                    best_point = -1;
                    best_pos = 0;
                    best_contour_first = 0;
                    best_contour_last = 0;

                    int first = 0;
                    // contours[n] holds the index of the last point of contour n; first tracks the
                    // start of the next contour.
                    int limit = -1;
                    for (int n = 0; n < glyph.outline.n_contours; n++)
                    {
                        int old_best_point = best_point;
                        limit = glyph.outline.contours[n];

                        // limit > first requires at least two points, skipping single-point
                        // contours.
                        if (limit > first)
                        {
                            /* Avoid single-point contours since they are never rasterized.
                            * In some fonts, they correspond to mark attachment points
                            * which are way outside of the glyph's real outline.
                            */
                            int p;
                            if (AF_LATIN_IS_TOP_BLUE((AF_Latin_Blue_Enum)blue))
                            {
                                for (p = first; p <= limit; p++)
                                {
                                    // best_point < 0 accepts the first point seen; afterwards only
                                    // a strictly higher (top zone) or lower (bottom zone) y
                                    // replaces it, so ties keep the earliest point.
                                    if (best_point < 0 || points[p].y > best_pos)
                                    {
                                        best_point = p;
                                        best_pos = points[p].y;
                                    }
                                }
                            }
                            else
                            {
                                for (p = first; p <= limit; p++)
                                {
                                    if (best_point < 0 || points[p].y < best_pos)
                                    {
                                        best_point = p;
                                        best_pos = points[p].y;
                                    }
                                }
                            }
                            // Remembers the bounds of the contour holding the current extreme,
                            // needed for the wraparound walk below.
                            if (best_point != old_best_point)
                            {
                                best_contour_first = first;
                                best_contour_last = limit;
                            }
                        }
                        first = limit + 1;
                    }

                    if (best_point >= 0)
                    {
                        int prev, next;
                        int p = best_point;
                        prev = p;
                        long dist;

                        // Walk to the neighbours on either side that lie at almost the same height.

                        do
                        {
                            // Walks backward inside the extreme point's contour, wrapping from its
                            // first point to its last, until a point more than 5 units above or
                            // below best_pos is found or the walk comes back to best_point.
                            if (p > best_contour_first)
                                p--;
                            else
                                p = best_contour_last;
                            dist = points[p].y - best_pos;

                        } while (dist >= -5 &&
                            dist <= 5 && p != best_point);

                        do
                        {
                            // Same walk forward, wrapping from the last point to the first; p and
                            // prev end on the first points off the flat run.
                            if (prev < best_contour_last)
                                prev++;
                            else
                                prev = best_contour_first;
                            dist = points[prev].y - best_pos;

                        } while (dist >= -5 &&
                            dist <= 5 && prev != best_point);

                        // In FreeType outline tags the low two bits give the point type and 1
                        // means on-curve; if either bounding point is off-curve the extreme is
                        // treated as round.
                        round = (glyph.outline.tags[p] & 3) != 1 || (glyph.outline.tags[prev] & 3) != 1;
                    }

                    // Glyphs skipped above still reach this line with round false and best_pos 0
                    // only if they had contours; glyphs without points were skipped earlier.
                    if (round)
                        rounds[nrounds++] = best_pos;
                    else
                        flats[nflats++] = best_pos;
                }

                // No glyph of this zone was usable; no blue entry is created, so later entries
                // shift down and blue_count can be below six.
                if (nflats == 0 && nrounds == 0)
                    continue;

                // All characters of this zone are measured; process the result.
                af_sort_pos((uint)nrounds, rounds);
                af_sort_pos((uint)nflats, flats);

                // Takes the next free slot in axis.blues; blue_count counts filled zones, not zone
                // indices.
                AF_LatinBlue bb = new RavenPtr<AF_LatinBlue>(axis.blues, (int)axis.blue_count).ptr;
                axis.blue_count++;

                // With only one kind of sample, reference and overshoot coincide at the middle
                // value; e.g. rounds {690, 700, 710} give both 700 once in order.
                if (nflats == 0)
                {
                    bb.rref.org = bb.shoot.org = rounds[nrounds / 2];
                }
                else if (nrounds == 0)
                {
                    bb.rref.org = bb.shoot.org = flats[nflats / 2];
                }
                else
                {
                    bb.rref.org = flats[nflats / 2];
                    bb.shoot.org = rounds[nrounds / 2];
                }

                // Checks the overshoot lies on the outer side of the reference.
                if (bb.shoot.org != bb.rref.org)
                {
                    long rref = bb.rref.org;
                    long shoot = bb.shoot.org;
                    bool over_ref = shoot > rref;
                    bool is_top_blue = AF_LATIN_IS_TOP_BLUE((AF_Latin_Blue_Enum)blue);

                    // if it is a top zone, then `RREF < SHOOT'
                    // if it is a bottom zone, then `RREF > SHOOT'
                    // Otherwise, the zone has been badly computed (certainly
                    // a bad font design), then we try to correct it.

                    if (is_top_blue ^ over_ref)
                    {
                        // Wrong side for this zone type, e.g. a top zone with rref 700 and shoot
                        // 690: both become (690 + 700) / 2 = 695, an empty zone.
                        bb.shoot.org = bb.rref.org = (shoot + rref) / 2;
                    }
                }
                // Flags are rebuilt here: TOP for top zones, and ADJUSTMENT only for the lowercase
                // top, which af_latin_metrics_scale_dim uses to round the x-height.
                bb.flags = 0;

                if (AF_LATIN_IS_TOP_BLUE((AF_Latin_Blue_Enum)blue))
                    bb.flags |= AF_Blue_Property.AF_LATIN_BLUE_TOP;

                if ((AF_Latin_Blue_Enum)blue == AF_Latin_Blue_Enum.AF_LATIN_BLUE_SMALL_TOP)
                    bb.flags |= AF_Blue_Property.AF_LATIN_BLUE_ADJUSTMENT;
            }
        }

        /// <summary>
        /// Converts one axis from font units to 26.6 pixels for the scaler's scale and delta, and
        /// caches them so a repeat call with the same values does nothing. Scaled widths, the
        /// extra_light flag and blue zone fits are recomputed, and the possibly adjusted scale is
        /// written back into metrics.scaler.
        /// </summary>
        private static void af_latin_metrics_scale_dim(AF_LatinMetrics metrics, AF_Scaler scaler, AF_Dimension dim)
        {
            long scale;
            long delta;

            if (dim == AF_Dimension.AF_DIMENSION_HORZ)
            {
                scale = scaler.x_scale;
                delta = scaler.x_delta;
            }
            else
            {
                scale = scaler.y_scale;
                delta = scaler.y_delta;
            }

            AF_LatinAxis axis = metrics.axis[(int)dim];
            // Nothing changed since the last call; scaled values are still valid.
            if (axis.org_scale == scale && axis.org_delta == delta)
                return;

            axis.org_scale = scale;
            axis.org_delta = delta;

            // The x-height zone always comes from the vertical axis, even when scaling the
            // horizontal one.
            AF_LatinAxis vaxis = metrics.axis[(int)AF_Dimension.AF_DIMENSION_VERT];
            AF_LatinBlue vblue = null;
            for (uint nn = 0; nn < vaxis.blue_count; nn++)
            {
                if ((vaxis.blues[nn].flags & AF_Blue_Property.AF_LATIN_BLUE_ADJUSTMENT) != 0)
                {
                    vblue = vaxis.blues[nn];
                    break;
                }
            }
            if (vblue != null)
            {
                // scale the org position first
                long vblue_shoot = FT_MulFix(vblue.shoot.org, scaler.y_scale);

                // Rounds the scaled x-height overshoot to a whole pixel, upward when its fraction
                // is at least 24/64: 600 gives (640) & -64 = 640, while 570 gives 610 & -64 = 576.
                long threshold = vblue_shoot + 40;
                threshold = (threshold) & -64;
                // Only the vertical scale is stretched by threshold / vblue_shoot, so that the
                // overshoot lands exactly on the pixel boundary; the horizontal scale stays as
                // given.
                if (vblue_shoot != threshold)
                {
                    if (dim == AF_Dimension.AF_DIMENSION_VERT)
                        scale = FT_MulDiv(scale, threshold, vblue_shoot);
                }
            }

            /* scale the local axis too */
            axis.scale = scale;
            axis.delta = delta;

            if (dim == AF_Dimension.AF_DIMENSION_HORZ)
            {
                metrics.scaler.x_scale = scale;
                metrics.scaler.x_delta = delta;
            }
            else
            {
                metrics.scaler.y_scale = scale;
                metrics.scaler.y_delta = delta;
            }

            // cur is the scaled width and fit starts equal to it; nothing in this file changes fit
            // afterwards.
            for (uint nn = 0; nn < axis.width_count; nn++)
            {
                AF_Width width = axis.widths[nn];
                width.cur = FT_MulFix(width.org, scale);
                width.fit = width.cur;
            }

            // A standard stem thinner than 40/64 pixel marks the axis extra light, which makes
            // af_latin_compute_stem_width return widths unchanged.
            axis.extra_light = FT_MulFix(axis.standard_width, scale) < 40L;

            if (dim == AF_Dimension.AF_DIMENSION_VERT)
            {
                for (uint nn = 0; nn < axis.blue_count; nn++)
                {
                    AF_LatinBlue blue = axis.blues[nn];
                    blue.rref.cur = FT_MulFix(blue.rref.org, scale) + delta;
                    blue.rref.fit = blue.rref.cur;
                    blue.shoot.cur = FT_MulFix(blue.shoot.org, scale) + delta;
                    blue.shoot.fit = blue.shoot.cur;
                    // Every zone starts inactive at each rescale and is reactivated only if it
                    // passes the size test below.
                    blue.flags &= ~AF_Blue_Property.AF_LATIN_BLUE_ACTIVE;

                    // a blue zone is only active if it is less than 3/4 pixels tall
                    long dist = FT_MulFix(blue.rref.org - blue.shoot.org, scale);
                    // Active only when reference and overshoot are at most 48 units, three
                    // quarters of a pixel, apart at this size.
                    if (dist <= 48 && dist >= -48)
                    {
                        long delta1 = blue.shoot.org - blue.rref.org;
                        long delta2 = delta1;
                        if (delta1 < 0)
                            delta2 = -delta2;

                        delta2 = FT_MulFix(delta2, scale);

                        // Quantizes the overshoot size: under half a pixel it vanishes, between
                        // half and one pixel it becomes 32 or 64 (40 gives 32 + (24 & -32) = 32,
                        // 50 gives 32 + (34 & -32) = 64), and larger values round to whole pixels.
                        if (delta2 < 32)
                            delta2 = 0;
                        else if (delta2 < 64)
                            delta2 = 32 + ((delta2 - 32 + 16) & -32);
                        else
                            delta2 = FT_PIX_ROUND(delta2);

                        if (delta1 < 0)
                            delta2 = -delta2;

                        // The reference edge is rounded to a full pixel and the overshoot is
                        // placed at the quantized distance from it, keeping the original side via
                        // the restored sign.
                        blue.rref.fit = FT_PIX_ROUND(blue.rref.cur);
                        blue.shoot.fit = blue.rref.fit + delta2;
                        blue.flags |= AF_Blue_Property.AF_LATIN_BLUE_ACTIVE;
                    }
                }
            }
        }

        /// <summary>
        /// Prepares glyph hints for this metrics object: rescales the hints, copies the axis
        /// scales, and derives snapping and adjustment flags from the render mode. Returns 0.
        /// </summary>
        internal static int af_latin_hints_init(AF_GlyphHints hints, AF_ScriptMetrics m)
        {
            AF_LatinMetrics metrics = (AF_LatinMetrics)m;
            FT_Render_Mode mode;
            uint scaler_flags, other_flags;
            FT_Face face = metrics.scaler.face;

            af_glyph_hints_rescale(hints, metrics);

            // The axis scales may differ from the requested ones after
            // af_latin_metrics_scale_dim's x-height adjustment; the hints take the adjusted
            // values.
            hints.x_scale = metrics.axis[(int)AF_Dimension.AF_DIMENSION_HORZ].scale;
            hints.x_delta = metrics.axis[(int)AF_Dimension.AF_DIMENSION_HORZ].delta;
            hints.y_scale = metrics.axis[(int)AF_Dimension.AF_DIMENSION_VERT].scale;
            hints.y_delta = metrics.axis[(int)AF_Dimension.AF_DIMENSION_VERT].delta;

            // compute flags depending on render mode, etc...
            mode = metrics.scaler.render_mode;
            // Keeps any scaler flags already set on the hints and only adds to them.
            scaler_flags = hints.scaler_flags;
            other_flags = 0;
            /*
             *  We snap the width of vertical stems for the monochrome and horizontal LCD rendering targets only.
             */
            if (mode == FT_Render_Mode.FT_RENDER_MODE_MONO ||
                mode == FT_Render_Mode.FT_RENDER_MODE_LCD)
                other_flags |= AF_LATIN_HINTS_HORZ_SNAP;

            // We snap the width of horizontal stems for the monochrome and vertical LCD rendering targets only.
            if (mode == FT_Render_Mode.FT_RENDER_MODE_MONO ||
                mode == FT_Render_Mode.FT_RENDER_MODE_LCD_V)
                other_flags |= AF_LATIN_HINTS_VERT_SNAP;

            /*
             *  We adjust stems to full pixels only if we don't use the `light' mode.
             */
            if (mode != FT_Render_Mode.FT_RENDER_MODE_LIGHT)
                other_flags |= AF_LATIN_HINTS_STEM_ADJUST;

            // MONO selects full-pixel snapping of horizontal stems in af_latin_compute_stem_width.
            if (mode == FT_Render_Mode.FT_RENDER_MODE_MONO)
                other_flags |= AF_LATIN_HINTS_MONO;

            // In `light' hinting mode we disable horizontal hinting completely.
            // We also do it if the face is italic.
            if (mode == FT_Render_Mode.FT_RENDER_MODE_LIGHT ||
                (face.style_flags & FT_STYLE_FLAG_ITALIC) != 0)
                scaler_flags |= AF_SCALER_FLAG_NO_HORIZONTAL;

            // Written last so the flags computed above replace the previous other_flags entirely.
            hints.scaler_flags = scaler_flags;
            hints.other_flags = other_flags;

            return 0;
        }

        /// <summary>
        /// Hints one outline with metrics from af_latin_hints_init: loads the outline into hints,
        /// analyzes and grid-fits each enabled dimension, and writes the moved points back. Stops
        /// on the first feature-detection error; if the reload fails the outline is left untouched.
        /// </summary>
        private static int af_latin_hints_apply(AF_GlyphHints hints, FT_Outline outline, AF_ScriptMetrics m)
        {
            AF_LatinMetrics metrics = (AF_LatinMetrics)m;
            int error = af_glyph_hints_reload(hints, outline, true);
            if (error == 0)
            {
                // analyze glyph outline
                if (AF_HINTS_DO_HORIZONTAL(hints))
                {
                    error = af_latin_hints_detect_features(hints, AF_Dimension.AF_DIMENSION_HORZ);
                    if (error != 0)
                        return error;
                }

                if (AF_HINTS_DO_VERTICAL(hints))
                {
                    // Blue edges depend on the vertical edges just computed, so they must follow
                    // vertical feature detection.
                    error = af_latin_hints_detect_features(hints, AF_Dimension.AF_DIMENSION_VERT);
                    if (error != 0)
                        return error;

                    af_latin_hints_compute_blue_edges(hints, metrics);
                }

                // grid-fit the outline
                for (int n = 0; n < 2; n++)
                {
                    // Index 0 is hinted with the horizontal test and 1 with the vertical one;
                    // within a dimension the order edges, edge points, strong points, weak points
                    // matters because each step reads positions set by the one before.
                    if ((n == 0 && AF_HINTS_DO_HORIZONTAL(hints)) ||
                        (n == 1 && AF_HINTS_DO_VERTICAL(hints)))
                    {
                        af_latin_hint_edges(hints, (AF_Dimension)n);
                        af_glyph_hints_align_edge_points(hints, (AF_Dimension)n);
                        af_glyph_hints_align_strong_points(hints, (AF_Dimension)n);
                        af_glyph_hints_align_weak_points(hints, (AF_Dimension)n);
                    }
                }

                // Copies the hinted coordinates back into the caller's outline.
                af_glyph_hints_save(hints, outline);
            }
            return error;
        }

        /// <summary>
        /// Links each vertical edge to the nearest active blue zone position (reference or
        /// overshoot) within a size-dependent threshold by setting edge.blue_edge. Edges with no
        /// zone in reach keep whatever blue_edge they had.
        /// </summary>
        internal static void af_latin_hints_compute_blue_edges(AF_GlyphHints hints, AF_LatinMetrics metrics)
        {
            AF_AxisHints axis = hints.axis[(int)AF_Dimension.AF_DIMENSION_VERT];
            AF_LatinAxis latin = metrics.axis[(int)AF_Dimension.AF_DIMENSION_VERT];
            long dist, best_dist;

            long y_scale = latin.scale;

            AF_Edge edge;
            for (int i = 0; i < axis.num_edges; i++)
            {
                edge = axis.edges[i];

                int j;
                AF_Width best_blue = null;

                // compute the initial threshold as a fraction of the EM size,
                // but never more than half a pixel
                best_dist = FT_MulFix(metrics.units_per_em / 40, y_scale);

                if (best_dist > 32)
                    best_dist = 32;

                // Looks at the first six entries of latin.blues; only those flagged active take
                // part.
                for (j = 0; j < 6; j++)
                {
                    AF_LatinBlue bb = latin.blues[j];

                    if ((bb.flags & AF_Blue_Property.AF_LATIN_BLUE_ACTIVE) != 0)
                    {
                        bool is_top_blue = (bb.flags & AF_Blue_Property.AF_LATIN_BLUE_TOP) != 0;
                        bool is_major_dir = edge.dir == (sbyte)axis.major_dir;
                        /* a top zone only takes edges against the major direction,
                         * a bottom zone only edges along it
                         */

                        if (is_top_blue ^ is_major_dir)
                        {
                            dist = edge.fpos - bb.rref.org;
                            if (dist < 0)
                                dist = -dist;

                            dist = FT_MulFix(dist, y_scale);
                            if (dist < best_dist)
                            {
                                best_dist = dist;
                                best_blue = bb.rref;
                            }
                            // When bit 0 of the edge flags is set and the edge is not already on
                            // the reference, the overshoot is also tried if the edge lies beyond
                            // the reference on the outer side.
                            if ((edge.flags & 1) != 0 && dist != 0)
                            {
                                var is_under_ref = edge.fpos < bb.rref.org;
                                if (is_top_blue ^ is_under_ref)
                                {
                                    bb = latin.blues[j];
                                    dist = edge.fpos - bb.shoot.org;
                                    if (dist < 0)
                                        dist = -dist;

                                    dist = FT_MulFix(dist, y_scale);
                                    if (dist < best_dist)
                                    {
                                        best_dist = dist;
                                        best_blue = bb.shoot;
                                    }
                                }
                            }
                        }
                    }
                }

                // The closest candidate wins, and a reference and overshoot of the same zone
                // compete like any other pair.
                if (best_blue != null)
                    edge.blue_edge = best_blue;
            }
        }

        /// <summary>
        /// Runs segment building, segment linking and edge building in that order for one
        /// dimension; linking is skipped and its error code ignored when segment building fails.
        /// </summary>
        internal static int af_latin_hints_detect_features(AF_GlyphHints hints, AF_Dimension dim)
        {
            int error;

            error = af_latin_hints_compute_segments(hints, dim);
            if (error == 0)
            {
                af_latin_hints_link_segments(hints, dim);
                error = af_latin_hints_compute_edges(hints, dim);
            }
            return error;
        }

        /// <summary>
        /// Groups segments of one dimension into edges: segments close in position and equal in
        /// direction share an edge, kept as a ring through edge_next. Then each edge gets its round
        /// flag and its stem partner (link) or serif partner from its segments. Returns an
        /// allocation error from af_axis_hints_new_edge, otherwise 0.
        /// </summary>
        internal static int af_latin_hints_compute_edges(AF_GlyphHints hints, AF_Dimension dim)
        {
            AF_AxisHints axis = hints.axis[(int)dim];
            int error = 0;
            FT_Memory memory = hints.memory;
            AF_LatinAxis laxis = ((AF_LatinMetrics)hints.metrics).axis[(int)dim];
            axis.num_edges = 0;

            /* the scale of this dimension */
            long scale = dim == AF_Dimension.AF_DIMENSION_HORZ ? hints.x_scale : hints.y_scale;

            /* We ignore all segments that are less than 1 pixel in length
            * to avoid many problems with serif fonts.  We compute the
            * corresponding threshold in font units though.
            */
            long segment_width_threshold;

            // For the horizontal dimension segments are vertical strokes, so one pixel of height
            // is converted to font units with y_scale; the vertical dimension keeps all segments.
            if (dim == AF_Dimension.AF_DIMENSION_HORZ)
                segment_width_threshold = FT_DivFix(64, hints.y_scale);
            else
                segment_width_threshold = 0;

            /* segments closer than this (at most a quarter pixel) share an edge */
            long skew = FT_MulFix(laxis.edge_distance_threshold, scale);
            // The merging distance is capped at a quarter pixel (16) and converted back to font
            // units to compare with segment positions.
            if (skew > 16)
                skew = 16;

            skew = FT_DivFix(skew, scale);

            /* loop on segments */
            for (int i = 0; i < axis.num_segments; i++)
            {
                AF_Segment seg = axis.segments[i];
                // Short segments are dropped; serif segments need one and a half times the
                // threshold, e.g. a threshold of 40 units requires a height of 60.
                if (seg.height < segment_width_threshold)
                    continue;

                if (seg.serif != null)
                {
                    if (2 * seg.height < 3 * segment_width_threshold)
                        continue;
                }

                AF_Edge found = null;
                // The first edge found within skew with the same direction takes the segment;
                // later candidates are not compared.
                for (int j = 0; j < axis.num_edges; j++)
                {
                    AF_Edge edge = axis.edges[j];

                    long dist = seg.pos - edge.fpos;
                    if (dist < 0)
                        dist = -dist;

                    if (dist < skew && edge.dir == seg.dir)
                        /* we found it ! */
                    {
                        found = edge;
                        break;
                    }
                }

                if (found == null)
                {
                    AF_Edge edge2 = null;
                    // New edges are created at the segment's position; af_axis_hints_new_edge
                    // takes pos and direction, and the fields are then reset and filled here.
                    error = af_axis_hints_new_edge(axis, seg.pos, (AF_Direction)seg.dir, memory, ref edge2);
                    if (error != 0)
                        return error;

                    edge2.Zero();

                    /* add the segment to the new edge's list */
                    {
                        edge2.first = seg;
                        edge2.last = seg;
                        edge2.fpos = seg.pos;
                        edge2.dir = seg.dir;
                        // opos and pos start at the scaled original position; hinting moves pos
                        // while opos keeps the original.
                        edge2.opos = edge2.pos = FT_MulFix(seg.pos, scale);

                        // A lone segment forms a ring of one.
                        seg.edge_next = seg;
                    }
                }
                else
                {
                    // Inserting after the last segment and pointing back to the first keeps the
                    // ring closed.
                    seg.edge_next = found.first;
                    found.last.edge_next = seg;
                    found.last = seg;
                }
            }

            // let each segment point to its edge
            for (int j = 0; j < axis.num_edges; j++)
            {
                AF_Edge edge = axis.edges[j];

                if (edge.first != null)
                {
                    AF_Segment seg;
                    seg = edge.first;
                    // Walks the whole ring once, so every segment knows its edge before link and
                    // serif partners are resolved.
                    do
                    {
                        seg.edge = edge;
                        seg = seg.edge_next;
                    } while (seg != edge.first);
                }
            }

            // now, compute each edge properly
            for (int j = 0; j < axis.num_edges; j++)
            {
                AF_Edge edge = axis.edges[j];

                // review all segments in this edge to compute its properties.

                int is_round = 0;
                int is_straight = 0;

                AF_Segment seg = edge.first;
                do
                {
                    if ((seg.flags & AF_EDGE_ROUND) != 0)
                        is_round++;
                    else
                        is_straight++;

                    /* check for serifs */
                    bool has_serifs = seg.serif != null && seg.serif.edge != null && seg.serif.edge != edge;

                    // A segment's link or serif partner proposes an edge for this edge's link or
                    // serif. If the edge already has one, the segment's proposal replaces it only
                    // when the two segments are closer than the two edges.
                    if ((seg.link != null && seg.link.edge != null) || has_serifs)
                    {
                        AF_Edge edge2;
                        AF_Segment seg2 = seg.link;

                        if (has_serifs)
                        {
                            seg2 = seg.serif;
                            edge2 = edge.serif;
                        }
                        else
                            edge2 = edge.link;

                        if (edge2 != null)
                        {
                            long seg_dist1 = edge.fpos - edge2.fpos;
                            if (seg_dist1 < 0)
                                seg_dist1 = -seg_dist1;

                            long seg_dist2 = seg.pos - seg2.pos;
                            if (seg_dist2 < 0)
                                seg_dist2 = -seg_dist2;

                            if (seg_dist2 < seg_dist1)
                                edge2 = seg2.edge;
                        }
                        else
                            edge2 = seg2.edge;

                        // Serif partners are marked AF_EDGE_SERIF so af_latin_compute_stem_width
                        // can treat them as serifs.
                        if (has_serifs)
                        {
                            edge.serif = edge2;
                            edge2.flags |= AF_EDGE_SERIF;
                        }
                        else
                            edge.link = edge2;
                    }

                    seg = seg.edge_next;
                } while (seg != edge.first);

                /* set the round edge's flag */
                edge.flags = 0;
                // Round wins ties but needs at least one round segment; 2 round and 2 straight
                // give a round edge.
                if (is_round > 0 && is_round >= is_straight)
                    edge.flags |= AF_EDGE_ROUND;

                /* an edge cannot be both a serif and a stem edge */
                if (edge.serif != null && edge.link != null)
                    edge.serif = null;
            }
            return error;
        }

        /// <summary>
        /// Moves the edges of one dimension onto the grid in passes: vertical edges tied to blue
        /// zones first, then stem pairs relative to an anchor, then the three-stem spacing rule for
        /// some horizontal cases, and last any serif or unpaired edges. AF_EDGE_DONE marks placed
        /// edges so no pass moves an edge twice.
        /// </summary>
        internal static void af_latin_hint_edges(AF_GlyphHints hints, AF_Dimension dim)
        {
            AF_AxisHints axis = hints.axis[(int)dim];

            RavenPtr<AF_Edge> edges = new RavenPtr<AF_Edge>(axis.edges, 0);
            RavenPtr<AF_Edge> edge_limit = new RavenPtr<AF_Edge>(edges, axis.num_edges);
            AF_Edge edge;
            AF_Edge anchor = null;
            int has_serifs = 0;

            /* we begin by aligning all stems relative to the blue zone
             * if needed -- that's only for horizontal edges
             */
            if (dim == AF_Dimension.AF_DIMENSION_VERT)
            {
                for (int i = 0; i < axis.num_edges; i++)
                {
                    edge = axis.edges[i];
                    if ((edge.flags & AF_EDGE_DONE) != 0)
                        continue;

                    AF_Width blue = edge.blue_edge;
                    AF_Edge edge1 = null, edge2 = null;
                    AF_Edge link = edge.link;

                    // The edge lies on a zone itself, or its stem partner does and the edge
                    // follows that partner at the fitted stem width.
                    if (blue != null)
                    {
                        edge1 = edge;
                    }
                    else if (link != null && link.blue_edge != null)
                    {
                        blue = link.blue_edge;
                        edge1 = link;
                        edge2 = edge;
                    }

                    if (edge1 != null)
                    {
                        edge1.pos = blue.fit;
                        edge1.flags |= AF_EDGE_DONE;

                        if (edge2 != null && edge2.blue_edge == null)
                        {
                            af_latin_align_linked_edge(hints, dim, edge1, edge2);
                            edge2.flags |= AF_EDGE_DONE;
                        }
                        // The first edge placed by a blue zone becomes the anchor, so later stems
                        // keep their original offset from it.
                        if (anchor == null)
                            anchor = edge;
                    }
                }
            }

            /* now we align all stem edges, trying to maintain the
             * relative order of stems in the glyph.
             */
            for (int i = 0; i < axis.num_edges; i++)
            {
                edge = axis.edges[i];
                if ((edge.flags & AF_EDGE_DONE) != 0)
                    continue;

                AF_Edge edge2 = edge.link;
                // Edges without a stem partner are counted and handled in the last pass.
                if (edge2 == null)
                {
                    has_serifs++;

                    continue;
                }

                /* check whether the edge is tied to a blue zone */
                if (edge2.blue_edge != null)
                {
                    // The partner is on a blue zone, so this edge keeps the fitted stem width from
                    // it.
                    af_latin_align_linked_edge(hints, dim, edge2, edge);
                    edge.flags |= AF_EDGE_DONE;
                }
                else if (anchor == null)
                    // this is the first active stem of the glyph; place it
                    // on the grid near its original position
                {
                    long org_len = edge2.opos - edge.opos;
                    long cur_len = af_latin_compute_stem_width(hints, dim, org_len, (AF_Edge_Flags)edge.flags, (AF_Edge_Flags)edge2.flags);

                    /* some stems require some kind of grid-fitting... */
                    {
                        long u_off, d_off;

                        // Narrow stems are centred on a half pixel so they cover whole pixels:
                        // with cur_len 50 and centre 100, round gives 128, the candidates are 96
                        // and 160, 96 is closer, and the edges land at 71 and 121. Stems over one
                        // pixel use 38 and 26 instead.
                        if (cur_len <= 64)
                            u_off = d_off = 32;
                        else
                        {
                            u_off = 38;
                            d_off = 26;
                        }

                        if (cur_len < 96)
                        {
                            long dist = edge.opos + (org_len >> 1);

                            long delta1;
                            long delta2;

                            long pos = FT_PIX_ROUND(dist);
                            delta1 = dist - (pos - u_off);
                            if (delta1 < 0)
                                delta1 = -delta1;

                            delta2 = dist - (pos + d_off);
                            if (delta2 < 0)
                                delta2 = -delta2;

                            pos = delta1 < delta2 ? pos - u_off : pos + d_off;

                            // cur_len / 2 truncates, so for odd widths edge2 sits cur_len above
                            // edge rather than centred.
                            edge.pos = pos - (cur_len / 2);
                            edge2.pos = edge.pos + cur_len;
                        }
                        else
                            edge.pos = FT_PIX_ROUND(edge.opos);
                    }

                    anchor = edge;
                    edge.flags |= AF_EDGE_DONE;

                    af_latin_align_linked_edge(hints, dim, edge, edge2);
                }
                else
                {
                    // position the stem relative to the anchor edge
                    long left = anchor.pos + (edge.opos - anchor.opos);
                    long right = edge2.opos - edge.opos;

                    long cur_len = af_latin_compute_stem_width(hints, dim, right, (AF_Edge_Flags)edge.flags, (AF_Edge_Flags)edge2.flags);

                    if ((edge2.flags & AF_EDGE_DONE) != 0)
                    {
                        // The partner is already placed, so this edge goes cur_len before it.
                        edge.pos = edge2.pos - cur_len;
                    }
                    else
                    {
                        // Snap the edge position to the pixel grid; narrow stems
                        // are centered, wider ones aligned to pixel boundaries.
                        if (cur_len < 96)
                        {
                            long center = left + (right >> 1);

                            long cur_pos1 = FT_PIX_ROUND(center);

                            long u_off, d_off, delta1, delta2;

                            if (cur_len <= 64)
                                u_off = d_off = 32;
                            else
                            {
                                u_off = 38;
                                d_off = 26;
                            }

                            delta1 = center - (cur_pos1 - u_off);
                            if (delta1 < 0)
                                delta1 = -delta1;

                            delta2 = center - (cur_pos1 + d_off);
                            if (delta2 < 0)
                                delta2 = -delta2;

                            if (delta1 < delta2)
                                cur_pos1 -= u_off;
                            else
                                cur_pos1 += d_off;

                            edge.pos = cur_pos1 - (cur_len / 2);
                            edge2.pos = cur_pos1 + (cur_len / 2);
                        }
                        else
                        {
                            long left1 = anchor.pos + (edge.opos - anchor.opos);
                            right = edge2.opos - edge.opos;
                            long center1 = left1 + (right >> 1);

                            cur_len = af_latin_compute_stem_width(hints, dim, right, (AF_Edge_Flags)edge.flags, (AF_Edge_Flags)edge2.flags);
                            // Wide stems: candidates are the left edge rounded to a pixel or the
                            // right edge rounded and the width subtracted; the one whose centre is
                            // closer to the original centre wins.
                            long cur_pos1 = FT_PIX_ROUND(left1);
                            /* These values are Manhattan distances */
                            var delta1 = cur_pos1 + (cur_len >> 1) - center1;
                            if (delta1 < 0)
                                delta1 = -delta1;
                            long cur_pos2 = FT_PIX_ROUND(left1 + right) - cur_len;
                            var delta2 = cur_pos2 + (cur_len >> 1) - center1;
                            if (delta2 < 0)
                                delta2 = -delta2;

                            edge.pos = delta1 < delta2 ? cur_pos1 : cur_pos2;
                            edge2.pos = edge.pos + cur_len;
                        }
                    }

                    edge.flags |= AF_EDGE_DONE;
                    edge2.flags |= AF_EDGE_DONE;

                    // Keeps edge order: an edge may not move before the edge preceding it in the
                    // array.
                    if (i > 0 && edge.pos < axis.edges[i - 1].pos)
                        edge.pos = axis.edges[i - 1].pos;
                }
            }

            // Number of edges in the array between the two pointers.
            var n_edges = edge_limit.offset - edges.offset;
            if (dim == AF_Dimension.AF_DIMENSION_HORZ && (n_edges == 6 || n_edges == 12))
            {
                AF_Edge edge1, edge2, edge3;

                // keep the three stems of glyphs like `m' evenly spaced
                if (n_edges == 6)
                {
                    edge1 = edges[0];
                    edge2 = edges[2];
                    edge3 = edges[4];
                }
                else
                {
                    edge1 = edges[1];
                    edge2 = edges[5];
                    edge3 = edges[9];
                }

                long dist1 = edge2.opos - edge1.opos;
                long dist2 = edge3.opos - edge2.opos;

                long span = dist1 - dist2;
                if (span < 0)
                    span = -span;

                // Only when the original gaps differ by under 8 font units; delta then makes
                // edge3's gap equal edge2's, e.g. edges at 64, 320 and 580 give delta 580 - 576 =
                // 4 and edge3 moves to 576, with its linked edge moved by the same amount.
                if (span < 8)
                {
                    long delta = edge3.pos - (2 * edge2.pos - edge1.pos);

                    edge3.pos -= delta;
                    if (edge3.link != null)
                        edge3.link.pos -= delta;

                    if (n_edges == 12)
                    {
                        // In the 12-edge case these two edges move with the third stem as well.
                        edges[8].pos -= delta;
                        edges[11].pos -= delta;
                    }

                    edge3.flags |= AF_EDGE_DONE;
                    if (edge3.link != null)
                        edge3.link.flags |= AF_EDGE_DONE;
                }
            }

            // finally, place the serif edges and any edges not yet aligned
            if (has_serifs != 0 || anchor == null)
            {
                for (int i = 0; i < axis.num_edges; i++)
                {
                    edge = axis.edges[i];
                    if ((edge.flags & AF_EDGE_DONE) != 0)
                        continue;

                    // 1000 is a sentinel; only an edge with a serif partner can get below 80.
                    long dist = 1000;
                    if (edge.serif != null)
                    {
                        dist = edge.serif.opos - edge.opos;
                        if (dist < 0)
                            dist = -dist;
                    }

                    // A serif within 80 units of its base keeps its original distance from it.
                    if (dist < 80)
                        af_latin_align_serif_edge(hints, edge.serif, edge);
                    else if (anchor == null)
                    {
                        // No anchor existed in any earlier pass, so this edge is rounded and
                        // anchors the rest.
                        edge.pos = FT_PIX_ROUND(edge.opos);
                        anchor = edge;
                    }
                    else
                    {
                        AF_Edge before = null;
                        AF_Edge after = null;

                        int j;
                        // Searches for the nearest placed edge on each side; the loops leave j or
                        // u outside the range when none is found.
                        for (j = i - 1; j >= 0; j--)
                        {
                            before = axis.edges[j];
                            if ((before.flags & AF_EDGE_DONE) != 0)
                                break;
                        }

                        int u;
                        for (u = i + 1; u < edge_limit.offset; u++)
                        {
                            after = axis.edges[u];
                            if ((after.flags & AF_EDGE_DONE) != 0)
                                break;
                        }

                        if (j >= 0 && j < i && u < edge_limit.offset && u > i)
                        {
                            if (after.opos == before.opos)
                                edge.pos = before.pos;
                            else
                                edge.pos = before.pos + FT_MulDiv(edge.opos - before.opos, after.pos - before.pos, after.opos - before.opos);
                        }
                        else
                            edge.pos = anchor.pos + ((edge.opos - anchor.opos + 16) & ~31);
                    }

                    edge.flags |= AF_EDGE_DONE;

                    // Clamps between the previous edge and the next edge if that one is already
                    // placed, keeping edge order.
                    if (i > 0 && edge.pos < axis.edges[i - 1].pos)
                        edge.pos = axis.edges[i - 1].pos;
                    if (i + 1 < edge_limit.offset &&
                        (axis.edges[i + 1].flags & AF_EDGE_DONE) != 0 && edge.pos > axis.edges[i + 1].pos)
                    {
                        edge.pos = axis.edges[i + 1].pos;
                    }
                }
            }
        }

        private static void af_latin_align_serif_edge(AF_GlyphHints hints, AF_Edge bbase, AF_Edge serif)
        {
            // The serif keeps its original distance from its base, only shifted with it.
            serif.pos = bbase.pos + (serif.opos - bbase.opos);
        }

        /// <summary>
        /// Places stem_edge at the fitted stem width from base_edge; the sign of the original
        /// distance carries through, so it works on either side.
        /// </summary>
        private static void af_latin_align_linked_edge(AF_GlyphHints hints, AF_Dimension dim, AF_Edge base_edge, AF_Edge stem_edge)
        {
            long dist = stem_edge.opos - base_edge.opos;

            long fitted_width = af_latin_compute_stem_width(hints, dim, dist, (AF_Edge_Flags)base_edge.flags, (AF_Edge_Flags)stem_edge.flags);
            stem_edge.pos = base_edge.pos + fitted_width;
        }

        /// <summary>
        /// Turns an original stem width in 26.6 into a hinted one for one dimension. Depending on
        /// the snapping flags it lightly quantizes, snaps to the standard width or rounds to whole
        /// pixels; the sign of the input is kept.
        /// </summary>
        private static long af_latin_compute_stem_width(AF_GlyphHints hints, AF_Dimension dim, long width, AF_Edge_Flags base_flags, AF_Edge_Flags stem_flags)
        {
            AF_LatinAxis axis = ((AF_LatinMetrics)hints.metrics).axis[(int)dim];
            long dist = width;
            int sign = 0;
            bool vertical = dim == AF_Dimension.AF_DIMENSION_VERT;
            bool force_lightweight = axis.extra_light;

            /* skip all this if we don't want snapping or super-light style */
            if ((hints.other_flags & AF_LATIN_HINTS_STEM_ADJUST) == 0 || force_lightweight)
                return width;

            // The computation below works on the magnitude; sign restores the direction at the
            // end.
            if (dist < 0)
            {
                dist = -dist;
                sign = 1;
            }

            // The smooth branch runs when this dimension's snap flag is off.
            if ((vertical && (hints.other_flags & AF_LATIN_HINTS_VERT_SNAP) == 0) ||
                (!vertical && (hints.other_flags & AF_LATIN_HINTS_HORZ_SNAP) == 0))
            {
                // smooth hinting process: very lightly quantize the stem width

                // leave the width of short vertical serifs alone
                if (!((stem_flags & AF_Edge_Flags.AF_EDGE_SERIF) != 0 && vertical) || dist >= 192)
                {
                    // Minimums: round stems under 80 become one pixel, straight stems under 56
                    // become 56.
                    if ((base_flags & AF_Edge_Flags.AF_EDGE_ROUND) != 0)
                    {
                        if (dist < 80)
                            dist = 64;
                    }
                    else if (dist < 56)
                        dist = 56;

                    if (axis.width_count > 0)
                    {
                        /*
                         *  Compare the stem distance to the value of widths[0]
                         *  and snap to it if they are close enough.
                         */
                        long delta = dist - axis.widths[0].cur;

                        if (delta < 0)
                            delta = -delta;

                        // Within 40 units of the standard width the stem takes that width, but at
                        // least 48.
                        if (delta < 40)
                        {
                            dist = axis.widths[0].cur;
                            if (dist < 48)
                                dist = 48;
                        }
                        else if (dist < 192)
                        {
                            // Under three pixels the fraction is quantized: 150 has fraction 22
                            // and becomes 128 + 10 = 138, while 170 has fraction 42 and becomes
                            // 128 + 54 = 182; fractions under 10 or from 54 are kept.
                            delta = dist & 63;
                            dist &= -64;

                            if (delta < 10)
                                dist = dist + delta;
                            else if (delta < 32)
                                dist = dist + 10;
                            else if (delta < 54)
                                dist = dist + 54;
                            else
                                dist = dist + delta;
                        }
                        else
                        {
                            // Three pixels or more round to the nearest pixel.
                            dist = (dist + 32) & -64;
                        }
                    }
                }
            }
            else
            {
                // strong hinting process: snap the stem width to integer pixels

                var org_dist = dist;
                // af_latin_snap_width receives all known widths and their count and returns the
                // distance to use from here.
                dist = af_latin_snap_width(axis.widths, (int)axis.width_count, dist);

                if (vertical)
                {
                    // grid-fit if necessary
                    if (dist >= 64)
                        dist = (dist + 16) & -64;
                    else
                        dist = 64;
                }
                else
                {
                    if ((hints.other_flags & AF_LATIN_HINTS_MONO) != 0)
                    {
                        // monochrome horizontal hinting: snap to full pixels
                        if (dist < 64)
                            dist = 64;
                        else
                            dist = (dist + 32) & -64;
                    }
                    else
                    {
                        // NOT monochrome horizontal hinting
                        // smooth hinting process: light quantization

                        if (dist < 48)
                            dist = (dist + 64) >> 1;

                        else if (dist < 128)
                        {
                            // Keep the original width if rounding would
                            // change it by a quarter pixel or more.

                            dist = (dist + 22) & -64;

                            var delta = dist - org_dist;
                            if (delta < 0)
                                delta = -delta;
                            if (delta >= 16)
                            {
                                dist = org_dist;
                                if (dist < 48)
                                    dist = (dist + 64) >> 1;
                            }
                        }
                        else /* round to full integers */
                            dist = (dist + 32) & -64;
                    }
                }
            }

            // Restores the sign so callers can pass distances running either way.
            if (sign != 0)
                dist = -dist;

            return dist;
        }
    }
}
