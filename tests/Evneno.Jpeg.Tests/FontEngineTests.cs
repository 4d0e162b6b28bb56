using Evneno.PDF;
using Xunit;

namespace Evneno.Jpeg.Tests
{
    public class FontEngineTests
    {
        [Fact]
        public void DefaultModulesAreRegisteredAndReleased()
        {
            object freed = null;
            FT_Memory memory = new FT_Memory();
            memory.free = (m, block) => freed = block;
            FT_Library library = null;

            Assert.Equal(0, FreeTypeClass.FT_New_Library(memory, ref library));
            FreeTypeClass.FT_Add_Default_Modules(library);

            string[] names = { "truetype", "sfnt", "autofitter", "smooth", "type1", "psaux", "psnames", "raster1", "cff", "pshinter" };
            foreach (string name in names)
                Assert.NotNull(FreeTypeClass.FT_Get_Module(library, name));
            Assert.Equal((uint)names.Length, library.num_modules);

            // Renderers are listed in registration order and the first one becomes current.
            Assert.Same(FreeTypeClass.FT_Get_Module(library, "smooth"), library.renderers.head.data);
            Assert.Same(FreeTypeClass.FT_Get_Module(library, "raster1"), library.renderers.tail.data);
            Assert.Same(library.renderers.head.data, library.cur_renderer);

            Assert.Equal(0, FreeTypeClass.FT_Done_FreeType(library));
            Assert.Same(memory, freed);
        }

        [Fact]
        public void FixedPointRoundsHalfAwayFromZero()
        {
            Assert.Equal(2L, FreeTypeClass.FT_MulFix(3, 0x8000));
            Assert.Equal(-2L, FreeTypeClass.FT_MulFix(-3, 0x8000));
            Assert.Equal(0x8000L, FreeTypeClass.FT_DivFix(1, 2));
            Assert.Equal(-0x5555L, FreeTypeClass.FT_DivFix(-1, 3));
            Assert.Equal(0x7FFFFFFFL, FreeTypeClass.FT_DivFix(5, 0));
        }
    }
}
