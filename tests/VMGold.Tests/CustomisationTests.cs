/*
 * Tests the customisation side of CommonLibBridge on a database seeded by SeedFunds. It covers
 * widgets and layouts, banners, posters, launcher and menus, model portfolios and recommended
 * funds, and banks for other investments. It also covers health insurance quotes, scheduled report
 * links, risk profiles, the investor health check and home page policy alerts. Most tests save
 * through the bridge and then read the result back through a getter.
 */
using System;
using System.Data;

using Bralerio.AppServices.MediatorBridge.VMGold.MF;
using Bralerio.Shared;
using Xunit;

namespace VMGold.Tests
{
    public class CustomisationTests : DatabaseFixture
    {
        readonly CommonLibBridge bridge;

        /// <summary>
        /// Seeding runs before the bridge is built, and each test instance gets its own database
        /// from DatabaseFixture.
        /// </summary>
        public CustomisationTests()
        {
            SeedFunds();
            bridge = new CommonLibBridge(dataLib);
        }

        [Fact]
        public void WidgetsAndLayouts()
        {
            // Widgets get IDs 1 and 2 in save order, which the edits and layouts below rely on.
            Assert.True(bridge.SaveWidgetMaster(new WidgetMaster { WidgetType = 1, WidgetTitle = "NAV ticker", WidgetSetting = "{}", CBy = 1, MBy = 1 }));
            Assert.True(bridge.SaveWidgetMaster(new WidgetMaster { WidgetType = 2, WidgetTitle = "Alerts" }));
            Assert.True(bridge.EditUpdateWidgetSettings(1, "Ticker", "{\"rows\":5}", 1, 2, "t.png"));
            // Editing a widget that does not exist returns false and inserts nothing.
            Assert.False(bridge.EditUpdateWidgetSettings(9, "None", "", 1, 2, ""));
            // Type 2 filters to Alerts alone, and type 0 lists every widget.
            Assert.Single(bridge.GetWidgetList(2).Rows);
            Assert.Equal(2, bridge.GetWidgetList(0).Rows.Count);
            Assert.Equal("Ticker", bridge.GetWidget(1).Rows[0]["WidgetTitle"]);

            Assert.True(bridge.SaveLayoutMaster(new Layout_AppConfig_Master { WidgetID = 2, Position = 1 }));
            // Layout rows join to their widget, so the layout shows the widget's title.
            Assert.Equal("Alerts", bridge.GetLayout().Tables[0].Rows[0]["WidgetTitle"]);
            // Preset template 3 places widget 1 at position 1 and widget 2 at position 2.
            Exec("INSERT INTO PresetLayout VALUES (3, 1, 1, 'top'), (3, 2, 2, 'bottom')");
            Assert.Equal(2, bridge.GetPresetLayoutData().Tables[0].Rows.Count);
            // Applying template 3 replaces the one-row layout with its two rows, and template 4,
            // which has no rows, leaves the layout as it is; the retitled widget 1 then comes
            // first.
            bridge.InsertLayoutTemplate(3);
            bridge.InsertLayoutTemplate(4);
            DataTable layout = bridge.GetLayout().Tables[0];
            Assert.Equal(2, layout.Rows.Count);
            Assert.Equal("Ticker", layout.Rows[0]["WidgetTitle"]);
        }

        [Fact]
        public void BannersPostersLauncherAndMenus()
        {
            // Before any customisation is saved, the latest modification date is empty.
            Assert.Equal("", bridge.GetWMPROLatestModiDate());
            // ID 0 inserts a banner that becomes ID 1; passing 1 next updates that banner in
            // place.
            Assert.True(bridge.EditUpdateBannerDeta(0, "Diwali", "Offer", "Home", 5, "https://example.org", "b.png", 0, 1, 1));
            Assert.True(bridge.EditUpdateBannerDeta(1, "Diwali 2", "Offer", "Home", 5, "https://example.org", "b.png", 0, 1, 2));
            Assert.Equal("Diwali 2", bridge.GetBannerDeta(1).Rows[0]["BannerName"]);
            Assert.True(bridge.EditUpdatePosterMaster(0, "New year", "p.png", 1, 1, 1));
            Assert.Single(bridge.GetPosterDeta(0).Rows);
            bridge.DeletePosterDetail(1);
            bridge.DeleteBannerDetail(1);
            // After deletion by ID, both lists with filter 0 come back empty.
            Assert.Empty(bridge.GetPosterDeta(0).Rows);
            Assert.Empty(bridge.GetBannerDeta(0).Rows);

            Assert.True(bridge.EditUpdateLaucherData(0, "logo.png", "launch.png", 1, 1, 1, 1));
            Assert.Equal("launch.png", bridge.GetLauncherData(1).Rows[0]["LauImage"]);
            Assert.Equal("logo.png", bridge.GetWMPROLogo().Rows[0]["LogoImage"]);
            Assert.True(bridge.EditUpdateMenuCustomization(0, "Portfolio", "Holdings", "p.svg", 1, 1, 1));
            // Chat, saved with a final 0, appears in the menu master but not in the menu list.
            Assert.True(bridge.EditUpdateMenuCustomization(0, "Chat", "Talk", "c.svg", 1, 1, 0));
            Assert.Equal(2, bridge.GetWMProMenuMast(0).Rows.Count);
            Assert.Single(bridge.GetWMPROMenuList().Rows);
            // These saves stamp the current time, so the latest modification date now starts with
            // today's date.
            Assert.StartsWith(DateTime.Now.ToString("yyyy-MM-dd"), bridge.GetWMPROLatestModiDate());
            Exec("INSERT INTO WMPRODomain VALUES ('ifa.example.org', 4)");
            Assert.Single(bridge.GetWMPRODomain().Tables[0].Rows);
        }

