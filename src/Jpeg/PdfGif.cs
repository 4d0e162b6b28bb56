namespace Evneno.Jpeg
{
/// <summary>
/// Reads a GIF file from m_pData: the little-endian readers, the logical screen, the global colour
/// table, the extensions and the LZW decoder. PdfGif2 parses the blocks into frames.
/// </summary>
internal abstract class PdfGif
{
    internal const int LZW_TABLE_SIZE = 4096;
    internal const int MAX_LZW_BITS = 12;

    internal JpegManager m_pManager;

    // The whole file and the read position in it
    internal byte[] m_pData;
    internal int m_nPos;

    // Logical screen
    internal int m_nWidth;
    internal int m_nHeight;
    internal bool m_bGlobalColorTableExists;
    internal int m_nBitsPerPixel;
    internal int m_nGlobalColorTableSize;
    internal int m_nBackgroundColor;
    internal byte[][] m_arrGCT = new byte[256][];

    // Packed byte of the last graphic control extension in bits 0-7, delay in 8-23, transparent index in 24-31
    internal uint m_nGraphicControlExtension;

    // LZW state: the image's data sub-blocks joined, and the bit position in them
    internal int m_input_code_size;
    internal byte[] m_arrCodeData;
    internal int m_nCodeBit;
    internal int m_code_size;
    internal int m_clear_code;
    internal int m_end_code;
    internal int m_limit_code;
    internal int m_max_code;
    internal int m_oldcode;
    internal int m_firstcode;
    internal bool m_first_time;
    internal ushort[] m_symbol_head = new ushort[LZW_TABLE_SIZE];
    internal byte[] m_symbol_tail = new byte[LZW_TABLE_SIZE];
    internal byte[] m_symbol_stack = new byte[LZW_TABLE_SIZE];
    internal int m_sp;

    internal PdfGif(JpegManager pManager)
    {
        m_pManager = pManager;
        for (int i = 0; i < m_arrGCT.Length; i++)
            m_arrGCT[i] = new byte[3];
    }

    public abstract void ParseImage(bool bGetImageData);

    internal abstract void ParseImageBlock();

    /// <summary>
    /// Colour as the rest of the code reads it: 0x00RRGGBB.
    /// </summary>
    internal static uint RGB(byte r, byte g, byte b)
    {
        return ((uint)r << 16) | ((uint)g << 8) | b;
    }

    internal byte ReadByte()
    {
        if (m_nPos >= m_pData.Length)
            AuxException.Throw("Unexpected end of GIF file.", JpegErrors._ERROR_GIF);
        return m_pData[m_nPos++];
    }

    internal ushort ReadShort()
    {
        int nLow = ReadByte();
        return (ushort)(nLow | (ReadByte() << 8));
    }

    internal uint ReadLong()
    {
        uint nLow = ReadShort();
        return nLow | ((uint)ReadShort() << 16);
    }

    /// <summary>
    /// Called after the 0x21 introducer. Keeps a graphic control extension in
    /// m_nGraphicControlExtension; every extension is consumed up to its block terminator.
    /// </summary>
    internal void DoExtension()
    {
        byte nLabel = ReadByte();
        if (nLabel == 0xF9)
        {
            int nSize = ReadByte();
            uint nPacked = ReadByte();
            uint nDelay = ReadShort();
            uint nTranspIndex = ReadByte();
            m_nPos += nSize - 4;
            m_nGraphicControlExtension = nPacked | (nDelay << 8) | (nTranspIndex << 24);
        }
        SkipDataBlocks();
    }

    /// <summary>
    /// Skips data sub-blocks up to and including the zero-length terminator.
    /// </summary>
    internal void SkipDataBlocks()
    {
        int nCount;
        while ((nCount = ReadByte()) != 0)
            m_nPos += nCount;
    }

    /// <summary>
    /// Joins the image's data sub-blocks (so the file is left after them) and starts the decoder.
    /// </summary>
    internal void InitLZWCode()
    {
        System.IO.MemoryStream pCodes = new System.IO.MemoryStream();
        int nCount;
        while ((nCount = ReadByte()) != 0)
        {
            if (m_nPos + nCount > m_pData.Length)
                AuxException.Throw("Unexpected end of GIF file.", JpegErrors._ERROR_GIF);
            pCodes.Write(m_pData, m_nPos, nCount);
            m_nPos += nCount;
        }
        m_arrCodeData = pCodes.ToArray();
        m_nCodeBit = 0;

        m_clear_code = 1 << m_input_code_size;
        m_end_code = m_clear_code + 1;
        m_first_time = true;
        ReInitLZW();
    }

    internal void ReInitLZW()
    {
        m_code_size = m_input_code_size + 1;
        m_limit_code = m_clear_code << 1;
        m_max_code = m_clear_code + 2;
        m_sp = 0;
    }

    /// <summary>
    /// The next code, m_code_size bits from the low bit up; the end code once the data runs out.
    /// </summary>
    internal int GetCode()
    {
        if (m_nCodeBit + m_code_size > m_arrCodeData.Length * 8)
            return m_end_code;
        int nCode = 0;
        for (int i = 0; i < m_code_size; i++, m_nCodeBit++)
        {
            if ((m_arrCodeData[m_nCodeBit >> 3] & (1 << (m_nCodeBit & 7))) != 0)
                nCode |= 1 << i;
        }
        return nCode;
    }

    /// <summary>
    /// The next pixel's palette index; 0 past the end of the data.
    /// </summary>
    internal int LZWReadByte()
    {
        int nCode;
        if (m_first_time)
        {
            m_first_time = false;
            nCode = m_clear_code;
        }
        else
        {
            if (m_sp > 0)
                return m_symbol_stack[--m_sp];
            nCode = GetCode();
        }

        if (nCode == m_clear_code)
        {
            ReInitLZW();
            do
            {
                nCode = GetCode();
            } while (nCode == m_clear_code);
            if (nCode > m_clear_code)
                nCode = 0;
            m_firstcode = m_oldcode = nCode;
            return nCode;
        }

        if (nCode == m_end_code)
            return 0;

        int nInCode = nCode;
        if (nCode >= m_max_code)
        {
            // The code being defined now: its string is the previous one plus its first byte
            if (nCode > m_max_code)
                nInCode = 0;
            m_symbol_stack[m_sp++] = (byte)m_firstcode;
            nCode = m_oldcode;
        }

        while (nCode >= m_clear_code && m_sp < LZW_TABLE_SIZE)
        {
            m_symbol_stack[m_sp++] = m_symbol_tail[nCode];
            nCode = m_symbol_head[nCode];
        }
        m_firstcode = nCode;

        if (m_max_code < LZW_TABLE_SIZE)
        {
            m_symbol_head[m_max_code] = (ushort)m_oldcode;
            m_symbol_tail[m_max_code] = (byte)m_firstcode;
            m_max_code++;
            if (m_max_code >= m_limit_code && m_code_size < MAX_LZW_BITS)
            {
                m_code_size++;
                m_limit_code <<= 1;
            }
        }
        m_oldcode = nInCode;
        return m_firstcode;
    }
}
}
