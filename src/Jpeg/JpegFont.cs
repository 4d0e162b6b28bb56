using System.Runtime.InteropServices;

namespace Evneno.Jpeg
{
	//#######################################################################
	/// <summary>
	/// Provides font settings for drawing text on the image.
	/// </summary>
	[ComVisible(true)]
	[
		ProgId("Evneno.JpegFont")
	]
	public class JpegFont
	{
		/// <summary>
		/// Holds no state of its own; all settings live on the owning image.
		/// </summary>
		internal JpegImage m_pJpegImage;

		internal JpegFont(JpegImage pImage)
		{
			m_pJpegImage = pImage;
		}

		//#######################################################################
		/// <summary>
		/// Rotation of the font
		/// </summary>
		public float Rotation
		{
			get{ return m_pJpegImage.m_fRotation; }
			set{ m_pJpegImage.m_fRotation = value;}
		}

		//#######################################################################
		/// <summary>
		/// Size of the font
		/// </summary>
		public float Size
		{
			get{ return m_pJpegImage.m_fFontSize; }
			set{ m_pJpegImage.m_fFontSize = value;}
		}

		//#######################################################################
		/// <summary>
		/// Font color
		/// </summary>
		public uint Color
		{
			get{ return m_pJpegImage.m_nFontColor; }
			set{ m_pJpegImage.m_nFontColor = value;}
		}

		//#######################################################################
		/// <summary>
		/// Width of the font
		/// </summary>
		public int Width
		{
			get{ return m_pJpegImage.m_nFontWidth; }
			set{ m_pJpegImage.m_nFontWidth = value;}
		}

		//#######################################################################
	

		// Text alignment
		// 0: left, 1: right, 2: center, 3: justified

		public int Align
		{
			get{ return m_pJpegImage.m_nFontAlign; }
			set
			{
				// Unlike the opacity setters, an out-of-range alignment throws instead of being
				// clamped.
				if (value < 0 || value > 3)
					AuxException.Throw("Valid values for Alignment are: 0 (left), 1 (right), 2 (center) and 3 (justified).",
						JpegErrors._ERROR_INVALID_ARG);

				m_pJpegImage.m_nFontAlign = value;
			}
		}

		//#######################################################################
		/// <summary>
		/// Spacing between letters
		/// </summary>
		public float Spacing
		{
			get{ return m_pJpegImage.m_fFontSpacing; }
			set{ m_pJpegImage.m_fFontSpacing = value;}
		}

		//#######################################################################
		/// <summary>
		/// Indicates whether the text is underlined
		/// </summary>
		public bool Underlined
		{
			get{ return m_pJpegImage.m_bFontUnderlined; }
			set{ m_pJpegImage.m_bFontUnderlined = value;}
		}

		//#######################################################################
		/// <summary>
		/// Opacity of the font: between 0.0 and 1.0
		/// </summary>
		public float Opacity
		{
			get{ return m_pJpegImage.m_fFontOpacity; }
			set
			{ 
				// Clamped to the 0 to 1 range instead of throwing.
				m_pJpegImage.m_fFontOpacity = value;

				if(m_pJpegImage.m_fFontOpacity < 0)
					m_pJpegImage.m_fFontOpacity = 0;
				else if(m_pJpegImage.m_fFontOpacity > 1.0f)
					m_pJpegImage.m_fFontOpacity = 1.0f;
			}
		}

	/// <summary>
	/// Reshapes Arabic only when the text holds a character in U+0600 to U+06FF; Hebrew-only text
	/// is passed through unshaped. Null input returns an empty string.
	/// </summary>
	public string ConvertArabic( string Text, bool Reverse )
	{
		if (Text == null) 
			return "";

		string str;

		int length = Text.Length;

		bool bArabic = false;

		arabic_level level = arabic_level.ar_standard;

		for (int i = 0; i < length; i++)
		{
			if (Text[i] >= 0x600 && Text[i] <= 0x6FF) // Arabic range
			{
				bArabic = true;
				break;
			}
		}

		if (bArabic)
		{
			// Sized at twice the input length, since reshaping can change the length;
			// arabic_reshape returns the count to use through length.
			char [] shaped = new char[2 * length];

			PdfArabic Arabic = new PdfArabic();
			Arabic.arabic_reshape(ref length, Text.ToCharArray(), shaped, level);
			str = new string(shaped, 0, length);
		}
		else
			str = Text;

		// Reordering runs after shaping, so it works on the shaped characters.
		if( Reverse )
			ReverseHebrewArabic( ref str );

		return str;
	}


