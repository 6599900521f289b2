using System;
using System.Data;

using Bralerio.Shared;
using Bralerio.Shared.DataAccess;
using Bralerio.Shared.VMGold;
using Bralerio.Shared.VMGold.MF;

namespace Bralerio.AppServices.BusinessLogic.VMGold.MF
{
    /// <summary>
    /// The insurance side's common library: CommonLibBL's members plus those the insurance bridge adds.
    /// </summary>
    public class CommonLibBLMI : CommonLibBL
    {
        #region constructor

        public CommonLibBLMI(DataLib dataLib) : base(dataLib)
        {
        }

        #endregion

        #region business methods

        public int GetNewID(IDbTransaction transaction)
        {
            throw new NotImplementedException();
        }

        public int GetMasterNewID(string tableName, string columName, IDbTransaction transaction)
        {
            throw new NotImplementedException();
        }

        public bool IsVmproInstalled()
        {
            throw new NotImplementedException();
        }

        public string GetCompanyName()
        {
            throw new NotImplementedException();
        }

        public string GetBackupPath()
        {
            throw new NotImplementedException();
        }

        public byte GetBackupNoOfDays()
        {
            throw new NotImplementedException();
        }

        public bool IsJointLifeAvailable(int productID)
        {
            throw new NotImplementedException();
        }

        public int GetPolicyKey(int insurerID, string policyNo)
        {
            throw new NotImplementedException();
        }

        public DateTime GetLastUpdatedNAVDate()
        {
            throw new NotImplementedException();
        }

        public bool IsCommissionRateExist(DataRow masterRow)
        {
            throw new NotImplementedException();
        }

        public bool TakeDataBackup()
        {
            throw new NotImplementedException();
        }

        public bool IsPoliExistForInsu(int InsuID)
        {
            throw new NotImplementedException();
        }

        public bool IsPoliExistForInsu(string policyNo, int insuID)
        {
            throw new NotImplementedException();
        }

        public DataTable GetLICSurvivalBenefits(DateTime startDate, DateTime endDate, string strVMProAgency, string poliStatCode, DataTable dtMembers, DataTable dtMatuBeneMemb)
        {
            throw new NotImplementedException();
        }

        public DataTable GetLICMaturityBeneficiaryMembers(DateTime startDate, DateTime endDate, string strVMProAgency, string poliStatCode, DataTable dtMembers)
        {
            throw new NotImplementedException();
        }

        public DataTable GetMembLICPolicies(DataTable dtMembers)
        {
            throw new NotImplementedException();
        }

        public string CreateTempTable(IDbConnection conn, string tableName, DataView viewID, string [] columnName)
        {
            throw new NotImplementedException();
        }

        public int GetHeadMembId(string groupCode)
        {
            throw new NotImplementedException();
        }

        public int GetCommBillId(string billCode, int agenID)
        {
            throw new NotImplementedException();
        }

        public string GetGroupName(string groupCode)
        {
            throw new NotImplementedException();
        }

        public bool HideSMSAndPortfolioMenu(bool hide)
        {
            throw new NotImplementedException();
        }

        public bool HideSMSMenu(bool hide)
        {
            throw new NotImplementedException();
        }

        public void HidePortFolioMenu(bool hide)
        {
            throw new NotImplementedException();
        }

        public bool IsPremDepoOrRecordUpdated(int PoliKey)
        {
            throw new NotImplementedException();
        }

        public object GetPolicyLastPremDepoDueDate(int PoliKey)
        {
            throw new NotImplementedException();
        }

        public bool IsDemoOverFlow()
        {
            throw new NotImplementedException();
        }

        public bool IsReportScheduleIntimation(int scheduleConfID)
        {
            throw new NotImplementedException();
        }

        public double GetXIRR(int insuID, int poliKey, int fundID, double marketValue, bool showVMProData)
        {
            throw new NotImplementedException();
        }

        public double GetXIRR(int insuID, int poliKey, int fundID, double marketValue, bool showVMProData, DateTime tillDate)
        {
            throw new NotImplementedException();
        }

        public double GetXIRR(int groupMemberID, double marketValue, XIRRType isGroupMemeberXIRR, bool showVMProData)
        {
            throw new NotImplementedException();
        }

        public double GetXIRR(int groupMemberID, double marketValue, XIRRType isGroupMemeberXIRR, bool showVMProData, DateTime tillDate)
        {
            throw new NotImplementedException();
        }

        public string[] GetLicenceKeySerialCode(object licenceApplication)
        {
            throw new NotImplementedException();
        }

        public bool SaveTempScheduleConfig(string tempScheduleConfig, int scheduleId)
        {
            throw new NotImplementedException();
        }

        public void ShowHideCustomerLoginMenu(bool showCustomerLogin)
        {
            throw new NotImplementedException();
        }

        public bool ClearDEForm()
        {
            throw new NotImplementedException();
        }

        public int IsPremDepoEntryExist(DataRow masterRow)
        {
            throw new NotImplementedException();
        }

        public DataTable GetAgencyData()
        {
            throw new NotImplementedException();
        }

        public DataRow GetCustomerAddressing(int membID)
        {
            throw new NotImplementedException();
        }

        public DataTable GetServerKeynSenderID(int IFAID)
        {
            throw new NotImplementedException();
        }

        public string GetFlashFilesString(int miApplTypeID)
        {
            throw new NotImplementedException();
        }

        public bool UpdateLastImportDate(int structureID, DateTime lastImportDate)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
