/*
 * Declares delegate signatures for callbacks that act on a T2_Hints object and for character-map
 * lookup and validation, so an implementation can be stored and invoked through one fixed
 * signature. Every hints delegate takes the hints object first; the mask and counter forms pass a
 * bit count beside a byte pointer, and the stems form passes a count beside a coordinate pointer.
 */
using System.Drawing.Text;

namespace Evneno.PDF {
    #region Delegates

        /// <summary>
        /// Apply and Close are the hints callbacks that return an int; Apply also receives the
        /// outline, globals and a render mode.
        /// </summary>
        internal delegate int T2_Hints_ApplyFunc(T2_Hints hints,
                                                   FT_Outline outline,
                                                   PSH_Globals globals,
                                                   FT_Render_Mode hint_mode);

        internal delegate int T2_Hints_CloseFunc(T2_Hints hints,
                                                   uint end_point);

        internal delegate void T2_Hints_CounterFunc(T2_Hints     hints,
                                                      uint                 bit_count,
                                                      RavenColorPtr bytes);

        internal delegate void T2_Hints_MaskFunc(T2_Hints hints,
                                                   uint end_point,
                                                   uint bit_count,
                                                   RavenColorPtr bytes);

        internal delegate void T2_Hints_OpenFunc(T2_Hints hints);

        internal delegate void T2_Hints_StemsFunc(T2_Hints hints,
                                    uint dimension,
                                    uint count,
                                    RavenPtr<long> coordinates);

        internal delegate int TT_CMap_Info_GetFunc(FT_CharMap charmap,
                                                     TT_CMapInfo cmap_info);

        internal delegate int TT_CMap_ValidateFunc(RavenColorPtr data, FT_Validator valid);

    #endregion
}
