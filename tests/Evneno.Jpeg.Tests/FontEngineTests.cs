/*
 * Drives the font engine in FreeTypeClass through library setup and teardown with a custom memory
 * record, 16.16 fixed-point arithmetic, Type 1 private-dictionary and blend allocation,
 * binary-token bounds, header checks, cmap validation and embedded-bitmap range lookup. Private
 * helpers are reached by reflection. Parsers and streams are built by hand over ASCII byte
 * buffers, so each test decides exactly where the data ends. The cmap test swaps the static class
 * table and restores it in a finally block, so other tests still see the normal set.
 */
using System.Reflection;
using System.Text;
using Evneno.PDF;
using Xunit;

namespace Evneno.Jpeg.Tests
{
    public class FontEngineTests
    {
        [Fact]
        public void DefaultModulesAreRegisteredAndReleased()
        {
            // The free delegate records the block it is handed, so the end of the test can check
            // that the memory record itself was given back.
            object freed = null;
            FT_Memory memory = new FT_Memory();
            memory.free = (m, block) => freed = block;
            FT_Library library = null;

            // FT_New_Library fills library through the ref parameter and returns 0 on success.
            Assert.Equal(0, FreeTypeClass.FT_New_Library(memory, ref library));
            FreeTypeClass.FT_Add_Default_Modules(library);

            // Ten names, and num_modules must equal this count, so a new default module means
            // extending this list.
            string[] names = { "truetype", "sfnt", "autofitter", "smooth", "type1", "psaux", "psnames", "raster1", "cff", "pshinter" };
            foreach (string name in names)
                Assert.NotNull(FreeTypeClass.FT_Get_Module(library, name));
            Assert.Equal((uint)names.Length, library.num_modules);

            // Renderers are listed in registration order and the first one becomes current.
            Assert.Same(FreeTypeClass.FT_Get_Module(library, "smooth"), library.renderers.head.data);
            Assert.Same(FreeTypeClass.FT_Get_Module(library, "raster1"), library.renderers.tail.data);
            Assert.Same(library.renderers.head.data, library.cur_renderer);

            // Teardown must succeed and must pass the memory record to free, which the captured
            // value confirms.
            Assert.Equal(0, FreeTypeClass.FT_Done_FreeType(library));
            Assert.Same(memory, freed);
        }

        [Fact]
        public void FixedPointRoundsHalfAwayFromZero()
        {
            // 0x8000 is one half in 16.16, so 3 * 0.5 = 1.5 must become 2 and -1.5 must become -2:
            // rounding is symmetric about zero.
            Assert.Equal(2L, FreeTypeClass.FT_MulFix(3, 0x8000));
            Assert.Equal(-2L, FreeTypeClass.FT_MulFix(-3, 0x8000));
            // 1/2 gives 0x8000 exactly, and -1/3 is -21845.33 units, which rounds to -0x5555.
            Assert.Equal(0x8000L, FreeTypeClass.FT_DivFix(1, 2));
            Assert.Equal(-0x5555L, FreeTypeClass.FT_DivFix(-1, 3));
            // Dividing by zero saturates to the largest positive 32-bit value instead of throwing.
            Assert.Equal(0x7FFFFFFFL, FreeTypeClass.FT_DivFix(5, 0));
        }

        [Fact]
        public void BlueScaleIsKeptInFixedPointTimesAThousand()
        {
            PS_Private priv = new PS_Private();
            // 0.039625 * 1000 = 39.625, and 39.625 * 65536 = 2596864.
            priv.SetField("BlueScale", 0.039625, 0);
            Assert.Equal(2596864L, priv.blue_scale);
        }

        [Fact]
        public void MultipleMasterBlendHasDictionariesForEveryDesignAndIsReleased()
        {
            T1_Face face = new T1_Face();
            // t1_allocate_blend is private, so it is fetched by reflection; the loop below checks
            // one set of dictionaries for each of the 3 designs.
            MethodInfo allocate = typeof(FreeTypeClass).GetMethod("t1_allocate_blend", BindingFlags.NonPublic | BindingFlags.Static);
            Assert.Equal(0, (int)allocate.Invoke(null, new object[] { face, 3u, 2u }));
            PS_Blend blend = face.blend;
            // Indices 1 to 3 are checked, one per design.
            for (int n = 1; n <= 3; n++)
            {
                Assert.NotNull(blend.font_infos[n]);
                Assert.NotNull(blend.privates[n]);
                Assert.NotNull(blend.bboxes[n]);
            }
            // Each design gets its own private dictionary object, so changing one cannot alter
            // another.
            Assert.NotSame(blend.privates[2], blend.privates[3]);

            // Releasing the blend must also clear the face's reference to it.
            FreeTypeClass.T1_Done_Blend(face);
            Assert.Null(face.blend);
        }

