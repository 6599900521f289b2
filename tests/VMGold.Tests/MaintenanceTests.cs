/*
 * Exercises the maintenance calls of CommonLibBridge against a per-test database that
 * DatabaseFixture supplies: brokerage and receivable rate lookup, folio numbering, sharing and
 * freezing, SIP mapping and ceasing, transaction edits checked by AUM reconciliation, and ARN
 * corrections. The constructor seeds funds before it builds the bridge over the fixture's dataLib,
 * so each test starts from that seed. Each test then adds its own rows with raw SQL and the Tran
 * helper, calls the bridge, and checks results either through its return values or with direct SQL
 * reads.
 */
using System;
using System.Data;

using Bralerio.AppServices.MediatorBridge.VMGold.MF;
using Bralerio.Shared.DataAccess;
using Xunit;

namespace VMGold.Tests
{
    public class MaintenanceTests : DatabaseFixture
    {
        readonly CommonLibBridge bridge;

        public MaintenanceTests()
        {
            SeedFunds();
            bridge = new CommonLibBridge(dataLib);
        }

        [Fact]
        public void Brokerage()
        {
            // The R slabs split at 100000 with rates 1 and 0.5, while the O slabs differ only in
            // the 0 versus 1000 column, so the offered rate depends on the last argument passed to
            // GetBrokerageOffered.
            Exec("INSERT INTO BrokerageSlab VALUES ('R', 10, 1, 1, 5, 0, 0, 100000, '2020-01-01 00:00:00', 1), ('R', 10, 1, 1, 5, 0, 100000, NULL, '2020-01-01 00:00:00', 0.5), "
                + "('O', 10, 1, 1, 5, 0, 0, NULL, '2020-01-01 00:00:00', 0.8), ('O', 10, 1, 1, 5, 1000, 0, NULL, '2020-01-01 00:00:00', 0.9)");
            Exec("INSERT INTO ReceivableMaster VALUES ('U', 10, '2020-01-01 00:00:00', 0, NULL, 1), ('U', 10, '2023-01-01 00:00:00', 0, NULL, 0.75), ('T', 10, '2020-01-01 00:00:00', 0, NULL, 0.5)");
            DateTime date = new DateTime(2024, 1, 1);

            // At 100000 the second R slab applies, so the amount is 100000 × 0.5 / 100 = 500; one
            // rupee less (99999) stays on the first slab at rate 1.
            DBParameters rate = bridge.GetBrokerageRate(date, 10, 1, 100000m, 1, 5);
            Assert.Equal(0.5m, rate["BrokerageRate"]);
            Assert.Equal(500m, rate["BrokerageAmount"]);
            Assert.Equal(1m, bridge.GetBrokerageRate(date, 10, 1, 99999m, 1, 5)["BrokerageRate"]);
            // No slab has a 2 in that position, so the lookup yields rate 0 instead of failing.
            Assert.Equal(0m, bridge.GetBrokerageRate(date, 10, 1, 500m, 2, 5)["BrokerageRate"]);
            Assert.Equal(0.9m, bridge.GetBrokerageOffered(date, 10, 1, 5000m, 10m, 1, 5, 1000)["BrokerageRate"]);
            // At 1001 the 0.9 row no longer matches and the rate falls back to 0.8, so the amount
            // is 5000 × 0.8 / 100 = 40.
            Assert.Equal(40m, bridge.GetBrokerageOffered(date, 10, 1, 5000m, 10m, 1, 5, 1001)["BrokerageAmount"]);
            // Two upfront rows exist for fund 10, and the latest one effective on or before the
            // date wins: 2024 picks the 2023 row (0.75), while 2022 can only reach the 2020 row
            // (1.0).
            Assert.Equal(0.75, bridge.GetUpfrontReceivableMasterDetail(10, date).Rows[0]["Rate"]);
            Assert.Equal(1.0, bridge.GetUpfrontReceivableMasterDetail(10, new DateTime(2022, 1, 1)).Rows[0]["Rate"]);
            Assert.Single(bridge.GetTrailReceivableMasterDetail(10, date).Rows);
        }

