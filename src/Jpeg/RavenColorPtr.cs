using System;

namespace Evneno
{
    /// <summary>
    /// A RavenPtr over bytes, as a C byte pointer walks a buffer, with the byte-string helpers; the
    /// indexer may be negative. Serves both Evneno.Jpeg and Evneno.PDF.
    /// </summary>
    internal class RavenColorPtr : RavenPtr<byte>
    {
        internal RavenColorPtr()
        {
        }

        internal RavenColorPtr(byte[] data) : base(data, 0)
        {
        }

        internal RavenColorPtr(byte[] data, int nOffset) : base(data, nOffset)
        {
        }

        internal RavenColorPtr(byte[] data, ulong nOffset) : base(data, (int)nOffset)
        {
        }

        internal RavenColorPtr(RavenColorPtr p) : base(p.buffer, p.offset)
        {
        }

        internal RavenColorPtr(RavenColorPtr p, int nOffset) : base(p, nOffset)
        {
        }

        internal RavenColorPtr(RavenColorPtr p, ulong nOffset) : base(p, (int)nOffset)
        {
        }

        internal void Inc(int n)
        {
            offset += n;
        }

        internal void plusplus()
        {
            offset++;
        }

        /// <summary>
        /// Moves this same object, so every holder of the reference sees the new offset.
        /// </summary>
        public static RavenColorPtr operator ++(RavenColorPtr p)
        {
            p.offset++;
            return p;
        }

        /// <summary>
        /// The bytes from the offset to the end of the buffer.
        /// </summary>
        internal byte[] ToBytes()
        {
            byte[] res = new byte[buffer.Length - offset];
            Array.Copy(buffer, offset, res, 0, res.Length);
            return res;
        }

        /// <summary>
        /// Compares the first n bytes at the offset with b, as memcmp does.
        /// </summary>
        internal int MemCmp(byte[] b, int n)
        {
            for (int i = 0; i < n; i++)
            {
                int diff = At(i) - (i < b.Length ? b[i] : 0);
                if (diff != 0)
                    return diff;
            }
            return 0;
        }

        /// <summary>
        /// 0 when the bytes at the offset start with s.
        /// </summary>
        internal int Compare(string s)
        {
            return Compare(s, false);
        }

        internal int CompareNoCase(string s)
        {
            return Compare(s, true);
        }

        private int Compare(string s, bool bIgnoreCase)
        {
            for (int i = 0; i < s.Length; i++)
            {
                char c1 = (char)At(i);
                char c2 = s[i];
                if (bIgnoreCase)
                {
                    c1 = char.ToLowerInvariant(c1);
                    c2 = char.ToLowerInvariant(c2);
                }
                if (c1 != c2)
                    return c1 - c2;
            }
            return 0;
        }

        private int At(int i)
        {
            return (buffer != null && offset + i < buffer.Length) ? buffer[offset + i] : 0;
        }
    }
}
