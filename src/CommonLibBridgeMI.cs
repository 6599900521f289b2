/*
 * Forwards calls made through the ICommonLibBridgeMI interface to a business-logic object built
 * over the DataLib given to the constructor, and returns that object's results unchanged. Most
 * methods first call CreateBLInstance, which builds one CommonLibBLMI and keeps it in a field, so
 * later calls share it. The XIRR overloads and a few methods near the end build a fresh business
 * object for each call and drop it afterwards. Error handling differs between methods: some
 * rethrow VMGException as is and wrap other exceptions in a VMGException that names the method,
 * some rethrow with a bare throw, and some have no handler at all. Every argument is passed
 * through as given, with no checks or conversion here.
 */
using System;
using System.Data;
using Bralerio.AppServices.IBridge.VMGold.MF;
using Bralerio.AppServices.BusinessLogic.VMGold.MF;
using VMGException = Bralerio.AppServices.Exception.Exception;
using Bralerio.Shared.DataAccess;
using Bralerio.Shared.VMGold.MF;
using Bralerio.Shared.VMGold;

namespace Bralerio.AppServices.MediatorBridge.VMGold.MF
{
    /// <summary>
    /// Holds no state besides the DataLib and the lazily built business object, so one instance can
    /// serve many calls, and every cached-path method talks to the same CommonLibBLMI object.
    /// </summary>
    public class CommonLibBridgeMI : ICommonLibBridgeMI
    {
        /// <summary>
        /// Stays null until the first CreateBLInstance call, then is reused for the rest of this
        /// bridge's life. The per-call methods near the end declare a local with the same name that
        /// hides this field, so they neither read it nor fill it.
        /// </summary>
        private CommonLibBLMI commonLibBL = null;

        /// <summary>
        /// Set once by the constructor and never changed, this is the only data source handed to
        /// each business-logic object this class creates, whether cached or per call.
        /// </summary>
        private DataLib dataLibrary = null;

        /// <summary>
        /// Only stores the data layer; no business object is built yet, so a failure in the
        /// CommonLibBLMI constructor first shows up on the first method call, wrapped by
        /// CreateBLInstance.
        /// </summary>
        public CommonLibBridgeMI(DataLib datalib)
        {
            dataLibrary = datalib;
        }
        
        public DataTable GetLetterHead()
        {
            try
            {
                // Must run before the field is used. On the first call it builds the business
                // object and on later calls it does nothing, so GetLetterHead followed by
                // GetCompanyName constructs CommonLibBLMI once, not twice.
                CreateBLInstance();
                return commonLibBL.GetLetterHead();
            }
            catch (VMGException exp)
            { throw exp; }
            catch(SystemException exp)
            {
                // A SystemException is wrapped so the caller sees a VMGException whose message is
                // this fixed text followed directly by the original message, with the original
                // kept as inner exception. A VMGException from the business layer leaves through
                // the earlier catch unchanged, and an exception deriving from neither type escapes
                // unwrapped.
                throw new VMGException("SYSTEM EXCEPTION occured in Bralerio.AppServices.MediatorBridge.VMGold.MI.CommonLibBridge.GetLetterHead()"+exp.Message, exp);	
            }
        }

        public System.Data.DataTable GetServerHostName()
        {
            try
            {
                this.CreateBLInstance();
                // The DataTable reference the business layer returns is handed back as is; this
                // method adds no rows or columns.
                return commonLibBL.GetServerHostName();
            }
            catch (VMGException exp)
            { throw exp; }
            catch (SystemException exp)
            {
                throw new VMGException("SYSTEM EXCEPTION occured in Bralerio.AppServices.MediatorBridge.VMGold.MI.CommonLibBridge.GetServerHostName()" + exp.Message, exp);
            }
        }

        public string GetCheckSumData()
        {
            try
            {
                CreateBLInstance();
                return commonLibBL.GetCheckSumData();
            }
            catch (VMGException exp)
            { throw exp; }
            catch (SystemException exp)
            {
                throw new VMGException("SYSTEM EXCEPTION occured in Bralerio.AppServices.MediatorBridge.VMGold.MI.CommonLibBridge.GetCheckSumData()" + exp.Message, exp);
            }
        }

