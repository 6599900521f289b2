/*
 * Tests the insurance-side calls of CommonLibBridgeMI: ID counters, backups, company and product
 * facts, policy and premium lookups, LIC benefit lists, group and bill lookups, temp tables, menu
 * flags, policy XIRR, the demo limit, schedules and imports. On top of SeedFunds, the constructor
 * adds two insurers, products 7 and 8, two rows for cash-flow rule 3 and three policies: 1 and 2
 * under insurer 1 with product 7, and 3 under insurer 2 with product 8. Members builds the
 * one-column MembID tables that the member-list calls take.
 */
using System;
using System.Data;
using System.IO;

using Bralerio.AppServices.MediatorBridge.VMGold.MF;
using Bralerio.Shared.VMGold.MF;
using Xunit;

namespace VMGold.Tests
{
    public class InsuranceCommonTests : DatabaseFixture
    {
        readonly CommonLibBridgeMI bridge;

        public InsuranceCommonTests()
        {
            SeedFunds();
            bridge = new CommonLibBridgeMI(dataLib);
            Exec("INSERT INTO InsurerMaster VALUES (1, 'Life Corporation', 1), (2, 'Private Life', 0)");
            Exec("INSERT INTO ProductMaster VALUES (7, 1, 'Money Back', 1, 3, 1), (8, 2, 'Term Plan', 2, 0, 0)");
            Exec("INSERT INTO CashFlowRuleDetail VALUES (3, 5, 20), (3, 10, 20)");
            Exec("INSERT INTO PolicyMaster (PoliKey, InsuID, PolicyNo, ProdID, MembID, BeneMembID, AgenID, CommDate, Term, PPT, PremMode, SumAssured, Premium, PoliStatCode) VALUES "
                + "(1, 1, 'P-1', 7, 100, 101, 9, '2015-04-01 00:00:00', 20, 15, 'Y', 100000, 5000, 'IF'), "
                + "(2, 1, 'P-2', 7, 101, NULL, 8, '2010-04-01 00:00:00', 15, 15, 'Y', 50000, 3000, 'LA'), "
                + "(3, 2, 'P-3', 8, 100, NULL, 9, '2019-04-01 00:00:00', 5, 5, 'Y', 500000, 1000, 'IF')");
        }

        static DataTable Members(params int[] ids)
        {
            DataTable members = new DataTable();
            members.Columns.Add("MembID", typeof(int));
            foreach (int id in ids)
            {
                members.Rows.Add(id);
            }
            return members;
        }

        [Fact]
        public void RecordIdsInATransaction()
        {
            // IDs are issued inside the caller's transaction: each GetNewID call moves on by one,
            // GetMasterNewID gives one past the highest PoliKey (3), and the rollback leaves the
            // counter at 0.
            using (IDbConnection connection = dataLib.GetConnection())
            using (IDbTransaction transaction = connection.BeginTransaction())
            {
                Assert.Equal(1, bridge.GetNewID(transaction));
                Assert.Equal(2, bridge.GetNewID(transaction));
                Assert.Equal(4, bridge.GetMasterNewID("PolicyMaster", "PoliKey", transaction));
                transaction.Rollback();
            }
            Assert.Equal(0L, Scalar("SELECT LastID FROM IDCounter"));
        }

        [Fact]
        public void BackupWritesAFileToTheBackupPath()
        {
            // Without a BackupPath setting the backup reports failure; once the path is set, one
            // .db file is written there.
            Assert.False(bridge.TakeDataBackup());
            Exec("INSERT INTO Settings VALUES ('BackupPath', @p0)", Path.Combine(folder, "backup"));

            Assert.True(bridge.TakeDataBackup());
            Assert.Single(Directory.GetFiles(Path.Combine(folder, "backup"), "*.db"));
            // No setting for the number of days is inserted here, and the call gives 7.
            Assert.Equal(7, bridge.GetBackupNoOfDays());
        }

