/*
 * Handles brokerage and receivable slabs, folio checks, SIP mapping, transaction edits, AUM
 * reconciliation and ARN corrections in the same SQLite database. Rate lookups pick one slab row
 * by amount, date and specificity, then derive the brokerage amount in C#. Row-wise maintenance
 * turns each DataTable row into its own UPDATE or DELETE through EachRow or UpdateTransactionData.
 * GetSIPTransactions and DeleteSIPTransactions share one SIPID and cease-date condition, so the
 * rows listed are exactly the rows deleted. UpdateSIPMapping links transactions that have no SIP
 * back to matching SIPs.
 */
using System;
using System.Data;
using System.Linq;

using Bralerio.Shared.DataAccess;

namespace Bralerio.AppServices.BusinessLogic.VMGold.MF
{
    public partial class CommonLibBL
    {
        #region brokerage

        public DBParameters GetBrokerageRate(DateTime transactionDate, int fundID, int tranTypeID, decimal transactionAmount, int brokageFrom, int brokageFromID)
        {
            // Passing folio 0 makes 'FoliID IN (@FoliID, 0)' match only the default slabs.
            return Brokerage("R", transactionDate, fundID, tranTypeID, transactionAmount, brokageFrom, brokageFromID, 0);
        }

        public DBParameters GetBrokerageOffered(DateTime transactionDate, int fundID, int tranTypeID, decimal transactionAmount, decimal transactionUnit, int brokageFrom, int brokageFromID, int folioID)
        {
            return Brokerage("O", transactionDate, fundID, tranTypeID, transactionAmount, brokageFrom, brokageFromID, folioID);
        }

        /// <summary>The rate of the slab holding the amount on the date (the folio's own before the source's default, FoliID 0) and the amount it gives.</summary>
        DBParameters Brokerage(string kind, DateTime date, int fundID, int tranTypeID, decimal amount, int brokageFrom, int brokageFromID, int folioID)
        {
            // Slab bounds include FromAmount and exclude ToAmount, and a null ToAmount is
            // open-ended: with slabs 0–50000 and 50000–null, an amount of 50000 falls in the
            // second. Among matches, a positive FoliID sorts before the default 0, and then the
            // latest EffectiveFrom on or before the date wins. No match gives a null scalar and a
            // rate of 0.
            decimal rate = Convert.ToDecimal(Scalar("SELECT Rate FROM BrokerageSlab WHERE Kind = @Kind AND FundID = @FundID AND TranTypeID = @TranTypeID "
                + "AND BrokageFrom = @BrokageFrom AND BrokageFromID = @BrokageFromID AND FoliID IN (@FoliID, 0) AND @Amount >= FromAmount "
                + "AND (ToAmount IS NULL OR @Amount < ToAmount) AND EffectiveFrom <= @TranDate ORDER BY FoliID DESC, EffectiveFrom DESC LIMIT 1",
                "Kind", kind, "FundID", fundID, "TranTypeID", tranTypeID, "BrokageFrom", brokageFrom, "BrokageFromID", brokageFromID,
                "FoliID", folioID, "Amount", amount, "TranDate", date) ?? 0);
            // The rate is a percentage: 100000 at 1.25 gives 1250.00. Math.Round on decimal rounds
            // halves to even, so 201 at 0.5 (1.005) gives 1.00, not 1.01.
            return Parameters("BrokerageRate", rate, "BrokerageAmount", Math.Round(amount * rate / 100, 2));
        }

        public DataTable GetUpfrontReceivableMasterDetail(int fundID, DateTime effectiveFrom)
        {
            return Receivable("U", fundID, effectiveFrom);
        }

        public DataTable GetTrailReceivableMasterDetail(int fundID, DateTime effectiveFrom)
        {
            return Receivable("T", fundID, effectiveFrom);
        }

        /// <summary>The fund's receivable slabs of the kind in force on the date.</summary>
        DataTable Receivable(string kind, int fundID, DateTime date)
        {
            // Returns every slab sharing the latest EffectiveFrom on or before the date, lowest
            // FromAmount first. If the fund has no version that early, MAX is null and the table
            // is empty.
            return Table("SELECT * FROM ReceivableMaster WHERE RecvType = @RecvType AND FundID = @FundID AND EffectiveFrom = "
                + "(SELECT MAX(EffectiveFrom) FROM ReceivableMaster WHERE RecvType = @RecvType AND FundID = @FundID AND EffectiveFrom <= @Date) ORDER BY FromAmount",
                "RecvType", kind, "FundID", fundID, "Date", date);
        }

        #endregion

        #region folios

