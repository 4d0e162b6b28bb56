namespace Evneno.Jpeg
{
	//#######################################################################
	/// <summary>
	/// Arabic shaping: turns Arabic letters into their presentation forms
	/// (Arabic Presentation Forms-B, U+FE70 to U+FEFF) by how they join their neighbours.
	/// </summary>
	internal class PdfArabic
	{
		// Joining type of each letter U+0621..U+064A:
		// 'U' non-joining, 'R' joins the preceding letter only, 'D' joins both sides.
		private const string m_strJoining = "URRRRDRDRDDDDDRRRRDDDDDDDDDDDDDDDDDDDDDRRD";

		// Isolated form of each letter U+0621..U+064A; the final, initial and medial forms follow it
		// in that order. 0: the letter has no presentation forms and is written as is.
		private static readonly ushort[] m_arrForms =
		{
			0xFE80, 0xFE81, 0xFE83, 0xFE85, 0xFE87, 0xFE89, 0xFE8D, 0xFE8F,	// 0621..0628
			0xFE93, 0xFE95, 0xFE99, 0xFE9D, 0xFEA1, 0xFEA5, 0xFEA9, 0xFEAB,	// 0629..0630
			0xFEAD, 0xFEAF, 0xFEB1, 0xFEB5, 0xFEB9, 0xFEBD, 0xFEC1, 0xFEC5,	// 0631..0638
			0xFEC9, 0xFECD, 0, 0, 0, 0, 0, 0,								// 0639..0640
			0xFED1, 0xFED5, 0xFED9, 0xFEDD, 0xFEE1, 0xFEE5, 0xFEE9, 0xFEED,	// 0641..0648
			0xFEEF, 0xFEF1													// 0649..064A
		};

		internal PdfArabic()
		{
		}

		//#######################################################################
		// joining type of c: 'U', 'R', 'D', or 'T' for a transparent mark (harakat)

		private static char Joining( char c )
		{
			if( c >= 0x621 && c <= 0x64A )
				return m_strJoining[c - 0x621];

			if( (c >= 0x64B && c <= 0x65F) || c == 0x670 )
				return 'T';

			return 'U';
		}

		//#######################################################################
		// joining type of the nearest letter from i in direction step, skipping transparent marks

		private static char Neighbour( char[] src, int length, int i, int step )
		{
			for( i += step; i >= 0 && i < length; i += step )
			{
				char t = Joining( src[i] );
				if( t != 'T' )
					return t;
			}

			return 'U';
		}

		//#######################################################################
		/// <summary>
		/// Writes src[0..length) to dst, each Arabic letter in the presentation form its
		/// neighbours ask for when level holds ar_standard; length comes back as the number of
		/// characters written.
		/// </summary>
		internal void arabic_reshape( ref int length, char[] src, char[] dst, arabic_level level )
		{
			for( int i = 0; i < length; i++ )
			{
				char c = src[i];
				dst[i] = c;

				if( (level & arabic_level.ar_standard) == 0 || c < 0x621 || c > 0x64A || m_arrForms[c - 0x621] == 0 )
					continue;

				char t = Joining( c );
				bool bPrev = t != 'U' && Neighbour( src, length, i, -1 ) == 'D';
				bool bNext = t == 'D' && Neighbour( src, length, i, 1 ) != 'U';

				// 0 isolated, 1 final, 2 initial, 3 medial
				int nForm = bPrev ? (bNext ? 3 : 1) : (bNext ? 2 : 0);
				dst[i] = (char)(m_arrForms[c - 0x621] + nForm);
			}
		}
	}
}
