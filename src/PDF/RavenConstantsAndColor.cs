/*
 * Holds rasterizer constants and a color value of three byte components, which can be read or
 * written by index or handed out as the raw array.
 */
namespace Evneno.PDF
{

    internal class RavenConstants
    {
        internal static int ravenAASize = 4;
        internal static byte ravenClipEO = 1;
    }

    internal class RavenColor
    {
        internal static int ravenMaxColorComps = 3;
        byte[] components = new byte[ ravenMaxColorComps ];

        internal byte this[ int i ]
        {
            get { return components[ i ]; }
            set { components[ i ] = value; }
        }

        internal byte[] getPtr() { return components; }
    }
}