        [Fact]
        public void CompanyAndProductFacts()
        {
            Exec("INSERT INTO CompanyMaster (CompanyName) VALUES ('Sharma Advisers')");
            Exec("INSERT INTO AgencyMaster VALUES (9, 'Main Agency', 'A9')");
            Exec("INSERT INTO FlashFiles VALUES (2, 'b.swf'), (2, 'a.swf')");
            Exec("INSERT INTO IFAServerKey VALUES (4, 'key-4', 'SENDER')");
            // Only fund 11 gets an UpdatedOn time, and that time becomes the last updated NAV
            // date.
            Exec("UPDATE NAVMaster SET UpdatedOn = '2024-01-03 10:00:00' WHERE FundID = 11");

            Assert.Equal("Sharma Advisers", bridge.GetCompanyName());
            Assert.False(bridge.IsVmproInstalled());
            Assert.True(bridge.IsJointLifeAvailable(7));
            Assert.False(bridge.IsJointLifeAvailable(8));
            Assert.Single(bridge.GetAgencyData().Rows);
            Assert.Equal("Ravi Sharma", bridge.GetCustomerAddressing(100)["MembName"]);
            Assert.Equal("SENDER", bridge.GetServerKeynSenderID(4).Rows[0]["SenderID"]);
            // The names come back sorted and comma-joined, although b.swf was inserted first.
            Assert.Equal("a.swf,b.swf", bridge.GetFlashFilesString(2));
            Assert.Equal(new DateTime(2024, 1, 3, 10, 0, 0), bridge.GetLastUpdatedNAVDate());

            // One rate for product 7 that covers terms 10 to 20.
            Exec("INSERT INTO CommissionRate VALUES (7, 'F', 10, 20, '2019-01-01 00:00:00', 25)");
            DataTable rate = new DataTable();
            foreach (string column in new[] { "ProdID", "TranType", "EffectiveFrom", "FromTerm", "ToTerm" })
            {
                rate.Columns.Add(column, column == "EffectiveFrom" ? typeof(DateTime) : column == "TranType" ? typeof(string) : typeof(int));
            }
            // A 15 to 25 range overlaps the stored 10 to 20 and counts as existing; 21 to 25 does
            // not.
            Assert.True(bridge.IsCommissionRateExist(rate.Rows.Add(7, "F", new DateTime(2019, 1, 1), 15, 25)));
            Assert.False(bridge.IsCommissionRateExist(rate.Rows.Add(7, "F", new DateTime(2019, 1, 1), 21, 25)));
        }

        [Fact]
        public void PolicyLookupsAndPremiumDeposits()
        {
            // Policy P-2 of insurer 1 has key 2. Insurer 2 has a policy and insurer 3 has none,
            // and P-3 belongs to insurer 2, not insurer 1.
            Assert.Equal(2, bridge.GetPolicyKey(1, "P-2"));
            Assert.True(bridge.IsPoliExistForInsu(2));
            Assert.False(bridge.IsPoliExistForInsu(3));
            Assert.False(bridge.IsPoliExistForInsu("P-3", 1));
            // Before any deposit exists, nothing counts as updated and there is no last due date.
            Assert.False(bridge.IsPremDepoOrRecordUpdated(1));
            Assert.Null(bridge.GetPolicyLastPremDepoDueDate(1));

            Exec("INSERT INTO PremDeposit (PoliKey, DueDate, DepoDate, Amount) VALUES (1, '2015-04-01 00:00:00', '2015-04-01 00:00:00', 5000), (1, '2016-04-01 00:00:00', '2016-04-02 00:00:00', 5000)");
            DataTable entry = new DataTable();
            entry.Columns.Add("PoliKey", typeof(int));
            entry.Columns.Add("DueDate", typeof(DateTime));

            Assert.True(bridge.IsPremDepoOrRecordUpdated(1));
            Assert.Equal(new DateTime(2016, 4, 1), bridge.GetPolicyLastPremDepoDueDate(1));
            // Returns 1 for a due date that already has a deposit.
            Assert.Equal(1, bridge.IsPremDepoEntryExist(entry.Rows.Add(1, new DateTime(2016, 4, 1))));
        }

        [Fact]
        public void LicBenefitsWithFilters()
        {
            // Policy 1 from 2015 and policy 2 from 2010 both reach a rule-3 benefit in 2020; the
            // first row's 20000 is 20 percent of the 100000 sum assured.
            DataTable survival = bridge.GetLICSurvivalBenefits(new DateTime(2020, 1, 1), new DateTime(2020, 12, 31), "", "", Members(100, 101), null);
            Assert.Equal(2, survival.Rows.Count);
            Assert.Equal(20000.0, survival.Rows[0]["BenefitAmount"]);

            // Policy 1 runs 20 years from 2015, so it matures in 2035, and it names member 101 as
            // beneficiary.
            DataTable beneficiaries = bridge.GetLICMaturityBeneficiaryMembers(new DateTime(2035, 1, 1), new DateTime(2035, 12, 31), "9", "IF", Members(100, 101));
            Assert.Equal(101L, beneficiaries.Rows[0]["MembID"]);
            // Agent filter 9, 8 with status IF drops the LA policy 2 and leaves one row; with
            // member 100 alone, the beneficiary list brings in member 101.
            Assert.Single(bridge.GetLICSurvivalBenefits(new DateTime(2020, 1, 1), new DateTime(2020, 12, 31), "9, 8", "IF", Members(100, 101), beneficiaries).Rows);
            Assert.Equal(101L, bridge.GetLICSurvivalBenefits(new DateTime(2020, 1, 1), new DateTime(2020, 12, 31), "", "IF", Members(100), beneficiaries).Rows[0]["MembID"]);
            // Policies 1 and 2 of insurer 1 are returned; policy 3 under insurer 2 is not.
            Assert.Equal(2, bridge.GetMembLICPolicies(Members(100, 101)).Rows.Count);
        }

