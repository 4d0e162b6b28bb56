namespace Evneno.Jpeg
{
	internal class PdfTiff
	{
		/// <summary>
		/// Size in bytes of one value of each TIFF field type, indexed by TiffFieldType.
		/// </summary>
		internal static int[] sizeOfType = { 0, 1, 1, 2, 4, 8, 1, 1, 2, 4, 8, 4, 8 };
	}
}