        /// <summary>"AUTO" and the number after the highest automatic folio number stored.</summary>
        public string GetAutoFolioNumber()
        {
            // SUBSTR from position 5 skips the four letters of AUTO, and the cast makes the
            // maximum numeric. So AUTO9 and AUTO12 give AUTO13, not a result in text order. With
            // no AUTO folios, IFNULL gives 0 and the result is AUTO1.
            return "AUTO" + Convert.ToInt64(Scalar("SELECT IFNULL(MAX(CAST(SUBSTR(FolioNo, 5) AS INTEGER)), 0) + 1 FROM FolioMaster WHERE FolioNo LIKE 'AUTO%'"));
        }

        public bool IsFolioShared(int foliID, int fundID, DateTime tranDate, out int saleChanID)
        {
            // When fund IDs are positive, a share row for the exact fund sorts before the
            // all-funds row (FundID 0). An open ToDate means the share still runs. With no active
            // row, saleChanID is 0 and the folio reads as not shared.
            saleChanID = Convert.ToInt32(Scalar("SELECT SaleChanID FROM FolioShare WHERE FoliID = @FoliID AND FundID IN (@FundID, 0) AND FromDate <= @TranDate "
                + "AND (ToDate IS NULL OR ToDate >= @TranDate) ORDER BY FundID DESC LIMIT 1", "FoliID", foliID, "FundID", fundID, "TranDate", tranDate) ?? 0);
            return saleChanID != 0;
        }

        public bool IsBackDatedTransaction(int foliID, int fundID, DateTime tranDate)
        {
            // Only a strictly later TranDate counts, so another transaction on the same date does
            // not make this one back-dated.
            return Convert.ToInt64(Scalar("SELECT COUNT(*) FROM MFTransaction WHERE FoliID = @FoliID AND FundID = @FundID AND TranDate > @TranDate",
                "FoliID", foliID, "FundID", fundID, "TranDate", tranDate)) > 0;
        }

        /// <summary>Rows: FoliID.</summary>
        public bool FreezeFolios(DataTable dtTranDeta)
        {
            return EachRow(dtTranDeta, "UPDATE FolioMaster SET IsFrozen = 1 WHERE FoliID = @FoliID");
        }

        #endregion

        #region SIP maintenance

        /// <summary>The folio's inward (first table) and outward (second table) transactions in the fund up to sipEndDate.</summary>
        public DataSet GetInwardOutwardTransForActiveSIP(int foliID, int fundID, DateTime sipEndDate)
        {
            // Movement supplies the SELECT and FROM text defining the aliases t and tt used here.
            // This text ends in 'tt.Direction ', so the two statements below differ only in '= 1'
            // or '= -1'.
            string select = Movement + "WHERE t.FoliID = @FoliID AND t.FundID = @FundID AND t.TranDate <= @EndDate AND tt.Direction ";
            // One parameter set serves both statements. The data set holds the inward table first,
            // then the outward one, and transactions on sipEndDate itself are included.
            return dataLibrary.ExecuteDataSet(select + "= 1 ORDER BY t.TranDate; " + select + "= -1 ORDER BY t.TranDate", Parameters("FoliID", foliID, "FundID", fundID, "EndDate", sipEndDate));
        }

        public DataSet GetSIPTransactions(DateTime ceaseDate, int sipID)
        {
            return dataLibrary.ExecuteDataSet("SELECT * FROM MFTransaction WHERE SIPID = @SIPID AND TranDate > @CeaseDate ORDER BY TranDate", Parameters("SIPID", sipID, "CeaseDate", ceaseDate));
        }

        public void DeleteSIPTransactions(DateTime ceaseDate, int sipID)
        {
            // Uses the same strict 'TranDate > @CeaseDate' as GetSIPTransactions, so a transaction
            // on the cease date is kept.
            Execute("DELETE FROM MFTransaction WHERE SIPID = @SIPID AND TranDate > @CeaseDate", "SIPID", sipID, "CeaseDate", ceaseDate);
        }

        public void UpdateSIPAsCeased(int sipID, string lastDebitDate, bool isSIPCeased)
        {
            // An empty or null lastDebitDate stores NULL. Other text goes through DateTime.Parse
            // with the current culture, which throws on unreadable text before any update runs.
            Execute("UPDATE SIPMaster SET IsCeased = @IsCeased, LastDebitDate = @LastDebitDate WHERE SIPID = @SIPID", "IsCeased", isSIPCeased,
                "LastDebitDate", string.IsNullOrEmpty(lastDebitDate) ? null : DateTime.Parse(lastDebitDate), "SIPID", sipID);
        }

        public void GetUpdateMappSIPTrans(int TranID, int sipID, string Type)
        {
            // Type "M" sets the SIP; any other Type writes NULL and so clears the mapping.
            Execute("UPDATE MFTransaction SET SIPID = @SIPID WHERE TranID = @TranID", "SIPID", Type == "M" ? sipID : null, "TranID", TranID);
        }

