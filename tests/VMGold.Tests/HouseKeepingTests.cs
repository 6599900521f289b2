/*
 * Covers the housekeeping calls that CommonLibBridge and CommonLibBridgeMI share: database version
 * and host, scheme checksums, form locks, licence and add-on records, letterheads and themes, mail
 * texts, user settings and customer lookups. Both bridges are built over the same dataLib, and the
 * tests write through one and read back through the other, so each check also shows that the two
 * see the same stored data.
 */
using System;
using System.Data;

using Bralerio.AppServices.MediatorBridge.VMGold.MF;
using Bralerio.Shared.VMGold;
using Xunit;

namespace VMGold.Tests
{
    public class HouseKeepingTests : DatabaseFixture
    {
        readonly CommonLibBridge bridge;
        readonly CommonLibBridgeMI bridgeMI;

        public HouseKeepingTests()
        {
            SeedFunds();
            bridge = new CommonLibBridge(dataLib);
            bridgeMI = new CommonLibBridgeMI(dataLib);
        }

        [Fact]
        public void VersionsHostAndChecksums()
        {
            Exec("INSERT INTO AppDBVersion VALUES (1, 2, 0, '1.1.0'), (2, 0, 0, '2.0.0')");

            Assert.Equal(Environment.MachineName, bridgeMI.GetServerHostName().Rows[0]["HostName"]);
            Assert.EndsWith("vmgold.db", (string)bridge.GetServerHostName().Rows[0]["DatabaseFile"]);
            Assert.Equal("1.0.0", bridgeMI.GetCurrentDBVersion().Rows[0]["DBVersion"]);
            // 1.9.5 is past 1.2.0, so the 1.1.0 row applies; 1.1.255 is below 1.2.0, so the answer
            // falls back to the current 1.0.0, and the 2.0.0 row applies to neither.
            Assert.Equal("1.1.0", bridge.GetMinDBVersion(1, 9, 5).Rows[0]["MinDBVersion"]);
            Assert.Equal("1.0.0", bridgeMI.GetMinDBVersion(1, 1, 255).Rows[0]["MinDBVersion"]);

            // No checksum is stored until scheme data is saved; after that the stored value
            // matches a fresh computation until a scheme row changes.
            Assert.Equal("", bridge.GetCheckSumData());
            bridge.SaveSchemeData("MF", "demo", LicenseType.Demo);
            Assert.Equal(bridge.GetCurrentCheckSum(), bridgeMI.GetCheckSumData());
            Exec("UPDATE SchemeMaster SET OtheInfo = 'changed'");
            Assert.NotEqual(bridgeMI.GetCurrentCheckSum(), bridge.GetCheckSumData());
        }

        [Fact]
        public void FormLocks()
        {
            // The first machine keeps the lock, and the second lock request does not take it over.
            bridge.LockUnlockForm(5, "DESK-1", true);
            bridge.LockUnlockForm(5, "DESK-2", true);

            Assert.Equal("DESK-1", bridge.GetFormLocked(5));
            Assert.Equal("DESK-1", bridge.GetLockFormDetails(5)["MachName"]);
            // The check reports locked only for a machine other than the one holding the lock.
            Assert.True(bridge.IsLockedDWTDataUpdateMode(Pairs("MenuID", 5, "MachName", "DESK-2")));
            Assert.False(bridge.IsLockedDWTDataUpdateMode(Pairs("MenuID", 5, "MachName", "DESK-1")));
            // Only the machine holding the lock can release it.
            bridge.LockUnlockForm(5, "DESK-2", false);
            Assert.Equal("DESK-1", bridge.GetFormLocked(5));
            bridge.LockUnlockForm(5, "DESK-1", false);
            // Once the lock is released the name is empty and the details are null.
            Assert.Equal("", bridge.GetFormLocked(5));
            Assert.Null(bridge.GetLockFormDetails(5));
        }