        [Fact]
        public void ModelPortfoliosAndRecommendedFunds()
        {
            DataTable master = new DataTable();
            master.Columns.Add("ModelID", typeof(int));
            master.Columns.Add("ModelName", typeof(string));
            master.Columns.Add("RiskProfile", typeof(string));
            DataSet funds = new DataSet();
            funds.Tables.Add(new DataTable());
            funds.Tables[0].Columns.Add("FundID", typeof(int));
            funds.Tables[0].Columns.Add("AllocationPercent", typeof(double));
            funds.Tables[0].Rows.Add(10, 60.0);
            funds.Tables[0].Rows.Add(11, 40.0);

            // ModelID 0 inserts the model and returns its new ID. Saving with that ID updates the
            // master and leaves only the one remaining fund as a detail row.
            int modelID = bridge.SaveModelPortFolio(master.Rows.Add(0, "Balanced", "Moderate"), funds);
            funds.Tables[0].Rows.RemoveAt(1);
            Assert.Equal(modelID, bridge.SaveModelPortFolio(master.Rows.Add(modelID, "Equity", "High"), funds));
            Assert.Equal("Equity", bridge.GetMasterRow(modelID)["ModelName"]);
            DataTable model = bridge.GetModelPortFolio(modelID);
            Assert.Single(model.Rows);
            // Detail rows join FundMaster, so fund 10 shows as Alpha Equity.
            Assert.Equal("Alpha Equity", model.Rows[0]["FundName"]);
            Assert.True(bridge.DeleteModelDetail(modelID));
            // Deleting the model also removes its master row, so GetMasterRow gives null.
            Assert.Null(bridge.GetMasterRow(modelID));

            DataTable recommended = new DataTable();
            recommended.Columns.Add("RecoFundID", typeof(int));
            recommended.Columns.Add("FundID", typeof(int));
            recommended.Columns.Add("Category", typeof(string));
            recommended.Rows.Add(1, 10, "Equity");
            recommended.Rows.Add(2, 11, "Debt");
            bridge.SaveRecommendedFunds(recommended);
            // Recommended funds join FundMaster as well: fund 11 is Alpha Debt.
            Assert.Equal("Alpha Debt", bridge.GetRecoFund(2).Tables[0].Rows[0]["FundName"]);
            bridge.DeleteRecommendedFund(Rows("RecoFundID", 1));
            Assert.Single(bridge.GetRecoFund(0).Tables[0].Rows);
        }

        [Fact]
        public void OtherInvestmentBanks()
        {
            // Saving the same bank twice keeps one row, so three saves give two banks.
            bridge.SaveBankForOtherInvestment("State Bank");
            bridge.SaveBankForOtherInvestment("State Bank");
            bridge.SaveBankForOtherInvestment("Post Office");
            DataTable banks = bridge.GetBankDetailsForOtherInvestment();
            Assert.Equal(2, banks.Rows.Count);
            // Post Office is listed first and deleted, leaving State Bank.
            bridge.DeleteBankFromOtherInvestment(Convert.ToInt32(banks.Rows[0]["IssueByID"]));
            Assert.Equal("State Bank", bridge.GetBankDetailsForOtherInvestment().Rows[0]["IssuedByName"]);
        }

        [Fact]
        public void HealthInsuranceQuotes()
        {
            // Member 100 turned 40 yesterday and member 101 turns 2 today, so the two ages are 40
            // and 2.
            Exec("UPDATE MemberMaster SET DOB = @p0 WHERE MembID = 100", DateTime.Today.AddYears(-40).AddDays(-1));
            Exec("UPDATE MemberMaster SET DOB = @p0 WHERE MembID = 101", DateTime.Today.AddYears(-2));
            DataTable quote = new DataTable();
            foreach (string column in new[] { "GrouID", "SumInsured", "Premium", "InsurerName" })
            {
                quote.Columns.Add(column, column == "InsurerName" ? typeof(string) : typeof(double));
            }
            quote.Rows.Add(1, 500000, 12000, "Health Co");

            // Insert returns the new quote ID; adding it as a QuoteID column makes HealthInsuQuote
            // update the premium to 11000.
            int quoteID = bridge.InsertHealthInsuQuote(quote);
            quote.Columns.Add("QuoteID", typeof(int));
            quote.Rows[0]["QuoteID"] = quoteID;
            quote.Rows[0]["Premium"] = 11000;
            Assert.True(bridge.HealthInsuQuote(quote));

            DataSet members = bridge.GetHealQuoteMemb(1);
            // The ages are computed in SQL, so they come back as long.
            Assert.Equal(40L, members.Tables[0].Rows[0]["Age"]);
            Assert.Equal(2L, members.Tables[0].Rows[1]["Age"]);
            Assert.Equal(11000.0, members.Tables[1].Rows[0]["Premium"]);
        }

