/*
 * Checks the holdings arithmetic of CommonLibBridge: units, FIFO lots and costs, XIRR, switch
 * pairing, cash-out, customer transactions and book-profit or stop-loss alerts. The constructor
 * gives folio 1000 in fund 10 two buys of 100 units, at 10 on 2023-01-02 and at 12 on 2023-06-01,
 * then a 150-unit outward of 2100 on 2023-12-01. Most expected values trace back to these three
 * rows.
 */
using System;
using System.Data;

using Bralerio.AppServices.MediatorBridge.VMGold.MF;
using Bralerio.Shared.VMGold.MF;
using Xunit;

namespace VMGold.Tests
{
    public class HoldingsTests : DatabaseFixture
    {
        readonly CommonLibBridge bridge;

        public HoldingsTests()
        {
            SeedFunds();
            bridge = new CommonLibBridge(dataLib);
            Tran(1, "2023-01-02", 1, 1000, 100);
            Tran(2, "2023-06-01", 1, 1200, 100);
            Tran(3, "2023-12-01", 2, 2100, 150);
        }

        [Fact]
        public void Units()
        {
            DateTime date = new DateTime(2024, 1, 1);
            // 100 + 100 - 150 leaves 50 units.
            Assert.Equal(50m, bridge.GetAvailableUnits(1, 10, 1000, date, 0, 0m));
            // Leaving transaction 3 out of the count restores the full 200.
            Assert.Equal(200m, bridge.GetAvailableUnits(1, 10, 1000, date, 3, 0m));
            // Fund 11 has no holding, so the 7 passed in comes back.
            Assert.Equal(7m, bridge.GetAvailableUnits(1, 11, 1000, date, 0, 7m));
            // By 2023-06-01 the folio holds 200 units, and the 10 passed in is added to give 210.
            Assert.Equal(210m, bridge.GetBalanceUnits(10, 1000, 10m, 0m, new DateTime(2023, 6, 1)));
            // Folio 1001 has no transactions, so the 3 passed in is returned.
            Assert.Equal(3m, bridge.GetBalanceUnits(10, 1001, 10m, 3m, date));
            // The outward dated on the cut-off day is not counted, which leaves 200.
            Assert.Equal(200m, bridge.GetBalanceUnitsBeforeDividend(100, 1000, 10, new DateTime(2023, 12, 1)));
            Assert.Equal(3, bridge.GetTransactionsOfFolio(1000));
        }

        [Fact]
        public void FifoAndCostWithARedemptionSpanningTwoLots()
        {
            // The 150 units redeemed use all 100 of lot 1 and 50 of lot 2, so only lot 2 remains,
            // with 50 units.
            DataTable lots = bridge.CalculateFIFO(1000, 10, new DateTime(2024, 1, 1));
            Assert.Single(lots.Rows);
            Assert.Equal(2L, lots.Rows[0]["TranID"]);
            Assert.Equal(50.0, lots.Rows[0]["Units"]);
            // GetAVGCost prices the remaining lot at 1200 / 100 = 12, while GetAverageCost
            // averages both buys at 2200 / 200 = 11; a folio with no holding gives 0.
            Assert.Equal(12.0, bridge.GetAVGCost(1000, 10, new DateTime(2024, 1, 1)), 6);
            Assert.Equal(11.0, bridge.GetAverageCost(1000, 10, new DateTime(2024, 1, 1)), 6);
            Assert.Equal(0, bridge.GetAverageCost(1001, 10, new DateTime(2024, 1, 1)));

            DataRow outward = dataLib.ExecuteDataTable("SELECT * FROM MFTransaction WHERE TranID = 3", null).Rows[0];
            // The outward splits by lot into 100 units from lot 1 and 50 from lot 2, and the
            // second part's amount is its cost, 50 × 12 = 600.
            DataTable split = bridge.SplitOutward(outward);
            Assert.Equal(2, split.Rows.Count);
            Assert.Equal(100.0, split.Rows[0]["Units"]);
            Assert.Equal(600.0, (double)split.Rows[1]["Amount"], 6);

            // The flag stays off until a Settings row whose name carries both numbers is set to 1.
            Assert.False(bridge.GetCalculateOnFIFOBasisFlag(5, 1));
            Exec("INSERT INTO Settings VALUES ('CalculateOnFIFOBasis_5_1', '1')");
            Assert.True(bridge.GetCalculateOnFIFOBasisFlag(5, 1));
        }

