/*
 * Holds one decoded metadata field: its tag number, name, description and a value converted from
 * the raw TIFF data. SetValue takes an ExifManager.ExifField and picks a conversion by the field's
 * TIFF type. Scalar integer types keep only their first element. ASCII and some byte tags become
 * strings. Rational and undefined types go to HandleRational and HandleUndefined, which write
 * m_varValue themselves. The public properties are read-only views of these fields. The
 * constructor's defaults, "Unknown" and an empty string, stay when a field has no data to read.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Runtime.InteropServices;

namespace Evneno.Jpeg
{
	//#######################################################################
	/// <summary>
	/// Represents a single piece of image information.
	/// </summary>
	[ComVisible(true)]
	[
		ProgId("Evneno.JpegInfoItem")
	]
	public class JpegInfoItem
	{
		/// <summary>
		/// Holds a boxed number, a float or a string, depending on the TIFF type and tag handled in
		/// SetValue.
		/// </summary>
		internal object m_varValue;
		internal string m_bstrName;
		internal string m_bstrDescription;
		internal int m_nTag;
		internal JpegManager m_pManager;

		internal JpegInfoItem()
		{
			m_bstrName = "Unknown";
			m_varValue = "";
			m_nTag = 0;
		}

		//#######################################################################
		/// <summary>
		/// Initialises value, type and description of the specific TIFF field
		/// in the JpegInfoItem object.
		/// Internal TIFF data types are converted to .NET values.
		/// </summary>
		/// <param name="pField">
        /// Initialized object with the TIFF data.
		/// </param>
		/// <param name="Name">
		/// Name of the requested TIFF field (e.g. "Orientation").
		/// </param>
		/// <param name="Descr">
		/// normalised string which describes the TIFF field value
		/// </param>
		internal void SetValue(ExifManager.ExifField pField, string Name, string Descr)
		{
			m_nTag = (int)pField.m_nTag;
			string s = "";
			m_bstrName = Name;
			m_bstrDescription = Descr;

			switch (pField.m_nType)
			{
				case TiffFieldType.TIFF_BYTE:

					// An empty byte stream leaves the value at its previous content, which is the
					// constructor's empty string.
					if(pField.m_objStream.Length > 0)
					{
					m_varValue = pField.m_objStream[0];

					// For tags 40091 to 40099, the whole byte stream is read as a Unicode string,
					// replacing the single byte stored just above.
					if ( (m_nTag >= 40091) && (m_nTag <= 40099) )
					{
						s = pField.m_objStream.ToUnicodeString();

						m_varValue = s;
					}
					}

					break;


				case TiffFieldType.TIFF_SBYTE:
					if(pField.m_objStream.Length > 0)
					{
						// Casting through sbyte makes a raw byte of 0xFF read as -1 instead of
						// 255.
						m_varValue = (int)(sbyte) pField.m_objStream[0];
					}

					break;

				case TiffFieldType.TIFF_ASCII:

					// AppendToString appends onto s, which is still empty here, so s receives the
					// stream's text.
					pField.m_objStream.AppendToString(ref s);

					m_varValue = s;

					if ( (m_nTag >= 40091) && (m_nTag <= 40099) )
					{
						s = pField.m_objStream.ToUnicodeString();

						m_varValue = s;
					}

					break;

				case TiffFieldType.TIFF_SHORT:
				case TiffFieldType.TIFF_LONG:

		            // SHORT and LONG both read m_arrLongs; only the first element is kept, cast to
		            // int.
		            if(pField.m_arrLongs.Count > 0)
		            {
						m_varValue = (int)pField.m_arrLongs[0];
						break;
					}

		            break;

				case TiffFieldType.TIFF_RATIONAL:
				case TiffFieldType.TIFF_SRATIONAL:

					HandleRational(pField);
					
					break;

				case TiffFieldType.TIFF_SLONG:
		            if(pField.m_arrSLongs.Count > 0)
		            {

						m_varValue = pField.m_arrSLongs[0];

						break;
					}

		            break;

				case TiffFieldType.TIFF_SSHORT:

		            if(pField.m_arrSShorts.Count > 0)
		            {
						m_varValue = pField.m_arrSShorts[0];
						break;
					}

		            break;

				case TiffFieldType.TIFF_UNDEFINED:

					HandleUndefined(pField);

					break;
			}
		}

		//#######################################################################
		internal void HandleRational(ExifManager.ExifField pField)
		{
			int i;

    		// Fills matching numerator and denominator lists from the unsigned or the signed
    		// arrays, chosen by field type, before any formatting.
    		long cnt;
            List<double> vals = new List<double>();
            List<double> vals2 = new List<double>();

			// construct float arrays
            if (pField.m_nType == TiffFieldType.TIFF_RATIONAL)
            {
                cnt = pField.m_arrLongs.Count;

                for (i = 0; i < cnt; i++)
                {
					vals.Add( pField.m_arrLongs[i]);
					vals2.Add(pField.m_arrLongs2[i]);		
                }
            }
            else
            {
                cnt = pField.m_arrSLongs.Count;

                for (i = 0; i < cnt; i++)
                {
					vals.Add(pField.m_arrSLongs[i]);
					vals2.Add(pField.m_arrSLongs2[i]);
                }
            }

			if( cnt < 1 || cnt != vals2.Count)
				return;

    		string s;
			// A single rational becomes a float, so 72/1 gives 72.0; a zero denominator yields the
			// string "unknown" instead of dividing.
			if (vals.Count == 1)
			{
				if(vals2[0] == 0)
					m_varValue = "unknown";
				else
					m_varValue = (float)vals[0] / (float)vals2[0];
        		return;
      		}

			// GPS position and timestamp tags are joined with ":", other tags with a space; for
			// example 51/1, 30/1, 1/2 on a latitude tag gives "51:30:0.5".
			string sep = " ";
    		if (m_nTag == (int)TiffTags.TIFF_TAG_GPS_LATITUDE ||
        		m_nTag == (int)TiffTags.TIFF_TAG_GPS_LONGITUDE ||
        		m_nTag == (int)TiffTags.TIFF_TAG_GPS_DESTLATITUDE ||
        		m_nTag == (int)TiffTags.TIFF_TAG_GPS_DESTLONGITUDE ||
        		m_nTag == (int)TiffTags.TIFF_TAG_GPS_TIMESTAMP)
    			sep = ":";

			s = "";
    		// append all values with the separator as delimiter
			for( i=0; i<cnt; i++ )
			{
        		if( i != 0 )
          			s += sep;
                
				if(vals2[i] != 0)
				{
                	// Formatting to eight fixed decimals and then trimming zeros and the dot turns
                	// 3.0 into "3" and 0.5 into "0.5". InvariantCulture keeps the separator a '.',
                	// so the dot trim works in any locale.
                	string z = ((float)vals[i] / (float)vals2[i]).ToString("F8", CultureInfo.InvariantCulture);
                	s = s + z.TrimEnd(new char[]{'0'}).TrimEnd(new char[]{'.'});
				}
				else
					s = s + "unknown";
			}

			m_varValue = s;
		}
		//#######################################################################
		internal void HandleUndefined(ExifManager.ExifField pField)
		{
			string s = "";

	     	// The first tag group is copied as text. The second group is rendered as
	     	// space-separated two-digit hex bytes, e.g. 1, 2, 3, 0 gives "01 02 03 00", but only
	     	// for streams under 1000 bytes.
	     	switch ((int)pField.m_nTag)
			{
				case 36864:
				case 40960:
				case 50898:
				case 50899:
	        	pField.m_objStream.AppendToString(ref s);
				break;

			case 37121:
			case 37510:
			case 41728:
			case 41729:
			case 41730:
			case 50341:
				if(pField.m_objStream.Length < 1000)
				{
					StringBuilder sbStr = new StringBuilder();

					for( int ii=0; ii<pField.m_objStream.Length; ii++ )
					{
						if( ii != 0 )
							sbStr.Append(" ");

						sbStr.Append(string.Format("{0:X2}", pField.m_objStream[ii]));
					}
					s = sbStr.ToString();
				}
				break;
			}

			 // Assigned in every case, so any other tag, or an over-long stream, ends with an
			 // empty string value.
			 m_varValue = s;
		}

		public string Name
		{
			get{ return m_bstrName; }
		}

		public object Value
		{
			get{ return m_varValue; }
		}

		public int Tag
		{
			get{ return m_nTag; }
		}

		public string Description
		{
			get{ return m_bstrDescription; }
		}
	}
}
