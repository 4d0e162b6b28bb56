/*
 * Parses a GIF stream into a list of frames. ParseImage checks the signature and reads the logical
 * screen header and optional global palette. It then walks the blocks until the terminator,
 * handing extensions to DoExtension and image blocks to ParseImageBlock. Each image block becomes
 * a GifFrame whose pixels are palette indices decoded through the shared LZW state.
 */
namespace Evneno.Jpeg
{
internal class PdfGif2 : PdfGif
{
    /// <summary>
    /// Frames in the order their image blocks appear in the stream.
    /// </summary>
    internal System.Collections.Generic.List<GifFrame> m_arrFrames = new System.Collections.Generic.List<GifFrame>();
    /// <summary>
    /// Points at the frame created by the latest ParseImageBlock call.
    /// </summary>
    internal GifFrame m_pCurrentFrame;

    internal PdfGif2(JpegManager pManager) : base(pManager)
    {
    }

    public override void ParseImage(bool bGetImageData)
    {
        // Check Signature
        ulong nSignaturePart1 = ReadLong();
        ushort nSignaturePart2 = ReadShort();
        // The signature is read as one long and one short, and only the listed second-part values
        // are accepted.
        if ((nSignaturePart1 == 0x38464947) && ((nSignaturePart2 == 0x6139) || (nSignaturePart2 == 0x6239) || (nSignaturePart2 == 0x6137) ||
                                                (nSignaturePart2 == 0x6237)))

        {
        }
        else
        {
            AuxException.Throw("Invalid GIF signature.", JpegErrors._ERROR_GIF);
        }

        // Logical Descriptor
        m_nWidth = ReadShort();
        m_nHeight = ReadShort();

        byte nFlags = ReadByte();
        // For flags 0xF7: the table exists, bits per pixel is (7)+1 = 8, and the table size is 1
        // << 8 = 256 entries.
        m_bGlobalColorTableExists = ((nFlags & 0x80) > 0);
        m_nBitsPerPixel = ((nFlags & 0x70) >> 4) + 1;
        m_nGlobalColorTableSize = (m_bGlobalColorTableExists ? (1 << ((nFlags & 0x07) + 1)) : 0);

        m_nBackgroundColor = ReadByte();

        // This header byte is read only to advance past it.
        ReadByte();

        if (m_bGlobalColorTableExists)
        {
            for (int i = 0; i < m_nGlobalColorTableSize; i++)
            {
                m_arrGCT[i][0] = ReadByte();
                m_arrGCT[i][1] = ReadByte();
                m_arrGCT[i][2] = ReadByte();
            }
        }
        // Read Blocks
        byte nSeparator;
        for (;;)
        {
            nSeparator = ReadByte();
            if (nSeparator == 0x3B) // Terminator at the end of a file
                break;
            // Separators other than extension and image are consumed and ignored, and the loop
            // reads the next byte.
            switch (nSeparator)
            {
                case 0x21: // Extension
                    DoExtension();
                    break;
                case 0x2C: // Image
                    ParseImageBlock();
                    break;
            }
        }
    }

    internal override void ParseImageBlock()
    {
        int nLeft = ReadShort();
        int nTop = ReadShort();
        int nWidth = ReadShort();
        int nHeight = ReadShort();

        byte nFlags = ReadByte();
        bool bLocalColorTableFlag = ((nFlags & 0x80) > 0);
        int nLCTSize = (bLocalColorTableFlag ? (1 << ((nFlags & 0x07) + 1)) : 0);
        bool bInterlaceFrame = ((nFlags & 0x40) > 0);

        var pFrame = new GifFrame(nWidth, nHeight, nLeft, nTop);
        m_arrFrames.Add(pFrame);
        m_pCurrentFrame = pFrame;

        // These fields come from m_nGraphicControlExtension as last set by DoExtension, so a frame
        // with no extension of its own reuses the previous value.
        if ((m_nGraphicControlExtension & 0x00000001) > 0)
            pFrame.m_nTranspColorFlag = 1;
        else
            pFrame.m_nTranspColorFlag = 0;
        pFrame.m_nTranspIndex = (byte) ((m_nGraphicControlExtension & 0xFF000000) >> 24);
        pFrame.m_nDelay = ((m_nGraphicControlExtension & 0x00FFFF00) >> 8);
        pFrame.m_nDisposalMethod = (byte) ((m_nGraphicControlExtension & 0x000000FF) >> 2);

        pFrame.m_nPaletteSize = nLCTSize;

        if (bLocalColorTableFlag)
        {
            // The local palette holds three bytes per entry, in stream order.
            for (int i = 0; i < nLCTSize*3; i++)
            {
                pFrame.m_arrPalette[i] = ReadByte();
            }
        }
        m_input_code_size = ReadByte();

        // Initialize the Compression routines
        InitLZWCode();

        // One byte per pixel; without interlacing the pointer just keeps advancing row after row.
        RavenColorPtr ptrPixels = new RavenColorPtr(pFrame.m_pPixels);
        int[] nPass = {8, 8, 4, 2};
        int[] nStart = {0, 4, 2, 1};
        int nPassIndex = 0;
        int h, w;
        int nRow = 0;
        for (h = 0; h < nHeight; h++)
        {
            if (bInterlaceFrame)
            {
                // Interlaced rows are written at nRow, not in stream order.
                ptrPixels = new RavenColorPtr(pFrame.m_pPixels, nRow*nWidth);
            }
            for (w = nWidth; w > 0; w--)
            {
                int nPixelCode = LZWReadByte();
                ptrPixels.ptr = (byte) nPixelCode;
                ptrPixels.plusplus();
            }

            if (bInterlaceFrame)
            {
                // For height 10 the row order is 0,8, then 4, then 2,6, then 1,3,5,7,9; once the
                // pass index passes 3, the loop stops.
                nRow += nPass[nPassIndex];
                while (nRow >= nHeight)
                {
                    nPassIndex++;
                    if (nPassIndex > 3)
                        break;
                    nRow = nStart[nPassIndex];
                }
            }
        }
    }
}
}
