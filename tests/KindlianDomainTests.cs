/*
 * Checks that Device keeps its FilesTypeData as a BinaryFormatter blob in FileDataTypeRow. Values
 * survive being copied to another Device through the blob alone, setting null clears the blob, and
 * a blob holding another serialized type throws SerializationException when read.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Kindlian.Domain;
using Xunit;

namespace Enterprise.Tests
{
    public class KindlianDomainTests
    {
        [Fact]
        public void DeviceKeepsFileTypeDataThroughItsBlob()
        {
            var device = new Device();
            // A new Device with no blob still returns an object whose counts are zero.
            Assert.Equal(0, device.FilesTypeData.PDFCount);

            // The MOBI size of 5000000000 is beyond the uint range, so the round trip checks that
            // full 64-bit values are kept.
            device.FilesTypeData = new FilesTypeData { PDFCount = 3, PDF = 1048576, MOBICount = 1, MOBI = 5000000000UL };
            var copy = new Device { FileDataTypeRow = device.FileDataTypeRow };

            Assert.Equal(3, copy.FilesTypeData.PDFCount);
            Assert.Equal(1048576UL, copy.FilesTypeData.PDF);
            Assert.Equal(5000000000UL, copy.FilesTypeData.MOBI);

            device.FilesTypeData = null;
            Assert.Null(device.FileDataTypeRow);
        }

        [Fact]
        public void DeviceRefusesABlobOfAnotherType()
        {
            var stream = new MemoryStream();
            new BinaryFormatter().Serialize(stream, new List<int> { 1 });
            var device = new Device { FileDataTypeRow = stream.ToArray() };

            Assert.Throws<SerializationException>(() => device.FilesTypeData);
        }
    }
}
