/*
 * Reads and edits the EXIF block of a JPEG image in place. Parse finds the marker stream, checks
 * the header and walks the main, Exif and GPS directories into a flat list of ExifField records.
 * Each record remembers where its count and value sit in the block. ModifyExifField maps a field
 * name to a tag and calls ReplaceExistingFieldValue, which either overwrites bytes inside the
 * marker stream or, for an absent tag, goes through AddNewFieldValue. AddNewFieldValue inserts a
 * 12-byte directory entry, shifts every affected offset by 12 and re-parses. Because edits go
 * straight into the stream, the field list must be rebuilt with Parse after each structural
 * change.
 */
namespace Evneno.Jpeg
{
	using System;
	using System.Text;
	using System.Collections.Generic;
	
	internal class ExifManager
	{
		/// <summary>
		/// One parsed directory entry: tag, type and count, plus the value decoded into the list
		/// that matches its type.
		/// </summary>
		internal class ExifField {
			internal TiffTags				m_nTag;
			internal TiffFieldType			m_nType;
			/// <summary>
			/// Number of values of type m_nType, not a byte count.
			/// </summary>
			internal uint					m_nCount;
			/// <summary>
			/// Offset of the value bytes, relative to the TIFF header: the entry's own 4-byte slot
			/// when the values fit in 4 bytes, otherwise the offset stored in that slot.
			/// </summary>
			internal uint					m_nValueOffset;
			/// <summary>
			/// Offset of the 4-byte count, relative to the TIFF header; the value slot follows at
			/// m_nCountOffset + 4.
			/// </summary>
			internal uint					m_nCountOffset;
			/// <summary>
			/// Holds SHORT and LONG values and RATIONAL numerators; m_arrLongs2 holds the RATIONAL
			/// denominators.
			/// </summary>
			internal List<uint> m_arrLongs = new List<uint>();
			internal List<uint> m_arrLongs2 = new List<uint>();
			internal List<short> m_arrSShorts = new List<short>();
			/// <summary>
			/// Holds SLONG values and SRATIONAL numerators; m_arrSLongs2 holds the SRATIONAL
			/// denominators.
			/// </summary>
			internal List<long> m_arrSLongs = new List<long>();
			internal List<long> m_arrSLongs2 = new List<long>();
			internal List<double> m_arrFloats = new List<double>();
			internal PdfStream m_objStream = new PdfStream();	// BYTE, SBYTE, ASCII and UNDEFINED values
		}
		
		/// <summary>
		/// Entries from every parsed directory in reading order: the main chain first, then Exif,
		/// then GPS, so LookupField returns the earliest match.
		/// </summary>
		internal List<ExifField> m_arrFields = new List<ExifField>();
		
		/// <summary>
		/// Set by ParseHeader; ReadShort, ReadLong, Swap and InjectValueSwap all consult it.
		/// </summary>
		internal bool				m_bBigEndian;
		/// <summary>
		/// Directory offsets relative to the TIFF header; zero means absent.
		/// </summary>
		internal int				m_nExifOffset;
		internal int				m_nGPSOffset;
		internal int				m_nMainIFDOffset;
		internal int				m_nInteropIFDOffset;
			
		internal JpegImage			m_pJpegImage;

		/// <summary>
		/// Read cursor relative to the TIFF header; the byte index in m_pExifMarker is m_nPtr +
		/// m_nOffset.
		/// </summary>
		internal int				m_nPtr;
		/// <summary>
		/// Zero while the identifier is read, then 6, the length of the identifier that precedes
		/// the TIFF header.
		/// </summary>
		internal int				m_nOffset;
		internal PdfStream			m_pExifMarker;
		
		internal ExifManager(JpegImage pImage) {
			m_bBigEndian = false;
			m_pJpegImage = pImage;
			m_pExifMarker = null;
		}
		
		~ExifManager() {
			ClearFields();
		}

		internal void ClearFields() {
			m_arrFields.Clear();
		}

		/// <summary>
		/// Swaps bytes only for big-endian blocks, e.g. 0x1234 becomes 0x3412; little-endian blocks
		/// pass through unchanged.
		/// </summary>
		internal void Swap(ref ushort n) {
			if (!m_bBigEndian) return ;
			ushort tmp = n;
			n = (ushort)((tmp << 8) + (tmp >> 8));
		}

		internal void Swap(ref short n) {
			if (!m_bBigEndian) return ;
			ushort tmp = (ushort)n;
			Swap(ref tmp);
			n = (short) tmp;
		}

		/// <summary>
		/// Reverses all four bytes by swapping each half and exchanging the halves: 0x11223344
		/// becomes 0x44332211.
		/// </summary>
		internal void Swap(ref uint n) {
			if (!m_bBigEndian) return ;
			ushort hi = (ushort)((n & 0xFFFF0000) >> 16);
			ushort lo = (ushort)(n & 0x0000FFFF);
			Swap(ref hi);
			Swap(ref lo);
			n = ((uint)lo << 16) + hi;
		}

		internal void Swap(ref int n) {
			if (!m_bBigEndian) return ;
			uint tmp = (uint)n;
			Swap(ref tmp);
			n = (int) tmp;
		}

		private void Throw(string szError) {
			AuxException.Throw(szError, JpegErrors._ERROR_EXIF);
		}
		
		//
		//	External functions, for clients
		//
		
