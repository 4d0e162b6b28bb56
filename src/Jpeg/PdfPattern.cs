/*
 * Base for patterns that keep an integer type, set once in the constructor, and make each subclass
 * implement copy.
 */
namespace Evneno.Jpeg {

    /**
     * Abstract base class for Pdf patterns.
     */

    internal abstract class PdfPattern {

        private int type;

        internal abstract PdfPattern copy();

        internal PdfPattern(int typeA) {

            type = typeA;

        }



        internal int getType() {

            return type;

        }

    }

}
