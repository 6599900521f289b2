/*
 * Exposes date, age, cash-flow, commission and tax calculations by forwarding each call, with its
 * arguments in the same order, to one CalculatorBLMI. That object is built on the first call
 * through CreateBLInstance and reused afterwards, so every method calls CreateBLInstance before
 * using commonCalcBL. Most methods wrap SystemExceptions in Exceptionl, with the message appended
 * and the original kept as the inner exception. IsDayExistInMonth and
 * GeneratePolicyPremiumSchedule instead rethrow everything unchanged.
 */
using System;
using System.Data;

using Bralerio.AppServices.Exception;
using Bralerio.AppServices.IBridge.VMGold.MF;
using Bralerio.AppServices.BusinessLogic.VMGold.MF;
using Bralerio.Shared.DataAccess;
using Exceptionl = Bralerio.AppServices.Exception.Exception;

namespace Bralerio.AppServices.MediatorBridge.VMGold.MF
{
	public class CalculatorBridgeMI : ICalculatorBridgeMI
	{
		#region Data Members

		/// <summary>
		/// Shared by every public method. It stays null until CreateBLInstance fills it and is
		/// never reset, so the DataLib given at construction serves the bridge's whole lifetime.
		/// </summary>
		CalculatorBLMI commonCalcBL=null;
        DataLib                     dataLibrary = null;

		#endregion 

        #region constructors
        /// <summary>
        /// Only stores the DataLib. No business-logic object is created until the first calculation
        /// call.
        /// </summary>
        public CalculatorBridgeMI(DataLib dataLib)
        {
            dataLibrary = dataLib;
        }
        #endregion
						
        #region private
        /// <summary>
        /// Builds the CalculatorBLMI only when the field is still null, so later calls skip
        /// construction. Any constructor exception, even an Exceptionl, becomes a new Exceptionl
        /// whose inner exception is the original.
        /// </summary>
        private void CreateBLInstance()
        {
            try
            {
                if (commonCalcBL == null)
                {
                    commonCalcBL = new CalculatorBLMI(dataLibrary);
                }
            }
            catch (System.Exception exception)
            {
                throw new Exceptionl("SYSTEM exception occured in Bralerio.AppServices.MediatorBridge.VMGold.MI.CommonCalculatorBridge.CreateBLInstance() " + exception.Message, exception);
            }
        }
        #endregion

        #region Common Methods
        /// <summary>
        /// Hands all five values over unchanged. Neither premMode nor premAdjusted is checked here,
        /// so any range or format rule for them lives in CalculatorBLMI.
        /// </summary>
        public DateTime FUPDateAdvance(DateTime commDate, DateTime dueDate, DateTime premEndDate, string premMode, int premAdjusted)
        {
            try
            {
                CreateBLInstance();
                return commonCalcBL.FUPDateAdvance(commDate, dueDate, premEndDate, premMode, premAdjusted);
            }
            catch (Exceptionl exp)
            {
                throw exp;
            }
            catch (System.SystemException sysExp)
            {
                throw new Exceptionl("SYSTEM EXCEPTION occured in Bralerio.AppServices.MediatorBridge.VMGold.MI.CommonCalculatorBridge.FUPDateAdvance()" + sysExp.Message, sysExp);
            }
        }
        /// <summary>
        /// Takes four inputs rather than FUPDateAdvance's five. The returned date comes straight
        /// from CalculatorBLMI.
        /// </summary>
        public DateTime FUPDateDeduct(DateTime commDate, DateTime duedate, DateTime policyFUPDate, string premMode)
        {
            try
            {
                CreateBLInstance();
                return commonCalcBL.FUPDateDeduct(commDate, duedate, policyFUPDate, premMode);
            }
            catch (Exceptionl exp)
            {
                throw exp;
            }
            catch (System.SystemException sysExp)
            {
                throw new Exceptionl("SYSTEM EXCEPTION occured in Bralerio.AppServices.MediatorBridge.VMGold.MI.CalculatorBridge.FUPDateDeduct()" + sysExp.Message, sysExp);
            }

        }
        /// <summary>
        /// The bridge adds no date arithmetic. If arithmetic in the business layer leaves the
        /// DateTime range, the resulting ArgumentOutOfRangeException is a SystemException and so
        /// arrives wrapped in Exceptionl.
        /// </summary>
        public DateTime GetPremEndDate(DateTime commDate, int PremTerm)
        {
            try
            {
                CreateBLInstance();
                return commonCalcBL.GetPremEndDate(commDate, PremTerm);
            }
            catch (Exceptionl exp)
            {
                throw exp;
            }
            catch (System.SystemException sysExp)
            {
                throw new Exceptionl("SYSTEM EXCEPTION occured in Bralerio.AppServices.MediatorBridge.VMGold.MI.CalculatorBridge.GetPremEndDate()" + sysExp.Message, sysExp);
            }
        }

