/*
 * Holds plain data types nested in FreeTypeClass that carry coordinate ranges, point arrays and
 * orientation codes, plus a delegate type that turns a name entry into a string.
 */
namespace Evneno.PDF
{
	internal partial class FreeTypeClass
	{
		internal class TBand
		{
			internal long min, max;
		}

		internal class IUP_Worker
		{
			internal RavenPtr<FT_Vector> orgs;  /* original coordinates             */
			internal RavenPtr<FT_Vector> curs;  /* current coordinates              */
			internal RavenPtr<FT_Vector> orus;  /* original (integer) coordinates   */
			internal uint max_points;  /* maximum points in zone           */
		}

		internal enum FT_Orientation
		{
			FT_ORIENTATION_TRUETYPE = 0,
			FT_ORIENTATION_POSTSCRIPT = 1,
			FT_ORIENTATION_FILL_RIGHT = FT_ORIENTATION_TRUETYPE,
			FT_ORIENTATION_FILL_LEFT = FT_ORIENTATION_POSTSCRIPT,
			/// <summary>
			/// Gets 2, one past the value of the alias just before it.
			/// </summary>
			FT_ORIENTATION_NONE
		} ;

		internal delegate string TT_NameEntry_ConvertFunc(TT_NameEntry entry, FT_Memory memory);
	}
}
