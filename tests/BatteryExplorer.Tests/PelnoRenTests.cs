using PelnoRen;
using Xunit;

namespace BatteryExplorer.Tests
{
    public class PelnoRenTests
    {
        [Fact]
        public void IpAddressPacksTwoOctetsPerWordLowByteFirst()
        {
            var ip = new vDataIP4 { IpString = "192.168.1.20" };
            Assert.Equal(new ushort[] { 43200, 20 * 256 + 1 }, ip.RawData);

            var back = new vDataIP4 { RawData = new ushort[] { 43200, 20 * 256 + 1 } };
            Assert.Equal("192.168.1.20", back.IpString);
            Assert.Equal("192.168.255.20", new vDataIP4 { IpString = "192.168.300.20" }.IpString);
        }
    }
}
