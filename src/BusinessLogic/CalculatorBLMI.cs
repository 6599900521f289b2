/*
 * Works out policy dates from a commencement date and a premium mode letter, builds yearly
 * cash-flow and premium-schedule tables, and reads commission and service-tax rates from the
 * database. One private helper turns mode letters into months per installment. Another counts
 * installment positions in whole calendar months from the commencement date, ignoring the day of
 * month. Dates are always stepped with AddMonths from the commencement date itself, so a 31st
 * clamps to a short month's last day without drifting on later steps.
 */
using System;
using System.Data;
using System.Globalization;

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

        #region premium dates

        public DateTime FUPDateAdvance(DateTime commDate, DateTime dueDate, DateTime premEndDate, string premMode, int premAdjusted)
        {
            int months = MonthsPerInstallment(premMode);
            if (months == 0)
            {
                // For a single or unknown mode, any positive adjustment jumps straight to the
                // premium end date, and otherwise the due date is kept.
                return premAdjusted > 0 ? premEndDate : dueDate;
            }
            // Example: commencement 2024-01-31, due 2024-04-30, quarterly, premAdjusted 1. The
            // dates are 3 months apart, giving index 1; adding 1 makes 2 installments, and 6
            // months on is 2024-07-31. A result past premEndDate is clipped to it.
            DateTime fupDate = commDate.AddMonths((InstallmentIndex(commDate, dueDate, months) + premAdjusted) * months);
            return fupDate > premEndDate ? premEndDate : fupDate;
        }

        public DateTime FUPDateDeduct(DateTime commDate, DateTime duedate, DateTime policyFUPDate, string premMode)
        {
            int months = MonthsPerInstallment(premMode);
            // The earlier of the due date and the policy's current FUP date is the one stepped
            // back one installment.
            DateTime earlier = duedate < policyFUPDate ? duedate : policyFUPDate;
            if (months == 0)
            {
                return commDate;
            }
            // Example: commencement 2024-01-31, FUP 2024-07-31, quarterly. The index is 2, minus 1
            // gives 2024-04-30, and the result never goes before the commencement date.
            DateTime fupDate = commDate.AddMonths((InstallmentIndex(commDate, earlier, months) - 1) * months);
            return fupDate < commDate ? commDate : fupDate;
        }

        public DateTime GetPremEndDate(DateTime commDate, int PremTerm)
        {
            return commDate.AddYears(PremTerm);
        }

        public DateTime GetLastPremPayDate(DateTime commDate, string premMode, int PremTerm)
        {
            int months = MonthsPerInstallment(premMode);
            // The term holds PremTerm * 12 / months installments, and the last sits one
            // installment short of that after commencement. Quarterly over 10 years from
            // 2024-01-31 gives 40 installments and 39 * 3 = 117 months, so the result is
            // 2033-10-31.
            return months == 0 ? commDate : commDate.AddMonths((PremTerm * 12 / months - 1) * months);
        }

        public DateTime GetMaturityDate(DateTime commDate, int Term)
        {
            return commDate.AddYears(Term);
        }

        public string GetPremMonthString(DateTime commDate, string Mode)
        {
            int months = MonthsPerInstallment(Mode);
            if (months == 0)
            {
                return "Single";
            }
            // Gives one name per installment in a year: quarterly from 2024-01-31 yields "Jan,
            // Apr, Jul, Oct". The invariant culture keeps the abbreviations in English.
            string[] names = new string[12 / months];
            for (int i = 0; i < names.Length; i++)
            {
                names[i] = commDate.AddMonths(i * months).ToString("MMM", CultureInfo.InvariantCulture);
            }
            return string.Join(", ", names);
        }

        public int GetEndOfMonth(int month, int year)
        {
            // DateTime.DaysInMonth throws for a month outside 1 to 12.
            return DateTime.DaysInMonth(year, month);
        }

        public bool IsDayExistInMonth(int day, int month, int year)
        {
            // Day 30 of February 2024 gives false, and so does day 0.
            return day >= 1 && day <= DateTime.DaysInMonth(year, month);
        }

        #endregion

        #region age and cash flow

        public int GetAge(int ProdID, bool ALB, DateTime CalcDate, DateTime DOB)
        {
            int years = CalcDate.Year - DOB.Year;
            // If this year's birthday (DOB plus the year difference) is still after CalcDate, one
            // year is not yet completed.
            if (DOB.AddYears(years) > CalcDate)
            {
                years--;
            }
            // ALB keeps the age at last birthday; otherwise the age rounds up once six months have
            // passed since the last birthday. Example: DOB 1990-05-10 on 2024-12-01 is 34
            // completed years, six months after the birthday is 2024-11-10, so the result is 35.
            return ALB || CalcDate < DOB.AddYears(years).AddMonths(6) ? years : years + 1;
        }

        public int GetProductCashFlowRuleID(int prodId)
        {
            DBParameters parameters = new DBParameters();
            parameters.Add("ProdID", prodId);
            // A null scalar maps to rule 0.
            return Convert.ToInt32(dataLibrary.ExecuteScalar("SELECT CashFlowRuleID FROM ProductMaster WHERE ProdID = @ProdID", parameters) ?? 0);
        }

        public DataTable GetPolicyCashFlow(int cashFlowRuleID, DateTime commDate, DateTime DOB, byte Term, byte PPT, double SumAssured, double Premium, string Mode)
        {
            DBParameters parameters = new DBParameters();
            parameters.Add("CashFlowRuleID", cashFlowRuleID);
            // All rule rows are read once and then filtered per year in memory below.
            DataTable rule = dataLibrary.ExecuteDataTable("SELECT PolicyYear, BenefitPercent FROM CashFlowRuleDetail WHERE CashFlowRuleID = @CashFlowRuleID", parameters);
            int months = MonthsPerInstallment(Mode);
            DataTable cashFlow = new DataTable("CashFlow");
            cashFlow.Columns.Add("Year", typeof(int));
            cashFlow.Columns.Add("Date", typeof(DateTime));
            cashFlow.Columns.Add("Age", typeof(int));
            cashFlow.Columns.Add("Premium", typeof(double));
            cashFlow.Columns.Add("Benefit", typeof(double));
            for (int year = 1; year <= Term; year++)
            {
                DateTime date = commDate.AddYears(year);
                // The premium is annualised: the installment premium times installments per year
                // while the year is within PPT, so 5000 quarterly is 20000 a year. A single
                // premium is charged only in year 1.
                double premium = months == 0 ? (year == 1 ? Premium : 0) : (year <= PPT ? Premium * 12 / months : 0);
                double percent = 0;
                // A year may have several rule rows, and their percentages add up: 5 and 5 on a
                // sum assured of 100000 give a benefit of 10000.
                foreach (DataRow row in rule.Select("PolicyYear = " + year))
                {
                    percent += Convert.ToDouble(row["BenefitPercent"]);
                }
                // The age here is always the age at last birthday on the row's date.
                cashFlow.Rows.Add(year, date, GetAge(0, true, date, DOB), premium, SumAssured * percent / 100);
            }
            return cashFlow;
        }

        public DataTable GeneratePolicyPremiumSchedule(DataRow drPolicy)
        {
            DateTime commDate = Convert.ToDateTime(drPolicy["CommDate"]);
            int months = MonthsPerInstallment(Convert.ToString(drPolicy["PremMode"]));
            DateTime premEndDate = GetPremEndDate(commDate, Convert.ToInt32(drPolicy["PPT"]));
            DataTable schedule = new DataTable("PremiumSchedule");
            schedule.Columns.Add("InstallmentNo", typeof(int));
            schedule.Columns.Add("DueDate", typeof(DateTime));
            schedule.Columns.Add("Premium", typeof(double));
            // The k == 0 test makes sure there is one row even for a single premium. Example:
            // 2024-01-31 quarterly with PPT 1 gives Jan 31, Apr 30, Jul 31 and Oct 31, stopping
            // before 2025-01-31.
            for (int k = 0; k == 0 || (months > 0 && commDate.AddMonths(k * months) < premEndDate); k++)
            {
                schedule.Rows.Add(k + 1, commDate.AddMonths(k * months), Convert.ToDouble(drPolicy["Premium"]));
            }
            return schedule;
        }

        #endregion

        #region commission and service tax

        public double GetCommissionRate(DataRow policydetail, string tranType)
        {
            DBParameters parameters = new DBParameters();
            parameters.Add("ProdID", policydetail["ProdID"]);
            parameters.Add("Term", policydetail["Term"]);
            parameters.Add("TranType", tranType);
            parameters.Add("CommDate", Convert.ToDateTime(policydetail["CommDate"]));
            // The term must lie between FromTerm and ToTerm, and the latest rate effective on or
            // before the commencement date wins. No match gives 0.
            return Convert.ToDouble(dataLibrary.ExecuteScalar("SELECT Rate FROM CommissionRate WHERE ProdID = @ProdID AND TranType = @TranType "
                + "AND @Term BETWEEN FromTerm AND ToTerm AND EffectiveFrom <= @CommDate ORDER BY EffectiveFrom DESC LIMIT 1", parameters) ?? 0);
        }

        public double GetServiceTaxRate(DateTime withEffectDate, int prodID, int insuID)
        {
            DBParameters parameters = new DBParameters();
            parameters.Add("EffectiveDate", withEffectDate);
            parameters.Add("ProdID", prodID);
            parameters.Add("InsuID", insuID);
            // The order of precedence is a product row (when prodID is not 0), then an insurer row
            // with ProdID 0 (when insuID is not 0), then the general row. Sorting the two boolean
            // tests descending puts the more specific match first, then the latest EffectiveFrom.
            return Convert.ToDouble(dataLibrary.ExecuteScalar("SELECT Rate FROM ServiceTaxRate WHERE EffectiveFrom <= @EffectiveDate "
                + "AND ((ProdID = @ProdID AND @ProdID <> 0) OR (ProdID = 0 AND InsuID = @InsuID AND @InsuID <> 0) OR (ProdID = 0 AND InsuID = 0)) "
                + "ORDER BY ProdID <> 0 DESC, InsuID <> 0 DESC, EffectiveFrom DESC LIMIT 1", parameters) ?? 0);
        }

        public double CalcServiceTaxAmt(double taxableAmt, DateTime withEffectDate)
        {
            // Passing 0 and 0 leaves only general rows eligible. Example: 1000 at 18 gives 180.00,
            // rounded to two places with Math.Round's default to-even midpoint rule.
            return Math.Round(taxableAmt * GetServiceTaxRate(withEffectDate, 0, 0) / 100, 2);
        }

        #endregion

        #region private members

        /// <summary>Months between two installments: Y 12, H 6, Q 3, M 1; 0 for a single premium.</summary>
        static int MonthsPerInstallment(string premMode)
        {
            // Null becomes empty, and letters are trimmed and matched without regard to case. Any
            // other text gives 0, which the callers treat as a single premium.
            switch ((premMode ?? "").Trim().ToUpperInvariant())
            {
                case "Y": return 12;
                case "H": return 6;
                case "Q": return 3;
                case "M": return 1;
                default: return 0;
            }
        }

        static int InstallmentIndex(DateTime commDate, DateTime dueDate, int months)
        {
            // Counts whole calendar months, ignoring the day, then truncates: 2024-01-31 to
            // 2024-04-01 is 3 months, which is installment 1 when quarterly.
            return ((dueDate.Year - commDate.Year) * 12 + dueDate.Month - commDate.Month) / months;
        }

        #endregion
    }
}
