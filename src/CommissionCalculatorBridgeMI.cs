/*
 * Saves and updates commission receivable data by passing the caller's DataTables to one
 * CommissionCalculatorBLMI. Both public methods call CreateBLInstance first; it builds the
 * business object on first use and reuses it afterwards. Every catch block rethrows bare, so any
 * exception reaches the caller unwrapped.
 */
using System.Data;

using Bralerio.AppServices.IBridge.VMGold.MF;
using Bralerio.AppServices.BusinessLogic.VMGold.MF;
using Bralerio.Shared.VMGold;
using Bralerio.Shared.DataAccess;

namespace Bralerio.AppServices.MediatorBridge.VMGold.MF
{
	public class CommissionCalculatorBridgeMI : ICommissionCalculatorBridgeMI
	{
		#region Data Members

		/// <summary>
		/// Null until the first save or update, then kept for the bridge's lifetime.
		/// </summary>
		CommissionCalculatorBLMI	commissionCalculatorBL = null;
        DataLib                     dataLibrary = null;

		#endregion 

        #region constructors
        public CommissionCalculatorBridgeMI(DataLib dataLib)
        {
            dataLibrary = dataLib;
        }
		#endregion

		#region BussinessMethods

        /// <summary>
        /// The DataTable is passed by reference, so any change CommissionCalculatorBLMI makes to
        /// its rows is visible to the caller.
        /// </summary>
        public void SaveCommissionRecievable(DataTable dtPolicyDetails)
        {
            try
            {
                CreateBLInstance();
                commissionCalculatorBL.SaveCommissionRecievable(dtPolicyDetails);
            }
            catch
            {
                throw;
            }
        }
        public void UpdateCommissionRecievable(DataTable dtCommisionRateDetails)
        {
            try
            {
                CreateBLInstance();
                commissionCalculatorBL.UpdateCommissionRecievable(dtCommisionRateDetails);
            }
            catch
            {
                throw;
            }
        }
		#endregion

        #region privateMethods
        /// <summary>
        /// Constructs only when the field is null; constructor exceptions propagate unchanged.
        /// </summary>
        private void CreateBLInstance()
        {
            try
            {
                if (commissionCalculatorBL == null)
                    commissionCalculatorBL = new CommissionCalculatorBLMI(dataLibrary);
            }
            catch
            {
                throw;
            }
        }
        #endregion	

	}
}