        /// <summary>Maps unmapped inward, non-switch transactions to the SIP (every SIP when 0) of the same folio, fund and amount on its SIP day, none after a ceased SIP's last debit.</summary>
        public bool UpdateSIPMapping(int sipID = 0)
        {
            // Only transactions with no SIPID yet are touched, so existing mappings stay. A match
            // needs the same folio, fund and exact amount, and a day of month equal to SIPDay;
            // strftime '%d' is cast to integer, so '05' becomes 5. It also needs a date on or
            // after StartDate and an inward, non-switch type. For a ceased SIP, transactions after
            // LastDebitDate are left out; with no LastDebitDate, IFNULL makes the test true for
            // every date.
            return Execute("UPDATE MFTransaction SET SIPID = s.SIPID FROM SIPMaster s WHERE MFTransaction.SIPID IS NULL AND (@SIPID = 0 OR s.SIPID = @SIPID) "
                + "AND s.FoliID = MFTransaction.FoliID AND s.FundID = MFTransaction.FundID AND s.Amount = MFTransaction.Amount "
                + "AND CAST(strftime('%d', MFTransaction.TranDate) AS INTEGER) = s.SIPDay AND MFTransaction.TranDate >= s.StartDate "
                + "AND MFTransaction.TranTypeID IN (SELECT TranTypeID FROM TranTypeMaster WHERE Direction = 1 AND IsSwitch = 0) "
                + "AND (IFNULL(s.IsCeased, 0) = 0 OR MFTransaction.TranDate <= IFNULL(s.LastDebitDate, MFTransaction.TranDate))", "SIPID", sipID) > 0;
        }

        /// <summary>TranID, and SIPID and/or STPID to set.</summary>
        public bool UpdateSystematicID(DBParameters param)
        {
            // Only those of SIPID and STPID present in param are set; for example, just SIPID
            // gives 'SIPID = @SIPID'. param must hold TranID and at least one of the two for the
            // SET to be valid.
            string set = string.Join(", ", new[] { "SIPID", "STPID" }.Where(param.Contains).Select(name => name + " = @" + name));
            return dataLibrary.ExecuteNonQuery("UPDATE MFTransaction SET " + set + " WHERE TranID = @TranID", param) > 0;
        }

        #endregion

        #region transaction maintenance

        /// <summary>TranID and the MFTransaction columns to set.</summary>
        public bool UpdateTransactionData(DBParameters param)
        {
            // Every parameter except TranID becomes a column to set, with a leading '@' trimmed
            // from its key. So {TranID, Units, NAV} gives Quote(Units) = @Units, Quote(NAV) =
            // @NAV. The TranID check ignores case.
            string set = string.Join(", ", param.Select(pair => pair.Key.TrimStart('@')).Where(name => !name.Equals("TranID", StringComparison.OrdinalIgnoreCase))
                .Select(name => Quote(name) + " = @" + name));
            return dataLibrary.ExecuteNonQuery("UPDATE MFTransaction SET " + set + " WHERE TranID = @TranID", param) > 0;
        }

        /// <summary>Rows: TranID and the MFTransaction columns to set.</summary>
        public bool UpdateTransactions(DataTable dtTranDeta)
        {
            // Each row is updated on its own. Returns true when at least one row's update changed
            // a transaction.
            return dtTranDeta.Rows.Cast<DataRow>().Count(row => UpdateTransactionData(DBParameters.FromRow(row))) > 0;
        }

        /// <summary>Rows: TranID of the mismatched transactions to delete.</summary>
        public bool DeleteAUMMisMatchData(DataTable dtTranDeta)
        {
            return EachRow(dtTranDeta, "DELETE FROM MFTransaction WHERE TranID = @TranID");
        }

