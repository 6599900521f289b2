/*
 * Tests the policy calculator bridges against a commencement date of 15 Jan 2020. It covers
 * premium date arithmetic, age at last and at nearest birthday, cash flows from product rules,
 * commission rate lookup by term and effective date, service tax fallback, and saving and
 * recomputing commission receivable. PolicyTable builds the one-row policy that several tests
 * share.
 */
using System;
using System.Data;

using Bralerio.AppServices.MediatorBridge.VMGold.MF;
using Xunit;

namespace VMGold.Tests
{
    public class CalculatorTests : DatabaseFixture
    {
        static readonly DateTime Comm = new DateTime(2020, 1, 15);

        CalculatorBridgeMI Bridge()
        {
            return new CalculatorBridgeMI(dataLib);
        }

        static DataTable PolicyTable()
        {
            DataTable table = new DataTable();
            foreach (string column in new[] { "PoliKey", "ProdID", "Term", "PPT", "CommDate", "PremMode", "TranType", "DueDate", "Premium" })
            {
                // Columns ending in Date are DateTime, PremMode and TranType are strings, and the
                // rest are double. The row is policy 1 for product 7, term 15, paying term 10,
                // quarterly, type F, premium 2500.
                table.Columns.Add(column, column.EndsWith("Date") ? typeof(DateTime) : column == "PremMode" || column == "TranType" ? typeof(string) : typeof(double));
            }
            table.Rows.Add(1, 7, 15, 10, Comm, "Q", "F", Comm, 2500);
            return table;
        }

        [Fact]
        public void PremiumDates()
        {
            CalculatorBridgeMI bridge = Bridge();
            DateTime premEnd = bridge.GetPremEndDate(Comm, 10);
            // A 10-year paying term ends on 15 Jan 2030, and a 15-year term matures on 15 Jan
            // 2035; the last quarterly premium falls one quarter before the paying end.
            Assert.Equal(new DateTime(2030, 1, 15), premEnd);
            Assert.Equal(new DateTime(2035, 1, 15), bridge.GetMaturityDate(Comm, 15));
            Assert.Equal(new DateTime(2029, 10, 15), bridge.GetLastPremPayDate(Comm, "Q", 10));
            // Advancing 2 quarterly installments from 15 Apr gives 15 Oct; deducting from 15 Jul
            // gives the previous due date, 15 Apr.
            Assert.Equal(new DateTime(2020, 10, 15), bridge.FUPDateAdvance(Comm, new DateTime(2020, 4, 15), premEnd, "Q", 2));
            Assert.Equal(new DateTime(2020, 4, 15), bridge.FUPDateDeduct(Comm, new DateTime(2020, 7, 15), new DateTime(2020, 10, 15), "Q"));
            Assert.Equal("Jan, Jul", bridge.GetPremMonthString(Comm, "H"));
            // 2024 is a leap year, so February has 29 days, and April never has a 31st.
            Assert.Equal(29, bridge.GetEndOfMonth(2, 2024));
            Assert.False(bridge.IsDayExistInMonth(31, 4, 2024));
        }

        /// <summary>
        /// With a 10-year paying term, each mode's last premium is the final due date before 15 Jan
        /// 2030, and single premium's is the commencement itself.
        /// </summary>
        [Theory]
        [InlineData("Y", "Jan", "2029-01-15")]
        [InlineData("H", "Jan, Jul", "2029-07-15")]
        [InlineData("Q", "Jan, Apr, Jul, Oct", "2029-10-15")]
        [InlineData("M", "Jan, Feb, Mar, Apr, May, Jun, Jul, Aug, Sep, Oct, Nov, Dec", "2029-12-15")]
        [InlineData("S", "Single", "2020-01-15")]
        public void EachPremiumMode(string mode, string months, string lastPremium)
        {
            Assert.Equal(months, Bridge().GetPremMonthString(Comm, mode));
            Assert.Equal(DateTime.Parse(lastPremium), Bridge().GetLastPremPayDate(Comm, mode, 10));
        }

        [Fact]
        public void MonthEndCommencementKeepsItsDayAndFupStopsAtPremiumEnd()
        {
            DateTime monthEnd = new DateTime(2020, 1, 31);
            DateTime premEnd = Bridge().GetPremEndDate(monthEnd, 1);
            // From a 31 Jan start, February is clamped to the 29th, but the next due date returns
            // to the 31st rather than staying on the 29th.
            Assert.Equal(new DateTime(2020, 3, 31), Bridge().FUPDateAdvance(monthEnd, new DateTime(2020, 2, 29), premEnd, "M", 1));
            // Five months from 30 Nov 2020 would pass the premium end one year after commencement,
            // so the result is capped at premEnd.
            Assert.Equal(premEnd, Bridge().FUPDateAdvance(monthEnd, new DateTime(2020, 11, 30), premEnd, "M", 5));
            // Deducting at the commencement stays at the commencement.
            Assert.Equal(monthEnd, Bridge().FUPDateDeduct(monthEnd, monthEnd, monthEnd, "M"));
        }

        [Fact]
        public void AgeAtLastAndNearestBirthday()
        {
            DateTime dob = new DateTime(1980, 3, 1);
            // Born 1 Mar 1980, on 1 Oct 2019 the age at last birthday is 39 and at nearest
            // birthday is 40; on 31 Aug, just under six months past the birthday, the nearest is
            // still 39.
            Assert.Equal(39, Bridge().GetAge(1, true, new DateTime(2019, 10, 1), dob));
            Assert.Equal(40, Bridge().GetAge(1, false, new DateTime(2019, 10, 1), dob));
            Assert.Equal(39, Bridge().GetAge(1, false, new DateTime(2019, 8, 31), dob));
        }

