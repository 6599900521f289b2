using System;
using System.Data;

using Bralerio.Shared.DataAccess;

namespace Bralerio.AppServices.BusinessLogic.VMGold.MF
{
    /// <summary>
    /// Premium dates, ages, cash flows, commission and service-tax rates of insurance policies.
    /// </summary>
    public class CalculatorBLMI
    {
        #region data members

        DataLib dataLibrary = null;

        #endregion

        #region constructor

        public CalculatorBLMI(DataLib dataLib)
        {
            dataLibrary = dataLib;
        }

        #endregion

        #region business methods

        public DateTime FUPDateAdvance(DateTime commDate, DateTime dueDate, DateTime premEndDate, string premMode, int premAdjusted)
        {
            throw new NotImplementedException();
        }

        public DateTime FUPDateDeduct(DateTime commDate, DateTime duedate, DateTime policyFUPDate, string premMode)
        {
            throw new NotImplementedException();
        }

        public DateTime GetPremEndDate(DateTime commDate, int PremTerm)
        {
            throw new NotImplementedException();
        }

        public DateTime GetLastPremPayDate(DateTime commDate, string premMode, int PremTerm)
        {
            throw new NotImplementedException();
        }

        public DateTime GetMaturityDate(DateTime commDate, int Term)
        {
            throw new NotImplementedException();
        }

        public int GetAge(int ProdID, bool ALB, DateTime CalcDate, DateTime DOB)
        {
            throw new NotImplementedException();
        }

        public string GetPremMonthString(DateTime commDate, string Mode)
        {
            throw new NotImplementedException();
        }

        public int GetProductCashFlowRuleID(int prodId)
        {
            throw new NotImplementedException();
        }

        public DataTable GetPolicyCashFlow(int cashFlowRuleID, DateTime commDate, DateTime DOB, byte Term, byte PPT, double SumAssured, double Premium, string Mode)
        {
            throw new NotImplementedException();
        }

        public double GetCommissionRate(DataRow policydetail, string tranType)
        {
            throw new NotImplementedException();
        }

        public double CalcServiceTaxAmt(double taxableAmt, DateTime withEffectDate)
        {
            throw new NotImplementedException();
        }

        public double GetServiceTaxRate(DateTime withEffectDate, int prodID, int insuID)
        {
            throw new NotImplementedException();
        }

        public int GetEndOfMonth(int month, int year)
        {
            throw new NotImplementedException();
        }

        public bool IsDayExistInMonth(int day, int month, int year)
        {
            throw new NotImplementedException();
        }

        public DataTable GeneratePolicyPremiumSchedule(DataRow drPolicy)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
