/*
 * Exercises the advisor and mobile-app calls of CommonLibBridge: IFA registry lookups, mobile
 * request records, device IDs, usage logs and their drill-down counts, SOA requests, and eKYC and
 * registrar settings. The constructor seeds funds, builds the bridge over the fixture's dataLib,
 * and inserts IFA 4, whose ID, email and database names the tests look up. The Log helper builds
 * the typed DataTables that the bridge's save calls take. Integer columns read back from the
 * database are compared as long values.
 */
using System;
using System.Data;

using Bralerio.AppServices.MediatorBridge.VMGold.MF;
using Xunit;

namespace VMGold.Tests
{
    public class MobileServiceTests : DatabaseFixture
    {
        readonly CommonLibBridge bridge;

        public MobileServiceTests()
        {
            SeedFunds();
            bridge = new CommonLibBridge(dataLib);
            Exec("INSERT INTO IFAMaster VALUES (4, 'ifa@x.in', 'IFA4', 'IFA4Login', 'IFA4Mobile', 'key-4')");
        }

        /// <summary>
        /// Column types come from the name's suffix: "On" gives DateTime, "ID" gives int (GrouID,
        /// MenuID, DocuID, QuestionID) and any other name gives string. Each row's values must
        /// therefore fit those types, or Rows.Add throws.
        /// </summary>
        static DataTable Log(string[] columns, params object[][] rows)
        {
            DataTable table = new DataTable();
            foreach (string column in columns)
            {
                table.Columns.Add(column, column.EndsWith("On") ? typeof(DateTime) : column.EndsWith("ID") ? typeof(int) : typeof(string));
            }
            foreach (object[] row in rows)
            {
                table.Rows.Add(row);
            }
            return table;
        }

        [Fact]
        public void IfaRegistry()
        {
            Assert.Equal("IFA4", bridge.GetIFADBName(4).Rows[0]["DBName"]);
            Assert.Equal("IFA4", bridge.GetIFADBName("ifa@x.in"));
            // Unknown emails, and emails that do not match the IFA ID in GetDBKey, return an empty
            // string rather than null.
            Assert.Equal("", bridge.GetIFADBName("none@x.in"));
            Assert.Equal(4L, bridge.GetIFAID("IFA4").Rows[0]["IFAID"]);
            Assert.Equal("IFA4Login", bridge.GetLoginIFADBName(4).Rows[0]["LoginDBName"]);
            Assert.Equal(4L, bridge.GetLoginIFAID("IFA4Login").Rows[0]["IFAID"]);
            Assert.Equal("IFA4Mobile", bridge.GetIFADBNameForMobile(4));
            Assert.Equal("key-4", bridge.GetDBKey(4, "ifa@x.in"));
            Assert.Equal("", bridge.GetDBKey(4, "other@x.in"));
            Assert.Single(bridge.GetIFAIsRegistered(Pairs("Email", "ifa@x.in")).Tables[0].Rows);
            Assert.Empty(bridge.GetIFAIsRegistered(Pairs("Email", "none@x.in")).Tables[0].Rows);
        }

        [Fact]
        public void MobileRequestsAndAppData()
        {
            Exec("INSERT INTO MobileUser VALUES (1, 'IFA4Mobile', 'pw-1', NULL)");
            Exec("INSERT INTO MobileLogo VALUES (2, 'IFA4Mobile', 'logo.png', 'iVBOR')");

            // Each save for a known IFA adds a request, so two saves give two rows and the later
            // one has RequID 2. IFA 5 does not exist, so saving for it reports false.
            Assert.True(bridge.SaveMobileData(4));
            Assert.True(bridge.SaveMobileData(4));
            Assert.False(bridge.SaveMobileData(5));
            Assert.Equal(2, bridge.GetMobileData(4).Rows.Count);
            Assert.Equal("IFA4Mobile", bridge.GetLastRequestData(4).Rows[0]["DBUsed"]);
            DataRow process = bridge.GetLastRequestProcessData(4).Rows[0];
            Assert.Equal(2L, process["RequID"]);
            // Passing the process ID from the last request marks that process done.
            Assert.Equal(1L, bridge.UpdateDateMo(Convert.ToInt32(process["RequProcID"])).Rows[0]["IsDone"]);

            Assert.Equal("pw-1", bridge.GetPasswordForMobile(1, "IFA4Mobile"));
            Assert.Equal("", bridge.GetPasswordForMobile(1, "Other"));
            Assert.Equal("Sharma Family", bridge.GetMobileInvite(1, "IFA4Mobile").Rows[0]["GroupName"]);
            Assert.Equal("iVBOR", bridge.GetMobilesmsLogo(2, "IFA4Mobile"));
            Assert.Equal("logo.png", bridge.GetMobilesmsLogoName(2, "IFA4Mobile"));
            Assert.Equal("Ravi Sharma", bridge.GetGroupheadDetailsForApp(1).Rows[0]["MembName"]);
        }