		internal void Parse() {
			
			// Without a marker nothing is parsed and m_pExifMarker stays null, so the read and
			// write helpers below need a marker first.
			m_pExifMarker = FindExifMarker();
			if (m_pExifMarker == null) return ;

			// Reset pointers each time Parse() is called, to make sure the
			// values in the structure are updated from the current EXIF marker.
			// As modifications inside the EXIF marker are done by InjectValue() and
			// directly to the PdfStream (m_pExifMarker), it is necessary to reset the
			// pointers (and the field list) to stay in synch with the binary EXIF block inside the PdfStream.
			ClearFields();
			m_nPtr = 0;
			m_nOffset	= 0;
			m_nExifOffset		= 0;
			m_nGPSOffset		= 0;
			m_nMainIFDOffset	= 0;
			m_nInteropIFDOffset = 0;

			ParseHeader();
			ParseDirectories();
		}
		
		/// <summary>
		/// Copies nSize bytes at the cursor without moving it. Callers advance m_nPtr themselves,
		/// and ParseDirectory relies on that for byte-type values.
		/// </summary>
		internal void ReadBytes(byte[] pBuffer, int nSize) {
			if (m_nPtr + m_nOffset < 0 || m_nPtr + nSize + m_nOffset > m_pExifMarker.Length)
				Throw("Pointer out of range, reading binary info failed.");
			Array.Copy(m_pExifMarker.ToBytes(), m_nPtr + m_nOffset, pBuffer, 0, nSize);
		}
		
		private byte ReadByte() {
			byte[] tmp = new byte[1];
			ReadBytes(tmp , 1);
			++ m_nPtr;
			return tmp[0];
		}
		
		private ushort ReadShort() {
			byte[] tmp = new byte[2];
			ReadBytes(tmp , 2);
			m_nPtr += 2;
			// Assembles the value in the block's byte order, so bytes {0x01,0x02} read as 0x0102
			// when big-endian and 0x0201 when little-endian.
			if (m_bBigEndian)
				return (ushort)(((uint)tmp[0] << 8) + tmp[1]);
			return (ushort)(((uint)tmp[1] << 8) + tmp[0]);
		}
		
		private uint ReadLong() {
			byte[] tmp = new byte[4];
			ReadBytes(tmp, 4);
			m_nPtr += 4;
			if (m_bBigEndian)
				return (((uint)tmp[0] << 24) | ((uint)tmp[1] << 16) | ((uint)tmp[2] << 8) | tmp[3]);
			return (((uint)tmp[3] << 24) | ((uint)tmp[2] << 16) | ((uint)tmp[1] << 8) | tmp[0]);
		}
		
		/// <summary>
		/// Writes raw bytes at nFrom, relative to the TIFF header, with no byte-order change.
		/// </summary>
		private void InjectValue(int nFrom, byte[] pData, int nLen) {
		    if (nFrom + m_nOffset < 0 || nFrom + m_nOffset + nLen > m_pExifMarker.Length)	
                Throw("Pointer out of range in InjectValue, writing binary info failed.");
			for (int ii = 0; ii < nLen; ++ ii) 
				m_pExifMarker[nFrom + ii + m_nOffset] = pData[ii];
		}

		/// <summary>
		/// Writes pData as is for little-endian blocks and reversed for big-endian ones. The
		/// reversal treats pData as least significant byte first, as BitConverter produces on
		/// little-endian hosts: {0x34,0x12} lands as 0x12,0x34.
		/// </summary>
		private void InjectValueSwap(int nFrom, byte[] pData, int nLen) {
			if (nFrom + m_nOffset + nLen > m_pExifMarker.Length)	
                Throw("Pointer out of range in InjectValueSwap, writing binary info failed.");
			if (!m_bBigEndian) {
				InjectValue(nFrom, pData, nLen);
				return ;
			}	
			for (int ii = nLen - 1; ii >= 0; -- ii) 
				m_pExifMarker[nFrom + m_nOffset + ii] = pData[nLen - ii - 1];
		}

		private void ParseHeader() {
			byte[] szExif = new byte[6];
			// The six identifier bytes are read at the very start of the marker, before m_nOffset
			// is set.
			ReadBytes(szExif, 6);
			if (szExif[0] != 0x45 || szExif[1] != 0x78 || szExif[2] != 0x69 || szExif[3] != 0x66 || szExif[4] != 0x00 || szExif[5] != 0x00) 
				Throw("Invalid beginning of marker, \"Exif\\0\\0\" expected.");
			
			// From here every offset is relative to the byte after the identifier, where the TIFF
			// header starts.
			m_nOffset = 6;		
			// Both accepted byte-order marks read the same in either byte order, so reading them
			// before m_bBigEndian is known gives the right value.
			ushort n = ReadShort();
			if (n == 0x4d4d) m_bBigEndian = true;
			else if (n != 0x4949) Throw("Invalid TIFF header, 'II' or 'MM' expected.");

			if (ReadShort() != 42) Throw("Invalid TIFF magic number, 42 expected.");
			// The header's last field is the offset of the first directory, which becomes the
			// cursor for ParseDirectories.
			m_nPtr = (int)ReadLong();
			m_nMainIFDOffset = m_nPtr;
		}

		/// <summary>
		/// Parses the main chain first because it is what sets m_nExifOffset and m_nGPSOffset; the
		/// Exif and GPS directories are parsed only if those pointers were found.
		/// </summary>
		private void ParseDirectories() {
			ParseDirectory();
			if (m_nExifOffset != 0) {
				m_nPtr = m_nExifOffset;
				ParseDirectory();
			}
			if (m_nGPSOffset != 0) {
				m_nPtr = m_nGPSOffset;
				ParseDirectory();
			}
		}
		