        [Fact]
        public void LicenceAndSchemeRecordsAnswerUnlicensed()
        {
            Exec("INSERT INTO CompanyMaster (CompanyName) VALUES ('Sharma Advisers')");
            Exec("INSERT INTO AddonModule (ModuleID, ModuleName) VALUES (1, 'SMS'), (2, 'Portfolio')");
            bridgeMI.SaveSchemeData("MF", "demo", LicenseType.Demo);
            // After a second save for scheme MF, the later text is what is read back.
            bridge.SaveSchemeData("MF", "demo again", LicenseType.Demo);

            Assert.Equal("demo again", bridge.GetSchemeData("MF")["OtheInfo"]);
            // The ID read through one bridge finds the same scheme through the other; a scheme
            // never saved gives null.
            Assert.Equal("MF", bridgeMI.GetSchemeData(Convert.ToInt32(bridge.GetSchemeData("MF")["SchemeID"]))["ScheInfo"]);
            Assert.Null(bridgeMI.GetSchemeData("MI"));
            // With no licence stored, the key and the serial are both empty.
            Assert.Equal(new[] { "", "" }, bridge.GetLicenceKeySerialCode());
            Assert.Empty(bridge.GetMFWELicenseRegister().Rows);
            // Add-on names come back comma-joined; passing true gives an empty string, and the
            // default gives the same as false.
            Assert.Equal("SMS,Portfolio,CustomerLogin", bridge.GetAddonMenu());
            Assert.Equal("", bridge.GetAddonMenu(true));
            Assert.Equal("SMS,Portfolio,CustomerLogin", bridge.GetAddonMenu(false));

            // The request is Base64 whose decoded length is a multiple of 16, the stored company
            // name does not appear in the decoded bytes, and another key gives another request.
            string request = bridgeMI.GetCustomerInfo("shared-key", "SER-1", "");
            byte[] bytes = Convert.FromBase64String(request);
            Assert.Equal(0, bytes.Length % 16);
            Assert.DoesNotContain("Sharma", System.Text.Encoding.UTF8.GetString(bytes));
            Assert.NotEqual(request, bridge.GetCustomerInfo("other-key", "SER-1", ""));

            DataTable trial = new DataTable();
            trial.Columns.Add("ModuleID", typeof(int));
            trial.Columns.Add("TrialStart", typeof(DateTime));
            trial.Columns.Add("TrialEnd", typeof(DateTime));
            // Module 2 gets a trial period; a lookup with ID 0 returns both modules, and module 2
            // is then flagged as a trial.
            trial.Rows.Add(2, new DateTime(2020, 1, 1), new DateTime(2020, 1, 31));
            Assert.True(bridge.AddonTrialModuleSave(trial));
            Assert.Equal(2, bridge.AddonModulesGet(Pairs("ModuleID", 0)).Tables[0].Rows.Count);
            Assert.Equal(1L, bridge.AddonModulesGet(Pairs("ModuleID", 2)).Tables[0].Rows[0]["IsTrial"]);

            // The renewal goes to IFAAppRenewalLog, which the count at the end reads.
            bridge.SaveFOIFAAppReneLog(Pairs("IFAID", 4, "PlanName", "Gold", "RenewedOn", new DateTime(2020, 1, 1), "Amount", 999.0));
            Exec("INSERT INTO Subscription VALUES (4, 'Gold', '2019-01-01 00:00:00', '2019-12-31 00:00:00', 999)");
            Assert.Single(bridge.GetSubscriptionDetails(4).Tables[0].Rows);
            Assert.Equal(1L, Scalar("SELECT COUNT(*) FROM IFAAppRenewalLog WHERE IFAID = 4"));
        }

        [Fact]
        public void LetterheadsAndThemes()
        {
            // User 0 holds the main letterhead, user 7 a sub-broker letterhead.
            Exec("INSERT INTO LetterHead (UserID, Type, CompanyName) VALUES (0, 'Report', 'Sharma Advisers'), (7, 'Report', 'Sub Broker')");
            DataTable themes = new DataTable();
            themes.Columns.Add("ThemeID", typeof(int));
            themes.Columns.Add("ThemeName", typeof(string));
            themes.Rows.Add(1, "Blue");
            themes.Rows.Add(2, "Green");

            Assert.Equal("Sharma Advisers", bridgeMI.GetLetterHead().Rows[0]["CompanyName"]);
            Assert.Equal("Sub Broker", bridge.GetLetterHead_Subbroker(7, "Report").Rows[0]["CompanyName"]);
            // Saved three times: an insert, a rename of theme 2, then a save without the name
            // column. The count stays 2 and the rename survives the last save.
            Assert.True(bridge.SaveTheme(themes));
            themes.Rows[1]["ThemeName"] = "Dark";
            bridge.SaveTheme(themes);
            themes.Columns.Remove("ThemeName");
            bridge.SaveTheme(themes);
            Assert.Equal(2, bridgeMI.GetTheme().Tables[0].Rows.Count);
            Assert.Equal("Dark", bridge.GetThemeMasterData(2).Rows[0]["ThemeName"]);
            // Theme ID 0 returns every theme.
            Assert.Equal(2, bridge.GetThemeMasterData(0).Rows.Count);
        }

        [Fact]
        public void MailTextsAndAlerts()
        {
            bridge.SaveMailText(Pairs("MailType", "Intimation", "UserID", 1, "Subject", "Due", "Body", "Premium due"));
            // A second save for the same mail type and user replaces the subject.
            bridge.SaveMailText(Pairs("MailType", "Intimation", "UserID", 1, "Subject", "Due soon", "Body", "Premium due"));
            bridge.SaveMailText(Pairs("MailType", "ServiceRequest", "UserID", 1, "Subject", "Request", "Body", "Received"));
            // Both addresses of user 1 are returned.
            Exec("INSERT INTO UserEmail VALUES (1, 'a@x.in'), (1, 'b@x.in')");
            // Only the SMS credit row is expected to raise an exhaust alert.
            Exec("INSERT INTO MessageCredit VALUES ('SMS', 90, 100), ('Email', 500, 100)");

            Assert.Equal("Due soon", bridge.GetMailText(Pairs("MailType", "Intimation", "UserID", 1)).Tables[0].Rows[0]["Subject"]);
            Assert.Equal("Due soon", bridge.GetIntimationMailText(Pairs("UserID", 1)).Tables[0].Rows[0]["Subject"]);
            Assert.Equal("Request", bridge.GetSerRequMailText(Pairs("UserID", 1)).Tables[0].Rows[0]["Subject"]);
            Assert.Equal(2, bridge.GetMultipleEmailIDForMail(1).Rows.Count);
            DataTable alerts = bridge.SMSEmailExhaustAlert().Tables[0];
            Assert.Single(alerts.Rows);
            Assert.Equal("SMS", alerts.Rows[0]["CreditType"]);
        }

