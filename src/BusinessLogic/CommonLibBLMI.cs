/*
 * Extends the common library with the insurance queries: ID counters, backups, settings, policy
 * and premium lookups, LIC benefit listings, temp tables, menu switches, licence checks and the
 * policy or member flows handed to XIRR. Most methods are single queries through the inherited
 * Table, Scalar and Execute helpers. The LIC queries share LICPolicies as a subquery and LICFilter
 * for their WHERE clause. LICFilter and SetMenuVisible expand their value lists with InList into
 * the same pair list that is then passed as the parameters. CreateTempTable and Run bypass DataLib
 * and work on the caller's connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;

using Bralerio.Shared.DataAccess;
using Bralerio.Shared.VMGold.MF;

namespace Bralerio.AppServices.BusinessLogic.VMGold.MF
{
    /// <summary>
    /// The insurance side's common library: CommonLibBL's members plus those the insurance bridge adds.
    /// </summary>
    public class CommonLibBLMI : CommonLibBL
    {
        /// <summary>Policies an unlicensed (demo) installation may hold.</summary>
        const int DemoPolicyLimit = 50;

        /// <summary>
        /// Restricts policies to insurers flagged IsLIC = 1; the trailing space lets a WHERE be
        /// appended directly.
        /// </summary>
        const string LICPolicies = "SELECT p.* FROM PolicyMaster p JOIN InsurerMaster i ON i.InsuID = p.InsuID AND i.IsLIC = 1 ";

        #region constructor

        public CommonLibBLMI(DataLib dataLib) : base(dataLib)
        {
        }

        #endregion

        #region record ids and backup

        public int GetNewID(IDbTransaction transaction)
        {
            // Both statements run on the caller's transaction, and the increment comes before the
            // read, so a LastID of 41 becomes 42 and 42 is returned.
            dataLibrary.ExecuteNonQuery("UPDATE IDCounter SET LastID = LastID + 1 WHERE CounterName = 'NewID'", null, transaction);
            return Convert.ToInt32(dataLibrary.ExecuteScalar("SELECT LastID FROM IDCounter WHERE CounterName = 'NewID'", null, transaction));
        }

        public int GetMasterNewID(string tableName, string columName, IDbTransaction transaction)
        {
            // IFNULL makes an empty table yield 1; otherwise the result is the current maximum
            // plus one. Both identifiers are quoted.
            return Convert.ToInt32(dataLibrary.ExecuteScalar("SELECT IFNULL(MAX(" + Quote(columName) + "), 0) + 1 FROM " + Quote(tableName), null, transaction));
        }

        public string GetBackupPath()
        {
            return Setting("BackupPath");
        }

        public byte GetBackupNoOfDays()
        {
            string days = Setting("BackupNoOfDays");
            // An unset value gives 0. Convert.ToByte throws for text that is not a number from 0
            // to 255.
            return days == "" ? (byte)0 : Convert.ToByte(days);
        }

        public bool TakeDataBackup()
        {
            string folder = GetBackupPath();
            // With no backup folder configured, nothing is written and the result is false.
            if (folder == "")
            {
                return false;
            }
            Directory.CreateDirectory(folder);
            // The timestamp runs to milliseconds, so successive backups get distinct file names.
            string file = Path.Combine(folder, "VMGold_" + DateTime.Now.ToString("yyyyMMdd_HHmmssfff") + ".db");
            // SQLite's VACUUM INTO writes a full copy of the database to the given file; success
            // is judged only by that file existing afterwards.
            Execute("VACUUM INTO @File", "File", file);
            return File.Exists(file);
        }

        #endregion

        #region company and product facts

        public bool IsVmproInstalled()
        {
            return Setting("IsVmproInstalled") == "1";
        }

        public string GetCompanyName()
        {
            return Convert.ToString(Scalar("SELECT CompanyName FROM CompanyMaster LIMIT 1"));
        }

        public bool IsJointLifeAvailable(int productID)
        {
            // A missing product gives a null scalar, which ?? turns into 0, so the result is
            // false.
            return Convert.ToInt32(Scalar("SELECT IsJointLife FROM ProductMaster WHERE ProdID = @ProdID", "ProdID", productID) ?? 0) == 1;
        }

        public DateTime GetLastUpdatedNAVDate()
        {
            object date = Scalar("SELECT MAX(UpdatedOn) FROM NAVMaster");
            // With no NAV rows the result is DateTime.MinValue instead of an exception.
            return date == null ? DateTime.MinValue : Convert.ToDateTime(date);
        }

        /// <summary>masterRow: ProdID, TranType, EffectiveFrom, FromTerm, ToTerm; true when a rate overlaps those terms.</summary>
        public bool IsCommissionRateExist(DataRow masterRow)
        {
            // Two term ranges overlap when each starts no later than the other ends: an existing
            // 5–10 clashes with a new 10–15, but not with 11–15. The row's column names must match
            // the @ names.
            return Convert.ToInt64(dataLibrary.ExecuteScalar("SELECT COUNT(*) FROM CommissionRate WHERE ProdID = @ProdID AND TranType = @TranType "
                + "AND EffectiveFrom = @EffectiveFrom AND FromTerm <= @ToTerm AND ToTerm >= @FromTerm", DBParameters.FromRow(masterRow))) > 0;
        }

        public DataTable GetAgencyData()
        {
            return Table("SELECT * FROM AgencyMaster ORDER BY AgencyName");
        }

        public DataRow GetCustomerAddressing(int membID)
        {
            return FirstRow(Table("SELECT m.MembID, m.MembName, m.Address, m.City, m.PinCode, m.Email, m.Mobile, g.GroupName FROM MemberMaster m "
                + "LEFT JOIN GroupMaster g ON g.GrouID = m.GrouID WHERE m.MembID = @MembID", "MembID", membID));
        }

        public DataTable GetServerKeynSenderID(int IFAID)
        {
            return Table("SELECT ServerKey, SenderID FROM IFAServerKey WHERE IFAID = @IFAID", "IFAID", IFAID);
        }

        /// <summary>The application type's flash file names, comma-joined.</summary>
        public string GetFlashFilesString(int miApplTypeID)
        {
            // Names come out in FileName order as "A,B"; with no files the result is "".
            return string.Join(",", Table("SELECT FileName FROM FlashFiles WHERE MIApplTypeID = @ApplTypeID ORDER BY FileName", "ApplTypeID", miApplTypeID)
                .AsEnumerable().Select(row => row["FileName"]));
        }

        #endregion

        #region policies and premium deposits

        public int GetPolicyKey(int insurerID, string policyNo)
        {
            // Zero stands for "no such policy", which the two-argument IsPoliExistForInsu relies
            // on.
            return Convert.ToInt32(Scalar("SELECT PoliKey FROM PolicyMaster WHERE InsuID = @InsuID AND PolicyNo = @PolicyNo", "InsuID", insurerID, "PolicyNo", policyNo) ?? 0);
        }

        public bool IsPoliExistForInsu(int InsuID)
        {
            return Convert.ToInt64(Scalar("SELECT COUNT(*) FROM PolicyMaster WHERE InsuID = @InsuID", "InsuID", InsuID)) > 0;
        }

        public bool IsPoliExistForInsu(string policyNo, int insuID)
        {
            return GetPolicyKey(insuID, policyNo) != 0;
        }

        /// <summary>True once the policy has a premium deposit or has been modified.</summary>
        public bool IsPremDepoOrRecordUpdated(int PoliKey)
        {
            // Adds the deposit count to 1 when the policy row has a ModifiedOn, so either
            // condition alone is enough.
            return Convert.ToInt64(Scalar("SELECT (SELECT COUNT(*) FROM PremDeposit WHERE PoliKey = @PoliKey) "
                + "+ (SELECT COUNT(*) FROM PolicyMaster WHERE PoliKey = @PoliKey AND ModifiedOn IS NOT NULL)", "PoliKey", PoliKey)) > 0;
        }

        /// <summary>The latest due date of the policy's premium deposits; null when none.</summary>
        public object GetPolicyLastPremDepoDueDate(int PoliKey)
        {
            object dueDate = Scalar("SELECT MAX(DueDate) FROM PremDeposit WHERE PoliKey = @PoliKey", "PoliKey", PoliKey);
            // The value is returned boxed as object so that "none" can be null.
            return dueDate == null ? null : Convert.ToDateTime(dueDate);
        }

        /// <summary>masterRow: PoliKey, DueDate; the number of deposits already entered for that due date.</summary>
        public int IsPremDepoEntryExist(DataRow masterRow)
        {
            // Returns a count, not a flag; callers test it against zero.
            return Convert.ToInt32(dataLibrary.ExecuteScalar("SELECT COUNT(*) FROM PremDeposit WHERE PoliKey = @PoliKey AND DueDate = @DueDate", DBParameters.FromRow(masterRow)));
        }

        #endregion

        #region LIC benefits

        /// <summary>Survival benefits of the members' LIC policies falling between the dates (PoliKey, PolicyNo, MembID, PolicyYear, BenefitDate, BenefitAmount).</summary>
        public DataTable GetLICSurvivalBenefits(DateTime startDate, DateTime endDate, string strVMProAgency, string poliStatCode, DataTable dtMembers, DataTable dtMatuBeneMemb)
        {
            // StartDate and EndDate are added first. LICFilter appends its pairs while the SQL
            // text is built, and that text is evaluated before pairs.ToArray(), so the array holds
            // every placeholder.
            List<object> pairs = new List<object> { "StartDate", startDate, "EndDate", endDate };
            // Each cash-flow rule year gives one row: the benefit date is the commencement date
            // plus PolicyYear years, and SumAssured 100000 at BenefitPercent 15 gives 15000.
            DataTable benefits = Table("SELECT p.PoliKey, p.PolicyNo, p.MembID, r.PolicyYear, datetime(p.CommDate, '+' || r.PolicyYear || ' years') AS BenefitDate, "
                + "p.SumAssured * r.BenefitPercent / 100 AS BenefitAmount FROM (" + LICPolicies + ") p JOIN ProductMaster pr ON pr.ProdID = p.ProdID "
                + "JOIN CashFlowRuleDetail r ON r.CashFlowRuleID = pr.CashFlowRuleID WHERE " + LICFilter(strVMProAgency, poliStatCode, dtMembers, pairs)
                + " AND datetime(p.CommDate, '+' || r.PolicyYear || ' years') BETWEEN @StartDate AND @EndDate ORDER BY BenefitDate, p.PoliKey", pairs.ToArray());
            foreach (DataRow benefit in benefits.Rows)
            {
                // The first row of dtMatuBeneMemb with the same PoliKey supplies the beneficiary.
                // Without a match, or with no table, the policy holder's MembID stays.
                DataRow beneficiary = dtMatuBeneMemb == null ? null : dtMatuBeneMemb.AsEnumerable().FirstOrDefault(row => Convert.ToInt64(row["PoliKey"]) == Convert.ToInt64(benefit["PoliKey"]));
                benefit["MembID"] = beneficiary == null ? benefit["MembID"] : Convert.ToInt64(beneficiary["MembID"]);
            }
            return benefits;
        }

        /// <summary>PoliKey and MembID (the beneficiary, else the policy holder) of the members' LIC policies maturing between the dates.</summary>
        public DataTable GetLICMaturityBeneficiaryMembers(DateTime startDate, DateTime endDate, string strVMProAgency, string poliStatCode, DataTable dtMembers)
        {
            List<object> pairs = new List<object> { "StartDate", startDate, "EndDate", endDate };
            // Maturity is the commencement date plus Term years. A stored beneficiary takes the
            // place of the policy holder.
            return Table("SELECT p.PoliKey, IFNULL(p.BeneMembID, p.MembID) AS MembID FROM (" + LICPolicies + ") p WHERE " + LICFilter(strVMProAgency, poliStatCode, dtMembers, pairs)
                + " AND datetime(p.CommDate, '+' || p.Term || ' years') BETWEEN @StartDate AND @EndDate", pairs.ToArray());
        }

        public DataTable GetMembLICPolicies(DataTable dtMembers)
        {
            List<object> pairs = new List<object>();
            // An empty member table produces IN (NULL) and so no policies.
            return Table(LICPolicies + "WHERE p.MembID IN (" + InList("MembID", ColumnValues(dtMembers.DefaultView, "MembID"), pairs) + ") ORDER BY p.MembID, p.PolicyNo", pairs.ToArray());
        }

        /// <summary>The members of dtMembers, and the comma-separated agencies and status codes when given.</summary>
        static string LICFilter(string agencies, string statusCodes, DataTable dtMembers, List<object> pairs)
        {
            // Members, agencies and status codes each get their own prefix, so their placeholder
            // names cannot collide within one pair list.
            string filter = "p.MembID IN (" + InList("MembID", ColumnValues(dtMembers.DefaultView, "MembID"), pairs) + ")";
            if (!string.IsNullOrWhiteSpace(agencies))
            {
                // "3, 7" becomes @AgenID0, @AgenID1, bound as the trimmed strings "3" and "7". A
                // blank or whitespace-only argument adds no condition.
                filter += " AND p.AgenID IN (" + InList("AgenID", agencies.Split(',').Select(id => id.Trim()), pairs) + ")";
            }
            if (!string.IsNullOrWhiteSpace(statusCodes))
            {
                filter += " AND p.PoliStatCode IN (" + InList("PoliStatCode", statusCodes.Split(',').Select(code => code.Trim()), pairs) + ")";
            }
            return filter;
        }

        #endregion

        #region groups, bills and temp tables

        public int GetHeadMembId(string groupCode)
        {
            // A missing group gives 0.
            return Convert.ToInt32(Scalar("SELECT HeadMembID FROM GroupMaster WHERE GroupCode = @GroupCode", "GroupCode", groupCode) ?? 0);
        }

        public string GetGroupName(string groupCode)
        {
            return Convert.ToString(Scalar("SELECT GroupName FROM GroupMaster WHERE GroupCode = @GroupCode", "GroupCode", groupCode));
        }

        public int GetCommBillId(string billCode, int agenID)
        {
            return Convert.ToInt32(Scalar("SELECT CommBillID FROM CommBill WHERE BillCode = @BillCode AND AgenID = @AgenID", "BillCode", billCode, "AgenID", agenID) ?? 0);
        }

        /// <summary>Makes the temp table on the caller's connection with the named columns and the view's values; returns its name.</summary>
        public string CreateTempTable(IDbConnection conn, string tableName, DataView viewID, string[] columnName)
        {
            string columns = string.Join(", ", columnName.Select(Quote));
            // TEMP tables in SQLite belong to one connection, so later queries that read this
            // table must use the same conn. Dropping any existing copy first lets the method be
            // called repeatedly. Columns are created without types.
            Run(conn, "DROP TABLE IF EXISTS temp." + Quote(tableName) + "; CREATE TEMP TABLE " + Quote(tableName) + " (" + columns + ")", null);
            foreach (DataRowView row in viewID)
            {
                // One INSERT per view row. Its values are passed in columnName order and bound by
                // Run as @v0, @v1, … to match the placeholders.
                Run(conn, "INSERT INTO temp." + Quote(tableName) + " (" + columns + ") VALUES (" + string.Join(", ", columnName.Select((name, i) => "@v" + i)) + ")", columnName.Select(name => row[name]).ToArray());
            }
            return tableName;
        }

        static void Run(IDbConnection conn, string sql, object[] values)
        {
            using (IDbCommand command = conn.CreateCommand())
            {
                command.CommandText = sql;
                for (int i = 0; values != null && i < values.Length; i++)
                {
                    IDbDataParameter parameter = command.CreateParameter();
                    parameter.ParameterName = "@v" + i;
                    // DateTimes are bound as invariant "yyyy-MM-dd HH:mm:ss" text; every other
                    // value is bound as given. A null values array binds nothing.
                    parameter.Value = values[i] is DateTime date ? date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) : values[i];
                    command.Parameters.Add(parameter);
                }
                command.ExecuteNonQuery();
            }
        }

        #endregion

        #region menus

        public bool HideSMSAndPortfolioMenu(bool hide)
        {
            // The Hide methods invert their flag before passing it to SetMenuVisible.
            return SetMenuVisible(!hide, "SMS", "Portfolio");
        }

        public bool HideSMSMenu(bool hide)
        {
            return SetMenuVisible(!hide, "SMS");
        }

        public void HidePortFolioMenu(bool hide)
        {
            SetMenuVisible(!hide, "Portfolio");
        }

        public void ShowHideCustomerLoginMenu(bool showCustomerLogin)
        {
            SetMenuVisible(showCustomerLogin, "CustomerLogin");
        }

        bool SetMenuVisible(bool visible, params string[] menuNames)
        {
            List<object> pairs = new List<object> { "IsVisible", visible };
            // The IsVisible <> @IsVisible test touches only rows that actually change, so the
            // result is false when every named menu already had the requested state.
            return Execute("UPDATE MenuMaster SET IsVisible = @IsVisible WHERE IsVisible <> @IsVisible AND MenuName IN (" + InList("MenuName", menuNames, pairs) + ")", pairs.ToArray()) > 0;
        }

        #endregion

        #region policy XIRR

        public double GetXIRR(int insuID, int poliKey, int fundID, double marketValue, bool showVMProData)
        {
            // Without tillDate the flows run to today.
            return GetXIRR(insuID, poliKey, fundID, marketValue, showVMProData, DateTime.Today);
        }

        /// <summary>The policy's premiums allocated to the fund, with showVMProData the policy holder's transactions in the fund.</summary>
        public double GetXIRR(int insuID, int poliKey, int fundID, double marketValue, bool showVMProData, DateTime tillDate)
        {
            // Each deposit counts only its share allocated to the fund, negated: 10000 at 40%
            // becomes −4000. Deposits after tillDate are left out.
            DataTable flows = Table("SELECT d.DepoDate AS TranDate, -d.Amount * a.AllocationPercent / 100 AS CashFlow FROM PremDeposit d "
                + "JOIN PolicyMaster p ON p.PoliKey = d.PoliKey AND p.InsuID = @InsuID JOIN PolicyFundAllocation a ON a.PoliKey = d.PoliKey AND a.FundID = @FundID "
                + "WHERE d.PoliKey = @PoliKey AND d.DepoDate <= @TillDate", "InsuID", insuID, "PoliKey", poliKey, "FundID", fundID, "TillDate", tillDate);
            // Without showVMProData an empty table goes to XIRR in place of the holder's
            // transactions.
            return XIRR(marketValue, tillDate, flows, showVMProData ? Table(CashFlowSql + "WHERE t.FundID = @FundID AND t.TranDate <= @TillDate "
                + "AND t.MembID = (SELECT MembID FROM PolicyMaster WHERE PoliKey = @PoliKey)", "FundID", fundID, "TillDate", tillDate, "PoliKey", poliKey) : new DataTable());
        }

        public double GetXIRR(int groupMemberID, double marketValue, XIRRType isGroupMemeberXIRR, bool showVMProData)
        {
            return GetXIRR(groupMemberID, marketValue, isGroupMemeberXIRR, showVMProData, DateTime.Today);
        }

        /// <summary>The premiums of the group's or member's policies, with showVMProData their fund transactions.</summary>
        public double GetXIRR(int groupMemberID, double marketValue, XIRRType isGroupMemeberXIRR, bool showVMProData, DateTime tillDate)
        {
            // groupMemberID is bound as @ID for the member-set fragment that MemberSet returns for
            // the XIRR type.
            DataTable flows = Table("SELECT d.DepoDate AS TranDate, -d.Amount AS CashFlow FROM PremDeposit d JOIN PolicyMaster p ON p.PoliKey = d.PoliKey "
                + "WHERE p.MembID IN " + MemberSet(isGroupMemeberXIRR) + " AND d.DepoDate <= @TillDate", "ID", groupMemberID, "TillDate", tillDate);
            return XIRR(marketValue, tillDate, flows, showVMProData ? MemberCashFlows(groupMemberID, isGroupMemeberXIRR, tillDate) : new DataTable());
        }

        #endregion

        #region licence, schedules and imports

        /// <summary>True once an installation with no licensed scheme row holds more policies than the demo allows.</summary>
        public bool IsDemoOverFlow()
        {
            // && stops after the first count when a licensed scheme exists. Otherwise 51 policies
            // give true and 50 give false.
            return Convert.ToInt64(Scalar("SELECT COUNT(*) FROM SchemeMaster WHERE LicenseType = 1")) == 0
                && Convert.ToInt64(Scalar("SELECT COUNT(*) FROM PolicyMaster")) > DemoPolicyLimit;
        }

        /// <summary>The stored licence key and serial code of the application, "" each when none.</summary>
        public string[] GetLicenceKeySerialCode(object licenceApplication)
        {
            // Convert.ToString turns a null application into "".
            return LicenceKeySerialCode(Convert.ToString(licenceApplication));
        }

        public bool IsReportScheduleIntimation(int scheduleConfID)
        {
            // A missing schedule gives 0, so the result is false.
            return Convert.ToInt32(Scalar("SELECT IsIntimation FROM ScheduleReport WHERE ScheduleID = @ScheduleID", "ScheduleID", scheduleConfID) ?? 0) == 1;
        }

        public bool SaveTempScheduleConfig(string tempScheduleConfig, int scheduleId)
        {
            return Execute("UPDATE ScheduleReport SET TempScheduleConfig = @Config WHERE ScheduleID = @ScheduleID", "Config", tempScheduleConfig, "ScheduleID", scheduleId) > 0;
        }

        /// <summary>Empties the data-entry form's pending rows.</summary>
        public bool ClearDEForm()
        {
            // Deletes every pending row and reports true whether or not any existed.
            Execute("DELETE FROM DEFormEntry");
            return true;
        }

        public bool UpdateLastImportDate(int structureID, DateTime lastImportDate)
        {
            // True only when a structure with that ID was updated.
            return Execute("UPDATE ImportStructure SET LastImportDate = @LastImportDate WHERE StructureID = @StructureID", "LastImportDate", lastImportDate, "StructureID", structureID) > 0;
        }

        #endregion
    }
}
