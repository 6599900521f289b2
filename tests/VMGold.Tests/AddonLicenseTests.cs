/*
 * Tests add-on licence storage through the two licence bridges on one database. A saved licence
 * must read back through either bridge, and a second save for the same type must update rather
 * than add a row. A missing or expired licence must count as invalid.
 */
using System;
using System.Data;

using Bralerio.AppServices.MediatorBridge.VMGold.MF;
using Bralerio.Shared.VMGold;
using Xunit;

namespace VMGold.Tests
{
    public class AddonLicenseTests : DatabaseFixture
    {
        [Fact]
        public void SavedLicenceReadsBackWithItsValues()
        {
            // Saving takes the type name as a string, while reads take the AddonLicenseType enum.
            Assert.True(new AddonLicenseTypeBridgeMI(dataLib).SaveAddonLicenseInfo("SMS", "SMS pack", "2020-03-31"));

            DataRow licence = new AddonLicenseTypeBridge(dataLib).GetAddonLicenseInfo(AddonLicenseType.SMS);

            Assert.Equal("SMS pack", licence["ScheDeta"]);
            Assert.Equal(new DateTime(2020, 3, 31), Convert.ToDateTime(licence["NAVUpto"]));
            // A type that was never saved reads as null rather than as an empty row.
            Assert.Null(new AddonLicenseTypeBridgeMI(dataLib).GetAddonLicenseInfo(AddonLicenseType.Portfolio));
        }

        [Fact]
        public void SavingAgainUpdatesTheSameRow()
        {
            AddonLicenseTypeBridgeMI bridge = new AddonLicenseTypeBridgeMI(dataLib);
            bridge.SaveAddonLicenseInfo("Portfolio", "first", "2019-01-01");
            bridge.SaveAddonLicenseInfo("Portfolio", "second", "2020-01-01");

            Assert.Equal("second", bridge.GetAddonLicenseInfo(AddonLicenseType.Portfolio)["ScheDeta"]);
            // SQLite returns COUNT(*) as a long, hence 1L.
            Assert.Equal(1L, Scalar("SELECT COUNT(*) FROM AddonLicense"));
        }

        [Fact]
        public void LicenceIsInvalidWhenMissingOrExpired()
        {
            AddonLicenseTypeBridge bridge = new AddonLicenseTypeBridge(dataLib);
            Assert.False(bridge.IsAddonLicenseValid(AddonLicenseType.CustomerLogin));

            // Yesterday's expiry date means an existing licence is still invalid.
            new AddonLicenseTypeBridgeMI(dataLib).SaveAddonLicenseInfo("CustomerLogin", "login", DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd"));

            Assert.False(bridge.IsAddonLicenseValid(AddonLicenseType.CustomerLogin));
        }
    }
}