        public string GetCustomerInfo(string encryptkeyForCustomerInfo, string serialCode, string licenceKey)
        {
            try
            {
                CreateBLInstance();
                // The three strings go to the business method in the same order; none is checked
                // here for null or empty, so that is left to CommonLibBLMI.
                return commonLibBL.GetCustomerInfo(encryptkeyForCustomerInfo, serialCode, licenceKey);
            }
            catch (VMGException exp)
            { throw exp; }
            catch (SystemException exp)
            {
                throw new VMGException("SYSTEM EXCEPTION occured in Bralerio.AppServices.MediatorBridge.VMGold.MI.CommonLibBridge.GetCustomerInfo()" + exp.Message, exp);
            }
        }

        public double GetNAV(int fundID, DateTime transactionDate, double NAV)
        {
            try
            {
                CreateBLInstance();
                // fundID, transactionDate and the NAV argument are forwarded together, and the
                // double that comes back is returned with no rounding or defaulting.
                return commonLibBL.GetNAV(fundID, transactionDate, NAV);
            }
            catch (VMGException exp)
            { throw exp; }
            catch (SystemException exp)
            {
                throw new VMGException("SYSTEM EXCEPTION occured in Bralerio.AppServices.MediatorBridge.VMGold.MI.CommonLibBridge.GetNAV()" + exp.Message, exp);
            }
        }

        public string GetNAVTicker(object userID)
        {
            try
            {
                CreateBLInstance();
                // The business method is spelled GetNavTicker; userID is typed object and reaches
                // it without any cast.
                return commonLibBL.GetNavTicker(userID);
            }
            catch (VMGException exp)
            { throw exp; }
            catch (SystemException exp)
            {
                throw new VMGException("SYSTEM EXCEPTION occured in Bralerio.AppServices.MediatorBridge.VMGold.MI.CommonLibBridge.GetNAVTicker()" + exp.Message, exp);
            }
        }

        public DataTable GetNAVTickerData(object userID)
        {
            try
            {
                CreateBLInstance();
                // Takes the same untyped userID as GetNAVTicker but returns the business layer's
                // DataTable instead of a string.
                return commonLibBL.GetNAVTickerData(userID);
            }
            catch (VMGException exp)
            { throw exp; }
            catch (SystemException exp)
            {
                throw new VMGException("SYSTEM EXCEPTION occured in Bralerio.AppServices.MediatorBridge.VMGold.MI.CommonLibBridge.GetNavTickerData" + exp.Message, exp);
            }
        }

        public string GetCurrentCheckSum()
        {
            try
            {
                CreateBLInstance();
                return commonLibBL.GetCurrentCheckSum();
            }
            catch (VMGException exp)
            { throw exp; }
            catch (SystemException exp)
            {
                throw new VMGException("SYSTEM EXCEPTION occured in Bralerio.AppServices.MediatorBridge.VMGold.MI.CommonLibBridge.GetCurrentCheckSum()" + exp.Message, exp);
            }
        }

        public DataTable GetCurrentDBVersion()
        {
            try
            {
                this.CreateBLInstance();
                return commonLibBL.GetCurrentDBVersion();
            }
            catch (VMGException exp)
            { throw exp; }
            catch (SystemException exp)
            {
                throw new VMGException("SYSTEM EXCEPTION occured in Bralerio.AppServices.MediatorBridge.VMGold.MI.CommonLibBridge.GetCurrentDBVersion()" + exp.Message, exp);
            }
        }

        public DataTable GetMinDBVersion(byte applMajorVer,byte applMinorVer,byte applBuildVersion)
        {
            try
            {
                this.CreateBLInstance();
                // The three version bytes are forwarded in the order major, minor, build; each is
                // limited to 0 through 255 by its type.
                return commonLibBL.GetMinDBVersion(applMajorVer,applMinorVer,applBuildVersion);
            }
            catch (VMGException exp)
            { throw exp; }
            catch (SystemException exp)
            {
                throw new VMGException("SYSTEM EXCEPTION occured in Bralerio.AppServices.MediatorBridge.VMGold.MI.CommonLibBridge.GetMinDBVersion()" + exp.Message, exp);
            }
        }

        public int GetNewID(IDbTransaction transaction)
        {
            try
            {
                CreateBLInstance();
                // The caller's IDbTransaction is handed over unchanged; this bridge never commits,
                // rolls back or disposes it, so the caller keeps ownership of it.
                return commonLibBL.GetNewID(transaction);
            }
            catch (VMGException exp)
            { throw exp; }
            catch (System.Exception exp)
            {
                // This catch takes System.Exception rather than SystemException, so any failure
                // other than a VMGException is wrapped here, not only system exceptions.
                throw new VMGException("SYSTEM EXCEPTION occured in Bralerio.AppServices.BusinessLogic.VMGold.MF.CommonLibBL.GetNewID()" + exp.Message, exp);
            }
        }

