/*
 * Color modes numbered 0 to 3, with ravenModeMono1 as zero.
 */
namespace Evneno.PDF
{
    internal enum RavenColorMode
    {
        ravenModeMono1 = 0,
        ravenModeMono8 = 1,
        ravenModeRGB8 = 2,
        ravenModeBGR8 = 3,
    }
}
