using System;

namespace Evneno.PDF
{
    /// <summary>
    /// Class that helps to walk through char array
    /// </summary>
    internal class RavenStrPtr
    {
        /// <summary>
        /// Char array
        /// </summary>
        char[] m_pData;
        
        /// <summary>
        /// Offset in the char array was walked already
        /// </summary>
        private int m_nPtr;
        
        /// <summary>
        /// Constructor
        /// </summary>
        internal RavenStrPtr(string s)
        {
            // A null string leaves the buffer null; ptr then yields '\0' instead of throwing.
            if (s == null)
                m_pData = null;
            else
                m_pData = s.ToCharArray();
            m_nPtr = 0;
        }

        /// <summary>
        /// Char array
        /// </summary>
        internal char[] buffer
        {
            get { return m_pData; }
        }

        /// <summary>
        /// Offset in the char array was walked already
        /// </summary>
        internal int offset
        {
            get { return m_nPtr; }
        }

        /// <summary>
        /// Current char
        /// </summary>
        internal char ptr
        {
            get 
            {
                // Past the end, ptr yields '\0', so callers can stop on '\0' without a length
                // check. An embedded '\0' looks the same.
                if (m_pData == null || m_nPtr >= m_pData.Length)
                    return '\0';
                else
                    return m_pData[m_nPtr]; 
            }
        }

        /// <summary>
        /// ++ operator redefinition
        /// </summary>
        public static RavenStrPtr operator ++(RavenStrPtr p)
        {
            // Moves this same object, not a copy, so every holder of the reference sees the new
            // offset. Offset may run past the length.
            p.m_nPtr++;
            return p;
        }
    }
}