        [Theory]
        [InlineData("3 RD abc ND", true)]
        [InlineData("99 RD abc ND", false)]
        public void BinaryDataMustFitBeforeTheLimit(string text, bool fits)
        {
            // The parser gets a no-op, the token skipper and the integer reader in its function
            // table, and every other slot is null, so read_binary_data can rely only on these.
            T1_Parser parser = new T1_Parser();
            parser.cursor = new RavenColorPtr(Encoding.ASCII.GetBytes(text));
            parser.limit = new RavenColorPtr(parser.cursor, text.Length);
            // Skips leading spaces, then one run of non-space bytes, and never moves past limit.
            PS_Parser_Funcs_void_parser skipToken = p =>
            {
                while (p.cursor.offset < p.limit.offset && p.cursor.ptr == ' ') p.cursor++;
                while (p.cursor.offset < p.limit.offset && p.cursor.ptr != ' ') p.cursor++;
            };
            // Reads the token text out of the original string between the start and end offsets,
            // for example "3" from "3 RD abc ND".
            PS_Parser_Funcs_long_parser toInt = p =>
            {
                int start = p.cursor.offset;
                skipToken(p);
                return long.Parse(text.Substring(start, p.cursor.offset - start));
            };
            parser.funcs = new PS_Parser_Funcs(null, null, p => { }, skipToken, toInt, null, null, null, null, null, null, null, null);

            // The second and third slots hold the by-reference results of the call.
            object[] args = { parser, 0L, null };
            MethodInfo read = typeof(FreeTypeClass).GetMethod("read_binary_data", BindingFlags.NonPublic | BindingFlags.Static);
            // With a count of 3 the bytes "abc" fit before limit; with 99 they would run past it,
            // so the call returns false and sets error 3. In both cases the cursor must stay
            // within the text.
            Assert.Equal(fits, (bool)read.Invoke(null, args));
            Assert.Equal(fits ? 0 : 3, parser.error);
            Assert.True(parser.cursor.offset <= text.Length);
        }

        [Fact]
        public void Type1HeaderCheckFailsOnAStreamShorterThanTheHeader()
        {
            // The tag is 14 bytes long. A matching stream gives 0 and a stream with a different
            // tag gives 2. A 10-byte stream, shorter than the tag, must fail instead of reading
            // past its end.
            Assert.Equal(0, FreeTypeClass.check_type1_format(MemoryStream("%!PS-AdobeFont-1.0: Test"), "%!PS-AdobeFont", 14));
            Assert.Equal(2, FreeTypeClass.check_type1_format(MemoryStream("%!FontType1-1.0: Test"), "%!PS-AdobeFont", 14));
            Assert.NotEqual(0, FreeTypeClass.check_type1_format(MemoryStream("%!PS-Adobe"), "%!PS-AdobeFont", 14));
        }

        private static FT_Stream MemoryStream(string text)
        {
            // size is taken from the text, so reads are bounded by exactly these bytes.
            return new FT_Stream { bbase = Encoding.ASCII.GetBytes(text), size = (ulong)text.Length };
        }

        [Fact]
        public void CmapSubtableThatFailsValidationIsNotRegistered()
        {
            // Two format 0 subtables: 3/1 at 20 with its full 262 bytes, 1/0 at 282 claiming 6.
            byte[] cmap = new byte[288];
            cmap[3] = 2;
            cmap[5] = 3; cmap[7] = 1; cmap[11] = 20;
            cmap[13] = 1; cmap[18] = 1; cmap[19] = 26;
            cmap[22] = 1; cmap[23] = 6;
            cmap[285] = 6;
            TT_Face face = new TT_Face { cmap_table = new RavenColorPtr(cmap), cmap_size = (ulong)cmap.Length };
            face.max_profile.numGlyphs = 1;

            // tt_cmap_classes is shared static state. It is replaced by one format 0 class
            // followed by a null entry, and restored in finally even if the build throws.
            TT_CMap_Class[] saved = FreeTypeClass.tt_cmap_classes;
            FreeTypeClass.tt_cmap_classes = new[] { new TT_CMap_Class(FreeTypeClass.tt_cmap_creator, null, null, null, null, null, null, null, null, null, 0, FreeTypeClass.tt_cmap0_validate, null), null };
            try
            {
                Assert.Equal(0, FreeTypeClass.tt_face_build_cmaps(face));
            }
            finally
            {
                FreeTypeClass.tt_cmap_classes = saved;
            }
            // Only the 3/1 subtable is kept; the short 1/0 one is dropped without failing the
            // whole build.
            Assert.Equal(1, face.num_charmaps);
            Assert.Equal(3, face.charmaps[0].platform_id);
        }

        [Fact]
        public void SbitRangeLookupHandsBackTheRangeAndFailsForAnAbsentGlyph()
        {
            // Format 5: glyphs 10 and 12 have images, 11 lies in the span but has none.
            TT_SBit_Range range = new TT_SBit_Range { first_glyph = 10, last_glyph = 12, index_format = 5, num_glyphs = 2, glyph_codes = new ushort[] { 10, 12 }, image_offset = 100, image_size = 8 };
            TT_SBit_Strike strike = new TT_SBit_Strike { start_glyph = 10, end_glyph = 12, num_ranges = 1, sbit_ranges = new[] { range } };
            TT_SBit_Range found = null;
            ulong offset = 0;

            // Glyph 12 is the second code in the range, so offset = image_offset + 1 * image_size
            // = 100 + 8 = 108.
            Assert.Equal(0, FreeTypeClass.find_sbit_range(12, strike, ref found, ref offset));
            Assert.Same(range, found);
            Assert.Equal(108UL, offset);

            // Glyph 11 lies between the first and last glyph but is absent from glyph_codes, so
            // the lookup returns 6 and clears both outputs.
            Assert.Equal(6, FreeTypeClass.find_sbit_range(11, strike, ref found, ref offset));
            Assert.Null(found);
            Assert.Equal(0UL, offset);
        }
    }
}
