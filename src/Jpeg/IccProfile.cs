using System;

namespace Evneno.Jpeg
{
    /// <summary>
    /// A CMYK output profile's A2B0 table (lut16Type, CMYK to Lab), evaluated by multilinear
    /// interpolation; the Lab result is turned into sRGB.
    /// </summary>
    internal class IccProfile
    {
        private int m_nInputs;
        private int m_nOutputs;
        private int m_nGrid;
        private int m_nInEntries;
        private int m_nOutEntries;
        private ushort[] m_arrInTables;
        private ushort[] m_arrClut;
        private ushort[] m_arrOutTables;

        // Lab (D50) to linear sRGB, Bradford-adapted from D50 to D65
        private static readonly double[] XYZ2RGB = {
            3.1338561, -1.6168667, -0.4906146,
            -0.9787684, 1.9161415, 0.0334540,
            0.0719453, -0.2289914, 1.4052427 };

        internal IccProfile()
        {
        }

        internal void LoadProfileFromResource()
        {
            LoadProfile(AspJpegNet.USWebUncoated_icc);
        }

        internal void LoadProfile(byte[] data)
        {
            int nTags = (int)ReadUInt32(data, 128);
            for (int i = 0; i < nTags; i++)
            {
                int nEntry = 132 + 12 * i;
                if (data[nEntry] == 'A' && data[nEntry + 1] == '2' && data[nEntry + 2] == 'B' && data[nEntry + 3] == '0')
                {
                    LoadLut16(data, (int)ReadUInt32(data, nEntry + 4));
                    return;
                }
            }
            AuxException.Throw("The colour profile has no A2B0 table.", JpegErrors._ERROR_INVALID_ARG);
        }

        private void LoadLut16(byte[] data, int nOffset)
        {
            if (data[nOffset] != 'm' || data[nOffset + 1] != 'f' || data[nOffset + 2] != 't' || data[nOffset + 3] != '2')
                AuxException.Throw("The colour profile's A2B0 table is not a lut16 table.", JpegErrors._ERROR_INVALID_ARG);

            m_nInputs = data[nOffset + 8];
            m_nOutputs = data[nOffset + 9];
            m_nGrid = data[nOffset + 10];
            m_nInEntries = ReadUInt16(data, nOffset + 48);
            m_nOutEntries = ReadUInt16(data, nOffset + 50);

            int nPos = nOffset + 52;
            m_arrInTables = ReadTable(data, ref nPos, m_nInputs * m_nInEntries);
            m_arrClut = ReadTable(data, ref nPos, (int)Math.Pow(m_nGrid, m_nInputs) * m_nOutputs);
            m_arrOutTables = ReadTable(data, ref nPos, m_nOutputs * m_nOutEntries);
        }

        /// <summary>
        /// cmyk holds the ink amounts, 0 to 1.
        /// </summary>
        internal void CMYK2RGB(double[] cmyk, byte[] rgb)
        {
            double[] lab = Evaluate(cmyk);

            // Legacy 16-bit Lab encoding of lut16 tables
            double L = lab[0] * 65535.0 / 65280.0 * 100.0;
            double a = lab[1] * 65535.0 / 256.0 - 128.0;
            double b = lab[2] * 65535.0 / 256.0 - 128.0;

            double fy = (L + 16) / 116;
            double fx = fy + a / 500;
            double fz = fy - b / 200;
            double[] xyz = { 0.9642 * LabInverse(fx), LabInverse(fy), 0.8249 * LabInverse(fz) };

            for (int c = 0; c < 3; c++)
            {
                double v = XYZ2RGB[3 * c] * xyz[0] + XYZ2RGB[3 * c + 1] * xyz[1] + XYZ2RGB[3 * c + 2] * xyz[2];
                v = Math.Max(0, Math.Min(1, v));
                v = v <= 0.0031308 ? 12.92 * v : 1.055 * Math.Pow(v, 1 / 2.4) - 0.055;
                rgb[c] = (byte)Math.Round(v * 255);
            }
        }

        /// <summary>
        /// Input tables, the colour lookup table and output tables; each result is 0 to 1.
        /// </summary>
        internal double[] Evaluate(double[] input)
        {
            int[] arrBase = new int[m_nInputs];
            double[] arrFrac = new double[m_nInputs];
            for (int i = 0; i < m_nInputs; i++)
            {
                double v = Lookup(m_arrInTables, i * m_nInEntries, m_nInEntries, input[i]) * (m_nGrid - 1);
                arrBase[i] = Math.Min((int)v, m_nGrid - 2);
                arrFrac[i] = v - arrBase[i];
            }

            double[] output = new double[m_nOutputs];
            // Every corner of the grid cell around the point, weighted by its nearness.
            for (int nCorner = 0; nCorner < (1 << m_nInputs); nCorner++)
            {
                double fWeight = 1;
                int nIndex = 0;
                for (int i = 0; i < m_nInputs; i++)
                {
                    int nBit = (nCorner >> (m_nInputs - 1 - i)) & 1;
                    fWeight *= nBit == 1 ? arrFrac[i] : 1 - arrFrac[i];
                    nIndex = nIndex * m_nGrid + arrBase[i] + nBit;
                }
                if (fWeight == 0)
                    continue;
                for (int o = 0; o < m_nOutputs; o++)
                    output[o] += fWeight * m_arrClut[nIndex * m_nOutputs + o] / 65535.0;
            }

            for (int o = 0; o < m_nOutputs; o++)
                output[o] = Lookup(m_arrOutTables, o * m_nOutEntries, m_nOutEntries, output[o]);
            return output;
        }

        private static double Lookup(ushort[] table, int nStart, int nEntries, double x)
        {
            double pos = Math.Max(0, Math.Min(1, x)) * (nEntries - 1);
            int i = Math.Min((int)pos, nEntries - 2);
            double f = pos - i;
            return (table[nStart + i] * (1 - f) + table[nStart + i + 1] * f) / 65535.0;
        }

        private static double LabInverse(double t)
        {
            return t > 6.0 / 29 ? t * t * t : 3 * (6.0 / 29) * (6.0 / 29) * (t - 4.0 / 29);
        }

        private static ushort[] ReadTable(byte[] data, ref int nPos, int nCount)
        {
            ushort[] table = new ushort[nCount];
            for (int i = 0; i < nCount; i++, nPos += 2)
                table[i] = ReadUInt16(data, nPos);
            return table;
        }

        private static ushort ReadUInt16(byte[] data, int nPos)
        {
            return (ushort)((data[nPos] << 8) | data[nPos + 1]);
        }

        private static uint ReadUInt32(byte[] data, int nPos)
        {
            return ((uint)data[nPos] << 24) | ((uint)data[nPos + 1] << 16) | ((uint)data[nPos + 2] << 8) | data[nPos + 3];
        }
    }
}
