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
            foreach (JpegInfoItem item in image.ReadExif())
                items[item.Name] = item;
            return items;
        }

        static JpegImage SaveAndOpen(JpegManager manager, JpegImage image)
        {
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
            image.ModifyExif("orientation", 6, null);
            image.ModifyExif("ExposureTime", 0.004, null);

            var items = Read(SaveAndOpen(manager, image));
            Assert.Equal("Evneno", items["Make"].Value);
            Assert.Equal("Image input equipment manufacturer", items["Make"].Description);
            Assert.Equal(271, items["Make"].Tag);
            Assert.Equal(6, items["Orientation"].Value);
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
            Assert.Equal(2, opened.ReadExif().Count);
        }

        [Fact]
        public void UnknownNameAndReferenceTagsAreRejected()
        {
            JpegImage image = new JpegManager().CreateImage(8, 8, 0xFFFFFF);
            Exception e = Assert.ThrowsAny<Exception>(() => image.ModifyExif("NoSuchField", 1, null));
            Assert.Contains("Exif field name cannot be found.", e.Message);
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
            Assert.Equal("33:30:0", items["GPSLatitude"].Value);
            Assert.Equal("Evneno", items["Make"].Value);
        }

        [Fact]
        public void NegativeSignedRationalReadsBackNegative()
        {
            JpegImage image = new JpegManager().CreateImage(8, 8, 0xFFFFFF);
            image.ModifyExif("ExposureBiasValue", -1.5, null);
            Assert.Equal(-1.5f, (float)Read(image)["ExposureBiasValue"].Value);
        }
    }
}