		private void ParseDirectory() {

			// Records each directory start, so a next-directory pointer that loops back ends the
			// walk instead of repeating forever.
			HashSet<int> arrVisited = new HashSet<int>();

			do {
				arrVisited.Add(m_nPtr);

				// Each entry is 12 bytes: tag, type, count, then a 4-byte value or offset.
				ushort nFields = ReadShort();
				int nNextInArray;
				int nSkip = 0;
			
				for (int i = 0; i < nFields; i ++) {
					
					ExifField field = new ExifField();
						m_arrFields.Add(field);
					
					field.m_nTag = (TiffTags)ReadShort();
					field.m_nType = (TiffFieldType)ReadShort();
					field.m_nCount = ReadLong();

					// We store the pointer of the count field to be able to overwrite it later.
					field.m_nCountOffset = (uint)(m_nPtr - 4);
					
					// For an unknown type the value size cannot be computed, so the entry is
					// dropped and its 4-byte slot skipped.
					if (field.m_nType < TiffFieldType.TIFF_BYTE || field.m_nType > TiffFieldType.TIFF_DOUBLE) {
						m_arrFields.RemoveAt(m_arrFields.Count - 1);
						// This is sometimes too broad an assumption, but it usually leads to the
						// desired results.
						nSkip ++;
						// After more than ten unknown entries, the rest of this directory and its
						// chain are abandoned; the fields already added are kept.
						if (nSkip > 10) return ; // too many unknown fields
						m_nPtr += 4;	
						continue ;
					}
					
					// Values whose total size fits in 4 bytes sit in the entry itself: SHORT with
					// count 2 is 4 bytes and inline, while one RATIONAL is 8 bytes and stored
					// elsewhere. The long cast keeps a huge count from overflowing.
					if ((long)field.m_nCount * PdfTiff.sizeOfType[(int)field.m_nType] <= 4) {
						field.m_nValueOffset = (uint)m_nPtr;
						nNextInArray = m_nPtr + 4;
					} else {
						field.m_nValueOffset = ReadLong();
						// An offset past the end of the block drops the entry. The cursor has
						// already moved past the slot, so the loop continues with the next entry.
						if (field.m_nValueOffset > (uint)m_pExifMarker.Length) {
							m_arrFields.RemoveAt(m_arrFields.Count - 1);
							continue ;
						}	
						// Remembers where the next entry starts before jumping to the out-of-line
						// values.
						nNextInArray = m_nPtr;			
						m_nPtr = (int)field.m_nValueOffset;
					}
					
					switch(field.m_nType) {
					case TiffFieldType.TIFF_BYTE:
					case TiffFieldType.TIFF_SBYTE:
					case TiffFieldType.TIFF_ASCII:
					// Byte-sized types are copied whole into m_objStream without advancing the
					// cursor, which works because the cursor is reset to nNextInArray afterwards.
					case TiffFieldType.TIFF_UNDEFINED:	byte[] pBytes = new byte[field.m_nCount];
														ReadBytes(pBytes, pBytes.Length);
														field.m_objStream.Append(pBytes);
														break;
					case TiffFieldType.TIFF_SHORT:		for (int ii = 0; ii < field.m_nCount; ++ ii) 
															field.m_arrLongs.Add(ReadShort());
														break;
					case TiffFieldType.TIFF_LONG:		for (int ii = 0; ii < field.m_nCount; ++ ii)
															field.m_arrLongs.Add(ReadLong());
														break;						
					case TiffFieldType.TIFF_RATIONAL:	for (int ii = 0; ii < field.m_nCount; ++ ii) {
															field.m_arrLongs.Add(ReadLong());
															field.m_arrLongs2.Add(ReadLong());
															}
														break;
					case TiffFieldType.TIFF_SRATIONAL:	for (int ii = 0; ii < field.m_nCount; ++ ii) {
															field.m_arrSLongs.Add((int)ReadLong());
															field.m_arrSLongs2.Add((int)ReadLong());
															}
														break;
					case TiffFieldType.TIFF_SSHORT:		for (int ii = 0; ii < field.m_nCount; ++ ii) 
															field.m_arrSShorts.Add((short)ReadShort());
														break;
					case TiffFieldType.TIFF_SLONG:		for (int ii = 0; ii < field.m_nCount; ++ ii)
															field.m_arrSLongs.Add((int)ReadLong());
														break;					
					}
					// Returns to the next entry, whatever the value reading did to the cursor.
					m_nPtr = nNextInArray;			
					
					// Pointer tags are recorded for ParseDirectories; their first value is the
					// directory offset.
					if (field.m_nTag == TiffTags.TIFF_TAG_EXIF_IFD_PTR && field.m_arrLongs.Count > 0)
						m_nExifOffset = (int)field.m_arrLongs[0];

					if (field.m_nTag == TiffTags.TIFF_TAG_GPS_IFD_PTR && field.m_arrLongs.Count > 0)
						m_nGPSOffset = (int)field.m_arrLongs[0];

					if (field.m_nTag == TiffTags.TIFF_TAG_EXIF_INTEROP_IDF && field.m_arrLongs.Count > 0)
						m_nInteropIFDOffset = (int)field.m_arrLongs[0];
				}

				// The 4 bytes after the last entry link to the next directory in the chain; zero
				// ends it.
				m_nPtr = (int)ReadLong();
			
			} while (m_nPtr != 0 && !arrVisited.Contains(m_nPtr));
		
		}