        public int GetMasterNewID(string tableName, string columName,IDbTransaction transaction) 
        {
            try
            {   
                CreateBLInstance();
                // tableName and columName are forwarded unchanged, and the transaction follows the
                // same ownership rule as in GetNewID.
                return commonLibBL.GetMasterNewID(tableName,columName,transaction);
            }
            catch (VMGException exp)
            { throw exp; }
            catch (System.Exception exp)
            {
                throw new VMGException("SYSTEM EXCEPTION occured in Bralerio.AppServices.BusinessLogic.VMGold.MF.CommonLibBL.GetMasterNewID()"+ exp.Message, exp);
            }		
        }

        public bool IsVmproInstalled()
        {
             try
            {
                CreateBLInstance();
                return commonLibBL.IsVmproInstalled();
            }
            catch (VMGException exp)
            { throw exp; }
            catch(System.Exception exp)
            {
                // As in GetNewID, any non-VMGException failure is wrapped, whatever its base type.
                throw new VMGException("SYSTEM EXCEPTION occured in Bralerio.AppServices.BusinessLogic.VMGold.MI.CommonLibBL.ValidVmproUser()"+exp.Message,exp);	
            }
        }

        public string GetCompanyName()
        {
            try
            {
                CreateBLInstance();
                return commonLibBL.GetCompanyName();
            }
            catch (VMGException exp)
            { throw exp; }
            catch (SystemException exp)
            {
                throw new VMGException("SYSTEM EXCEPTION occured in Bralerio.AppServices.MediatorBridge.VMGold.MI.CommonLibBridge.GetCompanyName()" + exp.Message, exp);
            }
        }

        public System.DateTime GetLastNAVDate()
        {
            try
            {
                CreateBLInstance();
                return commonLibBL.GetLastNAVDate();
            }
            catch (VMGException exp)
            { throw exp; }
            catch (SystemException exp)
            {
                throw new VMGException("SYSTEM EXCEPTION occured in Bralerio.AppServices.MediatorBridge.VMGold.Mi.CommonLibBridge.GetLastNAVDate" + exp.Message, exp);
            }
        }

        public String GetBackupPath()
        {
            try
            {
                CreateBLInstance();
                // The path string is returned exactly as the business layer gives it; nothing here
                // checks that it exists.
                return commonLibBL.GetBackupPath();
            }
            catch (VMGException exp)
            { throw exp; }
            catch (SystemException exp)
            {
                throw new VMGException("SYSTEM EXCEPTION occured in Bralerio.AppServices.MediatorBridge.VMGold.Mi.CommonLibBridge.GetBackupPath" + exp.Message, exp);
            }
        }

        public byte GetBackupNoOfDays()
        {
            try
            {
                CreateBLInstance();
                // The result is a byte, so the value the caller gets is always between 0 and 255.
                return commonLibBL.GetBackupNoOfDays();
            }
            catch (VMGException exp)
            { throw exp; }
            catch (SystemException exp)
            {
                throw new VMGException("SYSTEM EXCEPTION occured in Bralerio.AppServices.MediatorBridge.VMGold.Mi.CommonLibBridge.GetBackupNoOfDays" + exp.Message, exp);
            }
        }

        public bool IsJointLifeAvailable(int productID)
        {
            try
            {
                CreateBLInstance();
                return commonLibBL.IsJointLifeAvailable(productID);
            }
            catch (VMGException exp)
            { throw exp; }
            catch(SystemException exp)
            {
                throw new VMGException("SYSTEM EXCEPTION occured in Bralerio.AppServices.MediatorBridge.VMGold.Mi.CommonLibBridge.IsJointLifeAvailable"+exp.Message,exp);	
            }
        }

        public int GetPolicyKey(int insurerID,string policyNo)
        {
            try
            {
                CreateBLInstance();
                // Both the insurer ID and the policy number are needed to look up the key; they
                // are forwarded as given.
                return commonLibBL.GetPolicyKey(insurerID, policyNo);
            }
            catch (VMGException exp)
            { throw exp; }
            catch (SystemException exp)
            {
                throw new VMGException("SYSTEM EXCEPTION occured in Bralerio.AppServices.MediatorBridge.VMGold.Mi.CommonLibBridge.GetPolicyKey" + exp.Message, exp);
            }
        }

