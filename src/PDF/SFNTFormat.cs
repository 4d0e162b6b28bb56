/*
 * Declares a four-value state enum and two small structs holding font-table fields, all internal
 * to the assembly.
 */
using System;

namespace Evneno.PDF
{
    #region Enums

        /// <summary>
        /// Backed by Int32; Unknown_State is listed first, so it is the default value 0.
        /// </summary>
        internal enum TStates_ : Int32
        {
            Unknown_State,
            Ascending_State,
            Descending_State,
            Flat_State
        };

    #endregion

    #region Structs

        internal struct TT_GaspRange
        {
            internal UInt16 maxPPEM;
            internal UInt16 gaspFlag;
        };

        internal struct TT_Hdmx    /* Horizontal Device Metrics */
        {
            internal UInt16 version;
            internal Int16 num_records;
            internal TT_HdmxEntry records;
        };

    #endregion
}
