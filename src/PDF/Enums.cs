namespace Evneno.PDF
{
    /// <summary>
    /// Each value is the index of an axis, so it can select per-axis data directly.
    /// </summary>
    enum AF_Dimension {
        AF_DIMENSION_HORZ = 0,  /* x coordinates,            */
        AF_DIMENSION_VERT = 1,  /* y coordinates,            */
        /// <summary>
        /// Equals 2, the number of dimensions, so a loop runs over both axes.
        /// </summary>
        AF_DIMENSION_MAX        /* do not remove, used as a */
                                /*           loop limit     */
    };

    enum AF_Direction {
        /// <summary>
        /// 4 is outside the ±1/±2 range, so it never matches any direction or its negation.
        /// </summary>
        AF_DIR_NONE = 4,
        /// <summary>
        /// Opposite directions are negations of each other, so flipping a direction is a sign
        /// change.
        /// </summary>
        AF_DIR_RIGHT = 1,
        AF_DIR_LEFT = -1,
        AF_DIR_UP = 2,
        AF_DIR_DOWN = -2
    };

    enum AF_Edge_Flags {
        AF_EDGE_NORMAL = 0,
        AF_EDGE_ROUND = 1 << 0,
        AF_EDGE_SERIF = 1 << 1,
        AF_EDGE_DONE = 1 << 2
    };

    enum AF_Flags {
        AF_FLAG_NONE = 0,
        
        /* point type flags used to specify spline point flags = flags & 3  */
        AF_FLAG_CONIC = 1,
        AF_FLAG_CUBIC = 2,
        /// <summary>
        /// Equals 3, covering both point-type bits, so a nonzero flags &amp; AF_FLAG_CONTROL means
        /// either spline type.
        /// </summary>
        AF_FLAG_CONTROL = AF_FLAG_CUBIC | AF_FLAG_CONIC,

        AF_FLAG_EXTREMA_X = 1 << 2,  /* point is horizontal extremum */
        AF_FLAG_EXTREMA_Y = 1 << 3,  /* point is vertical extremum   */

        AF_FLAG_ROUND_X = 1 << 4,   /* point is near x coords grid line  */
        AF_FLAG_ROUND_Y = 1 << 5,   /* point is near y coords grid line  */

        AF_FLAG_TOUCH_X = 1 << 6,   /* point has been touched on x coords */
        AF_FLAG_TOUCH_Y = 1 << 7,   /* point has been touched on y coords */

        /* these flags are only defined for "latin" hints,   */
        /* they by default indicate weak interpolation       */
        AF_FLAG_WEAK_INTERPOLATION = 1 << 8,

        /* this flag is only defined for "cjk" hints.   */
        /* it is set during the flat segment detection  */
        /* process.                                     */
        AF_FLAG_INFLECTION = 1 << 9
    };

    enum AF_Latin_Blue_Enum {
        AF_LATIN_BLUE_CAPITAL_TOP,
        AF_LATIN_BLUE_CAPITAL_BOTTOM,
        AF_LATIN_BLUE_SMALL_F_TOP,
        AF_LATIN_BLUE_SMALL_TOP,
        AF_LATIN_BLUE_SMALL_BOTTOM,
        
        AF_LATIN_BLUE_SMALL_MINOR,
        /// <summary>
        /// Equals 6, the number of zones above, so it serves as a count or loop limit.
        /// </summary>
        AF_LATIN_BLUE_MAX
    };

    enum AF_Latin_Blue_Flags {
        AF_LATIN_BLUE_ACTIVE = 1 << 0,
        AF_LATIN_BLUE_TOP = 1 << 1,
        AF_LATIN_BLUE_ADJUSTMENT = 1 << 2,
        /// <summary>
        /// 5 is not a power of two, so it is no flag bit of its own; numerically it equals ACTIVE |
        /// ADJUSTMENT.
        /// </summary>
        AF_LATIN_BLUE_FLAG_MAX = 5
    };
}