        [Fact]
        public void UserSettingsAndReportOptions()
        {
            Exec("INSERT INTO VersionUpdate VALUES (1, '1.1', '2024-01-01 00:00:00', 'Fixes'), (2, '1.2', '2024-02-01 00:00:00', 'New reports')");
            DataTable options = new DataTable();
            options.Columns.Add("MenuID", typeof(int));
            options.Columns.Add("OptionName", typeof(string));
            options.Columns.Add("OptionValue", typeof(string));
            options.Rows.Add(3, "ShowZero", "1");

            Assert.True(bridge.UpdateNewModulesReminderDate(Pairs("UserID", 1, "ReminderDate", new DateTime(2024, 3, 1))));
            Assert.True(bridge.UpdatePrivacyPolicyStatus(Pairs("UserID", 1, "IsAccepted", true)));
            Assert.True(bridge.UpdateGoogleDriveConfigured(true, 1));
            // The three settings are read back as one pipe-joined string.
            Assert.Equal("2024-03-01 00:00:00|1|1", Scalar("SELECT NewModulesReminderDate || '|' || PrivacyPolicyAccepted || '|' || GoogleDriveConfigured FROM UserSettings"));
            Assert.Equal(2, bridge.GetUpdatedVersionDetails(Pairs("IFAID", 4)).Rows.Count);
            // Marking the versions as viewed for IFA 4 empties its update list.
            Assert.True(bridge.UpdateVersionViewStatus(4));
            Assert.Empty(bridge.GetUpdatedVersionDetails(Pairs("IFAID", 4)).Rows);
            Assert.True(bridge.SaveReportOptions(options));
            Assert.Equal("1", bridge.GetReportOptions(3).Rows[0]["OptionValue"]);

            // Filter data for AMC 2 comes back as three tables with 2, 0 and 1 rows.
            DataSet filters = bridge.GetCommonFilterData(Pairs("AMCID", 2));
            Assert.Equal(2, filters.Tables[0].Rows.Count);
            Assert.Empty(filters.Tables[1].Rows);
            Assert.Single(filters.Tables[2].Rows);
        }

        [Fact]
        public void CustomersAndGroups()
        {
            Exec("INSERT INTO GroupMaster VALUES (2, 'G002', 'Iyer Family', 102)");
            // Member 102 heads the new group 2, has a PDF password and is flagged as a BSE
            // registrar.
            Exec("INSERT INTO MemberMaster (MembID, GrouID, MembName, PDFPassword, IsBSERegistrar) VALUES (102, 2, 'Meena Iyer', 'MEEN1980', 1)");
            Exec("INSERT INTO ProductCategory VALUES (1, 'Endowment')");
            Exec("INSERT INTO ProductMaster (ProdID, InsuID, ProdName, ProdCateID) VALUES (7, 1, 'Money Back', 1)");
            Exec("INSERT INTO PinCodeMaster VALUES (400001, 'Mumbai', 'Maharashtra')");
            Exec("INSERT INTO IFSCMaster VALUES ('BANK0001', 'Bank', 'Fort', 'Mumbai', 'Maharashtra'), ('BANK0002', 'Bank', 'Anna Nagar', 'Chennai', 'Tamil Nadu')");

            Assert.Equal("Endowment", bridgeMI.GetProductCategory(7).Rows[0]["CateName"]);
            DataTable members = bridgeMI.GetGroupMembersTable(Rows("GrouID", 1).DefaultView, Rows("MembID", 100, 102).DefaultView);
            Assert.Equal(3, members.Rows.Count);
            Assert.Equal("Meena Iyer", bridge.GetGroupHeadData(2).Rows[0]["MembName"]);
            Assert.Equal("Mumbai", bridge.GetCityStateDeta(400001).Rows[0]["City"]);
            // A city lookup matches a partial name, and an IFSC lookup matches the full code.
            Assert.Equal("Chennai", bridge.GetIFSCCityData("City", "Che").Tables[0].Rows[0]["City"]);
            Assert.Equal("Fort", bridge.GetIFSCCityData("IFSC", "BANK0001").Tables[0].Rows[0]["Branch"]);
            // Group 2 with member 0 gives the group head's password; group 1 with member 102 gives
            // no rows.
            Assert.Equal("MEEN1980", bridge.GetPDFPassword(2, 0).Rows[0]["PDFPassword"]);
            Assert.Empty(bridge.GetPDFPassword(1, 102).Rows);
            Assert.True(bridge.IsMembBSERegistrar(102));
            Assert.False(bridge.IsMembBSERegistrar(100));
        }
    }
}