        [Fact]
        public void Folios()
        {
            Exec("INSERT INTO FolioMaster (FoliID, AMCID, MembID, FolioNo) VALUES (1002, 1, 100, 'AUTO7'), (1003, 1, 100, 'AUTO12')");
            Exec("INSERT INTO FolioShare VALUES (1000, 0, 3, '2023-01-01 00:00:00', '2023-12-31 00:00:00'), (1000, 11, 4, '2023-01-01 00:00:00', NULL)");
            Tran(1, "2023-06-01", 1, 1200, 100);
            int channel;

            // The highest existing suffix is 12, so the next number is AUTO13; a plain string
            // comparison would have picked AUTO7, so the suffix must be compared as a number.
            Assert.Equal("AUTO13", bridge.GetAutoFolioNumber());
            // Fund 10 has no row of its own and matches the row stored with fund 0, while fund 11
            // gets its own row's channel 4. The 2024 date falls after the 0 row's end date of
            // 2023-12-31, so sharing is reported false.
            Assert.True(bridge.IsFolioShared(1000, 10, new DateTime(2023, 6, 1), out channel));
            Assert.Equal(3, channel);
            Assert.True(bridge.IsFolioShared(1000, 11, new DateTime(2023, 6, 1), out channel));
            Assert.Equal(4, channel);
            Assert.False(bridge.IsFolioShared(1000, 10, new DateTime(2024, 6, 1), out channel));
            // Folio 1000 already holds a transaction on 2023-06-01, so a date one day earlier is
            // back-dated and the same date is not.
            Assert.True(bridge.IsBackDatedTransaction(1000, 10, new DateTime(2023, 5, 31)));
            Assert.False(bridge.IsBackDatedTransaction(1000, 10, new DateTime(2023, 6, 1)));
            Assert.True(bridge.FreezeFolios(Rows("FoliID", 1001)));
            Assert.Equal(1L, Scalar("SELECT IsFrozen FROM FolioMaster WHERE FoliID = 1001"));
        }

        [Fact]
        public void SipMaintenance()
        {
            Exec("INSERT INTO SIPMaster (SIPID, AMCID, FoliID, FundID, StartDate, Amount, SIPDay) VALUES (9, 1, 1000, 10, '2023-01-01 00:00:00', 500, 5)");
            Tran(1, "2023-01-05", 1, 500, 50);
            Tran(2, "2023-02-05", 1, 500, 48);
            Tran(3, "2023-02-06", 1, 500, 48);
            Tran(4, "2023-03-01", 2, 300, 20);
            Tran(5, "2024-01-05", 2, 500, 40);

            // Only transactions 1 and 2 fall on SIP day 5 with amount 500 and the same third Tran
            // argument; 3 is a day late and 4 and 5 differ in that argument. A second mapping run
            // for SIP 9 then reports false.
            Assert.True(bridge.UpdateSIPMapping());
            Assert.Equal("1,2", Scalar("SELECT group_concat(TranID) FROM MFTransaction WHERE SIPID = 9"));
            Assert.False(bridge.UpdateSIPMapping(9));
            // The M call links transaction 3 to SIP 9 and the U call unlinks transaction 1,
            // leaving 2 and 3 mapped; that is why GetSIPTransactions from 2023-01-31 later finds
            // two rows.
            bridge.GetUpdateMappSIPTrans(3, 9, "M");
            bridge.GetUpdateMappSIPTrans(1, 9, "U");
            Assert.True(bridge.UpdateSystematicID(Pairs("TranID", 4, "STPID", 2)));

            // Up to the 2023-12-31 cutoff, transactions 1 to 3 share one third Tran argument and 4
            // has the other; 5 falls after the cutoff.
            DataSet trans = bridge.GetInwardOutwardTransForActiveSIP(1000, 10, new DateTime(2023, 12, 31));
            Assert.Equal(3, trans.Tables[0].Rows.Count);
            Assert.Single(trans.Tables[1].Rows);
            Assert.Equal(2, bridge.GetSIPTransactions(new DateTime(2023, 1, 31), 9).Tables[0].Rows.Count);
            // Deleting from 2023-02-05 drops transaction 3 (2023-02-06) but keeps 2, and ceasing
            // records 2023-02-05 as the last debit date.
            bridge.DeleteSIPTransactions(new DateTime(2023, 2, 5), 9);
            bridge.UpdateSIPAsCeased(9, "2023-02-05", true);
            Assert.Equal("2", Scalar("SELECT group_concat(TranID) FROM MFTransaction WHERE SIPID = 9"));
            Assert.Equal("1|2023-02-05 00:00:00", Scalar("SELECT IsCeased || '|' || LastDebitDate FROM SIPMaster"));
            // Once the SIP has ceased, re-mapping takes back transaction 1, which matches and lies
            // before the last debit date, but leaves out transaction 6, which lies after it.
            Tran(6, "2023-04-05", 1, 500, 40);
            bridge.UpdateSIPMapping();
            Assert.Equal("1,2", Scalar("SELECT group_concat(TranID) FROM MFTransaction WHERE SIPID = 9"));
        }