        public DateTime GetLastPremPayDate(DateTime commDate, string premMode, int PremTerm)
        {
            try
            {
                CreateBLInstance();
                return commonCalcBL.GetLastPremPayDate(commDate, premMode, PremTerm);
            }
            catch (Exceptionl exp)
            {
                throw exp;
            }
            catch (System.SystemException sysExp)
            {
                throw new Exceptionl("SYSTEM EXCEPTION occured in Bralerio.AppServices.MediatorBridge.VMGold.MI.CalculatorBridge.GetLastPremPayDate()" + sysExp.Message, sysExp);
            }
        }

        /// <summary>
        /// Term is an int here, unlike GetPolicyCashFlow, which takes its term as a byte.
        /// </summary>
        public DateTime GetMaturityDate(DateTime commDate, int Term)
        {
            try
            {
                CreateBLInstance();
                return commonCalcBL.GetMaturityDate(commDate, Term);
            }
            catch (Exceptionl exp)
            {
                throw exp;
            }
            catch (System.SystemException sysExp)
            {
                throw new Exceptionl("SYSTEM EXCEPTION occured in Bralerio.AppServices.MediatorBridge.VMGold.MI.CalculatorBridge.GetMaturityDate()" + sysExp.Message, sysExp);
            }
        }
        /// <summary>
        /// ALB goes through with ProdID and both dates. The bridge never compares CalcDate with
        /// DOB, so a birth date after the calculation date reaches the business layer as is.
        /// </summary>
        public int GetAge(int ProdID, bool ALB, DateTime CalcDate, DateTime DOB)
        {
            try
            {
                CreateBLInstance();
                return commonCalcBL.GetAge(ProdID, ALB, CalcDate, DOB);
            }
            catch (Exceptionl exp)
            {
                throw exp;
            }
            catch (System.SystemException sysExp)
            {
                throw new Exceptionl("SYSTEM EXCEPTION occured in Bralerio.AppServices.MediatorBridge.VMGold.MI.CalculatorBridge.GetAge()" + sysExp.Message, sysExp);
            }
        }

        /// <summary>
        /// Mode is passed as given, and a null Mode is not rejected here.
        /// </summary>
        public string GetPremMonthString(DateTime commDate, string Mode)
        {
            try
            {
                CreateBLInstance();
                return commonCalcBL.GetPremMonthString(commDate, Mode);
            }
            catch (Exceptionl exp)
            {
                throw exp;
            }
            catch (System.SystemException sysExp)
            {
                throw new Exceptionl("SYSTEM EXCEPTION occured in Bralerio.AppServices.MediatorBridge.VMGold.MI.CalculatorBridge.GetPremMonthString()" + sysExp.Message, sysExp);
            }
        }

        /// <summary>
        /// prodId is the only input. The ID returned is whatever CalculatorBLMI produces, with no
        /// check here.
        /// </summary>
        public int GetProductCashFlowRuleID(int prodId)
        {
            try
            {
                CreateBLInstance();
                return commonCalcBL.GetProductCashFlowRuleID(prodId);
            }
            catch (Exceptionl exp)
            {
                throw exp;
            }
            catch (System.SystemException sysExp)
            {
                throw new Exceptionl("SYSTEM EXCEPTION occured in Bralerio.AppServices.MediatorBridge.VMGold.MI.CalculatorBridge.GetProductCashFlowRuleID()" + sysExp.Message, sysExp);
            }
        }

        /// <summary>
        /// Term and PPT are bytes, so callers holding int values must cast, and nothing above 255
        /// can be passed. The bridge makes no copy of the DataTable it returns.
        /// </summary>
        public System.Data.DataTable GetPolicyCashFlow(int cashFlowRuleID, DateTime commDate, DateTime DOB, byte Term, byte PPT, double SumAssured, double Premium, string Mode)
        {
            try
            {
                CreateBLInstance();
                return commonCalcBL.GetPolicyCashFlow(cashFlowRuleID, commDate, DOB, Term, PPT, SumAssured, Premium, Mode);
            }
            catch (Exceptionl exp)
            {
                throw exp;
            }
            catch (System.SystemException sysExp)
            {
                throw new Exceptionl("SYSTEM EXCEPTION occured in Bralerio.AppServices.MediatorBridge.VMGold.MI.CalculatorBridge.GetPolicyCashFlow()" + sysExp.Message, sysExp);
            }
        }