        [Fact]
        public void XirrOfAKnownCashFlowSetForFolioMemberAndGroup()
        {
            // Clearing leaves one cash flow: 1000 paid on 2023-01-01 against a value of 1100 a
            // year later, which is 10 percent a year.
            Exec("DELETE FROM MFTransaction");
            Tran(1, "2023-01-01", 1, 1000, 100);
            DateTime till = new DateTime(2024, 1, 1);

            Assert.Equal(10.0, bridge.GetXIRR(1, 1000, 10, 1100, till), 4);
            Assert.Equal(10.0, bridge.GetXIRR(100, 1100, XIRRType.Member, till), 4);
            Assert.Equal(10.0, bridge.GetXIRR(1, 1100, XIRRType.Group, till), 4);
            // A member with no transactions, or a negative value, gives 0.
            Assert.Equal(0, bridge.GetXIRR(101, 1100, XIRRType.Member, till));
            Assert.Equal(0, bridge.GetXIRR(1, 1000, 10, -5, till));
        }

        [Fact]
        public void SwitchPairing()
        {
            // Transactions 10 and 11 share a date and the amount 700, so they pair. Transaction 13
            // on the same date has 999 and finds no partner, and transaction 12 later takes 20
            // units from the fund-11 side.
            Exec("INSERT INTO MFTransaction (TranID, AMCID, FoliID, FundID, MembID, TranDate, TranTypeID, Amount, Units) VALUES "
                + "(10, 1, 1000, 10, 100, '2023-12-10 00:00:00', 4, 700, 50), (11, 1, 1000, 11, 100, '2023-12-10 00:00:00', 3, 700, 35), "
                + "(12, 1, 1000, 11, 100, '2023-12-20 00:00:00', 2, 400, 20), (13, 1, 1000, 10, 100, '2023-12-10 00:00:00', 4, 999, 60)");
            DateTime date = new DateTime(2024, 1, 1);

            DataTable pairs = bridge.PairingSwtOutSwtIn(100, new DataTable(), date, false, false, 0, 0, true, 0).Tables[0];
            Assert.Single(pairs.Rows);
            // Of the 35 units switched in, 20 were redeemed on 2023-12-20, leaving 15 held.
            Assert.Equal(11L, pairs.Rows[0]["InTranID"]);
            Assert.Equal(20.0, pairs.Rows[0]["RedeemedUnits"]);
            Assert.Equal(15.0, pairs.Rows[0]["HeldUnits"]);
            Assert.Single(bridge.PairingSwtOutSwtIn(0, new DataTable(), date, true, true, 1, 1, false, 2, "2023-12-01").Tables[0].Rows);
            Assert.Empty(bridge.PairingSwtOutSwtIn(100, new DataTable(), date, false, false, 0, 1, false, 1).Tables[0].Rows);
            Assert.Empty(bridge.PairingSwtOutSwtIn(100, new DataTable(), date, false, false, 0, 0, false, 0, "2023-12-11").Tables[0].Rows);
            // Two identical switch pairs on one day; each in-transaction is used once, so the
            // second pair ends with transaction 17.
            Exec("INSERT INTO MFTransaction (TranID, AMCID, FoliID, FundID, MembID, TranDate, TranTypeID, Amount, Units) VALUES (14, 1, 1001, 10, 101, '2023-09-01 00:00:00', 4, 500, 40), "
                + "(15, 1, 1001, 10, 101, '2023-09-01 00:00:00', 4, 500, 40), (16, 1, 1001, 11, 101, '2023-09-01 00:00:00', 3, 500, 25), (17, 1, 1001, 11, 101, '2023-09-01 00:00:00', 3, 500, 25)");
            pairs = bridge.PairingSwtOutSwtIn(101, new DataTable(), date, false, false, 0, 0, false, 0).Tables[0];
            Assert.Equal(2, pairs.Rows.Count);
            Assert.Equal(17L, pairs.Rows[1]["InTranID"]);
        }

