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
        #region Advisers' mobile service: IFA registry, mobile requests, devices, usage logs, SOA, eKYC, CAMS

        public bool SaveMobileData(int ifaID)
        {
            throw new NotImplementedException();
        }

        public DataTable GetMobileData(int ifaID)
        {
            throw new NotImplementedException();
        }

        public DataTable UpdateDateMo(int requProcID)
        {
            throw new NotImplementedException();
        }

        public DataTable GetLastRequestData(int ifaID)
        {
            throw new NotImplementedException();
        }

        public DataTable GetLastRequestProcessData(int ifaID)
        {
            throw new NotImplementedException();
        }

        public DataTable GetIFADBName(int ifaID)
        {
            throw new NotImplementedException();
        }

        public DataTable GetIFAID(string ifaDbName)
        {
            throw new NotImplementedException();
        }

        public DataTable GetLoginIFADBName(int ifaID)
        {
            throw new NotImplementedException();
        }

        public DataTable GetLoginIFAID(string ifaDbName)
        {
            throw new NotImplementedException();
        }

        public string GetIFADBName(string emaiID)
        {
            throw new NotImplementedException();
        }

        public string GetIFADBNameForMobile(int IFAID)
        {
            throw new NotImplementedException();
        }

        public string GetPasswordForMobile(int GroupID, string DBUsed)
        {
            throw new NotImplementedException();
        }

        public DataTable GetMobileInvite(int GroupID, string DBUsed)
        {
            throw new NotImplementedException();
        }

        public string GetMobilesmsLogo(int ID, string DBUsed)
        {
            throw new NotImplementedException();
        }

        public string GetMobilesmsLogoName(int ID, string DBUsed)
        {
            throw new NotImplementedException();
        }

        public bool DownloadsSave(DataTable dtdownloadsQuote)
        {
            throw new NotImplementedException();
        }

        public bool AllDetailWMPROMenuLogSave(DataTable dtMenuLog)
        {
            throw new NotImplementedException();
        }

        public bool WMPROLogiLogSave(DataTable dtMenuLogiLog)
        {
            throw new NotImplementedException();
        }

        public DataTable GetDownloadsData(int docuId, int GrouID)
        {
            throw new NotImplementedException();
        }

        public DataTable GetLoginRecords()
        {
            throw new NotImplementedException();
        }

        public DataTable GetAppUsageCountDetail(string pCategory, int pNoofDays)
        {
            throw new NotImplementedException();
        }

        public DataTable GetAppUsageMenuDetail(int pGrouID)
        {
            throw new NotImplementedException();
        }

        public DataTable GetAppUsageLIQuotesUserDetails(int QuotID)
        {
            throw new NotImplementedException();
        }

        public DataTable GetCAMPSExpiryDetail()
        {
            throw new NotImplementedException();
        }

        public DataSet GetAWSData(DBParameters dbparameter)
        {
            throw new NotImplementedException();
        }

        public DataTable GetGroupheadDetailsForApp(int GrouID)
        {
            throw new NotImplementedException();
        }

        public string GetDBKey(int IFAID, string IFAEmail)
        {
            throw new NotImplementedException();
        }

        public DataTable GetImportFilePassword(int IFAID)
        {
            throw new NotImplementedException();
        }

        public DataSet GetEkycPassword(DBParameters parameters)
        {
            throw new NotImplementedException();
        }

        public DataSet SaveEkycDetails(DBParameters parameters)
        {
            throw new NotImplementedException();
        }

        public DataSet GetIFAIsRegistered(DBParameters parameters)
        {
            throw new NotImplementedException();
        }

        public void UpdateDeviceGCMID(DBParameters param)
        {
            throw new NotImplementedException();
        }

        public void SaveWhatsAppLog(DBParameters param)
        {
            throw new NotImplementedException();
        }

        public DataTable GetUserwiseUsageHist(int GrouID)
        {
            throw new NotImplementedException();
        }

        public DataTable GetFeatwiseUsageLog(int MenuId, string MenuType)
        {
            throw new NotImplementedException();
        }

        public DataTable GetMostAcceFeature()
        {
            throw new NotImplementedException();
        }

        public DataTable GetAppChatInitCount()
        {
            throw new NotImplementedException();
        }

        public DataTable GetMostAcceFeatureDrill1(int MenuId, string MenuType)
        {
            throw new NotImplementedException();
        }

        public DataTable GetAppChatInitDrill1(int pNoofDays)
        {
            throw new NotImplementedException();
        }

        public DataTable GetBannerClickCount()
        {
            throw new NotImplementedException();
        }

        public DataTable GetBannerClickDrill1Count(int pNoofDays)
        {
            throw new NotImplementedException();
        }

        public void UpdateAdvisorDeviceID(DBParameters param)
        {
            throw new NotImplementedException();
        }

        public DataTable GetDeviceIdOfAdvisor(int UserID)
        {
            throw new NotImplementedException();
        }

        public string AddSOARequest(DBParameters param)
        {
            throw new NotImplementedException();
        }

        public DataTable GetSOARequestStatus(DBParameters param)
        {
            throw new NotImplementedException();
        }

        public DataSet GetSOARequestLogiDeta(DBParameters param)
        {
            throw new NotImplementedException();
        }

        public DataTable GetCAMS360SecurityAnswers()
        {
            throw new NotImplementedException();
        }

        public bool SaveCAMS360SecurityAnswers(DataSet cams)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