        [Fact]
        public void PolicyCashFlowFollowsTheProductRule()
        {
            Exec("INSERT INTO ProductMaster (ProdID, InsuID, ProdName, CashFlowRuleID) VALUES (7, 1, 'Money back', 3)");
            // By the assertions, rule 3 pays 20% of the sum assured in year 2 (20000) and 100% in
            // year 4 (100000).
            Exec("INSERT INTO CashFlowRuleDetail VALUES (3, 2, 20), (3, 4, 100)");
            int rule = Bridge().GetProductCashFlowRuleID(7);

            // The half-yearly premium of 1000 gives 2000 a year while the 2-year paying term runs,
            // then 0.
            DataTable cashFlow = Bridge().GetPolicyCashFlow(rule, Comm, new DateTime(1990, 1, 1), 4, 2, 100000, 1000, "H");

            Assert.Equal(3, rule);
            Assert.Equal(4, cashFlow.Rows.Count);
            Assert.Equal(2000.0, cashFlow.Rows[1]["Premium"]);
            Assert.Equal(0.0, cashFlow.Rows[2]["Premium"]);
            Assert.Equal(20000.0, cashFlow.Rows[1]["Benefit"]);
            Assert.Equal(100000.0, cashFlow.Rows[3]["Benefit"]);
            Assert.Equal(32, cashFlow.Rows[1]["Age"]);
            // A product missing from ProductMaster gives rule 0 rather than an error.
            Assert.Equal(0, Bridge().GetProductCashFlowRuleID(99));
        }

        [Fact]
        public void PremiumScheduleHasOneRowPerInstallment()
        {
            DataTable schedule = Bridge().GeneratePolicyPremiumSchedule(PolicyTable().Rows[0]);

            // A 10-year term paid quarterly gives 4 × 10 = 40 installments, the last due 15 Oct
            // 2029.
            Assert.Equal(40, schedule.Rows.Count);
            Assert.Equal(new DateTime(2029, 10, 15), schedule.Rows[39]["DueDate"]);
            Assert.Equal(2500.0, schedule.Rows[0]["Premium"]);
        }

        [Fact]
        public void CommissionRateIsTheLatestEffectiveForTheTermOrZero()
        {
            // For the 10–20 band, rates are 20 from 2015, 25 from 2019 and 30 from 2021. A 2020
            // commencement takes 25, because the 2021 rate is not yet effective and the 2015 rate
            // is superseded. The 21–30 band does not apply.
            Exec("INSERT INTO CommissionRate VALUES (7, 'F', 10, 20, '2015-01-01 00:00:00', 20), (7, 'F', 10, 20, '2019-01-01 00:00:00', 25), "
                + "(7, 'F', 10, 20, '2021-01-01 00:00:00', 30), (7, 'F', 21, 30, '2019-01-01 00:00:00', 35)");
            DataRow policy = PolicyTable().Rows[0];

            Assert.Equal(25, Bridge().GetCommissionRate(policy, "F"));
            // No row for transaction type R gives 0.
            Assert.Equal(0, Bridge().GetCommissionRate(policy, "R"));
        }

        [Fact]
        public void ServiceTaxTakesProductThenInsurerThenGeneralRate()
        {
            // Product 7 of insurer 2 gets its own 2.25. Another product of insurer 2 gets the
            // insurer rate of 4.5, and another insurer falls back to the general 18. The 2030 rate
            // is not yet in force, and before 2017 nothing applies, giving 0.
            Exec("INSERT INTO ServiceTaxRate VALUES ('2017-07-01 00:00:00', 0, 0, 18), ('2017-07-01 00:00:00', 0, 2, 4.5), ('2017-07-01 00:00:00', 7, 2, 2.25), ('2030-01-01 00:00:00', 0, 0, 20)");
            DateTime date = new DateTime(2020, 1, 1);

            Assert.Equal(2.25, Bridge().GetServiceTaxRate(date, 7, 2));
            Assert.Equal(4.5, Bridge().GetServiceTaxRate(date, 8, 2));
            Assert.Equal(18, Bridge().GetServiceTaxRate(date, 8, 3));
            Assert.Equal(0, Bridge().GetServiceTaxRate(new DateTime(2010, 1, 1), 7, 2));
            // 18% of 1001 is 180.18.
            Assert.Equal(180.18, Bridge().CalcServiceTaxAmt(1001, date));
        }

        [Fact]
        public void CommissionReceivableIsSavedAndRecomputed()
        {
            Exec("INSERT INTO CommissionRate VALUES (7, 'F', 10, 20, '2019-01-01 00:00:00', 25)");
            CommissionCalculatorBridgeMI bridge = new CommissionCalculatorBridgeMI(dataLib);

            bridge.SaveCommissionRecievable(PolicyTable());
            // Commission is premium × rate: 2500 × 25% = 625, and recomputing at rate 10 gives
            // 250.
            Assert.Equal(625.0, Scalar("SELECT CommissionAmount FROM CommissionReceivable WHERE PoliKey = 1"));

            DataTable rates = new DataTable();
            rates.Columns.Add("CommRecID", typeof(long));
            rates.Columns.Add("CommissionRate", typeof(double));
            // CommRecID comes back as a long, which matches the column type.
            rates.Rows.Add(Scalar("SELECT CommRecID FROM CommissionReceivable"), 10);
            bridge.UpdateCommissionRecievable(rates);
            Assert.Equal(250.0, Scalar("SELECT CommissionAmount FROM CommissionReceivable WHERE PoliKey = 1"));
        }
    }
}