        [Fact]
        public void Devices()
        {
            bridge.UpdateDeviceGCMID(Pairs("GrouID", 1, "DBUsed", "IFA4Mobile", "GCMID", "g-1"));
            // The second call for the same group replaces the stored GCMID, and the client-side
            // row read below shows g-2.
            bridge.UpdateDeviceGCMID(Pairs("GrouID", 1, "DBUsed", "IFA4Mobile", "GCMID", "g-2"));
            bridge.UpdateAdvisorDeviceID(Pairs("UserID", 7, "DBUsed", "IFA4Mobile", "DeviceID", "d-7"));

            Assert.Equal("g-2", Scalar("SELECT GCMID FROM MobileDevice WHERE UserType = 'C'"));
            Assert.Equal("d-7", bridge.GetDeviceIdOfAdvisor(7).Rows[0]["DeviceID"]);
            Assert.Empty(bridge.GetDeviceIdOfAdvisor(1).Rows);
        }

        [Fact]
        public void UsageLogsAndDownloads()
        {
            // The entries dated 40 days back fall outside the 30-day windows but inside the 60-day
            // one, which drives the window-sized counts below.
            DateTime now = DateTime.Now, old = DateTime.Now.AddDays(-40);
            string[] menuColumns = { "GrouID", "MenuID", "MenuType", "MenuName", "Category", "AccessedOn" };
            Assert.True(bridge.AllDetailWMPROMenuLogSave(Log(menuColumns, new object[] { 1, 5, "M", "Portfolio", "Reports", now },
                new object[] { 1, 5, "M", "Portfolio", "Reports", old }, new object[] { 2, 6, "M", "SIP", "Tools", now })));
            Assert.True(bridge.WMPROLogiLogSave(Log(new[] { "GrouID", "LoginOn", "DeviceType" }, new object[] { 1, now, "Android" })));
            Assert.True(bridge.DownloadsSave(Log(new[] { "DocuID", "GrouID", "DocuName", "DownloadedOn" }, new object[] { 3, 1, "Factsheet", now })));
            // The @p0 and @p1 markers bind to now and old, in the order those values are passed.
            Exec("INSERT INTO ChatLog VALUES (1, @p0), (1, @p1), (2, @p0)", now, old);
            Exec("INSERT INTO BannerClick VALUES (8, 1, @p0), (8, 2, @p1), (9, 1, @p0)", now, old);
            Exec("INSERT INTO LIQuoteLog VALUES (11, 1, @p0)", now);

            Assert.Single(bridge.GetDownloadsData(3, 0).Rows);
            // Document 3 was downloaded by group 1 only; the call with 0 returns that row and the
            // call with 2 returns none.
            Assert.Empty(bridge.GetDownloadsData(3, 2).Rows);
            Assert.Equal("Sharma Family", bridge.GetLoginRecords().Rows[0]["GroupName"]);
            DataTable usage = bridge.GetAppUsageCountDetail("", 30);
            Assert.Equal(2, usage.Rows.Count);
            // Within 60 days both Reports entries for group 1, menu 5 count, giving 2; menu 5's
            // two entries also make Portfolio the most accessed feature.
            Assert.Equal(2L, bridge.GetAppUsageCountDetail("Reports", 60).Rows[0]["UsageCount"]);
            Assert.Equal(2L, bridge.GetAppUsageMenuDetail(1).Rows[0]["UsageCount"]);
            Assert.Single(bridge.GetAppUsageLIQuotesUserDetails(11).Rows);
            Assert.Equal(2, bridge.GetUserwiseUsageHist(1).Rows.Count);
            Assert.Equal(2, bridge.GetFeatwiseUsageLog(5, "M").Rows.Count);
            Assert.Equal("Portfolio", bridge.GetMostAcceFeature().Rows[0]["MenuName"]);
            Assert.Single(bridge.GetMostAcceFeatureDrill1(6, "M").Rows);
            // The total counts all three chat rows, while the 30-day drill shows each group with
            // one recent chat.
            Assert.Equal(3L, bridge.GetAppChatInitCount().Rows[0]["ChatCount"]);
            Assert.Equal(1L, bridge.GetAppChatInitDrill1(30).Rows[0]["ChatCount"]);
            // Banner 8 has two clicks in total, and within 30 days banners 8 and 9 each have one,
            // giving two drill rows.
            Assert.Equal(2L, bridge.GetBannerClickCount().Rows[0]["ClickCount"]);
            Assert.Equal(2, bridge.GetBannerClickDrill1Count(30).Rows.Count);
            bridge.SaveWhatsAppLog(Pairs("GrouID", 1, "MobileNo", "9800000000", "Message", "Hello"));
            Assert.Equal(1L, Scalar("SELECT COUNT(*) FROM WhatsAppLog"));
        }