        [Fact]
        public void CashOutAndCustomerTransactions()
        {
            // A fourth transaction, of type 3, which the customer list below counts.
            Tran(4, "2023-07-01", 3, 500, 25);
            Exec("INSERT INTO PremDeposit (PoliKey, DueDate, DepoDate, Amount) VALUES (5, '2023-01-01 00:00:00', '2023-01-03 00:00:00', 5000), (5, '2024-01-01 00:00:00', '2024-01-02 00:00:00', 5000)");

            // Of the two deposits, only the one made on 2023-01-03 falls on or before 2023-12-31.
            Assert.Single(bridge.GetCashOutTillDate(5, false, new DateTime(2023, 12, 31)).Rows);
            Assert.Equal(2, new CommonLibBridgeMI(dataLib).GetCashOutTillDate(1000, true, new DateTime(2023, 12, 31)).Rows.Count);

            DataTable customers = new DataTable();
            customers.Columns.Add("MembID", typeof(int));
            customers.Rows.Add(100);
            // Member 100 has the three constructor transactions plus the one above: four rows.
            Assert.Equal(4, bridge.GetCustomerTransactionData(customers.DefaultView).Rows.Count);
        }

        [Fact]
        public void BookProfitAndStopLossWidgetData()
        {
            // Thresholds of 20 and 10 stored under the same two keys that the widget call is
            // given.
            Exec("INSERT INTO BookProfitStopLoss VALUES (5, 1, 20, 10)");
            // Moved to folio 1001 and fund 11 at 25 a unit, this holding produces the stop-loss
            // row.
            Tran(4, "2023-06-01", 1, 2500, 100);
            Exec("UPDATE MFTransaction SET FoliID = 1001, FundID = 11, MembID = 101 WHERE TranID = 4");

            bridge.GetDataForBookProfitStopLossWidget(5, 1);

            DataTable data = dataLib.ExecuteDataTable("SELECT * FROM BookProfitStopLossData ORDER BY FoliID", null);
            Assert.Equal(2, data.Rows.Count);
            Assert.Equal("BookProfit", data.Rows[0]["AlertType"]);
            // Folio 1000's remaining lot cost 12 a unit, and 12 to the latest NAV of 15 is a 25
            // percent gain, above the 20 percent threshold.
            Assert.Equal(25.0, (double)data.Rows[0]["GainPercent"], 6);
            Assert.Equal("StopLoss", data.Rows[1]["AlertType"]);
            Tran(5, "2023-06-01", 1, 1000, 100);
            // At a threshold of 30 the 25 percent row drops out and the fund-12 holding adds none,
            // leaving one row; the count also shows the table is rebuilt on each call rather than
            // appended to.
            Exec("UPDATE MFTransaction SET FundID = 12 WHERE TranID = 5; UPDATE BookProfitStopLoss SET BookProfitPercent = 30");
            bridge.GetDataForBookProfitStopLossWidget(5, 1);
            Assert.Equal(1L, Scalar("SELECT COUNT(*) FROM BookProfitStopLossData"));
            // With a null book-profit threshold only the stop-loss alert is left.
            Exec("UPDATE BookProfitStopLoss SET BookProfitPercent = NULL");
            bridge.GetDataForBookProfitStopLossWidget(5, 1);
            Assert.Equal("StopLoss", Scalar("SELECT group_concat(AlertType) FROM BookProfitStopLossData"));
        }
    }
}
