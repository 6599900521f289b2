using System;
using System.Data;

using Bralerio.Shared;
using Bralerio.Shared.DataAccess;
using Bralerio.Shared.VMGold;
using Bralerio.Shared.VMGold.MF;

namespace Bralerio.AppServices.BusinessLogic.VMGold.MF
{
    public partial class CommonLibBL
    {
        #region App customisation and advisory tools

        public DataTable GetWidgetList(int type)
        {
            throw new NotImplementedException();
        }

        public int SaveModelPortFolio(DataRow detailRow, DataSet detailData)
        {
            throw new NotImplementedException();
        }

        public DataRow GetMasterRow(object quotationID)
        {
            throw new NotImplementedException();
        }

        public DataTable GetModelPortFolio(int ModelId)
        {
            throw new NotImplementedException();
        }

        public bool DeleteModelDetail(object ModelId)
        {
            throw new NotImplementedException();
        }

        public bool CheckScheduledLinkStatus(DBParameters param)
        {
            throw new NotImplementedException();
        }

        public DataTable GetBankDetailsForOtherInvestment()
        {
            throw new NotImplementedException();
        }

        public void SaveBankForOtherInvestment(string issuedByName)
        {
            throw new NotImplementedException();
        }

        public void DeleteBankFromOtherInvestment(int issueByID)
        {
            throw new NotImplementedException();
        }

        public void SaveRecommendedFunds(DataTable dtSaveRecommended)
        {
            throw new NotImplementedException();
        }

        public DataSet GetRecoFund(object RecodFundID)
        {
            throw new NotImplementedException();
        }

        public void DeleteRecommendedFund(DataTable dtDeleteRecommended)
        {
            throw new NotImplementedException();
        }

        public int SaveScheduleReportMangData(DBParameters param)
        {
            throw new NotImplementedException();
        }

        public DataSet GetScheduleReportMangData(DBParameters param)
        {
            throw new NotImplementedException();
        }

        public DataSet GetHomePageAlertData(DBParameters param)
        {
            throw new NotImplementedException();
        }

        public DataSet RiskProfileDetailsGet(DBParameters param)
        {
            throw new NotImplementedException();
        }

        public bool RiskProfileDetailsUpdate(DataTable dtRiskProfile)
        {
            throw new NotImplementedException();
        }

        public DataSet GetInvestorDataforHealthCheck()
        {
            throw new NotImplementedException();
        }

        public bool SaveHealthCheckData(DBParameters param)
        {
            throw new NotImplementedException();
        }

        public bool SaveWidgetMaster(WidgetMaster WidgetMaster)
        {
            throw new NotImplementedException();
        }

        public string GetWMPROLatestModiDate()
        {
            throw new NotImplementedException();
        }

        public bool SaveLayoutMaster(Layout_AppConfig_Master Lay_appconfig_Master)
        {
            throw new NotImplementedException();
        }

        public DataTable GetBannerDeta(int ID)
        {
            throw new NotImplementedException();
        }

        public DataTable GetPosterDeta(int PosterID)
        {
            throw new NotImplementedException();
        }

        public DataTable GetLauncherData(int LogoID)
        {
            throw new NotImplementedException();
        }

        public bool EditUpdateBannerDeta(int BannerID, string BannerName, string BannerDesc, string BannerType, int MenuID, string URL, string BanerImage, int SystemBanner, int CBy, int MBy)
        {
            throw new NotImplementedException();
        }

        public DataTable GetWMProMenuMast(int ID)
        {
            throw new NotImplementedException();
        }

        public DataTable GetWMPROLogo()
        {
            throw new NotImplementedException();
        }

        public bool EditUpdateMenuCustomization(int MenuID, string MenuName, string MenuDesc, string MenuIcon, int CBy, int MBy, int MenuView)
        {
            throw new NotImplementedException();
        }

        public bool EditUpdatePosterMaster(int PosterID, string PosterDesc, string PosterImage, int SystemPoster, int CBy, int MBy)
        {
            throw new NotImplementedException();
        }

        public bool EditUpdateLaucherData(int LogoID, string LogoImage, string LauImage, int LogoCBy, int LogoMBy, int LauCBY, int LauMBy)
        {
            throw new NotImplementedException();
        }

        public bool EditUpdateWidgetSettings(int WidgetID, string WidgetTitle, string WidgetSetting, int CBy, int MBy, string WidgetThumb)
        {
            throw new NotImplementedException();
        }

        public void DeletePosterDetail(int PosterID)
        {
            throw new NotImplementedException();
        }

        public void DeleteBannerDetail(int BannerID)
        {
            throw new NotImplementedException();
        }

        public bool HealthInsuQuote(DataTable dtHealInsuQuote)
        {
            throw new NotImplementedException();
        }

        public DataTable GetWidget(int WidgetID)
        {
            throw new NotImplementedException();
        }

        public DataSet GetLayout()
        {
            throw new NotImplementedException();
        }

        public DataSet GetHealQuoteMemb(int GrouID)
        {
            throw new NotImplementedException();
        }

        public void InsertLayoutTemplate(int TempId)
        {
            throw new NotImplementedException();
        }

        public DataTable GetWMPROMenuList()
        {
            throw new NotImplementedException();
        }

        public int InsertHealthInsuQuote(DataTable dtHealInsuQuote)
        {
            throw new NotImplementedException();
        }

        public DataSet GetWMPRODomain()
        {
            throw new NotImplementedException();
        }

        public DataSet GetPresetLayoutData()
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