        public DateTime GetLastUpdatedNAVDate()
        {
            try
            {
                CreateBLInstance();
                return commonLibBL.GetLastUpdatedNAVDate();
            }
            catch (VMGException exp)
            { throw exp; }
            catch (SystemException exp)
            {
                throw new VMGException("SYSTEM EXCEPTION occured in Bralerio.AppServices.MediatorBridge.VMGold.Mi.CommonLibBridge.GetMaxNAVAsOnDate" + exp.Message, exp);
            }
        }

        public bool IsCommissionRateExist(DataRow masterRow)
        {
            try
            {
                CreateBLInstance();
                // The bridge does not read masterRow's columns; the whole row goes to the business
                // layer, and the row's schema is what that layer expects.
                return commonLibBL.IsCommissionRateExist(masterRow);
            }
            catch (VMGException exp)
            { throw exp; }
            catch (SystemException exp)
            {
                throw new VMGException("SYSTEM EXCEPTION occured in Bralerio.AppServices.MediatorBridge.VMGold.Mi.CommonLibBridge.IsCommissionRateExist" + exp.Message, exp);
            }
        }
 
        public void SaveSchemeData(string scheInfo, string otheInfo, LicenseType licenseType)
        {
            try
            {
                CreateBLInstance();
                // Returns nothing, so the caller can tell success only by the absence of an
                // exception.
                commonLibBL.SaveSchemeData(scheInfo, otheInfo, licenseType);
            }
            catch (VMGException exp)
            { throw exp; }
            catch (System.Exception exp)
            {
                throw new VMGException("SYSTEM EXCEPTION occured in Bralerio.AppServices.BusinessLogic.VMGold.MI.CommonLibBL.SaveSchemeData()" + exp.Message, exp);
            }
        }

        public DataRow GetSchemeData(int schemeId)
        {
            try
            {
                CreateBLInstance();
                // This overload and the next one share a name; the compiler chooses between them
                // by argument type, an int id here and a string there.
                return commonLibBL.GetSchemeData(schemeId);
            }
            catch (VMGException exp)
            { throw exp; }
            catch (System.Exception exp)
            {
                throw new VMGException("SYSTEM EXCEPTION occured in Bralerio.AppServices.BusinessLogic.VMGold.MI.CommonLibBidge.GetSchemeData()" + exp.Message, exp);
            }
        }

        public DataRow GetSchemeData(string scheInfo)
        {
            try
            {
                CreateBLInstance();
                return commonLibBL.GetSchemeData(scheInfo);
            }
            catch (VMGException exp)
            { throw exp; }
            catch (System.Exception exp)
            {
                throw new VMGException("SYSTEM EXCEPTION occured in Bralerio.AppServices.BusinessLogic.VMGold.MI.CommonLibBridge.GetSchemeData()" + exp.Message, exp);
            }
        }

        public bool TakeDataBackup()
        {
            // From here through GetGroupName there is no try/catch. An exception from the business
            // method reaches the caller unwrapped, unlike in the methods above. A construction
            // failure still arrives as VMGException, because CreateBLInstance wraps it.
            CreateBLInstance();
            return (commonLibBL.TakeDataBackup());
        }

        public bool IsPoliExistForInsu(int InsuID)
        {
            CreateBLInstance();
            return (commonLibBL.IsPoliExistForInsu(InsuID));
        }

        public bool IsPoliExistForInsu(string policyNo, int insuID)
        {
            CreateBLInstance();
            // Overload of the one above that also takes a policy number; the argument order flips
            // to policyNo first, then insuID.
            return (commonLibBL.IsPoliExistForInsu(policyNo, insuID));
        }

        public DataTable GetLICSurvivalBenefits(DateTime startDate, DateTime endDate, string strVMProAgency, 
            string poliStatCode,
            DataTable dtMembers,DataTable dtMatuBeneMemb)
        {
            CreateBLInstance();
            // Six arguments are forwarded in the same order. Both DataTables are reference types,
            // so any change the business layer makes to them is visible to the caller afterwards.
            return (commonLibBL.GetLICSurvivalBenefits(startDate, endDate, strVMProAgency, poliStatCode, dtMembers, dtMatuBeneMemb));
        }

