namespace Evneno.PDF
{

internal class TProfile_
{
    internal long X; /* current coordinate during sweep        */
    internal TProfile_ link; /* link to next profile (various purposes) */
    internal RavenPtr<long> offset; /* start of profile's data in render pool */
    internal byte flags; /* Bit 0-2:  drop-out mode       */
    /* Bit 3:  profile orientation    */
    /* Bit 4:  is top profile?        */
    internal long height; /* profile's height in scanlines */
    internal long start; /* profile's starting scanline   */
    internal byte countL;
    /* number of lines to step before this */
    /* profile becomes drawable            */
    internal TProfile_ next; /* next BAND_SIZE or over profile (generic      */
    /* pointer)                                     */
} ;
}
