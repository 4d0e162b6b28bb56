namespace Evneno.PDF
{
    internal class AF_FaceGlobals
    {
        /// <summary>
        /// There are exactly five fixed slots, so a metrics index must stay in 0..4.
        /// </summary>
        internal AF_ScriptMetrics[] metrics = new AF_ScriptMetrics[5];

        internal FT_Face face;
        internal long glyph_count; /* same as face->num_glyphs */
        /// <summary>
        /// Holds one byte per glyph, so its length is expected to match glyph_count.
        /// </summary>
        internal byte[] glyph_scripts;
    } ;

    internal class AF_Point
    {
        internal ushort flags;   /* point flags used by hinter     */
        internal sbyte in_dir, out_dir; /* direction of incoming and outgoing */
        internal long ox, oy;  /* original, scaled position        */
        internal short fx, fy; /* original, unscaled position      */
        internal long x, y;  /* current position                 */
        internal long u, v;  /* current (x,y) or (y,x) depending */
        /* on context                       */
        /* the two latter fields are        */
        /* used for the current direction   */
        internal AF_Point next, prev;  /* next/previous point in contour   */
    }



    internal class AF_Segment
    {
        internal byte flags;   /* edge/segment flags for this segment */
        internal sbyte dir;     /* segment direction */
        internal short pos;     /* position of segment */
        internal short min_coord, max_coord; /* min./max. coordinates */
        internal short height;  /* segment height */
        internal AF_Edge edge;    /* the segment's parent edge */
        internal AF_Segment edge_next, /* link to next segment in parent edge */

        link,       /* (stem) link segment        */
        serif;      /* primary segment for serifs */
        internal long num_linked; /* number of linked segments */
        internal long score; /* used during stem matching */
        internal long len; /* used during stem matching */
        internal AF_Point first; /* first point in edge segment */
        internal AF_Point last; /* last point in edge segment */
        internal AF_Point contour; /* contour top point */

        /// <summary>
        /// This is a shallow copy. The edge, the links and the point references are shared with the
        /// source, not cloned, so a later change through either segment's references shows up in
        /// both.
        /// </summary>
        internal void CopyFrom(AF_Segment s)
        {
            this.flags = s.flags;
            this.dir = s.dir;
            this.pos = s.pos;
            this.min_coord = s.min_coord;
            this.max_coord = s.max_coord;
            this.height = s.height;
            this.edge = s.edge;
            this.edge_next = s.edge_next;
            this.link = s.link;
            this.serif = s.serif;
            this.num_linked = s.num_linked;
            this.score = s.score;
            this.len = s.len;
            this.first = s.first;
            this.last = s.last;
            this.contour = s.contour;
        }
    }


    internal class AF_Edge
    {
        internal short fpos;    /* original, unscaled position (in font units) */
        internal long opos;    /* position in original, unscaled outline */
        internal long pos;     /* position in hinted outline (in 1/64th pixels) */
        internal byte flags;   /* edge flags */
        internal sbyte dir;     /* edge direction */
        internal long scale;   /* used to speed up interpolation between edges */
        internal AF_Width blue_edge; /* non-null if this is a blue edge */
        internal AF_Edge link;    /* link edge */
        internal AF_Edge serif;   /* primary edge for serifs */
        internal short num_linked; /* number of linked edges */
        internal int score;     /* used during stem matching */
        internal AF_Segment first; /* first segment in edge */
        internal AF_Segment last; /* last segment in edge */

        /// <summary>
        /// This is a shallow copy. The link, serif, blue_edge and segment references end up
        /// pointing at the same objects as the source edge.
        /// </summary>
        internal void CopyFrom(AF_Edge e)
        {
            this.fpos = e.fpos;
            this.opos = e.opos;
            this.pos = e.pos;
            this.flags = e.flags;
            this.dir = e.dir;
            this.scale = e.scale;
            this.blue_edge = e.blue_edge;
            this.link = e.link;
            this.serif = e.serif;
            this.num_linked = e.num_linked;
            this.score = e.score;
            this.first = e.first;
            this.last = e.last;
        }

        /// <summary>
        /// Resets every field, including the references to null, so an edge taken from a reused
        /// array holds nothing from its previous use.
        /// </summary>
        internal void Zero()
        {
            this.fpos = 0;
            this.opos = 0;
            this.pos = 0;
            this.flags = 0;
            this.dir = 0;
            this.scale = 0;
            this.blue_edge = null;
            this.link = null;
            this.serif = null;
            this.num_linked = 0;
            this.score = 0;

            this.first = null;
            this.last = null;

        }
    }



    internal class AF_AxisHints
    {
        /// <summary>
        /// Only the first num_segments entries of the array are in use; max_segments is the
        /// allocated length, so num_segments must never exceed it.
        /// </summary>
        internal int num_segments;  /* number of used segments    */
        internal int max_segments;  /* number of allocated segments */
        internal AF_Segment[] segments; /* segments array            */
        internal int mid_segments;  /* new in freetype-2.4.5:
                            number of segments that
                            delimits left and right
                            edge, used for interpolation */

        internal int num_edges;     /* number of used edges          */
        internal int max_edges;     /* number of allocated edges     */
        internal AF_Edge[] edges;        /* edges array                   */
        internal AF_Direction major_dir;



    }




    internal class AF_GlyphHints
    {
        internal FT_Memory memory;

        /* scaling values used to convert font units to 26.6 pixels */

        internal long x_scale;
        internal long x_delta;

        internal long y_scale;
        internal long y_delta;

        internal long edge_distance_threshold;


        internal int max_points;
        internal int num_points;

        internal int max_contours;
        internal int num_contours;

        /// <summary>
        /// The contours array holds one entry per contour, up to max_contours; num_contours counts
        /// the entries in use.
        /// </summary>
        internal RavenPtr<AF_Point>[] contours;

        internal RavenPtr<AF_Point> points = new RavenPtr<AF_Point>();


        /// <summary>
        /// This always has two entries, filled in by the constructor, so axis[0] and axis[1] are
        /// never null after construction.
        /// </summary>
        internal AF_AxisHints[] axis = new AF_AxisHints[2];


        internal uint scaler_flags; /* copy of scaler flags        */
        internal uint other_flags;  /* free for client use         */

        /* used to compute stem darkening amount */
        internal AF_ScriptMetrics metrics;

        /* used to exchange outline points with dummy hinter */
        internal long xmin_delta;
        internal long xmax_delta;


        /// <summary>
        /// Allocating both axes here lets callers index axis[0] and axis[1] without a null check.
        /// </summary>
        internal AF_GlyphHints()
        {
            axis[0] = new AF_AxisHints();
            axis[1] = new AF_AxisHints();
        }


    }



    internal class AF_LatinBlue
    {
        internal uint flags;
        internal AF_Width rref = new AF_Width();
        internal AF_Width shoot = new AF_Width();
    }

    internal class AF_LatinAxis
    {
        internal long scale;
        internal long delta;

        internal uint width_count; /* number of used widths      */
        /// <summary>
        /// The fixed length is AF_LATIN_MAX_WIDTHS (16), so width_count must stay within 0..16.
        /// </summary>
        internal AF_Width[] widths = new AF_Width[FT_Constants.AF_LATIN_MAX_WIDTHS]; /* widths array   */

        internal long edge_distance_threshold; /* used for filtering    */
        /* stem darkening */
        internal long standard_width;
        internal bool extra_light;

        internal bool control_overshoot;

        internal uint blue_count;
        /// <summary>
        /// There are six fixed blue slots, so blue_count must stay within 0..6.
        /// </summary>
        internal AF_LatinBlue[] blues =
            new AF_LatinBlue[6];

        /* used to speed up */
        /* latin_compute_stem_width */
        internal long org_scale;
        internal long org_delta;

        /// <summary>
        /// Filling every slot up front means widths[i] and blues[i] are never null for any index in
        /// range.
        /// </summary>
        internal AF_LatinAxis()
        {
            for (int i = 0; i < widths.Length; i++)
            {
                widths[i] = new AF_Width();
            }
            for (int i = 0; i < blues.Length; i++)
            {
                blues[i] = new AF_LatinBlue();
            }
        }

    }

    internal class AF_LatinMetrics : AF_ScriptMetrics
    {
        internal uint units_per_em;

        /// <summary>
        /// Two axes, both created by the constructor below, so neither entry is null.
        /// </summary>
        internal AF_LatinAxis[] axis = new AF_LatinAxis[2];

        internal AF_LatinMetrics()
        {
            for (int i = 0; i < axis.Length; i++)
            {
                axis[i] = new AF_LatinAxis();
            }

        }

    }



    internal class AF_Loader
    {
        internal FT_Face face;
        internal AF_FaceGlobals globals;

        internal FT_GlyphLoader gloader;

        /// <summary>
        /// The hints object is created together with the loader and belongs to that loader
        /// instance.
        /// </summary>
        internal AF_GlyphHints hints = new AF_GlyphHints();
        internal AF_ScriptMetrics metrics;

        internal bool transformed;
        internal FT_Matrix trans_matrix;

        internal FT_Vector trans_delta;
        /// <summary>
        /// pp1 and pp2 are allocated here, so they start non-null for every new loader.
        /// </summary>
        internal FT_Vector pp1 = new FT_Vector();
        internal FT_Vector pp2 = new FT_Vector();

    }




}