        public DataTable GetLICMaturityBeneficiaryMembers(DateTime startDate, DateTime endDate, string strVMProAgency, string poliStatCode,
                                               DataTable dtMembers)
        {
            CreateBLInstance();


            // Same date range, agency and status arguments as GetLICSurvivalBenefits, but without
            // the maturity-member table, which suggests callers may fetch this result first and
            // then pass it there.
            return (commonLibBL.GetLICMaturityBeneficiaryMembers(startDate, endDate, strVMProAgency, poliStatCode, dtMembers));
        }

        public DataTable GetMembLICPolicies(DataTable dtMembers)
        {
            CreateBLInstance();
            return (commonLibBL.GetMembLICPolicies(dtMembers));
        }


        public DataTable GetGroupMembersTable(DataView dvGroups, DataView dvMembers)
        {
            CreateBLInstance();
            // The DataViews are passed as is, so whatever RowFilter and Sort the caller set on
            // them stay in force for the business layer.
            return commonLibBL.GetGroupMembersTable(dvGroups, dvMembers);
        }

        public string CreateTempTable(IDbConnection conn, string tableName, DataView viewID,string [] columnName)
        {
            CreateBLInstance();
            // The caller still owns the connection: this bridge neither opens nor closes it, and
            // returns whatever string the business layer produces.
            return commonLibBL.CreateTempTable(conn, tableName, viewID, columnName);
        }

        public int GetHeadMembId(string groupCode)
        {
            CreateBLInstance();
            return commonLibBL.GetHeadMembId(groupCode);
        }

        public int GetCommBillId(string billCode, int agenID)
        {
            CreateBLInstance();
            return (commonLibBL.GetCommBillId(billCode, agenID));
        }

        public string GetGroupName(string groupCode)
        {
            CreateBLInstance();
            return (commonLibBL.GetGroupName(groupCode));
        }

        public bool HideSMSAndPortfolioMenu(bool hide)
        {
            // With a bare throw the original exception and its stack trace reach the caller
            // unchanged, so this handler acts as if there were none and nothing is turned into
            // VMGException.
            try
            {
                CreateBLInstance();
                return commonLibBL.HideSMSAndPortfolioMenu(hide);
            }
            catch
            {
                throw;
            }
        }

        public bool HideSMSMenu(bool hide)
        {
            try
            {
                CreateBLInstance();
                return commonLibBL.HideSMSMenu(hide);
            }
            catch
            {
                throw;
            }
        }

        public void HidePortFolioMenu(bool hide)
        {
            try
            {
                CreateBLInstance();
                // Returns nothing, unlike the two Hide methods above, which return the business
                // layer's bool.
                commonLibBL.HidePortFolioMenu(hide);
            }
            catch
            {
                throw;
            }

        }
        

        public bool IsPremDepoOrRecordUpdated(int PoliKey)
        {
            CreateBLInstance();
            return commonLibBL.IsPremDepoOrRecordUpdated(PoliKey);
        }

        public object GetPolicyLastPremDepoDueDate(int PoliKey)
        {
            CreateBLInstance();
            // The result is typed object and passed through with no conversion, so the caller must
            // cast it to whatever type the business layer returned.
            return commonLibBL.GetPolicyLastPremDepoDueDate(PoliKey);
        }

        
        public bool IsDemoOverFlow()
        {
            CreateBLInstance();
            // No handler: an exception from the business call reaches the caller as thrown.
            return commonLibBL.IsDemoOverFlow();
        }

        public DataTable GetProductCategory(int productId)
        {
            CreateBLInstance();
            return commonLibBL.GetProductCategory(productId);
        }

        public bool IsReportScheduleIntimation(int scheduleConfID)
        { 
            CreateBLInstance();
            return commonLibBL.IsReportScheduleIntimation(scheduleConfID);
        }

