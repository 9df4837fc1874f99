using LADRlib.Util;
using Xunit;

namespace LADR.Tests
{
    /// <summary>The registration state that error reports record.</summary>
    public class LicensingTests
    {
        [Fact]
        public void MachineWithNoRegistrationIsReportedUnregistered()
        {
            LADRlibLicencingInfo_v1 Info = Licensing.GetLicencingInfo();
            Assert.Equal("", Info.LicenceOwner);
            Assert.Equal("", Info.LicenceKey);
            Assert.Equal("", Info.UserKey);
            Assert.Equal("Not registered", Info.LicenceTypeLongString);
            // The machine key is the 12-character key Crypt computes on this machine.
            Assert.Equal(Crypt.GetMachineKey(), Info.MachineKey);
            Assert.Equal(12, Info.MachineKey.Length);
        }
    }
}
