using System;

namespace Evneno.PDF
{
    #region Enums

        internal enum TT_CodeRange_Tag : Int32
        {
            /// <summary>
            /// None means no program is running, so no instruction can be fetched.
            /// </summary>
            tt_coderange_none,      /* no current code range        */
            tt_coderange_font,      /* code range in font program    */
            tt_coderange_cvt,       /* code range in cvt program    */
            tt_coderange_glyph      /* code range in glyph program    */
        };

    #endregion
}
