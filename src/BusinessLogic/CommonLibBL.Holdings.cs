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
        #region Holdings: units, FIFO and cost, XIRR, switch pairing, cash-out

        public decimal GetAvailableUnits(int amcID, int fundID, int foliID, DateTime transactionDate, int tranID, decimal availableUnits)
        {
            throw new NotImplementedException();
        }

        public double GetXIRR(int amcID, int folioID, int fundID, double marketValue)
        {
            throw new NotImplementedException();
        }

        public double GetXIRR(int amcID, int folioID, int fundID, double marketValue, DateTime tillDate)
        {
            throw new NotImplementedException();
        }

        public double GetXIRR(int groupMemberID, double marketValue, XIRRType isGroupMemeberXIRR)
        {
            throw new NotImplementedException();
        }

        public double GetXIRR(int groupMemberID, double marketValue, XIRRType isGroupMemeberXIRR, DateTime tillDate)
        {
            throw new NotImplementedException();
        }

        public DataTable CalculateFIFO(int foliId, int fundId, DateTime tranDate)
        {
            throw new NotImplementedException();
        }

        public bool GetCalculateOnFIFOBasisFlag(int userID, int applID)
        {
            throw new NotImplementedException();
        }

        public int GetTransactionsOfFolio(int folioID)
        {
            throw new NotImplementedException();
        }

        public DataTable SplitOutward(DataRow outwardRow)
        {
            throw new NotImplementedException();
        }

        public double GetAVGCost(int folioID, int fundID, DateTime transactionsUpTo)
        {
            throw new NotImplementedException();
        }

        public DataTable GetCustomerTransactionData(DataView dvCustomer)
        {
            throw new NotImplementedException();
        }

        public DataTable GetCashOutTillDate(long poliKey, bool isVMProPolicy, DateTime tillDate)
        {
            throw new NotImplementedException();
        }

        public decimal GetBalanceUnits(int fundID, int folioID, decimal CBUnits, decimal BalanceUnit, DateTime Transdate)
        {
            throw new NotImplementedException();
        }

        public decimal GetBalanceUnitsBeforeDividend(int membID, int foliID, int fundID, DateTime diviDate)
        {
            throw new NotImplementedException();
        }

        public void GetDataForBookProfitStopLossWidget(int userID, int applID)
        {
            throw new NotImplementedException();
        }

        public double GetAverageCost(int folioID, int fundID, DateTime transactionsUpTo)
        {
            throw new NotImplementedException();
        }

        public DataSet PairingSwtOutSwtIn(int Membid, DataTable dtFolio, DateTime Date, bool IsNotRedeemed, bool isGroupWise, int groupID, int FlagCategoryType, bool IncludeRedeemedUnits, int fundCateID, string StartDate = null)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
