/*
 * Holds the fund-side lookups of the same partial class: entry and exit load slabs, NAVs and
 * returns, tax and minimum-size rates, holiday-aware SIP dates, and duplicate and uniqueness
 * checks on transactions, SIPs, STPs and SWPs. Most rate lookups follow one pattern: the latest
 * row effective on or before the transaction date wins, and no row falls back to a caller's
 * default or to 0. NAVOnOrBefore is the shared NAV step under GetNAV, GetCWPNAV,
 * GetLatestNAVDateAndNAV and UpdateFundReturns. GetSIPNextDate feeds GetHoliday into CheckDate.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using Bralerio.Shared.DataAccess;
using Bralerio.Shared.VMGold.MF;
using VMGException = Bralerio.AppServices.Exception.Exception;

namespace Bralerio.AppServices.BusinessLogic.VMGold.MF
{
    public partial class CommonLibBL
    {
        #region loads

        public DataTable GetEntryLoad(int fundID, int tranType)
        {
            // TranTypeID 0 lists the fund's entry-load rows for every transaction type.
            return Table("SELECT * FROM LoadMaster WHERE FundID = @FundID AND LoadType = 'E' AND (@TranTypeID = 0 OR TranTypeID = @TranTypeID) "
                + "ORDER BY EffectiveFrom, FromAmount", "FundID", fundID, "TranTypeID", tranType);
        }

        public decimal GetEntryLoad(int fundID, int tranType, decimal amount, DateTime transactionDate)
        {
            // A slab includes FromAmount and excludes ToAmount, and a null ToAmount has no upper
            // end. Example: with slabs 0–50000 and 50000 upwards, an amount of exactly 50000 takes
            // the second rate. No matching slab gives 0.
            return Convert.ToDecimal(Scalar("SELECT LoadRate FROM LoadMaster WHERE FundID = @FundID AND LoadType = 'E' AND (@TranTypeID = 0 OR TranTypeID = @TranTypeID) "
                + "AND @Amount >= FromAmount AND (ToAmount IS NULL OR @Amount < ToAmount) AND EffectiveFrom <= @TranDate ORDER BY EffectiveFrom DESC LIMIT 1",
                "FundID", fundID, "TranTypeID", tranType, "Amount", amount, "TranDate", transactionDate) ?? 0);
        }

        public DataTable GetExitLoad(int fundID)
        {
            return Table("SELECT * FROM LoadMaster WHERE FundID = @FundID AND LoadType = 'X' ORDER BY EffectiveFrom, FromDays", "FundID", fundID);
        }

        public decimal GetDefaultExitLoad(int fundID)
        {
            // The default exit load is the latest slab starting at day 0, whatever the transaction
            // date.
            return Convert.ToDecimal(Scalar("SELECT LoadRate FROM LoadMaster WHERE FundID = @FundID AND LoadType = 'X' AND FromDays = 0 "
                + "ORDER BY EffectiveFrom DESC LIMIT 1", "FundID", fundID) ?? 0);
        }

        #endregion

        #region NAV

        public double GetNAV(int fundID, DateTime transactionDate, double NAV)
        {
            DataRow row = FirstRow(NAVOnOrBefore(fundID, transactionDate));
            // The NAV passed in is returned when the fund has no NAV on or before the date.
            return row == null ? NAV : Convert.ToDouble(row["NAV"]);
        }

        /// <summary>The NAV on the date (or the latest before it) and its NAV date, as "NAV|yyyy-MM-dd".</summary>
        public string GetCWPNAV(int fundID, DateTime transactionDate, double NAV)
        {
            DataRow row = FirstRow(NAVOnOrBefore(fundID, transactionDate));
            // Example result: "10.5|2024-03-28". The fallback is the bare NAV with no date part,
            // and the numbers follow the current culture.
            return row == null ? NAV.ToString() : Convert.ToDouble(row["NAV"]) + "|" + Convert.ToDateTime(row["NAVDate"]).ToString("yyyy-MM-dd");
        }

        public DateTime GetLastNAVDate()
        {
            object date = Scalar("SELECT MAX(NAVDate) FROM NAVMaster");
            // A null result gives DateTime.MinValue.
            return date == null ? DateTime.MinValue : Convert.ToDateTime(date);
        }

        public DataTable GetLatestNAVDateAndNAV(int fundID)
        {
            // DateTime.MaxValue lets the on-or-before lookup return the newest NAV of any date.
            return NAVOnOrBefore(fundID, DateTime.MaxValue);
        }

        public DataTable GetLatestInwardTranDateAndNAV(int fundID, int folioID)
        {
            // Only types with Direction 1 count as inward, and the newest such transaction of the
            // fund in the folio is returned.
            return Table("SELECT t.TranDate, t.NAV FROM MFTransaction t JOIN TranTypeMaster tt ON tt.TranTypeID = t.TranTypeID "
                + "WHERE t.FundID = @FundID AND t.FoliID = @FoliID AND tt.Direction = 1 ORDER BY t.TranDate DESC LIMIT 1", "FundID", fundID, "FoliID", folioID);
        }

        public DataTable GetNAVTickerData(object userID)
        {
            // PrevNAV is the NAV on the latest date strictly before the newest one. The left join
            // leaves PrevNAV and Change null for a fund with a single NAV, while the inner join on
            // the newest NAV drops watched funds that have none.
            return Table("SELECT f.FundID, f.FundName, n.NAVDate, n.NAV, p.NAV AS PrevNAV, n.NAV - p.NAV AS Change FROM WatchList w "
                + "JOIN FundMaster f ON f.FundID = w.FundID "
                + "JOIN NAVMaster n ON n.FundID = f.FundID AND n.NAVDate = (SELECT MAX(NAVDate) FROM NAVMaster WHERE FundID = f.FundID) "
                + "LEFT JOIN NAVMaster p ON p.FundID = f.FundID AND p.NAVDate = (SELECT MAX(NAVDate) FROM NAVMaster WHERE FundID = f.FundID AND NAVDate < n.NAVDate) "
                + "WHERE w.UserID = @UserID ORDER BY f.FundName", "UserID", userID);
        }

        public string GetNavTicker(object userID)
        {
            // Entries are joined with "  |  ". A change of 0.25 shows as "(+0.25)", -1.5 as
            // "(-1.5)" and zero as "(0)", while a null change adds nothing.
            return string.Join("  |  ", GetNAVTickerData(userID).Rows.Cast<DataRow>().Select(row => row["FundName"] + " " + row["NAV"]
                + (row["Change"] == DBNull.Value ? "" : " (" + Convert.ToDouble(row["Change"]).ToString("+0.####;-0.####;0") + ")")));
        }

        /// <summary>Stores each fund's 1-, 3-, 6- and 12-month returns (percent) up to its latest NAV.</summary>
        public void UpdateFundReturns()
        {
            foreach (DataRow fund in Table("SELECT FundID FROM FundMaster").Rows)
            {
                int fundID = Convert.ToInt32(fund["FundID"]);
                // Funds with no NAV at all are skipped and keep whatever FundReturns row they
                // already had.
                DataRow latest = FirstRow(GetLatestNAVDateAndNAV(fundID));
                if (latest == null)
                {
                    continue;
                }
                DateTime navDate = Convert.ToDateTime(latest["NAVDate"]);
                DBParameters parameters = Parameters("FundID", fundID, "ReturnDate", navDate);
                foreach (int months in new[] { 1, 3, 6, 12 })
                {
                    // Each horizon starts from the NAV on or before the latest NAV date minus that
                    // many months.
                    DataRow start = FirstRow(NAVOnOrBefore(fundID, navDate.AddMonths(-months)));
                    // The return is in percent: a latest NAV of 110 over a start of 100 gives 10.
                    // With no NAV that far back, the return is stored as null.
                    parameters.Add("Return" + months + "M", start == null ? null : (Convert.ToDouble(latest["NAV"]) / Convert.ToDouble(start["NAV"]) - 1) * 100);
                }
                // OR REPLACE swaps out any row that clashes with a unique key of FundReturns
                // instead of failing.
                dataLibrary.ExecuteNonQuery("INSERT OR REPLACE INTO FundReturns (FundID, ReturnDate, Return1M, Return3M, Return6M, Return12M) "
                    + "VALUES (@FundID, @ReturnDate, @Return1M, @Return3M, @Return6M, @Return12M)", parameters);
            }
        }

        public DataTable GetSensexNiftyData()
        {
            // Each index's newest value is paired with the value on its latest earlier date. An
            // index with one date gets a null PrevValue and Change.
            return Table("SELECT i.IndexName, i.IndexDate, i.IndexValue, p.IndexValue AS PrevValue, i.IndexValue - p.IndexValue AS Change FROM IndexValues i "
                + "LEFT JOIN IndexValues p ON p.IndexName = i.IndexName AND p.IndexDate = (SELECT MAX(IndexDate) FROM IndexValues WHERE IndexName = i.IndexName AND IndexDate < i.IndexDate) "
                + "WHERE i.IndexDate = (SELECT MAX(IndexDate) FROM IndexValues WHERE IndexName = i.IndexName) ORDER BY i.IndexName");
        }

        /// <summary>FundID: the fund with its AMC, latest NAV and stored returns.</summary>
        public DataTable GetFundFactSheet(DBParameters param)
        {
            // param must hold FundID. The left joins still return the fund when its AMC, NAV or
            // stored returns are missing.
            return dataLibrary.ExecuteDataTable("SELECT f.FundID, f.FundName, f.ISIN, a.AMCName, n.NAVDate, n.NAV, r.Return1M, r.Return3M, r.Return6M, r.Return12M "
                + "FROM FundMaster f LEFT JOIN AMCMaster a ON a.AMCID = f.AMCID "
                + "LEFT JOIN NAVMaster n ON n.FundID = f.FundID AND n.NAVDate = (SELECT MAX(NAVDate) FROM NAVMaster WHERE FundID = f.FundID) "
                + "LEFT JOIN FundReturns r ON r.FundID = f.FundID WHERE f.FundID = @FundID", param);
        }

        DataTable NAVOnOrBefore(int fundID, DateTime date)
        {
            // DateTime.MaxValue is bound as the text "9999", which compares above ISO date text
            // with a four-digit year below 9999. So every NAV qualifies and the newest comes
            // first.
            return Table("SELECT NAVDate, NAV FROM NAVMaster WHERE FundID = @FundID AND NAVDate <= @NAVDate ORDER BY NAVDate DESC LIMIT 1",
                "FundID", fundID, "NAVDate", date == DateTime.MaxValue ? "9999" : date);
        }

        #endregion

        #region taxes and sizes

        public decimal GetSTT(int taxID, DateTime transactionDate, decimal stt)
        {
            // When no rate is in force on the date, the caller's stt is returned.
            return Convert.ToDecimal(Scalar("SELECT Rate FROM STTRate WHERE TaxID = @TaxID AND EffectiveFrom <= @TranDate ORDER BY EffectiveFrom DESC LIMIT 1",
                "TaxID", taxID, "TranDate", transactionDate) ?? stt);
        }

        public decimal GetStampDutyRate(DateTime transactionDate)
        {
            return Convert.ToDecimal(Scalar("SELECT Rate FROM StampDutyRate WHERE EffectiveFrom <= @TranDate ORDER BY EffectiveFrom DESC LIMIT 1",
                "TranDate", transactionDate) ?? 0);
        }

        public decimal GetMinimumSize(int fundID, DateTime transactionDate, int transactionType, decimal minimumSize)
        {
            // The caller's minimumSize is the fallback when no row is in force.
            return Convert.ToDecimal(Scalar("SELECT MinimumAmount FROM MinimumSize WHERE FundID = @FundID AND TranTypeID = @TranTypeID AND EffectiveFrom <= @TranDate "
                + "ORDER BY EffectiveFrom DESC LIMIT 1", "FundID", fundID, "TranTypeID", transactionType, "TranDate", transactionDate) ?? minimumSize);
        }

        #endregion

        #region holidays and SIP dates

        public DataTable GetHoliday()
        {
            return Table("SELECT HoliDate, FundID FROM HolidayMaster ORDER BY HoliDate");
        }

        public DateTime CheckDate(DateTime sipNextDate, int fundID, DataTable holidayDateTable, bool isConsiderSaturdaySundayHoliday)
        {
            // A holiday row applies when the table has no FundID column, when its FundID is null
            // or 0, or when it equals fundID. Only the date part is kept.
            HashSet<DateTime> holidays = new HashSet<DateTime>(holidayDateTable.Rows.Cast<DataRow>()
                .Where(row => !holidayDateTable.Columns.Contains("FundID") || row["FundID"] == DBNull.Value || Convert.ToInt32(row["FundID"]) == 0 || Convert.ToInt32(row["FundID"]) == fundID)
                .Select(row => Convert.ToDateTime(row["HoliDate"]).Date));
            DateTime date = sipNextDate.Date;
            // Steps forward one day at a time until the date is neither a listed holiday nor, when
            // asked, a weekend. Example: Saturday 2024-03-23 moves to Monday 2024-03-25, unless
            // that is a holiday too.
            while (holidays.Contains(date) || (isConsiderSaturdaySundayHoliday && (date.DayOfWeek == DayOfWeek.Saturday || date.DayOfWeek == DayOfWeek.Sunday)))
            {
                date = date.AddDays(1);
            }
            return date;
        }

        /// <summary>The first date on or after planStartDate on the SIP day (the month's last day when shorter); daily and weekly SIPs start on planStartDate.</summary>
        public DateTime GetSIPStartDate(DateTime planStartDate, int sipDay, char frequency)
        {
            if (char.ToUpperInvariant(frequency) == 'D' || char.ToUpperInvariant(frequency) == 'W')
            {
                return planStartDate.Date;
            }
            // Example: planStartDate 2024-02-10 with SIP day 31 gives 2024-02-29, already on or
            // after the 10th. With SIP day 5, 2024-02-05 is earlier, so the result is 2024-03-05.
            Func<DateTime, DateTime> onSipDay = month => month.AddDays(Math.Min(sipDay, DateTime.DaysInMonth(month.Year, month.Month)) - 1);
            DateTime firstOfMonth = new DateTime(planStartDate.Year, planStartDate.Month, 1);
            return onSipDay(firstOfMonth) >= planStartDate.Date ? onSipDay(firstOfMonth) : onSipDay(firstOfMonth.AddMonths(1));
        }

        public DateTime GetSIPNextDate(int fundID, DateTime nextSIPDate, char frequency)
        {
            // By default both weekends and listed holidays are skipped.
            return GetSIPNextDate(fundID, nextSIPDate, frequency, true, true);
        }

        public DateTime GetSIPNextDate(int fundID, DateTime nextSIPDate, char frequency, bool isConsiderSaturdaySundayHoliday, bool isConsiderHoliday)
        {
            DateTime next;
            switch (char.ToUpperInvariant(frequency))
            {
                case 'D': next = nextSIPDate.AddDays(1); break;
                case 'W': next = nextSIPDate.AddDays(7); break;
                case 'Q': next = nextSIPDate.AddMonths(3); break;
                case 'H': next = nextSIPDate.AddMonths(6); break;
                case 'Y': next = nextSIPDate.AddYears(1); break;
                // 'M' and every letter not listed above fall through to monthly.
                default: next = nextSIPDate.AddMonths(1); break;
            }
            // The step is taken from the date passed in, so when a returned date is fed back, a
            // month-end clamp carries over: 2024-01-31 gives 2024-02-29, then 2024-03-29. An empty
            // DataTable turns listed holidays off, but weekends can still be skipped.
            return CheckDate(next, fundID, isConsiderHoliday ? GetHoliday() : new DataTable(), isConsiderSaturdaySundayHoliday);
        }

        #endregion

        #region duplicate and uniqueness checks

        public bool CheckDuplicateRec(int fundID, int foliID, DateTime tranDate, double amount, int tranTypeID)
        {
            // Rows already marked IsNotDuplicate are ignored, and the amount must match exactly.
            return Convert.ToInt64(Scalar("SELECT COUNT(*) FROM MFTransaction WHERE FundID = @FundID AND FoliID = @FoliID AND TranDate = @TranDate "
                + "AND Amount = @Amount AND TranTypeID = @TranTypeID AND IsNotDuplicate = 0",
                "FundID", fundID, "FoliID", foliID, "TranDate", tranDate, "Amount", amount, "TranTypeID", tranTypeID)) > 0;
        }

        public bool CheckDuplicateSTP(int amcID, int foliID, int fundIDFrom, int fundIDTo, DateTime startDate, double amount, int stpID, int validateID)
        {
            // Both stpID and validateID are left out, so the record being edited is not counted
            // against itself.
            return Convert.ToInt64(Scalar("SELECT COUNT(*) FROM STPMaster WHERE AMCID = @AMCID AND FoliID = @FoliID AND FundID = @FundID AND ToFundID = @ToFundID "
                + "AND StartDate = @StartDate AND Amount = @Amount AND STPID NOT IN (@STPID, @ValidateID)", "AMCID", amcID, "FoliID", foliID,
                "FundID", fundIDFrom, "ToFundID", fundIDTo, "StartDate", startDate, "Amount", amount, "STPID", stpID, "ValidateID", validateID)) > 0;
        }

        /// <summary>The number of NAV rows the fund already has on the date.</summary>
        public int CheckDuplicateNAVEntry(int fundID, DateTime navDate)
        {
            return Convert.ToInt32(Scalar("SELECT COUNT(*) FROM NAVMaster WHERE FundID = @FundID AND NAVDate = @NAVDate", "FundID", fundID, "NAVDate", navDate));
        }

        public string CheckSWPDuplication(int AMCID, int FoliID, int FundID, DateTime StarDate, decimal WithAmou, int SwpID)
        {
            object existing = Scalar("SELECT SWPID FROM SWPMaster WHERE AMCID = @AMCID AND FoliID = @FoliID AND FundID = @FundID AND StartDate = @StartDate "
                + "AND Amount = @Amount AND SWPID <> @SWPID AND IsNotDuplicate = 0", "AMCID", AMCID, "FoliID", FoliID, "FundID", FundID, "StartDate", StarDate, "Amount", WithAmou, "SWPID", SwpID);
            // An empty string means no clash; otherwise the message names the existing SWPID.
            return existing == null ? "" : "SWP " + existing + " already exists for this folio, fund, start date and amount.";
        }

        public string CheckSIPDuplication(int AMCID, int FoliID, int FundID, DateTime StarDate, decimal Amount, int Sipday, int SipID)
        {
            object existing = Scalar("SELECT SIPID FROM SIPMaster WHERE AMCID = @AMCID AND FoliID = @FoliID AND FundID = @FundID AND StartDate = @StartDate "
                + "AND Amount = @Amount AND SIPDay = @SIPDay AND SIPID <> @SIPID AND IsNotDuplicate = 0",
                "AMCID", AMCID, "FoliID", FoliID, "FundID", FundID, "StartDate", StarDate, "Amount", Amount, "SIPDay", Sipday, "SIPID", SipID);
            // Same shape as the SWP check, with SIPDay added to the match.
            return existing == null ? "" : "SIP " + existing + " already exists for this folio, fund, start date, SIP day and amount.";
        }

        public void MarkAsNotDuplicate(DataRow[] transactions)
        {
            foreach (DataRow transaction in transactions)
            {
                // Each row must carry a TranID column, and the rows are updated one by one.
                Execute("UPDATE MFTransaction SET IsNotDuplicate = 1 WHERE TranID = @TranID", "TranID", transaction["TranID"]);
            }
        }

        /// <summary>masterRow: TranID, FoliID, FundID, RegiTranNumb (a blank one clashes with nothing). Returns IsUnique and Message.</summary>
        public DBParameters CheckTransactionUniqueValidation(DataRow masterRow, MFTransaction mfTransactionMaster, bool isThrowException)
        {
            // Switch matches any switch type and Inward matches non-switch types with Direction 1.
            // Every other value matches non-switch types with Direction -1.
            string kind = mfTransactionMaster == MFTransaction.Switch ? "tt.IsSwitch = 1" : mfTransactionMaster == MFTransaction.Inward ? "tt.Direction = 1 AND tt.IsSwitch = 0" : "tt.Direction = -1 AND tt.IsSwitch = 0";
            DBParameters parameters = DBParameters.FromRow(masterRow);
            if (!parameters.Contains("TranID"))
            {
                // A missing TranID is bound as 0 so that the exclusion below has a value.
                parameters.Add("TranID", 0);
            }
            // A RegiTranNumb that is null, or blank after trimming, never matches. IFNULL counts a
            // row when either TranID is null, so only a known, equal TranID leaves the record
            // itself out.
            bool isUnique = Convert.ToInt64(dataLibrary.ExecuteScalar("SELECT COUNT(*) FROM MFTransaction t JOIN TranTypeMaster tt ON tt.TranTypeID = t.TranTypeID "
                + "WHERE t.FoliID = @FoliID AND t.FundID = @FundID AND t.RegiTranNumb = @RegiTranNumb AND TRIM(t.RegiTranNumb) <> '' AND IFNULL(t.TranID <> @TranID, 1) AND " + kind, parameters)) == 0;
            string message = isUnique ? "" : "Registrar transaction number " + masterRow["RegiTranNumb"] + " already exists for this folio and fund.";
            if (!isUnique && isThrowException)
            {
                // With isThrowException the clash is raised as the application's exception
                // carrying the same message; otherwise the caller reads IsUnique and Message.
                throw new VMGException(message);
            }
            return Parameters("IsUnique", isUnique, "Message", message);
        }

        /// <summary>Whether the same transaction already stands in another folio; tranShareFoliID is that folio (0 when none).</summary>
        public bool IsFolioShareTransactionExist(int foliID, int fundID, DateTime tranDate, decimal amount, decimal units, int tranType, string regiTranNumb, out int tranShareFoliID)
        {
            // Matches every detail in another folio and takes the first such folio. No match gives
            // 0 and false.
            tranShareFoliID = Convert.ToInt32(Scalar("SELECT FoliID FROM MFTransaction WHERE FoliID <> @FoliID AND FundID = @FundID AND TranDate = @TranDate "
                + "AND Amount = @Amount AND Units = @Units AND TranTypeID = @TranTypeID AND RegiTranNumb = @RegiTranNumb LIMIT 1", "FoliID", foliID, "FundID", fundID,
                "TranDate", tranDate, "Amount", amount, "Units", units, "TranTypeID", tranType, "RegiTranNumb", regiTranNumb) ?? 0);
            return tranShareFoliID != 0;
        }

        #endregion

        #region fund lists

        /// <summary>Per dividend transaction type, the count of the AMC's fund transactions on the date.</summary>
        public DataTable GetDividendTypeCount(int amcID, int fundID, DateTime tranDate)
        {
            // Only dividend transaction types are counted, per type, for that AMC, fund and date.
            return Table("SELECT tt.TranTypeID, tt.TranTypeName, COUNT(*) AS TranCount FROM MFTransaction t JOIN TranTypeMaster tt ON tt.TranTypeID = t.TranTypeID "
                + "WHERE tt.IsDividend = 1 AND t.AMCID = @AMCID AND t.FundID = @FundID AND t.TranDate = @TranDate GROUP BY tt.TranTypeID, tt.TranTypeName",
                "AMCID", amcID, "FundID", fundID, "TranDate", tranDate);
        }

        public DataTable GetExchangeSchemesDetails(string[] exchScheISINs)
        {
            List<object> pairs = new List<object>();
            // A null array is treated as empty. The pairs that InList fills are passed on as the
            // query's parameters.
            string names = InList("ISIN", exchScheISINs ?? new string[0], pairs);
            return Table("SELECT * FROM FundMaster WHERE ISIN IN (" + names + ") ORDER BY FundName", pairs.ToArray());
        }

        public DataTable GetAMCListInfo(string AMCName)
        {
            // Matches the text anywhere in the name. A null name becomes empty, which matches
            // every AMC with a non-null name.
            return Table("SELECT AMCID, AMCName FROM AMCMaster WHERE AMCName LIKE '%' || @AMCName || '%' ORDER BY AMCName", "AMCName", AMCName ?? "");
        }

        public bool DeleteWatchListFund(int fundID, int userID)
        {
            // True only when a watch-list row was removed.
            return Execute("DELETE FROM WatchList WHERE FundID = @FundID AND UserID = @UserID", "FundID", fundID, "UserID", userID) > 0;
        }

        #endregion
    }
}