        [Fact]
        public void GroupsBillsAndATempTableOnTheCallersConnection()
        {
            Exec("INSERT INTO CommBill (CommBillID, BillCode, AgenID) VALUES (3, 'B-1', 9)");
            Assert.Equal(100, bridge.GetHeadMembId("G001"));
            Assert.Equal("Sharma Family", bridge.GetGroupName("G001"));
            // An unknown group code gives an empty name, and a bill code asked for under another
            // agent gives 0.
            Assert.Equal("", bridge.GetGroupName("G999"));
            Assert.Equal(3, bridge.GetCommBillId("B-1", 9));
            Assert.Equal(0, bridge.GetCommBillId("B-1", 8));

            // The count runs on the same connection because a SQLite temp table is visible only to
            // the connection that created it.
            using (IDbConnection connection = dataLib.GetConnection())
            using (IDbCommand count = connection.CreateCommand())
            {
                Assert.Equal("Chosen", bridge.CreateTempTable(connection, "Chosen", Members(100, 101).DefaultView, new[] { "MembID" }));
                count.CommandText = "SELECT COUNT(*) FROM temp.Chosen";
                Assert.Equal(2L, count.ExecuteScalar());
            }
        }

        [Fact]
        public void MenuVisibility()
        {
            Assert.True(bridge.HideSMSAndPortfolioMenu(true));
            Assert.False(bridge.HideSMSMenu(true));
            bridge.HidePortFolioMenu(false);
            bridge.ShowHideCustomerLoginMenu(false);
            // The final flags read 0, 1, 0 in MenuID order.
            Assert.Equal("0,1,0", Scalar("SELECT group_concat(IsVisible) FROM (SELECT IsVisible FROM MenuMaster ORDER BY MenuID)"));
        }

        [Fact]
        public void PolicyXirrOfAKnownCashFlowSet()
        {
            // A 2000 premium on 2023-01-01 with half of it allocated to fund 10 is a 1000 outflow
            // there; against 1100 a year later that is 10 percent.
            Exec("INSERT INTO PremDeposit (PoliKey, DueDate, DepoDate, Amount) VALUES (3, '2023-01-01 00:00:00', '2023-01-01 00:00:00', 2000)");
            Exec("INSERT INTO PolicyFundAllocation VALUES (3, 10, 50)");
            DateTime till = new DateTime(2024, 1, 1);

            Assert.Equal(10.0, bridge.GetXIRR(2, 3, 10, 1100, false, till), 4);
            // At member level, the whole 2000 against 2200 gives the same rate.
            Assert.Equal(10.0, bridge.GetXIRR(100, 2200, XIRRType.Member, false, till), 4);
            // Counting the fund purchase of 1000 raises the fund-10 outflow to 2000 against 2200,
            // and the group total to 3000 against 3300, still 10 percent.
            Tran(1, "2023-01-01", 1, 1000, 100);
            Assert.Equal(10.0, bridge.GetXIRR(2, 3, 10, 2200, true, till), 4);
            Assert.Equal(10.0, bridge.GetXIRR(1, 3300, XIRRType.Group, true, till), 4);
        }

        [Fact]
        public void DemoLimitAndLicenceSerialsAnswerUnlicensed()
        {
            Assert.False(bridge.IsDemoOverFlow());
            // Adds 51 policies, keys 10 to 60, which takes the count past the demo limit.
            Exec("WITH RECURSIVE n(i) AS (SELECT 10 UNION ALL SELECT i + 1 FROM n WHERE i < 60) INSERT INTO PolicyMaster (PoliKey, InsuID, PolicyNo) SELECT i, 1, 'D' || i FROM n");
            Assert.True(bridge.IsDemoOverFlow());
            // With no licence stored, the key and the serial are both empty.
            Assert.Equal(new[] { "", "" }, bridge.GetLicenceKeySerialCode("VMGold"));
        }

        [Fact]
        public void SchedulesImportsAndDataEntryForm()
        {
            Exec("INSERT INTO ScheduleReport (ScheduleID, ReportName, IsIntimation) VALUES (1, 'Valuation', 1)");
            Exec("INSERT INTO ImportStructure (StructureID, StructureName) VALUES (2, 'CAMS')");
            Exec("INSERT INTO DEFormEntry (FormData) VALUES ('pending')");

            // Only schedule 1 exists, and it is an intimation; saving config for the missing
            // schedule 2 fails.
            Assert.True(bridge.IsReportScheduleIntimation(1));
            Assert.False(bridge.IsReportScheduleIntimation(2));
            Assert.True(bridge.SaveTempScheduleConfig("weekly", 1));
            Assert.False(bridge.SaveTempScheduleConfig("weekly", 2));
            Assert.True(bridge.UpdateLastImportDate(2, new DateTime(2024, 1, 5)));
            // The date is stored as text in the yyyy-MM-dd HH:mm:ss form.
            Assert.Equal("2024-01-05 00:00:00", Scalar("SELECT LastImportDate FROM ImportStructure"));
            // Clearing removes every row from DEFormEntry.
            Assert.True(bridge.ClearDEForm());
            Assert.Equal(0L, Scalar("SELECT COUNT(*) FROM DEFormEntry"));
        }
    }
}
