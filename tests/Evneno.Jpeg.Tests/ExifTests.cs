/*
 * Exercises Exif editing on JpegImage through ModifyExif and ReadExif. Fields are written,
 * replaced and rejected, then checked after a save-and-reopen round trip and against small
 * hand-built TIFF blocks. Read collects ReadExif results into a name-keyed dictionary, SaveAndOpen
 * writes to a uniquely named temporary file and reopens it through the same manager, and
 * OpenWithExif wraps TIFF data given in hex in a one-pixel greyscale JPEG.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Evneno.Jpeg;
using Xunit;

namespace Evneno.Jpeg.Tests
{
    public class ExifTests
    {
        static Dictionary<string, JpegInfoItem> Read(JpegImage image)
        {
            var items = new Dictionary<string, JpegInfoItem>();
            // A later item with the same name replaces an earlier one in the dictionary.
            foreach (JpegInfoItem item in image.ReadExif())
                items[item.Name] = item;
            return items;
        }

        static JpegImage SaveAndOpen(JpegManager manager, JpegImage image)
        {
            // A fresh Guid on each call keeps repeated runs from sharing a file.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".jpg");
            image.Save(path, JpegImageFormat.Jpeg);
            return manager.OpenImage(path);
        }

        [Fact]
        public void FieldsWrittenSurviveSaveAndOpen()
        {
            JpegManager manager = new JpegManager();
            JpegImage image = manager.CreateImage(8, 8, 0xFFFFFF);
            image.ModifyExif("Make", 0, "Evneno");
            // Set with a lowercase name but read back under "Orientation" below, so the name
            // lookup on writing is expected to ignore case.
            image.ModifyExif("orientation", 6, null);
            image.ModifyExif("ExposureTime", 0.004, null);

            var items = Read(SaveAndOpen(manager, image));
            Assert.Equal("Evneno", items["Make"].Value);
            Assert.Equal("Image input equipment manufacturer", items["Make"].Description);
            Assert.Equal(271, items["Make"].Tag);
            Assert.Equal(6, items["Orientation"].Value);
            // Compared to six decimal places, because the value is read back as a float.
            Assert.Equal(0.004f, (float)items["ExposureTime"].Value, 6);
        }

        [Fact]
        public void ExistingFieldsAreReplaced()
        {
            JpegManager manager = new JpegManager();
            JpegImage image = manager.CreateImage(8, 8, 0xFFFFFF);
            image.ModifyExif("Model", 0, "Short");
            image.ModifyExif("Orientation", 6, null);

            JpegImage opened = SaveAndOpen(manager, image);
            opened.ModifyExif("Model", 0, "A much longer model name");
            opened.ModifyExif("Orientation", 3, null);

            var items = Read(SaveAndOpen(manager, opened));
            Assert.Equal("A much longer model name", items["Model"].Value);
            Assert.Equal(3, items["Orientation"].Value);
            // Replacing fields in the reopened image must not add entries: only Model and
            // Orientation remain.
            Assert.Equal(2, opened.ReadExif().Count);
        }

        [Fact]
        public void UnknownNameAndReferenceTagsAreRejected()
        {
            JpegImage image = new JpegManager().CreateImage(8, 8, 0xFFFFFF);
            Exception e = Assert.ThrowsAny<Exception>(() => image.ModifyExif("NoSuchField", 1, null));
            Assert.Contains("Exif field name cannot be found.", e.Message);
            // GPSLatitudeRef follows from the sign given to GPSLatitude, as the next test shows,
            // so setting it on its own throws.
            e = Assert.ThrowsAny<Exception>(() => image.ModifyExif("GPSLatitudeRef", 0, "N"));
            Assert.Contains("This reference tag cannot be set directly.", e.Message);
        }

        [Fact]
        public void NegativeLatitudeSetsSouthRef()
        {
            JpegImage image = new JpegManager().CreateImage(8, 8, 0xFFFFFF);
            image.ModifyExif("Make", 0, "Evneno");
            image.ModifyExif("GPSLatitude", -33.5, null);

            var items = Read(image);
            Assert.Equal("S", items["GPSLatitudeRef"].Value);
            // The magnitude 33.5 is written as degrees, minutes and seconds: half a degree is 30
            // minutes.
            Assert.Equal("33:30:0", items["GPSLatitude"].Value);
            Assert.Equal("Evneno", items["Make"].Value);
        }

        // A JPEG whose Exif block is "Exif\0\0" and the big-endian TIFF data given in hex.
        static JpegImage OpenWithExif(string tiff)
        {
            // Bytes 4 and 5 stay zero from the allocation, which completes the six-byte Exif
            // header before the TIFF data.
            byte[] exif = new byte[6 + tiff.Length / 2];
            System.Text.Encoding.ASCII.GetBytes("Exif").CopyTo(exif, 0);
            for (int i = 0; i < tiff.Length / 2; i++)
                exif[6 + i] = Convert.ToByte(tiff.Substring(2 * i, 2), 16);
            return new JpegManager().OpenImage(JpegFiles.Write(1, 1, BitMiracle.LibJpeg.Classic.J_COLOR_SPACE.JCS_GRAYSCALE, 1, new byte[1], exif));
        }

        [Fact]
        public void ExistingFieldIsWrittenAfterItsReferenceIsAdded()
        {
            // IFD0 points to a GPS IFD at 26 that holds GPSAltitude 100/1 at 44, and no GPSAltitudeRef.
            JpegImage image = OpenWithExif("4D4D002A00000008" + "0001" + "88250004000000010000001A" + "00000000"
                + "0001" + "00060005000000010000002C" + "00000000" + "0000006400000001");
            // A negative altitude is stored as its magnitude 10 with GPSAltitudeRef 1, and the
            // reference is added even though the source block had none.
            image.ModifyExif("GPSAltitude", -10, null);

            var items = Read(image);
            Assert.Equal(10f, items["GPSAltitude"].Value);
            Assert.Equal(1, Convert.ToInt32(items["GPSAltitudeRef"].Value));
        }

        [Fact]
        public void ThumbnailOffsetFollowsTheDataWhenAFieldIsAdded()
        {
            // IFD0 holds Orientation and links to IFD1 at 26, whose JPEGInterchangeFormat is 56.
            JpegImage image = OpenWithExif("4D4D002A00000008" + "0001" + "011200030000000100010000" + "0000001A"
                + "0002" + "020100040000000100000038" + "020200040000000100000004" + "00000000" + "FFD8FFD9");
            image.ModifyExif("Make", 0, "Evneno");

            string path = Path.GetTempFileName();
            image.Save(path, JpegImageFormat.Jpeg);
            byte[] block = JpegFiles.ReadApp1(path)[0];
            // JPEGInterchangeFormat counts from the TIFF header, so the six Exif header bytes of
            // the APP1 block are added. Adding Make has to move the thumbnail bytes and update
            // this offset together.
            int thumbnail = 6 + (int)Read(image)["JPEGInterchangeFormat"].Value;
            byte[] found = new byte[4];
            Array.Copy(block, thumbnail, found, 0, 4);
            Assert.Equal(new byte[] { 0xFF, 0xD8, 0xFF, 0xD9 }, found);
            Assert.Equal("Evneno", Read(image)["Make"].Value);
        }

        [Fact]
        public void NegativeSignedRationalReadsBackNegative()
        {
            JpegImage image = new JpegManager().CreateImage(8, 8, 0xFFFFFF);
            // ExposureBiasValue holds a signed rational, so the sign must survive the write and
            // the read.
            image.ModifyExif("ExposureBiasValue", -1.5, null);
            Assert.Equal(-1.5f, (float)Read(image)["ExposureBiasValue"].Value);
        }
    }
}
