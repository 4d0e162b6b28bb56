using System;
using System.Text;

namespace Evneno.Jpeg
{
    /// <summary>
    /// A growable byte buffer; strings go in one byte a character.
    /// </summary>
    internal class PdfStream
    {
        private byte[] m_pData = new byte[256];
        private int m_nLength;

        internal PdfStream()
        {
        }

        internal int Length
        {
            get { return m_nLength; }
        }

        internal byte this[int index]
        {
            get { return m_pData[index]; }
            set { m_pData[index] = value; }
        }

        internal byte[] ToBytes()
        {
            byte[] res = new byte[m_nLength];
            Array.Copy(m_pData, res, m_nLength);
            return res;
        }

        /// <summary>
        /// Makes room for nSize more bytes without changing the length.
        /// </summary>
        internal void Alloc(int nSize)
        {
            if (m_nLength + nSize <= m_pData.Length)
                return;
            byte[] pNew = new byte[Math.Max(m_pData.Length * 2, m_nLength + nSize)];
            Array.Copy(m_pData, pNew, m_nLength);
            m_pData = pNew;
        }

        /// <summary>
        /// Appends nSize zero bytes.
        /// </summary>
        internal void Fill(int nSize)
        {
            Alloc(nSize);
            Array.Clear(m_pData, m_nLength, nSize);
            m_nLength += nSize;
        }

        internal void Init()
        {
            m_nLength = 0;
        }

        internal void Append(byte[] pData)
        {
            Append(pData, 0, pData.Length);
        }

        internal void Append(byte[] pData, int nOffset, int nSize)
        {
            Alloc(nSize);
            Array.Copy(pData, nOffset, m_pData, m_nLength, nSize);
            m_nLength += nSize;
        }

        internal void Append(PdfStream pStream)
        {
            Append(pStream.m_pData, 0, pStream.m_nLength);
        }

        internal void Append(string s)
        {
            Alloc(s.Length);
            foreach (char c in s)
                m_pData[m_nLength++] = (byte)c;
        }

        internal void AppendChar(int c)
        {
            Alloc(1);
            m_pData[m_nLength++] = (byte)c;
        }

        /// <summary>
        /// Replaces the contents with the bytes a hex string spells, e.g. "4100" gives 'A', 0.
        /// </summary>
        internal void Set(string szHex)
        {
            Init();
            for (int i = 0; i + 1 < szHex.Length; i += 2)
                AppendChar(Convert.ToByte(szHex.Substring(i, 2), 16));
        }

        /// <summary>
        /// Replaces the contents with the first nSize bytes of pData.
        /// </summary>
        internal void Set(byte[] pData, int nSize)
        {
            Init();
            Append(pData, 0, nSize);
        }

        /// <summary>
        /// Reads the contents as UTF-16 (little-endian) text, up to a terminating zero.
        /// </summary>
        internal string ToUnicodeString()
        {
            return Encoding.Unicode.GetString(m_pData, 0, m_nLength & ~1).TrimEnd('\0');
        }

        /// <summary>
        /// Appends the contents to s one character a byte, up to a terminating zero.
        /// </summary>
        internal void AppendToString(ref string s)
        {
            StringBuilder sb = new StringBuilder(s);
            for (int i = 0; i < m_nLength && m_pData[i] != 0; i++)
                sb.Append((char)m_pData[i]);
            s = sb.ToString();
        }
    }
}
