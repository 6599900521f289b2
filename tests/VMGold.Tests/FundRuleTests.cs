/*
 * Exercises the fund-rule lookups of CommonLibBridge against a seeded database: load slabs, NAV
 * and ticker reads, index changes, tax and minimum-size rates with fallback values, holiday-aware
 * SIP dates, duplicate detection, registrar-number uniqueness and fund or AMC lists. Each test
 * inserts the rows it needs through Exec or Tran on top of SeedFunds, calls the bridge, then
 * checks the answer or reads rows back through dataLib. xUnit builds a new class instance for
 * every test, so the constructor runs SeedFunds again before each one.
 */
using System;
using System.Data;
using System.Globalization;

using Bralerio.AppServices.MediatorBridge.VMGold.MF;
using Bralerio.Shared.DataAccess;
using Bralerio.Shared.VMGold.MF;
using Xunit;
using VMGException = Bralerio.AppServices.Exception.Exception;

namespace VMGold.Tests
{
    public class FundRuleTests : DatabaseFixture
    {
        readonly CommonLibBridge bridge;

        public FundRuleTests()
        {
            // Seeding comes before the bridge is built, so the bridge starts over a database that
            // already holds the base data these tests rely on.
            SeedFunds();
            bridge = new CommonLibBridge(dataLib);
        }

        [Fact]
        public void Loads()
        {
            // Two entry slabs for tran type 1, effective 2020 and split at 100000, plus one open
            // slab for the same type from 2025.
            Exec("INSERT INTO LoadMaster (FundID, LoadType, TranTypeID, FromAmount, ToAmount, LoadRate, EffectiveFrom) VALUES "
                + "(10, 'E', 1, 0, 100000, 2.25, '2020-01-01 00:00:00'), (10, 'E', 1, 100000, NULL, 1.5, '2020-01-01 00:00:00'), (10, 'E', 1, 0, NULL, 1, '2025-01-01 00:00:00')");
            // Exit rows are keyed by holding days, and the 2022 row has the newest EffectiveFrom
            // of the three.
            Exec("INSERT INTO LoadMaster (FundID, LoadType, FromDays, ToDays, LoadRate, EffectiveFrom) VALUES "
                + "(10, 'X', 0, 365, 1, '2020-01-01 00:00:00'), (10, 'X', 365, 730, 0.5, '2020-01-01 00:00:00'), (10, 'X', 0, 180, 0.75, '2022-01-01 00:00:00')");

            // Without a tran type or date, every entry row for the fund comes back; tran type 2
            // has none.
            Assert.Equal(3, bridge.GetEntryLoad(10).Rows.Count);
            Assert.Empty(bridge.GetEntryLoad(10, 2).Rows);
            // 99999.99 stays in the 0 to 100000 slab at 2.25, while exactly 100000 moves to the
            // next slab at 1.5, so the lower bound is inclusive and the upper bound exclusive.
            Assert.Equal(2.25m, bridge.GetEntryLoad(10, 1, 99999.99m, new DateTime(2024, 1, 1)));
            Assert.Equal(1.5m, bridge.GetEntryLoad(10, 1, 100000m, new DateTime(2024, 1, 1)));
            // On 2025-01-01 with tran type 0 passed, the answer is the rate 1 of the slab that
            // takes effect that day.
            Assert.Equal(1m, bridge.GetEntryLoad(10, 0, 50m, new DateTime(2025, 1, 1)));
            // A date before every EffectiveFrom gives 0 rather than an error.
            Assert.Equal(0m, bridge.GetEntryLoad(10, 1, 50m, new DateTime(2019, 1, 1)));
            Assert.Equal(3, bridge.GetExitLoad(10).Rows.Count);
            // The expected 0.75 is the rate of the 2022 row, not of either 2020 row.
            Assert.Equal(0.75m, bridge.GetDefaultExitLoad(10));
        }

