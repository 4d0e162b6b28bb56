using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace Evneno.Jpeg
{
	internal class GifFrame
	{
		internal byte[ ] m_pPixels;
			// pixel bytes

		internal byte[ ] m_arrPalette = new byte[3*256];
			// RGB byte array

		internal uint m_nDelay;
			// Animation delay

		internal byte m_nTranspIndex; // index inside palette (interpret as unsigned)

		internal byte m_nTranspColorFlag;

		internal byte m_nDisposalMethod;

		internal int m_nWidth;
		internal int m_nHeight;
		internal int m_nOffsetX;
		internal int m_nOffsetY;

		internal int m_nPaletteSize; // Size of active color table - may vary from 1 to 256

		internal GifFrame(int Width, int Height, int OffsetX, int OffsetY)
		{
			m_pPixels = null;

			m_pPixels = new byte[Width * Height];

			m_nWidth	= Width;
			m_nHeight	= Height;
			m_nOffsetX	= OffsetX;
			m_nOffsetY	= OffsetY;
			m_nDelay	= 100;
			m_nTranspIndex = 0;
			m_nTranspColorFlag = 0;
			m_nDisposalMethod = 1;
			m_nPaletteSize = 0;
		}

		internal GifFrame(GifFrame frame)
		{
			m_nWidth	= frame.m_nWidth;
			m_nHeight	= frame.m_nHeight;
			m_nOffsetX	= frame.m_nOffsetX;
			m_nOffsetY	= frame.m_nOffsetY;
			m_nDelay	= frame.m_nDelay;
			m_nTranspIndex = frame.m_nTranspIndex;
			m_nTranspColorFlag = frame.m_nTranspColorFlag;
			m_nDisposalMethod = frame.m_nDisposalMethod;
			m_nPaletteSize = frame.m_nPaletteSize;

			// The copy gets its own pixel buffer, so edits to one frame never change the other.
			m_pPixels = new byte[m_nWidth * m_nHeight];
			
			Array.Copy(frame.m_pPixels, m_pPixels, m_pPixels.Length);

			// Only the active part of the palette is copied; entries past m_nPaletteSize stay zero
			// in the copy.
			Array.Copy(frame.m_arrPalette, m_arrPalette, m_nPaletteSize * 3);
		}

		/// <summary>
		/// Returns index value for the least frequently used color in the current frame. 
		/// </summary>
		internal int LeastUsedColor()
		{
			int[ ] arrIndexHits = new int[256];
			int nBestIndex, nBestHits;

			// Count indexes in pixels
			for (int i=0; i< m_nWidth * m_nHeight; i++) 
			{
				// Pixel values above the palette size are counted but never chosen, since only the
				// first m_nPaletteSize entries are compared.
				arrIndexHits[m_pPixels[i]]++;
			}
			// With an empty palette this returns -1; on ties the lowest index wins because the
			// comparison is strict.
			nBestIndex = m_nPaletteSize - 1;
			// Start above any possible count so the first palette entry always becomes the
			// candidate.
			nBestHits = 0xFFFFFF;
			for (int i=0; i< m_nPaletteSize; i++) 
			{
				if (nBestHits > arrIndexHits[i]) 
				{
					nBestHits = arrIndexHits[i];
					nBestIndex = i;
				}			
			}			
			return nBestIndex;
		}
	}
}