		/// <summary>
		/// Returns the first unsigned value (SHORT, LONG or RATIONAL numerator) of the tag. It
		/// returns false when the tag is absent or has no such value, leaving pRes unchanged.
		/// </summary>
		internal bool Lookup(TiffTags nTag, ref uint pRes) {
			ExifField pField = LookupField(nTag);
			if (pField == null || pField.m_arrLongs.Count == 0) return false;
			pRes = pField.m_arrLongs[0];
			return true;
		}

		internal ExifField LookupField(TiffTags nTag) {
			foreach (ExifField curr in m_arrFields) 
				if (curr.m_nTag == nTag) 
					return curr;
			return null;
		}

		/// <summary>
		/// Case-insensitive match against the name table. An unknown name yields -1 cast to
		/// TiffTags, which ModifyExifField checks for.
		/// </summary>
		internal TiffTags LookupFieldName(string Name) {
			for (int ii = 0; ii < JpegInfo.EXIF_TAGS_COUNT; ++ ii) {
				if (String.Compare(Name, JpegInfo.m_arrExifMap[ii].m_wszName, true) == 0)
					return (TiffTags)JpegInfo.m_arrExifMap[ii].m_nTag;
			}
			return (TiffTags)(- 1);
		}
		
		// This function adjusts the offsets to the Raw data in the EXIF block
		// when the EXIF block size is expanded when additional EXIF fields are added.
		// nThreshold represents the start of the EXIF block where modification occured
		internal void TraverseAndAdjustOffsets(int nThreshold) {
			
			// Walks the raw bytes again rather than m_arrFields, because the entries have just
			// moved and the parsed offsets are stale.
			m_nPtr = m_nMainIFDOffset;
			TraverseDirectory(nThreshold);

			if (m_nExifOffset != 0) {
				m_nPtr = m_nExifOffset;
				TraverseDirectory(nThreshold);
			}
			if (m_nGPSOffset != 0) {
				m_nPtr = m_nGPSOffset;
				TraverseDirectory(nThreshold);
			}
		}
		
		/// <summary>
		/// Uses the same cycle guard as ParseDirectory. Each offset at or past nThreshold is raised
		/// by 12, the size of the one entry inserted there.
		/// </summary>
		internal void TraverseDirectory(int nThreshold) {
			
			HashSet<int> arrVisited = new HashSet<int>();
			uint nOffset;

			do {
				arrVisited.Add(m_nPtr);

				ushort nFields = ReadShort();
				for (int i = 0; i < nFields; i ++) {

					TiffTags nTag = (TiffTags)ReadShort();
					TiffFieldType nType = (TiffFieldType)ReadShort();
					uint nCount = ReadLong();
					// After this read, m_nPtr - 4 is the value slot, which is where an adjusted
					// offset is written back.
					uint nOffsetOrValue = ReadLong();
					
					// Adjust the pointers to the values - if any - and a single thumbnail or strip
					// offset, whose value points into the block
					if ((((int)nType < PdfTiff.sizeOfType.Length && (long)nCount * PdfTiff.sizeOfType[(int)nType] > 4) ||
						((nTag == (TiffTags)513 || nTag == TiffTags.TIFF_TAG_STRIPOFFSETS) && nType == TiffFieldType.TIFF_LONG && nCount == 1))
						&& nOffsetOrValue >= nThreshold) {
						// Example: with nThreshold 26, a RATIONAL value at 40 moves to 52, while
						// one at 20 stays.
						nOffsetOrValue += 12;
						InjectValueSwap(m_nPtr - 4, BitConverter.GetBytes(nOffsetOrValue), 4);
					}
					
					// Adjust the offsets for for EXIF/IFT/Interoperability areas
					if (nTag == TiffTags.TIFF_TAG_GPS_IFD_PTR || nTag == TiffTags.TIFF_TAG_EXIF_IFD_PTR ||
						nTag == TiffTags.TIFF_TAG_EXIF_INTEROP_IDF) {
						// A LONG pointer with count 1 fails the first test above, so it is shifted
						// only here, once.
						if (nOffsetOrValue >= nThreshold) {
							nOffsetOrValue += 12;
							InjectValueSwap(m_nPtr - 4, BitConverter.GetBytes(nOffsetOrValue), 4);
						}
						// Updating the stored offsets here means the later TraverseDirectory calls
						// in TraverseAndAdjustOffsets start at the shifted positions.
						if (nTag == TiffTags.TIFF_TAG_GPS_IFD_PTR)
							m_nGPSOffset = (int)nOffsetOrValue;
						else if (nTag == TiffTags.TIFF_TAG_EXIF_IFD_PTR)
							m_nExifOffset = (int)nOffsetOrValue;
						else
							m_nInteropIFDOffset = (int)nOffsetOrValue;
					}
				}
				
				nOffset = ReadLong();

				// Adjust 'Next ifd'
				if (nOffset > nThreshold) {
					// The next-directory pointer is raised by 12 when it lies past the insertion
					// point.
					nOffset += 12;
					InjectValueSwap(m_nPtr - 4, BitConverter.GetBytes(nOffset), 4);
				}

				if (nOffset != 0)
					m_nPtr = (int)nOffset;

			} while (nOffset != 0 && !arrVisited.Contains(m_nPtr));
		}

