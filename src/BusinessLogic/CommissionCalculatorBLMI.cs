using System;
using System.Data;

using Bralerio.Shared.DataAccess;

namespace Bralerio.AppServices.BusinessLogic.VMGold.MF
{
    /// <summary>
    /// Commission receivable on insurance policies.
    /// </summary>
    public class CommissionCalculatorBLMI
    {
        #region data members

        DataLib dataLibrary = null;

        #endregion

        #region constructor

        public CommissionCalculatorBLMI(DataLib dataLib)
        {
            dataLibrary = dataLib;
        }

        #endregion

        #region business methods

        public void SaveCommissionRecievable(DataTable dtPolicyDetails)
        {
            throw new NotImplementedException();
        }

        public void UpdateCommissionRecievable(DataTable dtCommisionRateDetails)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