        // XIRR for an individual account,
        // i.e. insuid, polikey, fundid and marketvalue (current income/marketvalue)
        public Double GetXIRR(int insuID, int poliKey, int fundID, double marketValue,
                            bool showVMProData)
        {

                // Unlike the cached path, each XIRR call builds its own CommonLibBLMI from
                // dataLibrary. This local hides the field of the same name, so three XIRR calls
                // construct three objects and the cached one is never created or used.
                CommonLibBLMI commonLibBL=null;

            try
            {
                // A constructor failure here does not pass through CreateBLInstance, so it is not
                // wrapped; the catch below only rethrows it as is.
                commonLibBL = new CommonLibBLMI(dataLibrary);
                return commonLibBL.GetXIRR(insuID, poliKey, fundID, marketValue, showVMProData);

            }
            catch
            {
                throw;
            }
            finally
            {
                // Clearing the local only drops this method's reference once the call ends,
                // whether normally or by exception; nothing is disposed.
                commonLibBL = null;
            }
        }
        /// <summary>
        /// Same as the overload above, but tillDate is forwarded as an extra last argument to the
        /// matching business overload.
        /// </summary>
        public double GetXIRR(int insuID, int poliKey, int fundID, double marketValue,
                                   bool showVMProData, DateTime tillDate)
        {

            CommonLibBLMI commonLibBL = null;

            try
            {
                commonLibBL = new CommonLibBLMI(dataLibrary);
                return commonLibBL.GetXIRR(insuID, poliKey, fundID, marketValue, showVMProData, tillDate);

            }
            catch
            {
                throw;
            }
            finally
            {
                commonLibBL = null;
            }
        }
        /// <summary>
        /// Group-member form: instead of insurer, policy and fund IDs it takes one ID and an
        /// XIRRType value, both forwarded unchanged.
        /// </summary>
        public Double GetXIRR(int groupMemberID, double marketValue,XIRRType isGroupMemeberXIRR,
                                                bool showVMProData)
        {

            CommonLibBLMI commonLibBL = null;

            try
            {
                commonLibBL = new CommonLibBLMI(dataLibrary);
                return commonLibBL.GetXIRR(groupMemberID, marketValue, isGroupMemeberXIRR, showVMProData);

            }
            catch
            {
                throw;
            }
            finally
            {
                commonLibBL = null;
            }
        }
        /// <summary>
        /// Group-member form with tillDate added as the last argument; like the other XIRR
        /// overloads, it uses a fresh business object.
        /// </summary>
        public double GetXIRR(int groupMemberID, double marketValue, XIRRType isGroupMemeberXIRR,
                              bool showVMProData, DateTime tillDate)
        {

            CommonLibBLMI commonLibBL = null;

            try
            {
                commonLibBL = new CommonLibBLMI(dataLibrary);
                return commonLibBL.GetXIRR(groupMemberID, marketValue, isGroupMemeberXIRR,
                                                   showVMProData, tillDate);

            }
            catch
            {
                throw;
            }
            finally
            {
                commonLibBL = null;
            }
        }

        public DataTable GetCashOutTillDate(long poliKey, bool isVMProPolicy, DateTime tillDate)
        {
            // Builds a CommonLibBL, a different business class from the CommonLibBLMI used
            // elsewhere, over the same dataLibrary; poliKey is a long here rather than an int.
            CommonLibBL commonLibBL = null;

            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetCashOutTillDate(poliKey, isVMProPolicy, tillDate);

            }
            catch
            {
                throw;
            }
            finally
            {
                commonLibBL = null;
            }
        }
        public string[] GetLicenceKeySerialCode(object licenceApplication)
        {
            CommonLibBLMI commonLibBL=null;
            try
            {
                commonLibBL = new CommonLibBLMI(dataLibrary);
                // licenceApplication is untyped and forwarded as given; the string array comes
                // back exactly as the business layer builds it.
                return commonLibBL.GetLicenceKeySerialCode(licenceApplication);

            }
            catch
            {
                throw;
            }
            finally
            {
                commonLibBL = null;
            }
        }