		/// <summary>
		/// Adds the entry to the main directory, or to the GPS directory for GPS tags, then calls
		/// ReplaceExistingFieldValue to write the value.
		/// </summary>
		private void AddNewFieldValue(TiffTags nTag, double fNewValue, string TextValue) {
			
			// make sure that TIFF_TAG_GPS_IFD_PTR exists !!!
			int nDir = m_nMainIFDOffset;
			// Tags 0 to 31 are placed in the GPS directory, which must exist first.
			if ((int)nTag >= 0 && (int)nTag <= 31 && nTag != TiffTags.TIFF_TAG_GPS_IFD_PTR) {
				if (LookupField(TiffTags.TIFF_TAG_GPS_IFD_PTR) == null) {
					// The new GPS directory is appended at the current end. The +12 accounts for
					// the pointer entry about to be inserted ahead of it, which moves the tail of
					// the block by 12.
					int nExifOffset = m_pExifMarker.Length - m_nOffset + 12;
					// Six zero bytes form an empty directory: a 2-byte entry count and a 4-byte
					// next pointer, both zero.
					m_pExifMarker.Append("\x0\x0\x0\x0\x0\x0");
					AddNewFieldValue(TiffTags.TIFF_TAG_GPS_IFD_PTR, (uint)nExifOffset, null);
					// Re-parses so m_nGPSOffset comes from the new pointer before it is used as
					// nDir.
					Parse();
				}
				nDir = m_nGPSOffset;
			}
			
			TiffFieldType nType = 0;
			int nCount = 1;
			
			PdfStream pText = new PdfStream();
			
			// The text gets a terminating zero, so pText.Length - 1 is the text length without it.
			if (TextValue != null) {
				pText.Append(TextValue);
				pText.AppendChar(0);
			}
			
			// Picks the type and count for the new entry from the tag; counts not set here stay 1.
			switch ((int)nTag) {
			case 0:
				nType = TiffFieldType.TIFF_BYTE;
				nCount = 4;
				break;
			case 1:
			case 3:
			case 19:
			case 21:
				nType = TiffFieldType.TIFF_ASCII;
				nCount = 2;
				break;
			case 2:
			case 4:
			case 7:
			case 20:
			case 22:
				nType = TiffFieldType.TIFF_RATIONAL;
				nCount = 3;
				break;
			case 5:
				nType = TiffFieldType.TIFF_BYTE;
				break;
			case 6:
			case 11:
			case 13:
			case 15:
			case 17:
			case 24:
			case 26:
			case 31:
			case 282:
			case 283:
			case 33434:
			case 33437:
			case 37122:
			case 37378:
			case 37381:
			case 37382:
			case 37386:
			case 37397:
			case 41486:
			case 41487:
			case 41493:
			case 41988:
			case 42240:
				nType = TiffFieldType.TIFF_RATIONAL;
				break;
			case 37377:
			case 37379:
			case 37380:
				nType = TiffFieldType.TIFF_SRATIONAL;
				break;
			case 30:
			case 258:
			case 259:
			case 262:
			case 263:
			case 264:
			case 265:
			case 266:
			case 274:
			case 277:
			case 284:
			case 296:
			case 4097:
			case 4098:
			case 18246:
			case 34850:
			case 37383:
			case 37384:
			case 37385:
			case 40961:
			case 40962:
			case 40963:
			case 41488:
			case 41495:
			case 41985:
			case 41986:
			case 41987:
			case 41989:
			case 41990:
			case 41991:
			case 41992:
			case 41993:
			case 41994:
			case 41996:
				nType = TiffFieldType.TIFF_SHORT;
				break;
			case 34858:
				nType = TiffFieldType.TIFF_SSHORT;
				break;
			case 8:
			case 9:
			case 10:
			case 12:
			case 14:
			case 16:
			case 18:
			case 23:
			case 25:
			case 29:
			case 269:
			case 270:
			case 271:
			case 272:
			case 305:
			case 306:
			case 315:
			case 316:
			case 4096:
			case 33432:
			case 34852:
			case 36867:
			case 36868:
			case 37520:
			case 37521:
			case 37522:
			case 40964:
			case 42016:
			case 42032:
			case 42033:
			case 42035:
			case 42036:
			case 42037:
				nType = TiffFieldType.TIFF_ASCII;
				// The ASCII length includes the terminator.
				nCount = pText.Length;
				break;
			case 254:
			case 256:
			case 257:
			case 278:
			case 279:
			case 34853:
				nType = TiffFieldType.TIFF_LONG;
				break;
			case 37510:	// maker note
				nType = TiffFieldType.TIFF_UNDEFINED;
				// An 8-byte prefix plus 2 bytes per character, the size ReplaceExistingFieldValue
				// produces with Encoding.Unicode.
				nCount = 8 + (pText.Length - 1)*2 ;
				break;
			case 27:
			case 28:
			case 41728:
			case 41729:
			case 41730:
			case 50898:
			case 50899:
				nType = TiffFieldType.TIFF_UNDEFINED;
				// These undefined-type values are stored without the terminator.
				nCount = pText.Length - 1;
				break;
			case 40091:
			case 40092:
			case 40093:
			case 40094:
			case 40095:
				nType = TiffFieldType.TIFF_ASCII;
				// Stored as UTF-16 without a terminator, so 2 bytes per character.
				nCount = (pText.Length - 1) * 2;
				break;
			default:
				Throw("This EXIF field cannot be added.");
				break;
			}

			int nUnused = 0;
			PdfStream pUnused = new PdfStream();

			// Values over 4 bytes get a reserved area at the end of the block. Its offset nUnused
			// is taken before the entry is inserted, then raised by 12 in TraverseAndAdjustOffsets
			// along with everything past the insertion point.
			if (nCount * PdfTiff.sizeOfType[(int)nType] > 4) {
				pUnused.Alloc(nCount * PdfTiff.sizeOfType[(int)nType]);
				pUnused.Fill(nCount * PdfTiff.sizeOfType[(int)nType]);
				nUnused = m_pExifMarker.Length - m_nOffset;
				m_pExifMarker.Append(pUnused);
			}
		
			m_nPtr = nDir;
			// Current entry count; the new entry goes after the last one, where the next-directory
			// pointer now sits.
			ushort nFields = ReadShort();

			PdfStream pEmpty = new PdfStream();
			pEmpty.Alloc(12);
			pEmpty.Fill(12);
			// Grows the stream by 12 so the bytes from nOffsetBack onward can be moved up by one
			// entry.
			m_pExifMarker.Append(pEmpty);
			
			// Absolute index of the end of the entry list. Example: nDir 8 with 3 entries and
			// m_nOffset 6 gives 8 + 2 + 36 + 6 = 52.
			int nOffsetBack = nDir + 2 + 12 * nFields + m_nOffset;

			// Copies backwards so each byte is moved before it is overwritten. The 12 bytes at
			// nOffsetBack keep their old contents until the writes below.
			for (int ii = m_pExifMarker.Length - 1; ii >= nOffsetBack; --ii)
				m_pExifMarker[ii] = m_pExifMarker[ii - 12];
		
			InjectValueSwap(nDir + 2 + 12 * nFields,  BitConverter.GetBytes((short)nTag), 2);
			InjectValueSwap(nDir + 2 + 12 * nFields + 2,  BitConverter.GetBytes((short)nType), 2);
			InjectValueSwap(nDir + 2 + 12 * nFields + 4, BitConverter.GetBytes(nCount), 4);
			// Only an out-of-line value gets its offset here; an inline slot is filled later by
			// ReplaceExistingFieldValue.
			if (nCount * PdfTiff.sizeOfType[(int)nType] > 4)
				InjectValueSwap(nDir + 2 + 12 * nFields + 8, BitConverter.GetBytes(nUnused) , 4);

			nFields ++;
			// The entry count is stored as 2 bytes at the directory start.
			InjectValueSwap(nDir, BitConverter.GetBytes(nFields) , 2);
			
			if (nTag == TiffTags.TIFF_TAG_GPS_IFD_PTR) {
				m_nGPSOffset = (int)fNewValue;
				// Zeroes the slot so the traversal and re-parse below do not follow leftover bytes
				// as a pointer; ReplaceExistingFieldValue writes the real offset at the end.
				InjectValueSwap(nDir + 2 + 12 * (nFields - 1) + 8, Encoding.UTF8.GetBytes("\x0\x0\x0\x0") , 4);
			}

			// The threshold is relative to the TIFF header: everything from the inserted entry
			// onward has moved 12 bytes.
			TraverseAndAdjustOffsets(nOffsetBack - m_nOffset);
			Parse();

			// The field exists after Parse, so this call writes the value instead of coming back
			// here.
			ReplaceExistingFieldValue(nTag, fNewValue, TextValue);
		}