        [Fact]
        public void TransactionMaintenanceAndAumReconciliation()
        {
            Exec("INSERT INTO DistributorMaster VALUES (1, 'Main', 'ARN-1')");
            // Two holdings exist for the same folio and fund; the reconciliation is expected to
            // use the newer one, 120 units worth 1800.
            Exec("INSERT INTO RegistrarHolding VALUES (1, 1, 1000, 10, 120, 1800, '2024-01-02 00:00:00'), (1, 1, 1000, 10, 40, 600, '2023-12-01 00:00:00')");
            Tran(1, "2023-06-01", 1, 1200, 100);
            Tran(2, "2023-07-01", 1, 120, 10);
            Tran(3, "2023-08-01", 1, 99, 9);
            Exec("UPDATE MFTransaction SET ARNCode = 'ARN-1'");

            // After transaction 2 is raised to 20 units and transaction 3 (9 units) is deleted,
            // the units are 100 + 20 = 120, so the difference from the newer holding is 0. Keeping
            // transaction 3 would give 129.
            Assert.True(bridge.UpdateTransactionData(Pairs("TranID", 2, "Units", 20.0, "Amount", 240.0)));
            DataTable rows = new DataTable();
            rows.Columns.Add("TranID", typeof(int));
            rows.Columns.Add("NAV", typeof(double));
            rows.Rows.Add(1, 12.0);
            Assert.True(bridge.UpdateTransactions(rows));
            Assert.True(bridge.DeleteAUMMisMatchData(Rows("TranID", 3)));

            DataRow summary = bridge.GetAumReconciliationSummary(1).Tables[0].Rows[0];
            Assert.Equal(120.0, summary["TransactionUnits"]);
            // The value 1800 is not the sum of amounts (1200 + 240 = 1440); it matches 120 units
            // priced at the holding's 1800 / 120 = 15 per unit.
            Assert.Equal(1800.0, summary["TransactionValue"]);
            Assert.Equal(0.0, summary["UnitDifference"]);
            Assert.Equal(12.0, Scalar("SELECT NAV FROM MFTransaction WHERE TranID = 1"));
        }

        [Fact]
        public void ArnCorrection()
        {
            Exec("INSERT INTO DistributorMaster VALUES (1, 'Main', 'ARN-1')");
            Tran(1, "2023-06-01", 1, 1200, 100);
            Tran(2, "2023-07-01", 1, 120, 10);
            Exec("UPDATE MFTransaction SET ARNCode = CASE TranID WHEN 1 THEN 'ARN-1' ELSE 'ARN-X' END");

            // Only transaction 2 carries an ARN unknown to DistributorMaster, so exactly one row
            // is listed for distributor 1.
            Assert.Single(bridge.ArnCorrectiontransactiondetails(Pairs("DistID", 1)).Tables[0].Rows);
            // The CorrID 0 call creates the record that later answers to CorrID 1. After the
            // CorrID 1 update and the delete, no row is left for distributor 1, so that record is
            // the only one for it.
            Assert.True(bridge.ARNCorrectionUpdate(Pairs("CorrID", 0, "DistID", 1, "WrongARN", "ARN-X", "CorrectARN", "ARN-2")));
            Assert.True(bridge.ARNCorrectionUpdate(Pairs("CorrID", null, "DistID", 2, "WrongARN", "X", "CorrectARN", "ARN-222")));
            Assert.True(bridge.ARNCorrectionUpdate(Pairs("CorrID", 1, "DistID", 1, "WrongARN", "ARN-X", "CorrectARN", "ARN-1")));
            Assert.Equal("ARN-1", bridge.ARNCorrectionGet(Pairs("DistID", 1)).Tables[0].Rows[0]["CorrectARN"]);
            Assert.True(bridge.ARNCorrectionUpdateTrans(Pairs("CorrID", 1)));
            Assert.Empty(bridge.ArnCorrectiontransactiondetails(Pairs("DistID", 1)).Tables[0].Rows);
            Assert.True(bridge.ARNCorrectionDelete(Pairs("CorrID", 1)));
            Assert.Empty(bridge.ARNCorrectionGet(Pairs("DistID", 1)).Tables[0].Rows);
        }
    }
}