        public bool SaveTempScheduleConfig(string tempScheduleConfig, int scheduleId)
        {
            CommonLibBLMI commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBLMI(dataLibrary);
                // Uses a fresh business object, like the methods above, and returns its bool
                // result.
                return commonLibBL.SaveTempScheduleConfig(tempScheduleConfig, scheduleId);

            }
            catch
            {
                throw;
            }
            finally
            {
                commonLibBL = null;
            }
        }

        public void ShowHideCustomerLoginMenu(bool showCustomerLogin)
        {
            CommonLibBLMI commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBLMI(dataLibrary);
                // Returns nothing; success shows only as the absence of an exception.
                commonLibBL.ShowHideCustomerLoginMenu(showCustomerLogin);
            }
            catch
            {
                throw;
            }
            finally
            {
                commonLibBL = null;

            }


        }

        /// <summary>
        /// Lazy initializer behind most public methods: it builds CommonLibBLMI only while the
        /// field is null, so the first call pays for construction and later calls reuse the object.
        /// </summary>
        private void CreateBLInstance()
        {
            try
            {
                if(commonLibBL == null)
                {
                    commonLibBL = new CommonLibBLMI(dataLibrary);
                }
            }
            catch (System.Exception exp)
            {
                // A constructor failure of any type becomes a VMGException that names this method.
                // Methods with the two-stage catch pass it on untouched through their VMGException
                // branch, so their callers always see a VMGException for it.
                throw new VMGException("SYSTEM exception occured in Bralerio.AppServices.MediatorBridge.VMGold.MI.CommonLibBridge.CreateBLInstance() "+exp.Message,exp);
            }		
        }

        // Clears the DE Form entry screen.
        public bool ClearDEForm()
        {
            try
            {
                // Returns the business layer's bool unchanged and uses the same wrapping as the
                // other methods.
                CreateBLInstance();
                return commonLibBL.ClearDEForm();
            }
            catch (VMGException exp)
            { throw exp; }
            catch (SystemException exp)
            {
                throw new VMGException("SYSTEM EXCEPTION occured in Bralerio.AppServices.MediatorBridge.VMGold.Mi.CommonLibBridge.ClearDEForm" + exp.Message, exp);
            }
        }


        public int IsPremDepoEntryExist(DataRow masterRow)
        {
            try
            {
                CreateBLInstance();
                // Unlike most Is methods here, this one returns an int, forwarded as is.
                return commonLibBL.IsPremDepoEntryExist(masterRow);
            }
            catch (VMGException exp)
            { throw exp; }
            catch (SystemException exp)
            {
                throw new VMGException("SYSTEM EXCEPTION occured in Bralerio.AppServices.MediatorBridge.VMGold.Mi.CommonLibBridge.IsPremDepoEntryExist" + exp.Message, exp);
            }
        }

        public DataTable GetAgencyData()
        {            
            try
            {
                CreateBLInstance();
                return commonLibBL.GetAgencyData();
            }
            catch (VMGException exp)
            { throw exp; }
            catch (SystemException exp)
            {
                throw new VMGException("SYSTEM EXCEPTION occured in Bralerio.AppServices.MediatorBridge.VMGold.Mi.CommonLibBridge.GetAgencyData" + exp.Message, exp);
            }
        }


        public DataSet GetTheme()
        {
            try
            {

                CreateBLInstance();
                // Returns a whole DataSet rather than a single table; the bridge does not look at
                // its tables.
                return commonLibBL.GetTheme();
            }
            catch (VMGException exp)
            { throw exp; }
            catch (SystemException exp)
            {
                throw new VMGException("SYSTEM EXCEPTION occured in Bralerio.AppServices.MediatorBridge.VMGold.MI.CommonLibBridge.GetTheme" + exp.Message, exp);
            }
        }

        public DataRow GetCustomerAddressing(int membID)
        {
           try
            {
                this.CreateBLInstance();
                // this.CreateBLInstance is the same call as in the other methods; the bare throw
                // below leaves any exception unchanged.
                return commonLibBL.GetCustomerAddressing(membID);
            }
            catch
            {
                throw;
            }
        }
        public DataTable GetServerKeynSenderID(int IFAID)
        {
            try
            {
                CreateBLInstance();
                // IFAID is forwarded as given, and the DataTable comes back from the business
                // layer unchanged.
                return commonLibBL.GetServerKeynSenderID(IFAID);
            }
            catch
            {
                throw;
            }
        }

        public string GetFlashFilesString(int miApplTypeID)
        {
            try
            {
                CreateBLInstance();
                // The string is built entirely by the business layer from miApplTypeID and
                // returned as is.
                return commonLibBL.GetFlashFilesString(miApplTypeID);
            }
            catch
            {
                throw;
            }
        }

        public bool UpdateLastImportDate(int structureID, DateTime lastImportDate)
        {
            try
            {
                CreateBLInstance();
                // The bool from the business layer is returned unchanged; the bare throw adds no
                // wrapping, so callers get the original exception type.
                return commonLibBL.UpdateLastImportDate(structureID, lastImportDate); 
            }
            catch
            {
                throw;
            }
        }
    }
}
