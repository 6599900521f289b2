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
        #region Fund rules: loads, NAV, taxes, holidays and SIP dates, duplicate checks

        public DataTable GetEntryLoad(int fundID, int tranType)
        {
            throw new NotImplementedException();
        }

        public bool CheckDuplicateRec(int fundID, int foliID, DateTime tranDate, double amount, int tranTypeID)
        {
            throw new NotImplementedException();
        }

        public bool CheckDuplicateSTP(int amcID, int foliID, int fundIDFrom, int fundIDTo, DateTime startDate, double amount, int stpID, int validateID)
        {
            throw new NotImplementedException();
        }

        public int CheckDuplicateNAVEntry(int fundID, DateTime navDate)
        {
            throw new NotImplementedException();
        }

        public string CheckSWPDuplication(int AMCID, int FoliID, int FundID, DateTime StarDate, decimal WithAmou, int SwpID)
        {
            throw new NotImplementedException();
        }

        public string CheckSIPDuplication(int AMCID, int FoliID, int FundID, DateTime StarDate, decimal Amount, int Sipday, int SipID)
        {
            throw new NotImplementedException();
        }

        public decimal GetEntryLoad(int fundID, int tranType, decimal amount, DateTime transactionDate)
        {
            throw new NotImplementedException();
        }

        public decimal GetDefaultExitLoad(int fundID)
        {
            throw new NotImplementedException();
        }

        public DateTime CheckDate(DateTime sipNextDate, int fundID, DataTable holidayDateTable, bool isConsiderSaturdaySundayHoliday)
        {
            throw new NotImplementedException();
        }

        public DataTable GetExitLoad(int fundID)
        {
            throw new NotImplementedException();
        }

        public double GetNAV(int fundID, DateTime transactionDate, double NAV)
        {
            throw new NotImplementedException();
        }

        public DataTable GetDividendTypeCount(int amcID, int fundID, DateTime tranDate)
        {
            throw new NotImplementedException();
        }

        public DataTable GetHoliday()
        {
            throw new NotImplementedException();
        }

        public decimal GetSTT(int taxID, DateTime transactionDate, decimal stt)
        {
            throw new NotImplementedException();
        }

        public decimal GetStampDutyRate(DateTime transactionDate)
        {
            throw new NotImplementedException();
        }

        public decimal GetMinimumSize(int fundID, DateTime transactionDate, int transactionType, decimal minimumSize)
        {
            throw new NotImplementedException();
        }

        public string GetNavTicker(object userID)
        {
            throw new NotImplementedException();
        }

        public DataTable GetNAVTickerData(object userID)
        {
            throw new NotImplementedException();
        }

        public void UpdateFundReturns()
        {
            throw new NotImplementedException();
        }

        public DateTime GetLastNAVDate()
        {
            throw new NotImplementedException();
        }

        public DataTable GetLatestInwardTranDateAndNAV(int fundID, int folioID)
        {
            throw new NotImplementedException();
        }

        public DataTable GetLatestNAVDateAndNAV(int fundID)
        {
            throw new NotImplementedException();
        }

        public DateTime GetSIPStartDate(DateTime planStartDate, int sipDay, char frequency)
        {
            throw new NotImplementedException();
        }

        public DateTime GetSIPNextDate(int fundID, DateTime nextSIPDate, char frequency)
        {
            throw new NotImplementedException();
        }

        public DateTime GetSIPNextDate(int fundID, DateTime nextSIPDate, char frequency, bool isConsiderSaturdaySundayHoliday, bool isConsiderHoliday)
        {
            throw new NotImplementedException();
        }

        public DBParameters CheckTransactionUniqueValidation(DataRow masterRow, MFTransaction mfTransactionMaster, bool isThrowException)
        {
            throw new NotImplementedException();
        }

        public bool IsFolioShareTransactionExist(int foliID, int fundID, DateTime tranDate, decimal amount, decimal units, int tranType, string regiTranNumb, out int tranShareFoliID)
        {
            throw new NotImplementedException();
        }

        public void MarkAsNotDuplicate(DataRow[] transactions)
        {
            throw new NotImplementedException();
        }

        public string GetCWPNAV(int fundID, DateTime transactionDate, double NAV)
        {
            throw new NotImplementedException();
        }

        public DataTable GetSensexNiftyData()
        {
            throw new NotImplementedException();
        }

        public DataTable GetFundFactSheet(DBParameters param)
        {
            throw new NotImplementedException();
        }

        public bool DeleteWatchListFund(int fundID, int userID)
        {
            throw new NotImplementedException();
        }

        public DataTable GetExchangeSchemesDetails(string[] exchScheISINs)
        {
            throw new NotImplementedException();
        }

        public DataTable GetAMCListInfo(string AMCName)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
