/*
 * Stores and reads the app's customisation tables (widgets, layouts, banners, posters, launcher
 * images and menus) and several small feature tables: model portfolios, recommended funds,
 * other-investment issuers, health insurance quotes, scheduled reports, risk profiles, health
 * checks and home alerts. Most master tables go through two helpers. ById reads, and id 0 returns
 * every row. SaveById writes, where id 0 inserts and any other id updates, stamping ModifiedOn in
 * local time. Every method runs on the one shared DataLib through query helpers kept in the
 * class's other parts.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using Bralerio.Shared;
using Bralerio.Shared.DataAccess;

namespace Bralerio.AppServices.BusinessLogic.VMGold.MF
{
    public partial class CommonLibBL
    {
        #region widgets and layouts

        /// <summary>The widgets of the type (0 means all).</summary>
        public DataTable GetWidgetList(int type)
        {
            // Type 0 makes the first test true, so every widget is returned.
            return Table("SELECT * FROM WidgetMaster WHERE @Type = 0 OR WidgetType = @Type ORDER BY WidgetID", "Type", type);
        }

        public DataTable GetWidget(int WidgetID)
        {
            return ById("WidgetMaster", "WidgetID", WidgetID);
        }

        public bool SaveWidgetMaster(WidgetMaster WidgetMaster)
        {
            // WidgetID 0 inserts a new widget and any other id updates that row. True means a row
            // was written.
            return SaveById("WidgetMaster", "WidgetID", WidgetMaster.WidgetID, "WidgetType", WidgetMaster.WidgetType, "WidgetTitle", WidgetMaster.WidgetTitle,
                "WidgetSetting", WidgetMaster.WidgetSetting, "WidgetThumb", WidgetMaster.WidgetThumb, "CBy", WidgetMaster.CBy, "MBy", WidgetMaster.MBy);
        }

        public bool EditUpdateWidgetSettings(int WidgetID, string WidgetTitle, string WidgetSetting, int CBy, int MBy, string WidgetThumb)
        {
            // WidgetType is not among the columns, so an update leaves it as it was.
            return SaveById("WidgetMaster", "WidgetID", WidgetID, "WidgetTitle", WidgetTitle, "WidgetSetting", WidgetSetting, "CBy", CBy, "MBy", MBy, "WidgetThumb", WidgetThumb);
        }

        public bool SaveLayoutMaster(Layout_AppConfig_Master Lay_appconfig_Master)
        {
            return SaveById("Layout_AppConfig_Master", "LayoutID", Lay_appconfig_Master.LayoutID, "WidgetID", Lay_appconfig_Master.WidgetID, "Position", Lay_appconfig_Master.Position,
                "LayoutConfig", Lay_appconfig_Master.LayoutConfig, "CBy", Lay_appconfig_Master.CBy, "MBy", Lay_appconfig_Master.MBy);
        }

        public DataSet GetLayout()
        {
            // The left join keeps layout rows whose widget no longer exists, with a null
            // WidgetTitle.
            return DataSet("SELECT l.*, w.WidgetTitle FROM Layout_AppConfig_Master l LEFT JOIN WidgetMaster w ON w.WidgetID = l.WidgetID ORDER BY l.Position");
        }

        /// <summary>Replaces the layout with the rows of preset template TempId.</summary>
        public void InsertLayoutTemplate(int TempId)
        {
            // The EXISTS guard empties the layout only when template TempId has rows, so an
            // unknown id leaves the current layout untouched and inserts nothing. The copied rows
            // get fresh ModifiedOn stamps.
            Execute("DELETE FROM Layout_AppConfig_Master WHERE EXISTS (SELECT 1 FROM PresetLayout WHERE TempID = @TempID); "
                + "INSERT INTO Layout_AppConfig_Master (WidgetID, Position, LayoutConfig, ModifiedOn) SELECT WidgetID, Position, LayoutConfig, datetime('now', 'localtime') "
                + "FROM PresetLayout WHERE TempID = @TempID ORDER BY Position", "TempID", TempId);
        }

        public DataSet GetPresetLayoutData()
        {
            return DataSet("SELECT * FROM PresetLayout ORDER BY TempID, Position");
        }

        #endregion

        #region banners, posters, launcher and menus

        public DataTable GetBannerDeta(int ID)
        {
            return ById("BannerMaster", "BannerID", ID);
        }

        public bool EditUpdateBannerDeta(int BannerID, string BannerName, string BannerDesc, string BannerType, int MenuID, string URL, string BanerImage, int SystemBanner, int CBy, int MBy)
        {
            return SaveById("BannerMaster", "BannerID", BannerID, "BannerName", BannerName, "BannerDesc", BannerDesc, "BannerType", BannerType, "MenuID", MenuID, "URL", URL,
                "BanerImage", BanerImage, "SystemBanner", SystemBanner, "CBy", CBy, "MBy", MBy);
        }

        public void DeleteBannerDetail(int BannerID)
        {
            Execute("DELETE FROM BannerMaster WHERE BannerID = @ID", "ID", BannerID);
        }

        public DataTable GetPosterDeta(int PosterID)
        {
            return ById("PosterMaster", "PosterID", PosterID);
        }

        public bool EditUpdatePosterMaster(int PosterID, string PosterDesc, string PosterImage, int SystemPoster, int CBy, int MBy)
        {
            return SaveById("PosterMaster", "PosterID", PosterID, "PosterDesc", PosterDesc, "PosterImage", PosterImage, "SystemPoster", SystemPoster, "CBy", CBy, "MBy", MBy);
        }

        public void DeletePosterDetail(int PosterID)
        {
            Execute("DELETE FROM PosterMaster WHERE PosterID = @ID", "ID", PosterID);
        }

        public DataTable GetLauncherData(int LogoID)
        {
            return ById("LauncherMaster", "LogoID", LogoID);
        }

        public bool EditUpdateLaucherData(int LogoID, string LogoImage, string LauImage, int LogoCBy, int LogoMBy, int LauCBY, int LauMBy)
        {
            return SaveById("LauncherMaster", "LogoID", LogoID, "LogoImage", LogoImage, "LauImage", LauImage, "LogoCBy", LogoCBy, "LogoMBy", LogoMBy, "LauCBy", LauCBY, "LauMBy", LauMBy);
        }

        /// <summary>The latest logo.</summary>
        public DataTable GetWMPROLogo()
        {
            // When two rows share a ModifiedOn, the higher LogoID wins.
            return Table("SELECT LogoID, LogoImage FROM LauncherMaster ORDER BY ModifiedOn DESC, LogoID DESC LIMIT 1");
        }

        public DataTable GetWMProMenuMast(int ID)
        {
            return ById("WMProMenuMast", "MenuID", ID);
        }

        public bool EditUpdateMenuCustomization(int MenuID, string MenuName, string MenuDesc, string MenuIcon, int CBy, int MBy, int MenuView)
        {
            return SaveById("WMProMenuMast", "MenuID", MenuID, "MenuName", MenuName, "MenuDesc", MenuDesc, "MenuIcon", MenuIcon, "CBy", CBy, "MBy", MBy, "MenuView", MenuView);
        }

        /// <summary>The menus shown in the app (MenuView 1).</summary>
        public DataTable GetWMPROMenuList()
        {
            return Table("SELECT MenuID, MenuName, MenuDesc, MenuIcon FROM WMProMenuMast WHERE MenuView = 1 ORDER BY MenuID");
        }

        /// <summary>The latest ModifiedOn over widgets, layouts, banners, posters, launcher and menus ("" when none).</summary>
        public string GetWMPROLatestModiDate()
        {
            // Each table gives its own maximum, and the outer MAX skips the nulls from empty
            // tables. The stamps written here are 'YYYY-MM-DD HH:MM:SS' text from datetime('now',
            // 'localtime'), which sorts by time. When every table is empty the null result
            // converts to an empty string.
            return Convert.ToString(Scalar("SELECT MAX(ModifiedOn) FROM (" + string.Join(" UNION ALL ", new[] { "WidgetMaster", "Layout_AppConfig_Master", "BannerMaster", "PosterMaster",
                "LauncherMaster", "WMProMenuMast" }.Select(table => "SELECT MAX(ModifiedOn) AS ModifiedOn FROM " + table)) + ")"));
        }

        public DataSet GetWMPRODomain()
        {
            return DataSet("SELECT * FROM WMPRODomain ORDER BY DomainName");
        }

        /// <summary>The row of the id, or every row when it is 0.</summary>
        DataTable ById(string table, string idColumn, int id)
        {
            // The table and column names are spliced into the SQL text and only the id is bound,
            // and every caller here passes fixed literal names. Id 0 matches every row because the
            // first test is then true.
            return Table("SELECT * FROM " + table + " WHERE @ID = 0 OR " + idColumn + " = @ID ORDER BY " + idColumn, "ID", id);
        }

        /// <summary>Inserts the values when id is 0, else updates the row of the id; stamps ModifiedOn.</summary>
        bool SaveById(string table, string idColumn, int id, params object[] columnsAndValues)
        {
            // columnsAndValues alternates name, value, name, value. The even positions are the
            // column names, and a non-string there makes Cast throw.
            List<string> columns = columnsAndValues.Where((value, i) => i % 2 == 0).Cast<string>().ToList();
            // Example: SaveById("PosterMaster", "PosterID", 0, "PosterDesc", d, "MBy", 2) builds
            // INSERT INTO PosterMaster (PosterDesc, MBy, ModifiedOn) VALUES (@PosterDesc, @MBy,
            // datetime(...)). With id 5 it builds UPDATE PosterMaster SET PosterDesc =
            // @PosterDesc, MBy = @MBy, ModifiedOn = ... WHERE PosterID = @ID.
            string sql = id == 0
                ? "INSERT INTO " + table + " (" + string.Join(", ", columns) + ", ModifiedOn) VALUES (" + string.Join(", ", columns.Select(column => "@" + column)) + ", datetime('now', 'localtime'))"
                : "UPDATE " + table + " SET " + string.Join(", ", columns.Select(column => column + " = @" + column)) + ", ModifiedOn = datetime('now', 'localtime') WHERE " + idColumn + " = @ID";
            // The id is added as the pair "ID", id so that @ID binds on update; on insert it goes
            // unused. An update of an id that does not exist changes nothing and returns false.
            return Execute(sql, columnsAndValues.Concat(new object[] { "ID", id }).ToArray()) > 0;
        }

        #endregion

        #region model portfolios and recommended funds

        /// <summary>detailRow: ModelID (0 adds), ModelName, RiskProfile; detailData's first table: FundID, AllocationPercent. Returns the model id.</summary>
        public int SaveModelPortFolio(DataRow detailRow, DataSet detailData)
        {
            DBParameters master = DBParameters.FromRow(detailRow);
            // A null or DBNull ModelID is read as 0, which means a new model.
            int modelID = Convert.ToInt32(master["ModelID"] is DBNull ? 0 : master["ModelID"] ?? 0);
            if (modelID == 0)
            {
                // RETURNING hands back the new ModelID, which the fund rows below are then tied
                // to.
                modelID = Convert.ToInt32(dataLibrary.ExecuteScalar("INSERT INTO ModelPortfolio (ModelName, RiskProfile, CreatedOn) VALUES (@ModelName, @RiskProfile, datetime('now', 'localtime')) RETURNING ModelID", master));
            }
            else
            {
                dataLibrary.ExecuteNonQuery("UPDATE ModelPortfolio SET ModelName = @ModelName, RiskProfile = @RiskProfile WHERE ModelID = @ModelID", master);
            }
            // Every fund row of the model is removed and the first table's rows are inserted
            // again, so that table must hold the full allocation. An empty table leaves the model
            // with no funds.
            Execute("DELETE FROM ModelPortfolioFund WHERE ModelID = @ModelID", "ModelID", modelID);
            foreach (DataRow fund in detailData.Tables[0].Rows)
            {
                Execute("INSERT INTO ModelPortfolioFund (ModelID, FundID, AllocationPercent) VALUES (@ModelID, @FundID, @AllocationPercent)",
                    "ModelID", modelID, "FundID", fund["FundID"], "AllocationPercent", fund["AllocationPercent"]);
            }
            return modelID;
        }

        /// <summary>The model portfolio's master row.</summary>
        public DataRow GetMasterRow(object quotationID)
        {
            // The argument is bound as ModelID whatever its name.
            return FirstRow(Table("SELECT * FROM ModelPortfolio WHERE ModelID = @ModelID", "ModelID", quotationID));
        }

        /// <summary>The funds of the model (0 means all) with their names.</summary>
        public DataTable GetModelPortFolio(int ModelId)
        {
            // The inner join drops models that have no fund rows. A fund missing from FundMaster
            // keeps its row with a null FundName, and funds are listed largest allocation first.
            return Table("SELECT m.ModelID, m.ModelName, d.FundID, f.FundName, d.AllocationPercent FROM ModelPortfolio m JOIN ModelPortfolioFund d ON d.ModelID = m.ModelID "
                + "LEFT JOIN FundMaster f ON f.FundID = d.FundID WHERE @ModelID = 0 OR m.ModelID = @ModelID ORDER BY m.ModelID, d.AllocationPercent DESC", "ModelID", ModelId);
        }

        public bool DeleteModelDetail(object ModelId)
        {
            // The model's fund rows are deleted before the model row itself, in the same call.
            return Execute("DELETE FROM ModelPortfolioFund WHERE ModelID = @ModelID; DELETE FROM ModelPortfolio WHERE ModelID = @ModelID", "ModelID", ModelId) > 0;
        }

        /// <summary>Rows: RecommendedFund columns.</summary>
        public void SaveRecommendedFunds(DataTable dtSaveRecommended)
        {
            SaveRows("RecommendedFund", dtSaveRecommended);
        }

        public DataSet GetRecoFund(object RecodFundID)
        {
            // ID 0 returns every recommended fund.
            return DataSet("SELECT r.*, f.FundName FROM RecommendedFund r LEFT JOIN FundMaster f ON f.FundID = r.FundID WHERE @ID = 0 OR r.RecoFundID = @ID ORDER BY r.RecoFundID", "ID", RecodFundID);
        }

        /// <summary>Rows: RecoFundID.</summary>
        public void DeleteRecommendedFund(DataTable dtDeleteRecommended)
        {
            EachRow(dtDeleteRecommended, "DELETE FROM RecommendedFund WHERE RecoFundID = @RecoFundID");
        }

        #endregion

        #region other investments

        public DataTable GetBankDetailsForOtherInvestment()
        {
            return Table("SELECT IssueByID, IssuedByName FROM OtherInvestmentIssuer ORDER BY IssuedByName");
        }

        public void SaveBankForOtherInvestment(string issuedByName)
        {
            // OR IGNORE turns an insert that breaks a table constraint into a no-op instead of an
            // error.
            Execute("INSERT OR IGNORE INTO OtherInvestmentIssuer (IssuedByName) VALUES (@Name)", "Name", issuedByName);
        }

        public void DeleteBankFromOtherInvestment(int issueByID)
        {
            Execute("DELETE FROM OtherInvestmentIssuer WHERE IssueByID = @ID", "ID", issueByID);
        }

        #endregion

        #region health insurance quotes

        /// <summary>Rows: HealthInsuQuote columns, saved as they are.</summary>
        public bool HealthInsuQuote(DataTable dtHealInsuQuote)
        {
            return SaveRows("HealthInsuQuote", dtHealInsuQuote);
        }

        /// <summary>First row: GrouID, SumInsured, Premium, InsurerName. Returns the new quote id.</summary>
        public int InsertHealthInsuQuote(DataTable dtHealInsuQuote)
        {
            // Only the first row is read, so an empty table throws before any insert. RETURNING
            // yields the new QuoteID.
            return Convert.ToInt32(dataLibrary.ExecuteScalar("INSERT INTO HealthInsuQuote (GrouID, SumInsured, Premium, InsurerName, QuoteDate) "
                + "VALUES (@GrouID, @SumInsured, @Premium, @InsurerName, datetime('now', 'localtime')) RETURNING QuoteID", DBParameters.FromRow(dtHealInsuQuote.Rows[0])));
        }

        /// <summary>The group's members with their ages (first table) and its quotes (second).</summary>
        public DataSet GetHealQuoteMemb(int GrouID)
        {
            // The age is the year difference, minus 1 when today's month-day text sorts before the
            // birth month-day; that comparison gives 0 or 1. Example: DOB 1990-12-15 on 2024-06-01
            // gives 34 - 1 = 33.
            return DataSet("SELECT MembID, MembName, DOB, strftime('%Y', 'now', 'localtime') - strftime('%Y', DOB) - (strftime('%m-%d', 'now', 'localtime') < strftime('%m-%d', DOB)) AS Age FROM MemberMaster WHERE GrouID = @GrouID ORDER BY MembID; "
                + "SELECT * FROM HealthInsuQuote WHERE GrouID = @GrouID ORDER BY QuoteID", "GrouID", GrouID);
        }

        #endregion

        #region scheduled reports

        /// <summary>ScheduleID (0 adds), ReportName, ScheduleConfig, IsIntimation, LinkKey, LinkExpiry. Returns the schedule id.</summary>
        public int SaveScheduleReportMangData(DBParameters param)
        {
            // A missing, DBNull or 0 ScheduleID inserts; anything else updates. Both statements
            // return ScheduleID, and an update that matches no row yields null, which is returned
            // as 0.
            return Convert.ToInt32(dataLibrary.ExecuteScalar(Convert.ToInt32(param["ScheduleID"] is DBNull ? 0 : param["ScheduleID"] ?? 0) == 0
                ? "INSERT INTO ScheduleReport (ReportName, ScheduleConfig, IsIntimation, LinkKey, LinkExpiry, CreatedOn) VALUES (@ReportName, @ScheduleConfig, @IsIntimation, @LinkKey, @LinkExpiry, datetime('now', 'localtime')) RETURNING ScheduleID"
                : "UPDATE ScheduleReport SET ReportName = @ReportName, ScheduleConfig = @ScheduleConfig, IsIntimation = @IsIntimation, LinkKey = @LinkKey, LinkExpiry = @LinkExpiry WHERE ScheduleID = @ScheduleID RETURNING ScheduleID", param) ?? 0);
        }

        /// <summary>ScheduleID (0 means all).</summary>
        public DataSet GetScheduleReportMangData(DBParameters param)
        {
            // param must carry ScheduleID, and 0 returns every schedule.
            return dataLibrary.ExecuteDataSet("SELECT * FROM ScheduleReport WHERE @ScheduleID = 0 OR ScheduleID = @ScheduleID ORDER BY ScheduleID", param);
        }

        /// <summary>LinkKey: true while the schedule's link has not expired.</summary>
        public bool CheckScheduledLinkStatus(DBParameters param)
        {
            // Now is written into the caller's own param object. The link stays valid up to and
            // including its expiry moment.
            param["Now"] = DateTime.Now;
            return Convert.ToInt64(dataLibrary.ExecuteScalar("SELECT COUNT(*) FROM ScheduleReport WHERE LinkKey = @LinkKey AND LinkExpiry >= @Now", param)) > 0;
        }

        #endregion

        #region risk profile, health check and home alerts

        /// <summary>GrouID.</summary>
        public DataSet RiskProfileDetailsGet(DBParameters param)
        {
            return dataLibrary.ExecuteDataSet("SELECT * FROM RiskProfile WHERE GrouID = @GrouID", param);
        }

        /// <summary>Rows: RiskProfile columns.</summary>
        public bool RiskProfileDetailsUpdate(DataTable dtRiskProfile)
        {
            return SaveRows("RiskProfile", dtRiskProfile);
        }

        /// <summary>Per member: net amount invested and the current value of the units held.</summary>
        public DataSet GetInvestorDataforHealthCheck()
        {
            // Invested adds up amounts signed by the type's Direction and leaves out dividend
            // types, so a purchase of 10000 and a redemption of 3000 give 7000. Current value
            // prices the net units at each fund's latest NAV, and a fund with no NAV adds nothing.
            // The inner joins drop members who have no transactions.
            return DataSet("SELECT m.GrouID, m.MembID, m.MembName, SUM(CASE WHEN tt.IsDividend = 1 THEN 0 ELSE t.Amount * tt.Direction END) AS Invested, "
                + "SUM(t.Units * tt.Direction * (SELECT NAV FROM NAVMaster WHERE FundID = t.FundID ORDER BY NAVDate DESC LIMIT 1)) AS CurrentValue "
                + "FROM MemberMaster m JOIN MFTransaction t ON t.MembID = m.MembID JOIN TranTypeMaster tt ON tt.TranTypeID = t.TranTypeID GROUP BY m.GrouID, m.MembID, m.MembName ORDER BY m.MembID");
        }

        /// <summary>GrouID, Score, Remarks.</summary>
        public bool SaveHealthCheckData(DBParameters param)
        {
            return dataLibrary.ExecuteNonQuery("INSERT INTO HealthCheck (GrouID, Score, Remarks, CheckedOn) VALUES (@GrouID, @Score, @Remarks, datetime('now', 'localtime'))", param) > 0;
        }

        /// <summary>Days: the policies whose premium falls due (first table) or that mature (second) within that many days.</summary>
        public DataSet GetHomePageAlertData(DBParameters param)
        {
            // Today and Until are written into the caller's param. Both ends are inclusive, so
            // Days 0 covers today only. The maturity date is computed in SQL as CommDate plus Term
            // years.
            param["Today"] = DateTime.Today;
            param["Until"] = DateTime.Today.AddDays(Convert.ToInt32(param["Days"]));
            return dataLibrary.ExecuteDataSet("SELECT * FROM PolicyMaster WHERE FUPDate BETWEEN @Today AND @Until ORDER BY FUPDate; "
                + "SELECT *, datetime(CommDate, '+' || Term || ' years') AS MaturityDate FROM PolicyMaster WHERE datetime(CommDate, '+' || Term || ' years') BETWEEN @Today AND @Until ORDER BY MaturityDate", param);
        }

        #endregion
    }
}
