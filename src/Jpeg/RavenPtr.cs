namespace Evneno
{
    /// <summary>
    /// A cursor into an array, as a C pointer walks a buffer: ptr is the element at the offset,
    /// and the indexer counts from the offset. Serves both Evneno.Jpeg and Evneno.PDF.
    /// </summary>
    internal class RavenPtr<T>
    {
        internal T[] buffer;
        internal int offset;

        internal RavenPtr()
        {
        }

        internal RavenPtr(T[] data) : this(data, 0)
        {
        }

        internal RavenPtr(T[] data, int nOffset)
        {
            buffer = data;
            offset = nOffset;
        }

        internal RavenPtr(RavenPtr<T> p, int nOffset) : this(p.buffer, p.offset + nOffset)
        {
        }

        internal T ptr
        {
            get { return buffer[offset]; }
            set { buffer[offset] = value; }
        }

        internal T this[int index]
        {
            get { return buffer[offset + index]; }
            set { buffer[offset + index] = value; }
        }

        /// <summary>
        /// Moves this same object, so every holder of the reference sees the new offset.
        /// </summary>
        public static RavenPtr<T> operator ++(RavenPtr<T> p)
        {
            p.offset++;
            return p;
        }
    }
}
