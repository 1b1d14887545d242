using System.ComponentModel;
using System.IO;
using GalmeRix;
using Xunit;

namespace BatteryExplorer.Tests
{
    public class XceedTests
    {
        [Fact]
        public void CalnorixZipEndsInTheLicenceRefusal()
        {
            // Unzip and list start with the constructor; zipping starts with the static ZipFiles.
            Assert.Throws<LicenseException>(() => new CalnorixZip());

            string zip = Path.Combine(Path.GetTempPath(), "XceedTests_refused.zip");
            Assert.Throws<LicenseException>(() => CalnorixZip.ZipFiles(zip, true, false, false, typeof(XceedTests).Assembly.Location));
            Assert.False(File.Exists(zip));

            // A refused key is not kept, and the next try is refused again.
            Assert.Equal(string.Empty, Xceed.Zip.Licenser.LicenseKey);
            Assert.Throws<LicenseException>(() => Xceed.Zip.Licenser.LicenseKey = "ANY-OTHER-KEY");
        }
    }
}