        /// <summary>
        /// The DataRow is handed over by reference, so any change CalculatorBLMI makes to it is
        /// visible to the caller.
        /// </summary>
        public double GetCommissionRate(DataRow policydetail, string tranType)
        {
            // The 0 default is never returned on failure, because both catch blocks throw. The
            // value returned is always the one assigned from CalculatorBLMI.
            double commissionRate = 0;
            try
            {
                CreateBLInstance();
                commissionRate = commonCalcBL.GetCommissionRate(policydetail, tranType);
            }
            catch (Exceptionl exp)
            {
                throw exp;
            }
            catch (System.SystemException sysExp)
            {
                throw new Exceptionl("SYSTEM EXCEPTION occured in Bralerio.AppServices.MediatorBridge.VMGold.MI.CalculatorBridge.GetCommissionRate()" + sysExp.Message, sysExp);
            }
            return commissionRate;
        }

        /// <summary>
        /// The amount and date reach CalculatorBLMI unchanged, and no rounding is applied to the
        /// returned double here.
        /// </summary>
        public double CalcServiceTaxAmt(double taxableAmt, DateTime withEffectDate)
        {
            try
            {
                CreateBLInstance();
                return commonCalcBL.CalcServiceTaxAmt(taxableAmt, withEffectDate);
            }
            catch (Exceptionl exp)
            {
                throw exp;
            }
            catch (System.SystemException sysExp)
            {
                throw new Exceptionl("SYSTEM EXCEPTION occured in Bralerio.AppServices.MediatorBridge.VMGold.MI.CalculatorBridge.CalcServiceTaxAmt()" + sysExp.Message, sysExp);
            }
        }

        public double GetServiceTaxRate(DateTime withEffectDate, int prodID, int insuID)
        {
            try
            {
                CreateBLInstance();
                return commonCalcBL.GetServiceTaxRate(withEffectDate, prodID, insuID);
            }
            catch (Exceptionl exp)
            {
                throw exp;
            }
            catch (System.SystemException sysExp)
            {
                throw new Exceptionl("SYSTEM EXCEPTION occured in Bralerio.AppServices.MediatorBridge.VMGold.MI.CalculatorBridge.GetServiceTaxRate()" + sysExp.Message, sysExp);
            }
        }

        /// <summary>
        /// month and year are not range-checked here. An invalid month goes to CalculatorBLMI as
        /// is, and any SystemException it raises comes back wrapped in Exceptionl.
        /// </summary>
        public int GetEndOfMonth(int month, int year)
        {
            try
            {
                CreateBLInstance();
                return commonCalcBL.GetEndOfMonth(month, year);
            }
            catch (Exceptionl exp)
            {
                throw exp;
            }
            catch (System.SystemException sysExp)
            {
                throw new Exceptionl("SYSTEM EXCEPTION occured in Bralerio.AppServices.MediatorBridge.VMGold.MI.CalculatorBridge.GetEndOfMonth()" + sysExp.Message, sysExp);
            }

        }

        /// <summary>
        /// Unlike the methods above, both catch blocks use a bare throw. SystemExceptions therefore
        /// reach the caller unwrapped, keeping their original stack trace, rather than as
        /// Exceptionl.
        /// </summary>
        public bool IsDayExistInMonth(int day, int month, int year)
        {
            try
            {
                CreateBLInstance();
                return commonCalcBL.IsDayExistInMonth( day,  month,  year);
            }
            catch (Exceptionl )
            {
                throw ;
            }
            catch (System.SystemException )
            {
                throw ;
            }
        }

        /// <summary>
        /// Rethrows the same way as IsDayExistInMonth. drPolicy is passed by reference, and the
        /// schedule DataTable comes straight from CalculatorBLMI.
        /// </summary>
        public DataTable GeneratePolicyPremiumSchedule(DataRow drPolicy)
        {
            try
            {
                CreateBLInstance();
                return commonCalcBL.GeneratePolicyPremiumSchedule(drPolicy);
            }
            catch (Exceptionl)
            {
                throw;
            }
            catch (System.SystemException)
            {
                throw;
            }
        }

        #endregion
    }
}