        [Fact]
        public void NavLookupsTickerAndFundReturns()
        {
            // Watch list 5 holds funds 10 and 11, which feed the ticker checks below.
            Exec("INSERT INTO WatchList VALUES (5, 10), (5, 11)");
            // 1200 for 100 units works out to 12 a unit, the NAV these lookups expect on and after
            // 2023-06-01.
            Tran(1, "2023-06-01", 1, 1200, 100);

            Assert.Equal(12, bridge.GetNAV(10, new DateTime(2023, 11, 30), 0));
            // No NAV exists as of 2022-01-01, so the default 9.5 that was passed in comes back.
            Assert.Equal(9.5, bridge.GetNAV(10, new DateTime(2022, 1, 1), 9.5));
            CultureInfo culture = CultureInfo.CurrentCulture;
            try
            {
                // Under a culture that writes decimals with a comma the lookup must still return
                // 12; the finally block restores the culture so later tests are unaffected.
                CultureInfo.CurrentCulture = new CultureInfo("fi-FI");
                Assert.Equal(12, bridge.GetNAV(10, new DateTime(2023, 6, 1), 0));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
            // Asked for 2023-06-05, the answer is the NAV joined by a pipe to the earlier date it
            // was found on.
            Assert.Equal("12|2023-06-01", bridge.GetCWPNAV(10, new DateTime(2023, 6, 5), 0));
            Assert.Equal(new DateTime(2024, 1, 2), bridge.GetLastNAVDate());
            Assert.Equal(15.0, bridge.GetLatestNAVDateAndNAV(10).Rows[0]["NAV"]);
            Assert.Equal(12.0, bridge.GetLatestInwardTranDateAndNAV(10, 1000).Rows[0]["NAV"]);
            // Entries are joined by a spaced pipe, and an entry may carry a bracketed change after
            // its NAV.
            Assert.Equal("Alpha Debt 20  |  Alpha Equity 15 (+1)", bridge.GetNAVTicker(5));
            Assert.Equal(2, new CommonLibBridgeMI(dataLib).GetNAVTickerData(5).Rows.Count);

            // The fact sheet returns checked below are read only after UpdateFundReturns has run.
            bridge.UpdateFundReturns();
            DBParameters fund = new DBParameters();
            fund.Add("fundID", 10);
            DataRow factSheet = bridge.GetFundFactSheet(fund).Rows[0];
            Assert.Equal(50.0, Convert.ToDouble(factSheet["Return12M"]), 6);
            // Return1M is the percent change from a NAV of 14 to the latest 15: 15 / 14 * 100 -
            // 100, about 7.142857.
            Assert.Equal(15.0 / 14 * 100 - 100, Convert.ToDouble(factSheet["Return1M"]), 6);
            // Removing fund 10 from watch list 5 leaves a single ticker entry with no separator.
            Assert.True(bridge.DeleteWatchListFund(10, 5));
            Assert.Equal("Alpha Debt 20", bridge.GetNAVTicker(5));
        }

        [Fact]
        public void SensexNiftyShowsLatestValueAndChange()
        {
            // NIFTY has two values, so its change is 21100 - 21000 = 100; SENSEX has only one and
            // gets a DBNull change.
            Exec("INSERT INTO IndexValues VALUES ('NIFTY', '2024-01-01 00:00:00', 21000), ('NIFTY', '2024-01-02 00:00:00', 21100), ('SENSEX', '2024-01-02 00:00:00', 71000)");
            DataTable indices = bridge.GetSensexNiftyData();
            Assert.Equal(100.0, indices.Rows[0]["Change"]);
            Assert.Equal(DBNull.Value, indices.Rows[1]["Change"]);
        }

        [Fact]
        public void TaxesAndMinimumSizeWithFallbacks()
        {
            // The type 1 STT rate moves from 0.001 to 0.00125 on 2023-01-01.
            Exec("INSERT INTO STTRate VALUES (1, '2020-01-01 00:00:00', 0.001), (1, '2023-01-01 00:00:00', 0.00125)");
            Exec("INSERT INTO StampDutyRate VALUES ('2020-07-01 00:00:00', 0.005)");
            Exec("INSERT INTO MinimumSize VALUES (10, 1, '2020-01-01 00:00:00', 5000)");
            DateTime date = new DateTime(2023, 5, 1);

            // On 2023-05-01 the newer rate applies; type 2 has no rows, so the default 0.1 comes
            // back.
            Assert.Equal(0.00125m, bridge.GetSTT(1, date, 0.1m));
            Assert.Equal(0.1m, bridge.GetSTT(2, date, 0.1m));
            Assert.Equal(0.005m, bridge.GetStampDutyRate(date));
            // The day before the only stamp duty rate takes effect gives 0.
            Assert.Equal(0m, bridge.GetStampDutyRate(new DateTime(2020, 6, 30)));
            Assert.Equal(5000m, bridge.GetMinimumSize(10, date, 1, 100m));
            // Type 2 has no minimum-size row, so the 100 passed in is returned.
            Assert.Equal(100m, bridge.GetMinimumSize(10, date, 2, 100m));
        }

        [Fact]
        public void HolidaysAndSipDates()
        {
            // 2024-03-25 carries fund 0 and 2024-03-26 carries fund 11; the checks below treat
            // fund 0 as closing every fund and any other number as closing only that fund.
            Exec("INSERT INTO HolidayMaster VALUES ('2024-03-25 00:00:00', 0), ('2024-03-26 00:00:00', 11), ('2024-04-15 00:00:00', 10)");
            DataTable holidays = bridge.GetHoliday();

            Assert.Equal(3, holidays.Rows.Count);
            // 2024-03-23 is a Saturday; with an empty holiday table only the weekend is skipped,
            // giving Monday 2024-03-25.
            Assert.Equal(new DateTime(2024, 3, 25), bridge.CheckDate(new DateTime(2024, 3, 23), 10, new DataTable(), true));
            // Fund 10 also skips the fund-0 holiday on the 25th but not the fund-11 holiday on the
            // 26th.
            Assert.Equal(new DateTime(2024, 3, 26), bridge.CheckDate(new DateTime(2024, 3, 23), 10, holidays, true));
            // Fund 11 skips both holidays and lands on the 27th.
            Assert.Equal(new DateTime(2024, 3, 27), bridge.CheckDate(new DateTime(2024, 3, 23), 11, holidays, true));
            // SIP day 31 is clipped to the last day of February 2024, a leap year.
            Assert.Equal(new DateTime(2024, 2, 29), bridge.GetSIPStartDate(new DateTime(2024, 2, 10), 31, 'M'));
            // The 5th of February has already passed on the 10th, so the first date moves to 5
            // March.
            Assert.Equal(new DateTime(2024, 3, 5), bridge.GetSIPStartDate(new DateTime(2024, 2, 10), 5, 'M'));
            // A month after 2024-03-15 is Monday 15 April, a fund-10 holiday, so the date moves to
            // the 16th.
            Assert.Equal(new DateTime(2024, 4, 16), bridge.GetSIPNextDate(10, new DateTime(2024, 3, 15), 'M'));
            // With the extra arguments true, false the holiday is not skipped and 15 April is
            // kept.
            Assert.Equal(new DateTime(2024, 4, 15), bridge.GetSIPNextDate(10, new DateTime(2024, 3, 15), 'M', true, false));
            // A quarter after 15 March is Saturday 15 June, so the date moves to Monday 17 June.
            Assert.Equal(new DateTime(2024, 6, 17), bridge.GetSIPNextDate(10, new DateTime(2024, 3, 15), 'Q', true, true));
        }

        [Fact]
        public void DuplicateChecks()
        {
            // CheckDuplicateRec below finds this transaction until MarkAsNotDuplicate flags it.
            Tran(1, "2024-01-02", 1, 5000, 333.333);
            Exec("INSERT INTO STPMaster (STPID, AMCID, FoliID, FundID, ToFundID, StartDate, Amount) VALUES (7, 1, 1000, 10, 11, '2024-01-05 00:00:00', 1000)");
            Exec("INSERT INTO SWPMaster (SWPID, AMCID, FoliID, FundID, StartDate, Amount) VALUES (8, 1, 1000, 10, '2024-01-05 00:00:00', 2000)");
            Exec("INSERT INTO SIPMaster (SIPID, AMCID, FoliID, FundID, StartDate, Amount, SIPDay) VALUES (9, 1, 1000, 10, '2024-01-05 00:00:00', 500, 5)");
            DateTime start = new DateTime(2024, 1, 5);

            Assert.True(bridge.CheckDuplicateRec(10, 1000, new DateTime(2024, 1, 2), 5000, 1));
            Assert.True(bridge.CheckDuplicateSTP(1, 1000, 10, 11, start, 1000, 0, 0));
            // Passing the existing STP's own ID 7 excludes that record, so an edited record is not
            // reported as its own duplicate.
            Assert.False(bridge.CheckDuplicateSTP(1, 1000, 10, 11, start, 1000, 7, 0));
            // Returns 1 because a NAV already exists for fund 10 on that date.
            Assert.Equal(1, bridge.CheckDuplicateNAVEntry(10, new DateTime(2024, 1, 2)));
            // The message names the clashing record, and excluding ID 8 turns it into an empty
            // string.
            Assert.Contains("SWP 8", bridge.CheckSWPDuplication(1, 1000, 10, start, 2000m, 0));
            Assert.Equal("", bridge.CheckSWPDuplication(1, 1000, 10, start, 2000m, 8));
            Assert.Contains("SIP 9", bridge.CheckSIPDuplication(1, 1000, 10, start, 500m, 5, 0));
            // A different SIP day, 6 instead of 5, is enough to avoid a clash.
            Assert.Equal("", bridge.CheckSIPDuplication(1, 1000, 10, start, 500m, 6, 0));

            // Only one transaction exists, so row 0 is the one inserted above.
            DataTable tran = dataLib.ExecuteDataTable("SELECT TranID FROM MFTransaction", null);
            bridge.MarkAsNotDuplicate(new[] { tran.Rows[0] });
            // Once marked, the same transaction no longer counts as a duplicate.
            Assert.False(bridge.CheckDuplicateRec(10, 1000, new DateTime(2024, 1, 2), 5000, 1));
        }

        [Fact]
        public void UniqueRegistrarNumberAndSharedFolioTransaction()
        {
            Tran(1, "2024-01-02", 1, 5000, 250, "R-1");
            // Folio, fund and registrar-number columns carry the values given to the uniqueness
            // check.
            DataTable master = new DataTable();
            master.Columns.Add("FoliID", typeof(int));
            master.Columns.Add("FundID", typeof(int));
            master.Columns.Add("RegiTranNumb", typeof(string));
            DataRow row = master.Rows.Add(1000, 10, "R-1");

            // An outward check against the same number passes, while an inward one finds the
            // existing R-1 transaction and names it in the message.
            Assert.True((bool)bridge.CheckTransactionUniqueValidation(row, MFTransaction.Outward, false)["IsUnique"]);
            DBParameters answer = bridge.CheckTransactionUniqueValidation(row, MFTransaction.Inward, false);
            Assert.False((bool)answer["IsUnique"]);
            Assert.Contains("R-1", (string)answer["Message"]);
            // With the last argument true, the failed check throws a VMGException instead of
            // returning the answer.
            Assert.Throws<VMGException>(() => bridge.CheckTransactionUniqueValidation(row, MFTransaction.Inward, true));
            // A second transaction with an empty registrar number; an empty number is still
            // reported as unique.
            Tran(2, "2024-01-02", 1, 100, 5, "");
            Assert.True((bool)bridge.CheckTransactionUniqueValidation(master.Rows.Add(1000, 10, ""), MFTransaction.Inward, true)["IsUnique"]);

            int sharedFolio;
            // Folio 1001 finds the matching transaction held under folio 1000 and reports that
            // folio; folio 1000 does not match its own transaction.
            Assert.True(bridge.IsFolioShareTransactionExist(1001, 10, new DateTime(2024, 1, 2), 5000m, 250m, 1, "R-1", out sharedFolio));
            Assert.Equal(1000, sharedFolio);
            Assert.False(bridge.IsFolioShareTransactionExist(1000, 10, new DateTime(2024, 1, 2), 5000m, 250m, 1, "R-1", out sharedFolio));
        }

        [Fact]
        public void FundLists()
        {
            Tran(1, "2024-01-02", 5, 300, 0);
            Tran(2, "2024-01-02", 6, 200, 13.33);

            // Transactions of types 5 and 6 on the same date give two rows.
            Assert.Equal(2, bridge.GetDividendTypeCount(1, 10, new DateTime(2024, 1, 2)).Rows.Count);
            // Only the code that matches returns a row, and an empty code list returns no rows
            // rather than failing.
            Assert.Equal("Alpha Debt", bridge.GetExchangeSchemesDetails(new[] { "INF000A02", "INF999" }).Rows[0]["FundName"]);
            Assert.Empty(bridge.GetExchangeSchemesDetails(new string[0]).Rows);
            // Names match by fragment: "a" matches two AMCs and "Asset" only one.
            Assert.Equal(2L, bridge.GetAMCListInfo("a").Rows.Count);
            Assert.Equal("Beta Asset Management", bridge.GetAMCListInfo("Asset").Rows[0]["AMCName"]);
        }
    }
}