		/// <summary>
		/// Writes the new value over an existing entry, adding the entry first when it is absent.
		/// </summary>
		internal void ReplaceExistingFieldValue(TiffTags nTag, double fNewValue, string TextValue) {

			ExifField pField = LookupField(nTag);

			if (pField == null) {
				AddNewFieldValue(nTag, fNewValue, TextValue);
				return ;
			}
		
			// Every integer form is a truncating cast of the same double; the switch below picks
			// the one that matches the field type.
			short nShortNewValue = (short)fNewValue;
			ushort uShortNewValue = (ushort)fNewValue;
			int nLongNewValue = (int)fNewValue;
			uint uLongNewValue = (uint)fNewValue;
			double[] fArrayLong = new double[3];
			int nSize = 1;
			fArrayLong[0] = fNewValue;
			byte[] nArray = new byte[4];
			nArray[0] = (byte)fNewValue;
			PdfStream pText = new PdfStream();

			switch (nTag) {
			case TiffTags.TIFF_TAG_GPS_LATITUDE:
			case TiffTags.TIFF_TAG_GPS_DESTLATITUDE:
			case TiffTags.TIFF_TAG_GPS_LONGITUDE:
			case TiffTags.TIFF_TAG_GPS_DESTLONGITUDE:
			case TiffTags.TIFF_TAG_GPS_TIMESTAMP:
				// Splits degrees or hours into three parts for three rationals. Example: 10.2575
				// gives 10, 15 and about 27.
				fArrayLong[0] = (int)fNewValue;
				fArrayLong[1] = (int)((fNewValue - fArrayLong[0]) * 60.0);
				fArrayLong[2] = (fNewValue - fArrayLong[0] - fArrayLong[1] / 60.0) * 3600.0;
				nSize = 3;
				break;
			}

			if (TextValue == null && (pField.m_nType == TiffFieldType.TIFF_ASCII || pField.m_nType == TiffFieldType.TIFF_UNDEFINED))
					Throw("A text value must be specified for this field.");
			
			// GPS version ID
			if (nTag == TiffTags.TIFF_TAG_GPS_VERSION_ID) {
				if (TextValue == null || TextValue.Length != 4)
					Throw("A 4-character text value must be specified for this field.");
				nSize = 4;
				nArray[0] = (byte)TextValue[0];
				nArray[1] = (byte)TextValue[1];
				nArray[2] = (byte)TextValue[2];
				nArray[3] = (byte)TextValue[3];
			}

			// A text value for a numeric field falls through to the numeric write below, which
			// uses fNewValue.
			if (TextValue != null) {

				if (pField.m_nType == TiffFieldType.TIFF_ASCII || pField.m_nType == TiffFieldType.TIFF_UNDEFINED) {
					
					pText.Append(TextValue);
					pText.AppendChar(0);

					// maker note
					if (nTag == (TiffTags)37510) {
						// Maker note bytes are rebuilt as a fixed prefix followed by the UTF-16
						// text.
						pText.Init();
						pText.Set("554E49434F444500");
						pText.Append(Encoding.Unicode.GetBytes(TextValue));
					}
					if (nTag == (TiffTags)41728 || nTag == (TiffTags)41729 || 
						nTag == (TiffTags)41730 || nTag == (TiffTags)27 || nTag == (TiffTags)28) {
						// Keeps all but the last byte, dropping the terminator.
						pText.Set(pText.ToBytes(), pText.Length - 1);
					}
					if ((int)nTag >= 40091 && (int)nTag <= 40099) {
						pText.Init();
						pText.Append(Encoding.Unicode.GetBytes(TextValue));
					}

					int nNewCount = pText.Length;
													
					// The count is rewritten first; the value or its offset follows in the next 4
					// bytes.
					InjectValueSwap((int)pField.m_nCountOffset, BitConverter.GetBytes(nNewCount) , 4);

					if (nNewCount <= 4) {
						// Short text goes straight into the entry's value slot.
						InjectValue((int)pField.m_nCountOffset + 4, pText.ToBytes(), nNewCount);
					} else {
						// Text longer than before no longer fits where the old value was, so it is
						// appended and the slot is pointed at it; the old bytes are left in place.
						if (nNewCount > pField.m_nCount) {
							// If the new text is longer than the old text,
							// append it to m_pExifMarker and refill the count
							// and offset fields with new values.
							uint nExifOffset = (uint)(m_pExifMarker.Length - m_nOffset);
							m_pExifMarker.Append(pText);
							InjectValueSwap((int)pField.m_nCountOffset + 4,  BitConverter.GetBytes(nExifOffset) , 4);
						} else {
							// The text is shorter than the previous, replace the previous one.
							InjectValue((int)pField.m_nValueOffset, pText.ToBytes() , nNewCount);
						}
					}
					// Text fields are done here; nothing below applies to them.
					return ;
				}
			}
			
			// A field type not handled here raises an error.
			switch(pField.m_nType) {
			case TiffFieldType.TIFF_BYTE:		
			// Writes nSize bytes: one from the truncated value, or four for the GPS version ID.
			case TiffFieldType.TIFF_SBYTE:		int nByteOffset = (int)pField.m_nValueOffset;
													for (int ii = 0; ii < nSize; ++ ii)
														InjectValue(nByteOffset ++, new byte[] {nArray[ii]}, 1);
													break;
			case TiffFieldType.TIFF_SHORT:		InjectValueSwap((int)pField.m_nValueOffset, BitConverter.GetBytes(uShortNewValue) , 2);
													break;
			case TiffFieldType.TIFF_LONG:		InjectValueSwap((int)pField.m_nValueOffset, BitConverter.GetBytes(uLongNewValue) , 4);	
													break;
			case TiffFieldType.TIFF_SSHORT:		InjectValueSwap((int)pField.m_nValueOffset, BitConverter.GetBytes(nShortNewValue) , 2);		
													break;
			case TiffFieldType.TIFF_SLONG:		InjectValueSwap((int)pField.m_nValueOffset,  BitConverter.GetBytes(nLongNewValue) , 4);		
													break;
			// Each rational is 8 bytes, numerator then denominator, so three-part GPS values fill
			// 24 consecutive bytes.
			case TiffFieldType.TIFF_RATIONAL:	int nNumerator, nDenominator;		
													int nOffset = (int)pField.m_nValueOffset;
													for (int ii = 0; ii < nSize; ++ ii) {
														// RealToFraction treats the 0.00001 tolerance as
														// relative to the value.
														RealToFraction(fArrayLong[ii], 0.00001, out nNumerator, out nDenominator);
														InjectValueSwap(nOffset,  BitConverter.GetBytes(nNumerator) , 4);
														InjectValueSwap(nOffset + 4,  BitConverter.GetBytes(nDenominator) , 4);
														nOffset += 8;
													}
													break;
			case TiffFieldType.TIFF_SRATIONAL:	int nNumeratorSR, nDenominatorSR;
													int nOffsetSR = (int)pField.m_nValueOffset;
													for (int ii = 0; ii < nSize; ++ ii) {
														RealToFraction(fArrayLong[ii], 0.00001, out nNumeratorSR, out nDenominatorSR);
														InjectValueSwap(nOffsetSR,  BitConverter.GetBytes(nNumeratorSR) , 4);
														InjectValueSwap(nOffsetSR + 4,  BitConverter.GetBytes(nDenominatorSR) , 4);
														nOffsetSR += 8;
													}break;
			default:
													Throw("This EXIF value cannot currently be changed.");
													break;
			}
		}