        [Fact]
        public void SoaRequests()
        {
            Exec("INSERT INTO RegistrarLogin VALUES ('CAMS', 'ifa4', 'pw', '2024-03-01 00:00:00'), ('KFin', 'ifa4k', 'pw', '2024-01-01 00:00:00')");
            string reference = bridge.AddSOARequest(Pairs("GrouID", 1, "MembID", 100, "FromDate", new DateTime(2023, 4, 1), "ToDate", new DateTime(2024, 3, 31), "Email", "r@x.in"));

            // The first request gets the number SOA000001, a six-digit zero-padded sequence, and
            // starts out Pending.
            Assert.Equal("SOA000001", reference);
            Assert.Equal("Pending", bridge.GetSOARequestStatus(Pairs("RefNo", reference)).Rows[0]["Status"]);
            Assert.Equal("ifa4k", bridge.GetSOARequestLogiDeta(Pairs("Registrar", "KFin")).Tables[0].Rows[0]["LoginID"]);
        }

        [Fact]
        public void EkycAndRegistrarData()
        {
            Exec("INSERT INTO RegistrarLogin VALUES ('CAMS', 'a', 'pw', '2024-03-01 00:00:00'), ('CAMS', 'b', 'pw', '2024-01-01 00:00:00')");
            Exec("INSERT INTO ImportFilePassword VALUES (4, 'CAMS', 'file-pw')");
            Exec("INSERT INTO AWSConfig VALUES (4, 'ifa-bucket', 'ap-south-1', 'ifa4/')");
            DataSet answers = new DataSet();
            answers.Tables.Add(Log(new[] { "QuestionID", "Question", "Answer" }, new object[] { 1, "City of birth?", "Pune" }));

            Assert.Equal("u1", bridge.SaveEkycDetails(Pairs("IFAID", 4, "UserName", "u1", "Password", "p1")).Tables[0].Rows[0]["UserName"]);
            Assert.Equal("p1", bridge.GetEkycPassword(Pairs("IFAID", 4)).Tables[0].Rows[0]["Password"]);
            // Of the two CAMS logins, b has the earlier date (2024-01-01), and it comes first in
            // the expiry detail.
            Assert.Equal("b", bridge.GetCAMPSExpiryDetail().Rows[0]["LoginID"]);
            Assert.True(bridge.SaveCAMS360SecurityAnswers(answers));
            Assert.Equal("Pune", bridge.GetCAMS360SecurityAnswers().Rows[0]["Answer"]);
            Assert.Equal("file-pw", bridge.GetImportFilePassword(4).Rows[0]["Password"]);
            Assert.Equal("ifa-bucket", bridge.GetAWSData(Pairs("IFAID", 4)).Tables[0].Rows[0]["BucketName"]);
        }
    }
}