        /// <summary>Per AMC, the units and value of the distributor's latest registrar report against those of its transactions (at the latest NAV).</summary>
        public DataSet GetAumReconciliationSummary(object DistId)
        {
            // {0} is filled with the transaction alias, so the subquery reads the latest NAV of
            // each transaction's own fund.
            const string latestNAV = "(SELECT NAV FROM NAVMaster WHERE FundID = {0}.FundID ORDER BY NAVDate DESC LIMIT 1)";
            // r sums each AMC's registrar holdings for the distributor at that AMC's own latest
            // AsOnDate. t sums transaction units signed by Direction, valued at the latest NAV and
            // matched to the distributor by ARN code. AMCs on either side are listed and a missing
            // side reads 0. UnitDifference is registrar minus transactions: 100 registrar units
            // against 120 in and 30 out gives 100 − 90 = 10.
            return dataLibrary.ExecuteDataSet("WITH r AS (SELECT AMCID, SUM(Units) AS Units, SUM(MarketValue) AS MarketValue FROM RegistrarHolding h WHERE DistID = @DistID "
                + "AND AsOnDate = (SELECT MAX(AsOnDate) FROM RegistrarHolding WHERE DistID = @DistID AND AMCID = h.AMCID) GROUP BY AMCID), "
                + "t AS (SELECT t.AMCID, SUM(t.Units * tt.Direction) AS Units, SUM(t.Units * tt.Direction * " + string.Format(latestNAV, "t") + ") AS MarketValue "
                + "FROM MFTransaction t JOIN TranTypeMaster tt ON tt.TranTypeID = t.TranTypeID WHERE t.ARNCode = (SELECT ARNCode FROM DistributorMaster WHERE DistID = @DistID) GROUP BY t.AMCID) "
                + "SELECT a.AMCID, a.AMCName, IFNULL(r.Units, 0) AS RegistrarUnits, IFNULL(r.MarketValue, 0) AS RegistrarValue, IFNULL(t.Units, 0) AS TransactionUnits, "
                + "IFNULL(t.MarketValue, 0) AS TransactionValue, IFNULL(r.Units, 0) - IFNULL(t.Units, 0) AS UnitDifference FROM AMCMaster a LEFT JOIN r ON r.AMCID = a.AMCID "
                + "LEFT JOIN t ON t.AMCID = a.AMCID WHERE r.AMCID IS NOT NULL OR t.AMCID IS NOT NULL ORDER BY a.AMCName", Parameters("DistID", DistId));
        }

        bool EachRow(DataTable table, string sql)
        {
            // Runs the statement once per input row, with parameters built from that row, and sums
            // the affected rows. Returns true when anything changed and false for an empty table.
            return table.Rows.Cast<DataRow>().Sum(row => dataLibrary.ExecuteNonQuery(sql, DBParameters.FromRow(row))) > 0;
        }

        #endregion

        #region ARN correction

        /// <summary>DistID: the distributor's correction rows.</summary>
        public DataSet ARNCorrectionGet(DBParameters dbparam)
        {
            return dataLibrary.ExecuteDataSet("SELECT * FROM ARNCorrection WHERE DistID = @DistID ORDER BY CorrID", dbparam);
        }

        /// <summary>CorrID (0, null or none adds a row), DistID, WrongARN, CorrectARN.</summary>
        public bool ARNCorrectionUpdate(DBParameters dbparam)
        {
            // A CorrID of DBNull, null or 0 inserts a new row; any other value updates that row.
            // CreatedOn uses datetime('now') without 'localtime', so it is stored in UTC, unlike
            // the local times written elsewhere.
            return dataLibrary.ExecuteNonQuery(Convert.ToInt64(dbparam["CorrID"] is DBNull ? 0 : dbparam["CorrID"] ?? 0) == 0
                ? "INSERT INTO ARNCorrection (DistID, WrongARN, CorrectARN, CreatedOn) VALUES (@DistID, @WrongARN, @CorrectARN, datetime('now'))"
                : "UPDATE ARNCorrection SET DistID = @DistID, WrongARN = @WrongARN, CorrectARN = @CorrectARN WHERE CorrID = @CorrID", dbparam) > 0;
        }

        /// <summary>CorrID.</summary>
        public bool ARNCorrectionDelete(DBParameters dbparam)
        {
            return dataLibrary.ExecuteNonQuery("DELETE FROM ARNCorrection WHERE CorrID = @CorrID", dbparam) > 0;
        }

        /// <summary>DistID: the transactions whose ARN differs from the distributor's.</summary>
        public DataSet ArnCorrectiontransactiondetails(DBParameters dbparam)
        {
            // Every transaction is compared with this one distributor's ARN, and IFNULL makes a
            // transaction with no ARN count as differing.
            return dataLibrary.ExecuteDataSet("SELECT t.* FROM MFTransaction t, DistributorMaster d WHERE d.DistID = @DistID AND IFNULL(t.ARNCode, '') <> d.ARNCode ORDER BY t.TranDate", dbparam);
        }

        /// <summary>CorrID: sets the correct ARN on the transactions carrying the wrong one.</summary>
        public bool ARNCorrectionUpdateTrans(DBParameters dbparam)
        {
            // Only transactions whose ARN equals WrongARN exactly are changed. Returns true when
            // at least one was.
            return dataLibrary.ExecuteNonQuery("UPDATE MFTransaction SET ARNCode = c.CorrectARN FROM ARNCorrection c WHERE c.CorrID = @CorrID AND MFTransaction.ARNCode = c.WrongARN", dbparam) > 0;
        }

        #endregion
    }
}