        [Fact]
        public void ScheduledReports()
        {
            // ScheduleID 0 inserts a schedule and returns its ID, and the second save gets the
            // next ID.
            int id = bridge.SaveScheduleReportMangData(Pairs("ScheduleID", 0, "ReportName", "Valuation", "ScheduleConfig", "monthly", "IsIntimation", 1,
                "LinkKey", "k-1", "LinkExpiry", DateTime.Now.AddDays(1)));
            bridge.SaveScheduleReportMangData(Pairs("ScheduleID", 0, "ReportName", "Gains", "ScheduleConfig", "yearly", "IsIntimation", 0,
                "LinkKey", "k-2", "LinkExpiry", DateTime.Now.AddDays(-1)));

            // Saving with an existing ID updates that schedule and returns the same ID.
            Assert.Equal(id, bridge.SaveScheduleReportMangData(Pairs("ScheduleID", id, "ReportName", "Valuation", "ScheduleConfig", "weekly", "IsIntimation", 1,
                "LinkKey", "k-1", "LinkExpiry", DateTime.Now.AddDays(1))));
            Assert.Equal("weekly", bridge.GetScheduleReportMangData(Pairs("ScheduleID", id)).Tables[0].Rows[0]["ScheduleConfig"]);
            // ScheduleID 0 lists every schedule.
            Assert.Equal(2, bridge.GetScheduleReportMangData(Pairs("ScheduleID", 0)).Tables[0].Rows.Count);
            // A link is live until its expiry: k-1 expires tomorrow and k-2 expired yesterday.
            Assert.True(bridge.CheckScheduledLinkStatus(Pairs("LinkKey", "k-1")));
            Assert.False(bridge.CheckScheduledLinkStatus(Pairs("LinkKey", "k-2")));
            // A null ScheduleID also inserts, taking the third ID, id + 2.
            Assert.Equal(id + 2, bridge.SaveScheduleReportMangData(Pairs("ScheduleID", null, "ReportName", "Tax", "ScheduleConfig", "daily", "IsIntimation", 0,
                "LinkKey", "k-3", "LinkExpiry", DateTime.Now)));
        }

        [Fact]
        public void RiskProfileHealthCheckAndHomeAlerts()
        {
            DataTable profile = new DataTable();
            profile.Columns.Add("GrouID", typeof(int));
            profile.Columns.Add("Score", typeof(int));
            profile.Columns.Add("Profile", typeof(string));
            profile.Rows.Add(1, 42, "Moderate");
            Assert.True(bridge.RiskProfileDetailsUpdate(profile));
            Assert.Equal("Moderate", bridge.RiskProfileDetailsGet(Pairs("GrouID", 1)).Tables[0].Rows[0]["Profile"]);

            // Buying 100 units for 1000 and redeeming 20 units for 300 leave 700 invested and 80
            // units, worth 80 × 15 = 1200 at fund 10's latest NAV.
            Tran(1, "2023-01-02", 1, 1000, 100);
            Tran(2, "2023-06-01", 2, 300, 20);
            DataRow investor = bridge.GetInvestorDataforHealthCheck().Tables[0].Rows[0];
            Assert.Equal(700.0, investor["Invested"]);
            Assert.Equal(1200.0, investor["CurrentValue"]);
            Assert.True(bridge.SaveHealthCheckData(Pairs("GrouID", 1, "Score", 7, "Remarks", "Diversify")));

            // P-2's FUPDate is 3 days away. P-1's FUPDate is 40 days away, outside the window, but
            // its 10-year term ends in 5 days.
            Exec("INSERT INTO PolicyMaster (PoliKey, PolicyNo, CommDate, Term, FUPDate) VALUES (1, 'P-1', @p0, 10, @p1), (2, 'P-2', @p2, 10, @p3)",
                DateTime.Today.AddYears(-10).AddDays(5), DateTime.Today.AddDays(40), DateTime.Today.AddYears(-5), DateTime.Today.AddDays(3));
            // With a 30-day window, due premiums land in the first table and maturities in the
            // second.
            DataSet alerts = bridge.GetHomePageAlertData(Pairs("Days", 30));
            Assert.Equal("P-2", alerts.Tables[0].Rows[0]["PolicyNo"]);
            Assert.Equal("P-1", alerts.Tables[1].Rows[0]["PolicyNo"]);
        }
    }
}
