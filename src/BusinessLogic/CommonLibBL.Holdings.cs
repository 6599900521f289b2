/*
 * Computes mutual-fund holding figures from transaction rows joined to their type's Direction:
 * unit balances, FIFO lots and their cost, XIRR returns, switch-out/switch-in pairs, cash paid in,
 * and book-profit/stop-loss alerts. FifoLots replays a folio's fund transactions in date then
 * TranID order, adding a lot for each inward row and letting TakeUnits consume the oldest lots for
 * each outward row. CalculateFIFO, SplitOutward, GetAVGCost, PairingSwtOutSwtIn and the alert
 * widget all build on that replay. XIRR takes signed cash flows from CashFlowSql plus the market
 * value and bisects for the rate. Queries go through Scalar, Table, FirstRow and Execute with flat
 * name/value parameter lists.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using Bralerio.Shared.VMGold.MF;

namespace Bralerio.AppServices.BusinessLogic.VMGold.MF
{
    public partial class CommonLibBL
    {
        /// <summary>
        /// Each transaction with its type's Direction and IsDividend; callers append WHERE and
        /// ORDER BY, so the trailing space is needed.
        /// </summary>
        const string Movement = "SELECT t.TranID, t.FoliID, t.FundID, t.MembID, t.TranDate, t.Units, t.Amount, tt.Direction, tt.IsDividend FROM MFTransaction t "
            + "JOIN TranTypeMaster tt ON tt.TranTypeID = t.TranTypeID ";
        /// <summary>
        /// Net units: multiplying by Direction adds inward units and subtracts outward ones, e.g.
        /// buy 100 and redeem 30 gives 70.
        /// </summary>
        const string BalanceSql = "SELECT SUM(t.Units * tt.Direction) FROM MFTransaction t JOIN TranTypeMaster tt ON tt.TranTypeID = t.TranTypeID ";
        /// <summary>
        /// Inward non-dividend rows become negative (money paid in), inward dividend rows 0, and
        /// any other direction gives +Amount; XIRR later drops the zero flows.
        /// </summary>
        protected const string CashFlowSql = "SELECT t.TranDate, CASE WHEN tt.Direction = 1 AND tt.IsDividend = 1 THEN 0 WHEN tt.Direction = 1 THEN -t.Amount ELSE t.Amount END AS CashFlow "
            + "FROM MFTransaction t JOIN TranTypeMaster tt ON tt.TranTypeID = t.TranTypeID ";

        #region units

        /// <summary>
        /// Net units up to and including transactionDate, leaving out transaction tranID itself;
        /// availableUnits is returned when Scalar yields null.
        /// </summary>
        public decimal GetAvailableUnits(int amcID, int fundID, int foliID, DateTime transactionDate, int tranID, decimal availableUnits)
        {
            object units = Scalar(BalanceSql
                + "WHERE t.AMCID = @AMCID AND t.FundID = @FundID AND t.FoliID = @FoliID AND t.TranDate <= @TranDate AND t.TranID <> @TranID",
                "AMCID", amcID, "FundID", fundID, "FoliID", foliID, "TranDate", transactionDate, "TranID", tranID);
            return units == null ? availableUnits : Convert.ToDecimal(units);
        }

        /// <summary>
        /// The net from BalanceSql is added to CBUnits, e.g. CBUnits 10 and net 70 gives 80; when
        /// Scalar yields null, BalanceUnit is returned without CBUnits.
        /// </summary>
        public decimal GetBalanceUnits(int fundID, int folioID, decimal CBUnits, decimal BalanceUnit, DateTime Transdate)
        {
            object units = Scalar(BalanceSql
                + "WHERE t.FundID = @FundID AND t.FoliID = @FoliID AND t.TranDate <= @TranDate", "FundID", fundID, "FoliID", folioID, "TranDate", Transdate);
            return units == null ? BalanceUnit : CBUnits + Convert.ToDecimal(units);
        }

        /// <summary>
        /// Uses a strict &lt; so transactions dated on the dividend date itself are not counted; a
        /// null result becomes 0 through ??.
        /// </summary>
        public decimal GetBalanceUnitsBeforeDividend(int membID, int foliID, int fundID, DateTime diviDate)
        {
            return Convert.ToDecimal(Scalar(BalanceSql
                + "WHERE t.MembID = @MembID AND t.FoliID = @FoliID AND t.FundID = @FundID AND t.TranDate < @DiviDate", "MembID", membID, "FoliID", foliID, "FundID", fundID, "DiviDate", diviDate) ?? 0);
        }

        /// <summary>The number of transactions the folio holds.</summary>
        public int GetTransactionsOfFolio(int folioID)
        {
            // Counts across all funds and members of the folio.
            return Convert.ToInt32(Scalar("SELECT COUNT(*) FROM MFTransaction WHERE FoliID = @FoliID", "FoliID", folioID));
        }

        #endregion

        #region FIFO and cost

        /// <summary>The inward lots left (TranID, TranDate, Units, Amount = their cost) after FIFO outflows up to tranDate.</summary>
        public DataTable CalculateFIFO(int foliId, int fundId, DateTime tranDate)
        {
            // -1 is the stop ID, so every transaction up to tranDate is replayed unless a row
            // carries TranID -1.
            return FifoLots(foliId, fundId, tranDate, -1);
        }

        public bool GetCalculateOnFIFOBasisFlag(int userID, int applID)
        {
            return Setting("CalculateOnFIFOBasis_" + userID + "_" + applID) == "1";
        }

        /// <summary>outwardRow: TranID, FoliID, FundID, TranDate, Units. The lots it takes, oldest first.</summary>
        public DataTable SplitOutward(DataRow outwardRow)
        {
            // Replay stops at the outward row itself, so the lots are those held just before it,
            // including earlier rows on the same date with lower TranID.
            DataTable lots = FifoLots(Convert.ToInt32(outwardRow["FoliID"]), Convert.ToInt32(outwardRow["FundID"]), Convert.ToDateTime(outwardRow["TranDate"]), Convert.ToInt64(outwardRow["TranID"]));
            // Clone copies the columns but no rows, giving the slices the lot schema.
            DataTable taken = lots.Clone();
            // E.g. lots of 50 units costing 500 and 100 units costing 1200, outward 80 units:
            // taken gets 50/500 and 30/360.
            TakeUnits(lots, Convert.ToDouble(outwardRow["Units"]), taken);
            return taken;
        }

        /// <summary>
        /// Cost of the lots still held divided by their units, e.g. 70 units left costing 840 gives
        /// 12; 0 when nothing is held.
        /// </summary>
        public double GetAVGCost(int folioID, int fundID, DateTime transactionsUpTo)
        {
            DataTable lots = CalculateFIFO(folioID, fundID, transactionsUpTo);
            double units = lots.AsEnumerable().Sum(lot => lot.Field<double>("Units"));
            return units <= 0 ? 0 : lots.AsEnumerable().Sum(lot => lot.Field<double>("Amount")) / units;
        }

        /// <summary>
        /// Averages every inward row up to the date, dividends included, ignoring outflows; 0 when
        /// the unit sum is null or 0.
        /// </summary>
        public double GetAverageCost(int folioID, int fundID, DateTime transactionsUpTo)
        {
            DataRow row = FirstRow(Table("SELECT SUM(t.Amount) AS Amount, SUM(t.Units) AS Units FROM MFTransaction t JOIN TranTypeMaster tt ON tt.TranTypeID = t.TranTypeID "
                + "WHERE t.FoliID = @FoliID AND t.FundID = @FundID AND t.TranDate <= @UpTo AND tt.Direction = 1", "FoliID", folioID, "FundID", fundID, "UpTo", transactionsUpTo));
            return row["Units"] == DBNull.Value || Convert.ToDouble(row["Units"]) == 0 ? 0 : Convert.ToDouble(row["Amount"]) / Convert.ToDouble(row["Units"]);
        }

        /// <summary>FIFO over the folio's fund transactions up to upTo, stopping before stopAtTranID.</summary>
        DataTable FifoLots(int foliID, int fundID, DateTime upTo, long stopAtTranID)
        {
            // Amount holds the remaining cost of each lot, reduced as units are taken.
            DataTable lots = new DataTable("Lots");
            lots.Columns.Add("TranID", typeof(long));
            lots.Columns.Add("TranDate", typeof(DateTime));
            lots.Columns.Add("Units", typeof(double));
            lots.Columns.Add("Amount", typeof(double));
            // Date then TranID order makes the replay chronological, with same-day ties settled by
            // TranID.
            foreach (DataRow tran in Table(Movement + "WHERE t.FoliID = @FoliID AND t.FundID = @FundID AND t.TranDate <= @UpTo ORDER BY t.TranDate, t.TranID",
                "FoliID", foliID, "FundID", fundID, "UpTo", upTo).Rows)
            {
                // Break, not skip: rows after the stop row are not replayed either.
                if (Convert.ToInt64(tran["TranID"]) == stopAtTranID)
                {
                    break;
                }
                // Rows with Direction 0 neither add nor take units.
                if (Convert.ToInt32(tran["Direction"]) > 0)
                {
                    lots.Rows.Add(tran["TranID"], Convert.ToDateTime(tran["TranDate"]), Convert.ToDouble(tran["Units"]), Convert.ToDouble(tran["Amount"]));
                }
                else if (Convert.ToInt32(tran["Direction"]) < 0)
                {
                    // A null target means the consumed slices are discarded.
                    TakeUnits(lots, Convert.ToDouble(tran["Units"]), null);
                }
            }
            return lots;
        }

        /// <summary>
        /// Consumes units from the front lot onward; the 1e-9 tolerance stops floating residue from
        /// looping or leaving dust lots. If units exceed all lots, the loop ends with the lots
        /// empty and the excess is not recorded.
        /// </summary>
        static void TakeUnits(DataTable lots, double units, DataTable taken)
        {
            while (units > 1e-9 && lots.Rows.Count > 0)
            {
                DataRow lot = lots.Rows[0];
                double lotUnits = (double)lot["Units"];
                double take = Math.Min(units, lotUnits);
                // Cost moves in proportion to units, e.g. taking 30 of a 100-unit lot costing 1200
                // moves 360.
                double cost = (double)lot["Amount"] * take / lotUnits;
                if (taken != null)
                {
                    taken.Rows.Add(lot["TranID"], lot["TranDate"], take, cost);
                }
                // The lot is reduced in place, so a partly used lot keeps its per-unit cost.
                lot["Units"] = lotUnits - take;
                lot["Amount"] = (double)lot["Amount"] - cost;
                if (lotUnits - take <= 1e-9)
                {
                    lots.Rows.RemoveAt(0);
                }
                units -= take;
            }
        }

        #endregion

        #region XIRR

        /// <summary>
        /// Values the folio as of today.
        /// </summary>
        public double GetXIRR(int amcID, int folioID, int fundID, double marketValue)
        {
            return GetXIRR(amcID, folioID, fundID, marketValue, DateTime.Today);
        }

        public double GetXIRR(int amcID, int folioID, int fundID, double marketValue, DateTime tillDate)
        {
            // Cash flows of one folio and fund within the AMC, up to tillDate.
            return XIRR(marketValue, tillDate, Table(CashFlowSql + "WHERE t.AMCID = @AMCID AND t.FoliID = @FoliID AND t.FundID = @FundID AND t.TranDate <= @TillDate",
                "AMCID", amcID, "FoliID", folioID, "FundID", fundID, "TillDate", tillDate));
        }

        public double GetXIRR(int groupMemberID, double marketValue, XIRRType isGroupMemeberXIRR)
        {
            return GetXIRR(groupMemberID, marketValue, isGroupMemeberXIRR, DateTime.Today);
        }

        public double GetXIRR(int groupMemberID, double marketValue, XIRRType isGroupMemeberXIRR, DateTime tillDate)
        {
            return XIRR(marketValue, tillDate, MemberCashFlows(groupMemberID, isGroupMemeberXIRR, tillDate));
        }

        protected DataTable MemberCashFlows(int groupMemberID, XIRRType isGroupMemeberXIRR, DateTime tillDate)
        {
            // MemberSet's text is spliced into the SQL; @ID is bound to groupMemberID.
            return Table(CashFlowSql + "WHERE t.MembID IN " + MemberSet(isGroupMemeberXIRR) + " AND t.TranDate <= @TillDate", "ID", groupMemberID, "TillDate", tillDate);
        }

        /// <summary>The members @ID names: the group's members for XIRRType.Group, else the member itself.</summary>
        protected static string MemberSet(XIRRType isGroupMemeberXIRR)
        {
            return isGroupMemeberXIRR == XIRRType.Group ? "(SELECT MembID FROM MemberMaster WHERE GrouID = @ID)" : "(@ID)";
        }

        /// <summary>The annual rate (percent) at which the cash flows (TranDate, CashFlow) and marketValue on tillDate are worth 0 today; 0 when none.</summary>
        protected static double XIRR(double marketValue, DateTime tillDate, params DataTable[] cashFlows)
        {
            // Each flow is keyed by years from tillDate (negative for past dates, 365-day years);
            // the market value sits at year 0, and zero flows are dropped.
            List<KeyValuePair<double, double>> flows = cashFlows.SelectMany(table => table.AsEnumerable())
                .Select(row => new KeyValuePair<double, double>((Convert.ToDateTime(row["TranDate"]) - tillDate).TotalDays / 365, Convert.ToDouble(row["CashFlow"])))
                .Concat(new[] { new KeyValuePair<double, double>(0, marketValue) }).Where(flow => flow.Value != 0).ToList();
            // Net value at tillDate; past flows have negative exponents, so they compound. E.g.
            // -1000 a year earlier and +1100 at tillDate: -1000(1+r)+1100 is 0 at r = 0.1.
            Func<double, double> value = rate => flows.Sum(flow => flow.Value / Math.Pow(1 + rate, flow.Key));
            // low stays above -100% so 1 + rate remains positive in Math.Pow.
            double low = -0.9999, high = 1;
            // Doubles high until the values at the two ends differ in sign or high passes 1e6.
            while (value(low) * value(high) > 0 && high < 1e6)
            {
                high *= 2;
            }
            // Fewer than two flows, or no sign change found, gives 0.
            if (flows.Count < 2 || value(low) * value(high) > 0)
            {
                return 0;
            }
            // 200 halvings shrink the bracket far below double precision; each step keeps the half
            // where the sign changes.
            for (int i = 0; i < 200; i++)
            {
                double middle = (low + high) / 2;
                if (value(low) * value(middle) <= 0)
                {
                    high = middle;
                }
                else
                {
                    low = middle;
                }
            }
            // The midpoint as a percent, rounded to 6 places; the example above gives 10.
            return Math.Round((low + high) / 2 * 100, 6);
        }

        #endregion

        #region switch pairing

        /// <summary>The n-th switch-out of a member, date and amount paired with the n-th such switch-in (TranID order), with the switched-in units still held.</summary>
        public DataSet PairingSwtOutSwtIn(int Membid, DataTable dtFolio, DateTime Date, bool IsNotRedeemed, bool isGroupWise, int groupID, int FlagCategoryType, bool IncludeRedeemedUnits, int fundCateID, string StartDate = null)
        {
            // Flat name/value list; StartDate is parsed with DateTime.Parse and a null one is
            // passed as null for the query's @StartDate IS NULL branch.
            List<object> pairs = new List<object> { "MembID", Membid, "GrouID", groupID, "Date", Date, "StartDate", StartDate == null ? null : DateTime.Parse(StartDate), "FundCateID", fundCateID };
            // InList appends one parameter per FoliID to pairs; a null or empty dtFolio adds no
            // folio filter.
            string folios = dtFolio == null || dtFolio.Rows.Count == 0 ? "" : " AND o.FoliID IN (" + InList("FoliID", ColumnValues(dtFolio.DefaultView, "FoliID"), pairs) + ")";
            // ROW_NUMBER numbers switch rows sharing member, date, amount and direction by TranID,
            // so the n-th out pairs with the n-th in. E.g. outs 10 and 12 and ins 11 and 13 of
            // 5000 on one day pair 10 with 11 and 12 with 13. The category filter applies only
            // when fundCateID and FlagCategoryType are both positive.
            DataTable pairsTable = Table("WITH s AS (SELECT t.*, tt.Direction, ROW_NUMBER() OVER (PARTITION BY t.MembID, t.TranDate, t.Amount, tt.Direction ORDER BY t.TranID) AS N "
                + "FROM MFTransaction t JOIN TranTypeMaster tt ON tt.TranTypeID = t.TranTypeID AND tt.IsSwitch = 1) "
                + "SELECT o.MembID, o.TranDate, o.Amount, o.TranID AS OutTranID, o.FoliID AS OutFoliID, o.FundID AS OutFundID, o.Units AS OutUnits, "
                + "i.TranID AS InTranID, i.FoliID AS InFoliID, i.FundID AS InFundID, i.Units AS InUnits FROM s o "
                + "JOIN s i ON i.MembID = o.MembID AND i.TranDate = o.TranDate AND i.Amount = o.Amount AND i.N = o.N AND i.Direction = 1 JOIN FundMaster f ON f.FundID = i.FundID "
                + "WHERE o.Direction = -1 AND o.TranDate <= @Date AND (@StartDate IS NULL OR o.TranDate >= @StartDate) "
                + (isGroupWise ? "AND o.MembID IN (SELECT MembID FROM MemberMaster WHERE GrouID = @GrouID) " : "AND o.MembID = @MembID ")
                + (fundCateID > 0 && FlagCategoryType > 0 ? "AND f.FundCateID = @FundCateID " : "") + folios + " ORDER BY o.TranDate, o.TranID", pairs.ToArray());
            pairsTable.Columns.Add("HeldUnits", typeof(double));
            pairsTable.Columns.Add("RedeemedUnits", typeof(double));
            foreach (DataRow pair in pairsTable.Rows)
            {
                // The switch-in's own FIFO lot as of Date; no such lot means all its units were
                // consumed.
                DataRow lot = CalculateFIFO(Convert.ToInt32(pair["InFoliID"]), Convert.ToInt32(pair["InFundID"]), Date).Select("TranID = " + pair["InTranID"]).FirstOrDefault();
                pair["HeldUnits"] = lot == null ? 0 : lot["Units"];
                // E.g. 100 units switched in with 40 still held gives 60 redeemed.
                pair["RedeemedUnits"] = Convert.ToDouble(pair["InUnits"]) - (double)pair["HeldUnits"];
            }
            // "1 = 0" selects nothing, so pairs are removed only when IsNotRedeemed asks to keep
            // just the pairs still held. Select returns an array, so removing rows inside the loop
            // is allowed.
            foreach (DataRow pair in pairsTable.Select(IsNotRedeemed ? "HeldUnits <= 0.000000001" : "1 = 0"))
            {
                pairsTable.Rows.Remove(pair);
            }
            if (!IncludeRedeemedUnits)
            {
                pairsTable.Columns.Remove("RedeemedUnits");
            }
            DataSet result = new DataSet();
            result.Tables.Add(pairsTable);
            return result;
        }

        #endregion

        #region cash-out and customers

        /// <summary>Date and Amount of what the investor paid: the policy's premiums, or with isVMProPolicy the purchases of folio poliKey.</summary>
        public DataTable GetCashOutTillDate(long poliKey, bool isVMProPolicy, DateTime tillDate)
        {
            // With isVMProPolicy, purchases of the folio excluding dividends and switches;
            // otherwise premium deposits of the policy.
            return isVMProPolicy
                ? Table("SELECT t.TranDate AS Date, t.Amount FROM MFTransaction t JOIN TranTypeMaster tt ON tt.TranTypeID = t.TranTypeID "
                    + "WHERE t.FoliID = @Key AND tt.Direction = 1 AND tt.IsDividend = 0 AND tt.IsSwitch = 0 AND t.TranDate <= @TillDate ORDER BY t.TranDate", "Key", poliKey, "TillDate", tillDate)
                : Table("SELECT DepoDate AS Date, Amount FROM PremDeposit WHERE PoliKey = @Key AND DepoDate <= @TillDate ORDER BY DepoDate", "Key", poliKey, "TillDate", tillDate);
        }

        /// <summary>dvCustomer: MembID.</summary>
        public DataTable GetCustomerTransactionData(DataView dvCustomer)
        {
            List<object> pairs = new List<object>();
            // InList adds one parameter per MembID to pairs and returns their placeholders.
            string members = InList("MembID", ColumnValues(dvCustomer, "MembID"), pairs);
            return Table(Movement + "WHERE t.MembID IN (" + members + ") ORDER BY t.MembID, t.TranDate, t.TranID", pairs.ToArray());
        }

        /// <summary>Stores the holdings past the user's book-profit or stop-loss percent in BookProfitStopLossData; a holding without a NAV gets no row, an empty target is not applied.</summary>
        public void GetDataForBookProfitStopLossWidget(int userID, int applID)
        {
            // Runs before the limits check, so earlier rows are cleared even when the user has no
            // limits.
            Execute("DELETE FROM BookProfitStopLossData WHERE UserID = @UserID AND ApplID = @ApplID", "UserID", userID, "ApplID", applID);
            DataRow limits = FirstRow(Table("SELECT BookProfitPercent, StopLossPercent FROM BookProfitStopLoss WHERE UserID = @UserID AND ApplID = @ApplID", "UserID", userID, "ApplID", applID));
            if (limits == null)
            {
                return;
            }
            // A missing percent becomes infinity, so that alert can never fire.
            double bookProfit = limits.IsNull("BookProfitPercent") ? double.PositiveInfinity : Convert.ToDouble(limits["BookProfitPercent"]);
            double stopLoss = limits.IsNull("StopLossPercent") ? double.PositiveInfinity : Convert.ToDouble(limits["StopLossPercent"]);
            // Every distinct folio/fund pair in MFTransaction, with no user filter.
            foreach (DataRow holding in Table("SELECT DISTINCT FoliID, FundID FROM MFTransaction").Rows)
            {
                int foliID = Convert.ToInt32(holding["FoliID"]), fundID = Convert.ToInt32(holding["FundID"]);
                DataTable lots = CalculateFIFO(foliID, fundID, DateTime.Today);
                double units = lots.AsEnumerable().Sum(lot => lot.Field<double>("Units")), cost = lots.AsEnumerable().Sum(lot => lot.Field<double>("Amount"));
                // E.g. cost 1000 and 50 units at NAV 24: market value 1200, gain 20%.
                double nav = GetNAV(fundID, DateTime.Today, 0), marketValue = units * nav, gain = cost <= 0 ? 0 : (marketValue - cost) / cost * 100;
                // Book profit is checked first; stop-loss compares the loss as a positive number,
                // e.g. gain -15 with stopLoss 10 gives StopLoss.
                string alert = gain >= bookProfit ? "BookProfit" : -gain >= stopLoss ? "StopLoss" : null;
                // No cost or no NAV means no row, even when an alert was chosen.
                if (cost > 0 && nav > 0 && alert != null)
                {
                    Execute("INSERT INTO BookProfitStopLossData VALUES (@UserID, @ApplID, @FoliID, @FundID, @Units, @Cost, @MarketValue, @GainPercent, @AlertType)", "UserID", userID, "ApplID", applID,
                        "FoliID", foliID, "FundID", fundID, "Units", units, "Cost", cost, "MarketValue", marketValue, "GainPercent", gain, "AlertType", alert);
                }
            }
        }

        #endregion
    }
}
