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
        #region Brokerage, folios, SIP and transaction maintenance

        public DBParameters GetBrokerageRate(DateTime transactionDate, int fundID, int tranTypeID, decimal transactionAmount, int brokageFrom, int brokageFromID)
        {
            throw new NotImplementedException();
        }

        public DBParameters GetBrokerageOffered(DateTime transactionDate, int fundID, int tranTypeID, decimal transactionAmount, decimal transactionUnit, int brokageFrom, int brokageFromID, int folioID)
        {
            throw new NotImplementedException();
        }

        public string GetAutoFolioNumber()
        {
            throw new NotImplementedException();
        }

        public DataTable GetUpfrontReceivableMasterDetail(int fundID, DateTime effectiveFrom)
        {
            throw new NotImplementedException();
        }

        public DataTable GetTrailReceivableMasterDetail(int fundID, DateTime effectiveFrom)
        {
            throw new NotImplementedException();
        }

        public bool IsFolioShared(int foliID, int fundID, DateTime tranDate, out int saleChanID)
        {
            throw new NotImplementedException();
        }

        public bool IsBackDatedTransaction(int foliID, int fundID, DateTime tranDate)
        {
            throw new NotImplementedException();
        }

        public bool UpdateTransactionData(DBParameters param)
        {
            throw new NotImplementedException();
        }

        public DataSet GetInwardOutwardTransForActiveSIP(int foliID, int fundID, DateTime sipEndDate)
        {
            throw new NotImplementedException();
        }

        public bool UpdateSystematicID(DBParameters param)
        {
            throw new NotImplementedException();
        }

        public bool DeleteAUMMisMatchData(DataTable dtTranDeta)
        {
            throw new NotImplementedException();
        }

        public DataSet GetAumReconciliationSummary(object DistId)
        {
            throw new NotImplementedException();
        }

        public bool FreezeFolios(DataTable dtTranDeta)
        {
            throw new NotImplementedException();
        }

        public bool UpdateTransactions(DataTable dtTranDeta)
        {
            throw new NotImplementedException();
        }

        public DataSet GetSIPTransactions(DateTime ceaseDate, int sipID)
        {
            throw new NotImplementedException();
        }

        public void DeleteSIPTransactions(DateTime ceaseDate, int sipID)
        {
            throw new NotImplementedException();
        }

        public void UpdateSIPAsCeased(int sipID, string lastDebitDate, bool isSIPCeased)
        {
            throw new NotImplementedException();
        }

        public void GetUpdateMappSIPTrans(int TranID, int sipID, string Type)
        {
            throw new NotImplementedException();
        }

        public DataSet ARNCorrectionGet(DBParameters dbparam)
        {
            throw new NotImplementedException();
        }

        public bool ARNCorrectionUpdate(DBParameters dbparam)
        {
            throw new NotImplementedException();
        }

        public bool ARNCorrectionDelete(DBParameters dbparam)
        {
            throw new NotImplementedException();
        }

        public DataSet ArnCorrectiontransactiondetails(DBParameters dbparam)
        {
            throw new NotImplementedException();
        }

        public bool ARNCorrectionUpdateTrans(DBParameters dbparam)
        {
            throw new NotImplementedException();
        }

        public bool UpdateSIPMapping(int sipID = 0)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
