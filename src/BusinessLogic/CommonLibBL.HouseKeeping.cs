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
        #region Application house-keeping: versions, locks, licence records, letterheads, mail texts, settings

        public string GetAddonMenu()
        {
            throw new NotImplementedException();
        }

        public string GetAddonMenu(bool isInstalled)
        {
            throw new NotImplementedException();
        }

        public DataTable GetServerHostName()
        {
            throw new NotImplementedException();
        }

        public DataRow GetLockFormDetails(int menuID)
        {
            throw new NotImplementedException();
        }

        public DataTable GetCurrentDBVersion()
        {
            throw new NotImplementedException();
        }

        public DataTable GetMinDBVersion(byte applMajorVer, byte applMinorVer, byte applBuildVersion)
        {
            throw new NotImplementedException();
        }

        public string GetFormLocked(int menuID)
        {
            throw new NotImplementedException();
        }

        public void LockUnlockForm(int menuID, string machName, bool lockUnLock)
        {
            throw new NotImplementedException();
        }

        public DataRow GetSchemeData(int schemeId)
        {
            throw new NotImplementedException();
        }

        public DataRow GetSchemeData(string scheInfo)
        {
            throw new NotImplementedException();
        }

        public void SaveSchemeData(string scheInfo, string otheInfo, LicenseType licenseType)
        {
            throw new NotImplementedException();
        }

        public DataTable GetLetterHead()
        {
            throw new NotImplementedException();
        }

        public string GetCustomerInfo(string encryptkeyForCustomerInfo, string serialCode, string licenceKey)
        {
            throw new NotImplementedException();
        }

        public string[] GetLicenceKeySerialCode()
        {
            throw new NotImplementedException();
        }

        public string GetCurrentCheckSum()
        {
            throw new NotImplementedException();
        }

        public string GetCheckSumData()
        {
            throw new NotImplementedException();
        }

        public DataTable GetMFWELicenseRegister()
        {
            throw new NotImplementedException();
        }

        public DataSet GetTheme()
        {
            throw new NotImplementedException();
        }

        public bool SaveTheme(DataTable themeTable)
        {
            throw new NotImplementedException();
        }

        public DataSet GetMailText(DBParameters parameters)
        {
            throw new NotImplementedException();
        }

        public void SaveMailText(DBParameters parameters)
        {
            throw new NotImplementedException();
        }

        public DataTable GetProductCategory(int productId)
        {
            throw new NotImplementedException();
        }

        public DataTable GetGroupMembersTable(DataView dvGroups, DataView dvMembers)
        {
            throw new NotImplementedException();
        }

        public void SaveFOIFAAppReneLog(DBParameters parameters)
        {
            throw new NotImplementedException();
        }

        public bool IsLockedDWTDataUpdateMode(DBParameters parameters)
        {
            throw new NotImplementedException();
        }

        public DataSet GetSubscriptionDetails(int IFAID)
        {
            throw new NotImplementedException();
        }

        public bool IsMembBSERegistrar(int membID)
        {
            throw new NotImplementedException();
        }

        public DataSet GetCommonFilterData(DBParameters param)
        {
            throw new NotImplementedException();
        }

        public bool UpdateNewModulesReminderDate(DBParameters param)
        {
            throw new NotImplementedException();
        }

        public bool UpdatePrivacyPolicyStatus(DBParameters param)
        {
            throw new NotImplementedException();
        }

        public DataSet GetIntimationMailText(DBParameters parameters)
        {
            throw new NotImplementedException();
        }

        public bool UpdateGoogleDriveConfigured(bool isGDriveConfigured, int UserID)
        {
            throw new NotImplementedException();
        }

        public DataSet GetSerRequMailText(DBParameters parameters)
        {
            throw new NotImplementedException();
        }

        public DataTable GetUpdatedVersionDetails(DBParameters parameters)
        {
            throw new NotImplementedException();
        }

        public bool UpdateVersionViewStatus(int IFAID)
        {
            throw new NotImplementedException();
        }

        public DataTable GetMultipleEmailIDForMail(int UserID)
        {
            throw new NotImplementedException();
        }

        public DataSet GetIFSCCityData(string Type, string SearchText)
        {
            throw new NotImplementedException();
        }

        public DataTable GetPDFPassword(int GrouID, int MembID)
        {
            throw new NotImplementedException();
        }

        public DataTable GetLetterHead_Subbroker(int UserID, string Type)
        {
            throw new NotImplementedException();
        }

        public DataSet SMSEmailExhaustAlert()
        {
            throw new NotImplementedException();
        }

        public DataTable GetCityStateDeta(int Pincode)
        {
            throw new NotImplementedException();
        }

        public DataTable GetReportOptions(int MenuID)
        {
            throw new NotImplementedException();
        }

        public bool SaveReportOptions(DataTable dtRepoOptions)
        {
            throw new NotImplementedException();
        }

        public DataSet AddonModulesGet(DBParameters param)
        {
            throw new NotImplementedException();
        }

        public bool AddonTrialModuleSave(DataTable dtAddon)
        {
            throw new NotImplementedException();
        }

        public DataTable GetThemeMasterData(int ID)
        {
            throw new NotImplementedException();
        }

        public DataTable GetGroupHeadData(int GrouID)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