		//
		//	Internal functions
		//
		
		internal PdfStream FindExifMarker() {
			// The EXIF marker is the first stored marker whose first byte matches the first
			// identifier byte checked in ParseHeader.
			foreach(PdfStream pCurr in m_pJpegImage.m_arrMarkers)
				if (pCurr[0] == 0x45) return pCurr;
			return null;
		}
		
		internal void CreateEmptyExifBlock() {
			
			// Only one EXIF block is created; an existing one is left alone.
			if (FindExifMarker() != null) return ;

			PdfStream pNew = new PdfStream();
			// A fixed 20-byte block in the layout that ParseHeader checks.
			byte[]  szEmpty = new byte[] { 0x45, 0x78, 0x69, 0x66, 0x00, 0x00,
					0x4D, 0x4D, 0x00, 0x2A, 0x00, 0x00, 0x00, 0x08, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
			pNew.Append(szEmpty);
			m_pJpegImage.m_arrMarkers.Add(pNew);
			
			// Parses so the new block becomes m_pExifMarker before any field is added.
			Parse();
		}
		
		
		internal void ModifyExifField(string Name, double newValue, string Text) {
			
			// Parse first picks up an existing block; CreateEmptyExifBlock parses again only when
			// it has to add one.
			Parse();
			CreateEmptyExifBlock();
			
			TiffTags nTag = LookupFieldName(Name);
			if (nTag == (TiffTags)(- 1)) AuxException.Throw("Exif field name cannot be found.", JpegErrors._ERROR_INVALID_ARG);
			// Reference tags are derived from the sign of the coordinate or altitude, so they
			// cannot be set directly.
			if (nTag == TiffTags.TIFF_TAG_GPS_LATITUDE_REF || nTag == TiffTags.TIFF_TAG_GPS_DESTLATITUDE_REF || 
				nTag == TiffTags.TIFF_TAG_GPS_LONGITUDE_REF || nTag == TiffTags.TIFF_TAG_GPS_DESTLONGITUDE_REF || 
				nTag == TiffTags.TIFF_TAG_GPS_ALTITUDE_REF ) 
				AuxException.Throw("This reference tag cannot be set directly.", JpegErrors._ERROR_INVALID_ARG);

			try {
				if (nTag == TiffTags.TIFF_TAG_GPS_LATITUDE || 
				nTag == TiffTags.TIFF_TAG_GPS_DESTLATITUDE || 
				nTag == TiffTags.TIFF_TAG_GPS_LONGITUDE || 
				nTag == TiffTags.TIFF_TAG_GPS_DESTLONGITUDE) {
					// The sign goes into the reference tag and the magnitude into the coordinate;
					// e.g. -33.5 for latitude writes "S" and 33.5.
					bool bSouthOrWest = newValue < 0.0f;
					newValue = Math.Abs(newValue);
					TiffTags nRefTag;
					string newtext;
					if ( nTag == TiffTags.TIFF_TAG_GPS_LATITUDE || 
					nTag == TiffTags.TIFF_TAG_GPS_DESTLATITUDE) {
						newtext = bSouthOrWest ? "S" : "N";
						nRefTag = (nTag == TiffTags.TIFF_TAG_GPS_LATITUDE ? TiffTags.TIFF_TAG_GPS_LATITUDE_REF : TiffTags.TIFF_TAG_GPS_DESTLATITUDE_REF);
					} else {
						newtext = bSouthOrWest ? "W" : "E";
						nRefTag = (nTag == TiffTags.TIFF_TAG_GPS_LONGITUDE ? TiffTags.TIFF_TAG_GPS_LONGITUDE_REF : TiffTags.TIFF_TAG_GPS_DESTLONGITUDE_REF);
					}
					ReplaceExistingFieldValue(nRefTag, 0.0, newtext);
				}
				if (nTag == TiffTags.TIFF_TAG_GPS_ALTITUDE ) {
					// A negative altitude sets the reference to 1 and stores the absolute value;
					// e.g. -12 gives 1 and 12.
					int nNewAltRef = (newValue < 0.0f) ? 1 : 0;
					newValue = Math.Abs(newValue);
					ReplaceExistingFieldValue(TiffTags.TIFF_TAG_GPS_ALTITUDE_REF, nNewAltRef, null);
				}
			
				ReplaceExistingFieldValue(nTag, newValue, Text);
			} catch (AuxException e) {
				// Errors from the writes are re-raised with the EXIF error code. The name checks
				// above run outside the try and keep the invalid-argument code.
				Throw(e.Message);
			}
		}

		/// <summary>
		/// Finds a fraction top/bottom within a relative error of value, by a mediant search on the
		/// fractional part between 0/1 and 1/1.
		/// </summary>
		private void RealToFraction(double value, double error, out int top, out int bottom) {
			int sign = (value > 0.0) ? 1 : ((value == 0.0) ? 0 : -1);
			if (sign == -1) value = Math.Abs(value);
			// Scales the tolerance by the value, so 0.00001 means a relative error.
			if (sign != 0) error *= value;
			int n = (int) Math.Floor(value);
			value -= n;
			// A fractional part within tolerance of 0 or 1 gives a whole number over 1; zero input
			// ends here as 0/1.
			if (value < error) {
				top = sign * n;
				bottom = 1;
				return ;
			}
			if (1 - error < value) {
				top = sign * (n + 1);
				bottom = 1;
				return ;
			}
		
			int lower_n = 0;
			int lower_d = 1;
			int upper_n = 1;
			int upper_d = 1;
			// Each mediant of the bounds narrows the interval until one falls within tolerance.
			// Example 2.75: 1/2 and 2/3 become lower bounds, then 3/4 fits, giving 11/4.
			while(true){
				int middle_n = lower_n + upper_n;
				int middle_d = lower_d + upper_d;
				/* While not within error */
				if(middle_d * (value + error) < middle_n){
					upper_n = middle_n;
					upper_d = middle_d;
				} else if(middle_n < (value - error) * middle_d) {
					lower_n = middle_n;
					lower_d = middle_d;
				} else {
					/* We have it! */
					top = (n * middle_d + middle_n) * sign;
					bottom = middle_d;
					return ;
				}
			}
		}
	}
}
