/*
 * Computes and stores commission receivable. Each policy row gets its rate from
 * CalculatorBLMI.GetCommissionRate, and SQL works out the amount as premium times rate over 100,
 * rounded to two places. A second method rewrites the rates and amounts of stored rows.
 */
using System;
using System.Data;

using Bralerio.Shared.DataAccess;

namespace Bralerio.AppServices.BusinessLogic.VMGold.MF
{
    /// <summary>
    /// Commission receivable on insurance policies, one CommissionReceivable row per policy row.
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

        /// <summary>Rows: PoliKey, ProdID, Term, CommDate, TranType, DueDate, Premium.</summary>
        public void SaveCommissionRecievable(DataTable dtPolicyDetails)
        {
            // The calculator shares this class's DataLib.
            CalculatorBLMI calculator = new CalculatorBLMI(dataLibrary);
            foreach (DataRow row in dtPolicyDetails.Rows)
            {
                // The row supplies the named parameters, so its column names must match the @
                // names of the insert; CommissionRate is added on top.
                DBParameters parameters = DBParameters.FromRow(row);
                parameters["CommissionRate"] = calculator.GetCommissionRate(row, Convert.ToString(row["TranType"]));
                // Each row is a separate insert, and no transaction is opened here. Example: a
                // premium of 12000 at 7.5 gives 900.00.
                dataLibrary.ExecuteNonQuery("INSERT INTO CommissionReceivable (PoliKey, ProdID, TranType, DueDate, Premium, CommissionRate, CommissionAmount) "
                    + "VALUES (@PoliKey, @ProdID, @TranType, @DueDate, @Premium, @CommissionRate, ROUND(@Premium * @CommissionRate / 100, 2))", parameters);
            }
        }

        /// <summary>Rows: CommRecID, CommissionRate.</summary>
        public void UpdateCommissionRecievable(DataTable dtCommisionRateDetails)
        {
            foreach (DataRow row in dtCommisionRateDetails.Rows)
            {
                // The amount is recomputed from the Premium already stored in the table row, not
                // from anything in the input table.
                dataLibrary.ExecuteNonQuery("UPDATE CommissionReceivable SET CommissionRate = @CommissionRate, "
                    + "CommissionAmount = ROUND(Premium * @CommissionRate / 100, 2) WHERE CommRecID = @CommRecID", DBParameters.FromRow(row));
            }
        }

        #endregion
    }
}
