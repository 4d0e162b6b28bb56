using System;

namespace Evneno.Jpeg
{
  /// <summary>
  /// This class implements the CRC-32 calculations 
  /// needed in PNG chunk writing. CRC 32 is a standard 
  /// checksum calculating on the PNG data chuncks. 
  /// This checksum is used to insure that the decoded 
  /// data is the same as the encoded data.
  /// </summary>
  internal class PdfPngCrc
  {
    // CRC stuff

    /// <summary>
    /// CRC internal register 
    /// </summary>
    internal UInt32 m_nCrcRegister;

    /// <summary>
    /// A cached CRC table
    /// </summary>
    internal UInt32[] m_CrcTable = new UInt32[256];

    /// <summary>
    /// The table is built per instance, so each new object repeats the 256 x 8 step setup.
    /// </summary>
    internal PdfPngCrc()
    {
      // Make CRC table
      for ( int nIndex = 0; nIndex < 256; nIndex++ )
      {
        m_CrcTable[nIndex] = (UInt32)nIndex;
        for ( int nSubIndex = 0; nSubIndex < 8; nSubIndex++ )
        {
          // Reflected CRC-32 with polynomial 0xEDB88320, as PNG requires; entry 1 becomes
          // 0x77073096.
          if ( (m_CrcTable[nIndex] & 1) == 0 ) // is lsb 0?
            m_CrcTable[nIndex] = m_CrcTable[nIndex] >> 1; // shift out the 0
          else // lsb is 1
            m_CrcTable[nIndex] = 
              (UInt32)(0xEDB88320UL ^ (m_CrcTable[nIndex] >> 1));
        }
      }
    }

    internal UInt32 Crc(
      byte[] pData,
      int nOffset,
      int Size
      )
    {
      // Start a new CRC
      m_nCrcRegister = 0xFFFFFFFFU;
      for ( int nIndex = 0; nIndex < Size; nIndex++ )
        CrcByte( pData[nIndex + nOffset] );
      // Register starts all ones and is inverted at the end; an empty range (Size 0) returns 0.
      return ~m_nCrcRegister;
    }

    internal void CrcByte(byte data)
    {
      UInt32 temp1 = (m_nCrcRegister ^ data) & 0xFFU;
      m_nCrcRegister = m_CrcTable[temp1] ^ (m_nCrcRegister >> 8 & 0xFFFFFFU);
    }

    internal UInt32 Calculate(PdfStream obj, int Size)
    {
      // Checks the last Size bytes of the stream, so Size must not exceed obj.Length.
      return Crc(obj.ToBytes(), obj.Length - Size, Size);
    }
  }
}