	//#######################################################################
	// see if the next set of characters contain Hebrew/Arabic chars and
	// terminates there (then it is there direction)

	private bool IsNextHebrewAr( ref string Text, int nLen, int i )
	{
		bool ret = false;
		int j = i;

		// Skips spaces from i to the first non-space character.
		for(; j < nLen && Text[j] == ' '; j++)
			;

		// When only spaces remain, the direction follows the character before i.
		if( j >= nLen )
		{
			// we are here if rest of Text has only spaces

			if( i != 0 && IsHebrewAr( Text[i-1]) )
				ret = true;
			else
				ret = false;
		}
		else
		{
			// check if following char is Hebrew another way return ret as is
			if( IsHebrewAr( Text[j] ) )
				ret = true;
		}

		return ret;
	}

	//#######################################################################
	// reverse Hebrew text

	private void ReverseHebrewArabic( ref string Text )
	{
		// Each branch writes from the end of the buffer backwards, so a run of Hebrew or Arabic
		// lands in reverse order.
		char[] strDst = Text.ToString().ToCharArray();
		int nLen = Text.Length;
			
		// nothing to do 
		if( nLen == 0 )
			return;
			
		// current direction
		IsHebrewAr( Text[0] );
			
		int nDstPtr = nLen - 1;
		int nSrcPtr = 0;

		while(nSrcPtr < nLen)
		{
			char c = Text[nSrcPtr];

			// Parentheses are mirrored because their meaning flips when the text direction is
			// reversed.
			if( c == ')' || c== '(' )	// swap parentesies
			{
				strDst[nDstPtr--] = (c == '(' ? ')' : '(');
				nSrcPtr++;
			}
			else if( c == ' ' )	// space
			{
				strDst[nDstPtr--] = c;
				nSrcPtr++;
			}
			else if(IsHebrewAr( c ))	// Hebrew range
			{
				strDst[nDstPtr--] = c;
				nSrcPtr++;
			}
			else if( IsNeutralChar(c) )	// neutral chars are copied as is
			{
				strDst[nDstPtr--] = c;
				nSrcPtr++;
			}
			else	// not hebrew and not symbolic character
			{
				int nCurSrcPos = nSrcPtr;
				// Starts one before the run, so after the loop it points at the last character of
				// the run.
				int nCurDstPos = nSrcPtr - 1;

				// Collects a run of other characters, but stops before neutrals or spaces that
				// lead into Hebrew or Arabic, so trailing punctuation stays with the next
				// right-to-left part.
				while(nSrcPtr < nLen && !IsHebrewAr(c))
				{
					// we got such set of characters:
					//	"to the matter of anti-Semitism., ..."
					// the dot should not be appended to the end of Hebrew
					// we need to do it only in case Hebrew appears after the
					// set of symbolic characters

					if( IsNeutralChar(c) || c == ' ' )
					{
						// check if following characters are Hebrew, break the
						// "for" loop if yes. in this case they belong to other
						// direction
						if( IsNextHebrewAr(ref Text, nLen, nSrcPtr) )
							break;
					}

					// otherwise append them to the end
					nCurDstPos++;
					nSrcPtr++;

					if( nSrcPtr < nLen )
						c = Text[nSrcPtr];
				}

				// copy characters in left to right order
				for( int i=nCurDstPos; i>=nCurSrcPos; i-- )
					strDst[nDstPtr--] = Text[i];
			}
		}

		Text = new string(strDst);
	}
	//#######################################################################
	// return true if the char is Hebrew or Arabic char

	private static bool IsHebrewAr( char c )
	{
		// Covers Hebrew, Arabic, and the Arabic presentation forms produced by reshaping.
		return ((c >= 0x590 && c <= 0x5FF) || 
				(c >= 0x600 && c <= 0x6FF) ||
				(c >= 0xFB50 && c <= 0xFDFF) ||
				(c >= 0xFE70 && c <= 0xFEFF));
					
	}
	//#######################################################################
	// return true if the char is symbolic, i.e. neutral directionwise

	private static bool IsNeutralChar( char c )
	{
		string str = ",.;:'\"/?\\{}[]|+=-_^%&$#@!~\r\n";

		for( int i=0; i<str.Length; i++ )
			if( c == str[i] )
				return true;

		return false;
	}
	}
}
