/*
 * Forwards a broad set of fund, transaction, lookup, settings and logging requests from callers of
 * ICommonLibBridge to CommonLibBL. The constructor keeps one DataLib. Every public method builds a
 * fresh CommonLibBL around that same DataLib, makes one call and returns that call's result
 * unchanged. The arguments pass through as given, except that one GetEntryLoad overload adds a
 * fixed zero. No method keeps a CommonLibBL between calls, so the DataLib is the only state the
 * methods share, and no call order is needed beyond constructing the bridge first. Every catch
 * block rethrows, so any failure in CommonLibBL reaches the caller, and nothing here checks,
 * converts or caches a result.
 */
using System;
using System.Data;

using Bralerio.Shared;
using Bralerio.Shared.VMGold;
using Bralerio.Shared.VMGold.MF;
using Bralerio.Shared.DataAccess;
using Bralerio.AppServices.BusinessLogic.VMGold.MF;
using Bralerio.AppServices.IBridge.VMGold.MF;

namespace Bralerio.AppServices.MediatorBridge.VMGold.MF
{
    using Exception = System.Exception;
    /// <summary>
    /// Implements the interface purely by delegation. The namespace-level alias above makes
    /// Exception in the catch clauses resolve to System.Exception, even when one of the imported
    /// Bralerio namespaces also declares a type named Exception.
    /// </summary>
    public class CommonLibBridge : ICommonLibBridge
    {
        /// <summary>
        /// Set once by the constructor and handed to every CommonLibBL this class creates. Whatever
        /// the constructor received, including null, is what CommonLibBL gets; how a null is
        /// handled is up to CommonLibBL.
        /// </summary>
        DataLib dataLibrary = null;
        /// <summary>
        /// Must run before any method is used. It only stores the reference, so building a bridge
        /// neither touches the database nor creates a CommonLibBL.
        /// </summary>
        public CommonLibBridge(DataLib datalib)
        {
            dataLibrary = datalib;
        }

        #region ICommonLibBridge Members
        /// <summary>
        /// Single-argument form that fixes the transaction type at zero before delegating.
        /// </summary>
        public DataTable GetEntryLoad(int fundID)
        {
            // Declared before the try so the finally block below can reach it; the same layout
            // repeats in every method.
            CommonLibBL commonLibBL = null;
            try
            {
                // A new CommonLibBL is made per call, so no business-logic object outlives a
                // method, and only dataLibrary links one call to the next.
                commonLibBL = new CommonLibBL(dataLibrary);
                // GetEntryLoad(25) makes exactly the same CommonLibBL call as GetEntryLoad(25, 0),
                // and the DataTable comes back unmodified, empty or null included.
                return commonLibBL.GetEntryLoad(fundID, 0);
            }
            catch
            {
                // A bare throw rethrows the caught exception with its original stack trace, so the
                // caller sees the failure from CommonLibBL as if no catch were here.
                throw;
            }
            finally
            {
                // Runs after the return value has already been computed, so clearing the local
                // does not change what the caller receives.
                commonLibBL = null;
            }
        }
        /// <summary>
        /// Explicit two-argument form that the one-argument overload mirrors with zero. Both ints
        /// reach CommonLibBL.GetEntryLoad in the same order.
        /// </summary>
        public DataTable GetEntryLoad(int fundID, int tranType)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetEntryLoad(fundID, tranType);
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
        /// Returns CommonLibBL.CheckDuplicateRec's bool for the five values. Nothing here rounds
        /// amount or trims tranDate, so the caller's exact double and DateTime are what CommonLibBL
        /// receives.
        /// </summary>
        public bool CheckDuplicateRec(int fundID, int foliID, DateTime tranDate, double amount, int tranTypeID)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.CheckDuplicateRec(fundID, foliID, tranDate, amount, tranTypeID);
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
        /// Passes eight values through in the same order and returns
        /// CommonLibBL.CheckDuplicateSTP's answer. Most of them are plain ints the compiler cannot
        /// tell apart, so a swapped pair at a call site compiles silently.
        /// </summary>
        public bool CheckDuplicateSTP(int amcID, int foliID, int fundIDFrom, int fundIDTo, DateTime startDate, double amount, int stpID, int validateID)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.CheckDuplicateSTP(amcID, foliID, fundIDFrom, fundIDTo, startDate, amount, stpID, validateID);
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
        /// Unlike the other duplicate checks, this returns an int rather than a bool. CommonLibBL's
        /// number is passed through without being mapped to true or false.
        /// </summary>
        public int CheckDuplicateNAVEntry(int fundID, DateTime navDate)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.CheckDuplicateNAVEntry(fundID, navDate);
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
        /// Returns a string rather than a bool, untouched, so how an empty or null result is read
        /// is left to the caller. The amount here is decimal, unlike the double used by
        /// CheckDuplicateRec.
        /// </summary>
        public string CheckSWPDuplication(int AMCID, int FoliID, int FundID, DateTime StarDate, decimal WithAmou, int SwpID)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.CheckSWPDuplication(AMCID, FoliID, FundID, StarDate, WithAmou, SwpID);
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
        /// Same shape as CheckSWPDuplication, with an extra Sipday int placed before SipID.
        /// Swapping those two ints would still compile, so calls must follow this order.
        /// </summary>
        public string CheckSIPDuplication(int AMCID, int FoliID, int FundID, DateTime StarDate, decimal Amount, int Sipday, int SipID)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.CheckSIPDuplication(AMCID, FoliID, FundID, StarDate, Amount, Sipday, SipID);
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
        /// Returns CommonLibBL.SaveMobileData's bool for the given ifaID. A false result and a
        /// thrown exception are separate outcomes, and only the exception travels through the
        /// catch.
        /// </summary>
        public bool SaveMobileData(int ifaID)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.SaveMobileData(ifaID);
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
        /// Hands back the DataTable from CommonLibBL.GetMobileData without copying or filtering it,
        /// so the caller holds the very table object CommonLibBL returned.
        /// </summary>
        public DataTable GetMobileData(int ifaID)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetMobileData(ifaID);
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
        /// Takes only requProcID but returns a DataTable, which is whatever
        /// CommonLibBL.UpdateDateMo produces. The bridge adds no step of its own.
        /// </summary>
        public DataTable UpdateDateMo(int requProcID)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.UpdateDateMo(requProcID);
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
        /// Forwards ifaID to CommonLibBL.GetLastRequestData. It has no finally block, unlike most
        /// methods here, which changes nothing for the caller because the local goes out of scope
        /// on return either way.
        /// </summary>
        public DataTable GetLastRequestData(int ifaID)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetLastRequestData(ifaID);
            }
            catch
            {
                throw;
            }
            
        }
        /// <summary>
        /// Companion to GetLastRequestData, with the same ifaID argument and the same
        /// try-without-finally layout. The two calls use separate CommonLibBL instances, so calling
        /// both does not reuse one object.
        /// </summary>
        public DataTable GetLastRequestProcessData(int ifaID)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetLastRequestProcessData(ifaID);
            }
            catch 
            {
                throw;
            }
            
        }

        /// <summary>
        /// Takes an int and returns a DataTable. The string overload further down takes an email
        /// and returns a string, so the static type of the argument alone decides which CommonLibBL
        /// method runs.
        /// </summary>
        public DataTable GetIFADBName(int ifaID) 
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetIFADBName(ifaID);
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
        /// Works in the reverse direction of GetIFADBName(int): a database-name string goes in and
        /// CommonLibBL.GetIFAID's DataTable comes out. A null or empty name is forwarded as is,
        /// with no validation here.
        /// </summary>
        public DataTable GetIFAID(string ifaDbName)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetIFAID(ifaDbName);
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
        /// This GetEntryLoad returns a decimal rather than a DataTable. C# chooses it over the
        /// table-returning overloads only because amount and transactionDate are supplied.
        /// </summary>
        public decimal GetEntryLoad(int fundID, int tranType, decimal amount, DateTime transactionDate)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetEntryLoad( fundID,  tranType,  amount, transactionDate);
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
        /// Returns a single decimal for one fund, whereas GetExitLoad below returns a table for the
        /// same kind of fundID.
        /// </summary>
        public decimal GetDefaultExitLoad(int fundID)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetDefaultExitLoad(fundID);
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
        /// Passes the caller's holidayDateTable object itself, not a copy, so CommonLibBL works on
        /// the caller's rows and any change it makes is visible afterwards. The Saturday/Sunday
        /// flag is forwarded as given.
        /// </summary>
        public DateTime CheckDate(DateTime sipNextDate, int fundID, DataTable holidayDateTable, bool isConsiderSaturdaySundayHoliday)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.CheckDate(sipNextDate, fundID, holidayDateTable, isConsiderSaturdaySundayHoliday);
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
        /// Table counterpart of GetDefaultExitLoad, fetched through CommonLibBL.GetExitLoad.
        /// </summary>
        public DataTable GetExitLoad(int fundID)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetExitLoad(fundID);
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
        /// The NAV argument travels to CommonLibBL.GetNAV along with fundID and transactionDate.
        /// The double returned is computed in CommonLibBL, not chosen here.
        /// </summary>
        public double GetNAV(int fundID, DateTime transactionDate, double NAV)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetNAV(fundID, transactionDate, NAV);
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
        /// Three keys go through in amcID, fundID, tranDate order, and the resulting DataTable is
        /// returned directly.
        /// </summary>
        public DataTable GetDividendTypeCount(int amcID, int fundID, DateTime tranDate)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetDividendTypeCount(amcID, fundID, tranDate);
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
        /// Takes no arguments and returns CommonLibBL.GetHoliday's table. The bridge's CheckDate
        /// takes a holiday table as a parameter and never calls this method itself, so a caller
        /// must fetch the table here first if one is needed.
        /// </summary>
        public DataTable GetHoliday()
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetHoliday();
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
        /// The parameterless form calls the parameterless CommonLibBL.GetAddonMenu and supplies no
        /// bool. Whatever default applies is therefore decided in CommonLibBL, not here.
        /// </summary>
        public string GetAddonMenu()
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetAddonMenu();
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
        /// Forwards isInstalled to the bool overload of CommonLibBL.GetAddonMenu and returns its
        /// string.
        /// </summary>
        public string GetAddonMenu(bool isInstalled)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetAddonMenu(isInstalled);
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
        /// Takes no argument. The only input the bridge contributes to the result is the DataLib
        /// handed to CommonLibBL.
        /// </summary>
        public DataTable GetServerHostName()
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetServerHostName();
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
        /// Passes taxID, transactionDate and the caller's stt value to CommonLibBL.GetSTT. The
        /// decimal returned is the one CommonLibBL produces, not the stt argument echoed back by
        /// this code.
        /// </summary>
        public decimal GetSTT(int taxID, DateTime transactionDate, decimal stt)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetSTT(taxID, transactionDate, stt);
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
        /// Only a date goes in, and CommonLibBL.GetStampDutyRate's decimal comes back unchanged.
        /// </summary>
        public decimal GetStampDutyRate(DateTime transactionDate)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetStampDutyRate(transactionDate);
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
        /// Forwards four values in fundID, transactionDate, transactionType, minimumSize order and
        /// returns CommonLibBL's decimal. The transactionType here is an int, like tranType in the
        /// other methods.
        /// </summary>
        public decimal GetMinimumSize(int fundID, DateTime transactionDate, int transactionType, decimal minimumSize)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetMinimumSize(fundID, transactionDate, transactionType, minimumSize);
            }
            catch
            {
                throw; ;
            }
            finally
            {
                commonLibBL = null;
            }
        }

        /// <summary>
        /// The public name is GetNAVTicker but it calls CommonLibBL.GetNavTicker, with a lower-case
        /// "av", so a rename on either side must keep that mapping. userID is typed object and is
        /// passed without a cast.
        /// </summary>
        public string GetNAVTicker(object userID)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetNavTicker(userID);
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
        /// Table form paired with GetNAVTicker. It takes the same object userID and calls
        /// CommonLibBL.GetNAVTickerData, whose casing matches this method's.
        /// </summary>
        public DataTable GetNAVTickerData(object userID)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetNAVTickerData(userID);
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
        /// Void with no arguments. Returning normally is the only sign of success, and any failure
        /// in CommonLibBL.UpdateFundReturns surfaces as an exception from this call.
        /// </summary>
        public void UpdateFundReturns()
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                commonLibBL.UpdateFundReturns();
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
        /// Returns CommonLibBL.GetLastNAVDate's DateTime; the caller supplies no input.
        /// </summary>
        public DateTime GetLastNAVDate()
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetLastNAVDate();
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
        /// Six arguments go through in amcID, fundID, foliID, transactionDate, tranID,
        /// availableUnits order, and four of them are ints. The decimal from
        /// CommonLibBL.GetAvailableUnits is returned unchanged.
        /// </summary>
        public decimal GetAvailableUnits(int amcID, int fundID, int foliID, DateTime transactionDate, int tranID, decimal availableUnits)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetAvailableUnits(amcID, fundID, foliID, transactionDate, tranID, availableUnits);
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
        /// Takes fundID before folioID, while GetAVGCost and GetAverageCost take folioID first, so
        /// argument order differs from method to method and must be checked at each call site.
        /// </summary>
        public DataTable GetLatestInwardTranDateAndNAV(int fundID, int folioID)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetLatestInwardTranDateAndNAV(fundID, folioID);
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
        /// Fund-only variant of GetLatestInwardTranDateAndNAV, with no folio argument.
        /// </summary>
        public DataTable GetLatestNAVDateAndNAV(int fundID)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetLatestNAVDateAndNAV(fundID);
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
        /// Returns a single DataRow. If CommonLibBL returns null the caller gets null, since
        /// nothing here substitutes a default row.
        /// </summary>
        public DataRow GetLockFormDetails(int menuID)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetLockFormDetails(menuID);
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
        /// Returns a DBParameters object rather than a number, so callers read the result through
        /// that object. brokageFrom and brokageFromID are the last two ints and are passed in that
        /// order.
        /// </summary>
        public DBParameters GetBrokerageRate(DateTime transactionDate, int fundID, int tranTypeID, decimal transactionAmount, int brokageFrom , int brokageFromID)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetBrokerageRate(transactionDate, fundID, tranTypeID, transactionAmount, brokageFrom,brokageFromID);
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
        /// Extends the GetBrokerageRate arguments with transactionUnit before brokageFrom, and
        /// folioID at the end. With eight parameters, several sharing a type, a positional mistake
        /// still compiles, so calls must match this order.
        /// </summary>
        public DBParameters GetBrokerageOffered(DateTime transactionDate, int fundID, int tranTypeID, decimal transactionAmount, decimal transactionUnit, int brokageFrom , int brokageFromID , int folioID)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetBrokerageOffered(transactionDate, fundID, tranTypeID, transactionAmount, transactionUnit, brokageFrom, brokageFromID, folioID);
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
        /// frequency is a single char passed unchanged. Nothing here checks it against a set of
        /// allowed letters; that is left to CommonLibBL.GetSIPStartDate.
        /// </summary>
        public DateTime GetSIPStartDate(DateTime planStartDate, int sipDay, char frequency)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetSIPStartDate(planStartDate, sipDay, frequency);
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
        /// First of four GetXIRR overloads. This one identifies a holding by amcID, folioID and
        /// fundID with a marketValue and no end date.
        /// </summary>
        public double GetXIRR(int amcID, int folioID, int fundID, double marketValue)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetXIRR(amcID, folioID, fundID, marketValue);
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
        /// Same as the folio form above plus tillDate; C# selects it when a DateTime is supplied as
        /// the fifth argument.
        /// </summary>
        public double GetXIRR(int amcID, int folioID, int fundID, double marketValue, DateTime tillDate)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetXIRR(amcID, folioID, fundID, marketValue, tillDate);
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
        /// Group form: one groupMemberID plus an XIRRType chosen by the caller. For example,
        /// GetXIRR(7, 1000.0, someType) binds here rather than to a folio overload, because its
        /// third argument is an XIRRType, not an int.
        /// </summary>
        public double GetXIRR(int groupMemberID, double marketValue, XIRRType isGroupMemeberXIRR)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetXIRR(groupMemberID, marketValue, isGroupMemeberXIRR);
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
        /// Group form with a tillDate. A four-argument call lands here or on GetXIRR(int, int, int,
        /// double) according to the types of its third and fourth arguments.
        /// </summary>
        public double GetXIRR(int groupMemberID, double marketValue, XIRRType isGroupMemeberXIRR, DateTime tillDate)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetXIRR(groupMemberID, marketValue, isGroupMemeberXIRR, tillDate);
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
        /// The three-argument form leaves both holiday flags to CommonLibBL's own three-argument
        /// overload instead of supplying values here.
        /// </summary>
        public DateTime GetSIPNextDate(int fundID, DateTime nextSIPDate, char frequency)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetSIPNextDate(fundID, nextSIPDate, frequency);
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
        /// Forwards both bools. They are adjacent, so swapping isConsiderSaturdaySundayHoliday and
        /// isConsiderHoliday at a call site would compile silently.
        /// </summary>
        public DateTime GetSIPNextDate(int fundID, DateTime nextSIPDate, char frequency, bool isConsiderSaturdaySundayHoliday, bool isConsiderHoliday)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetSIPNextDate(fundID, nextSIPDate, frequency, isConsiderSaturdaySundayHoliday, isConsiderHoliday);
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
        /// Returns the string from CommonLibBL.GetAutoFolioNumber. Each call makes a new
        /// CommonLibBL, and nothing in this class keeps or reuses a number returned earlier.
        /// </summary>
        public string GetAutoFolioNumber()
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetAutoFolioNumber();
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
        /// Reads CommonLibBL.GetCurrentDBVersion's table; no input is needed.
        /// </summary>
        public DataTable GetCurrentDBVersion()
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetCurrentDBVersion();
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
        /// The three version parts are bytes, so each must lie between 0 and 255. An int such as
        /// 300 must be cast explicitly, and in an unchecked context that cast wraps to 44.
        /// </summary>
        public DataTable GetMinDBVersion(byte applMajorVer, byte applMinorVer, byte applBuildVersion)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetMinDBVersion(applMajorVer, applMinorVer, applBuildVersion);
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
        /// Returns a string for menuID from CommonLibBL.GetFormLocked; LockUnlockForm below is the
        /// matching write call.
        /// </summary>
        public string GetFormLocked(int menuID)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetFormLocked(menuID);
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
        /// Void. The lockUnLock bool picks the direction and is forwarded with menuID and machName;
        /// finishing without an exception is the only success signal.
        /// </summary>
        public void LockUnlockForm(int menuID, string machName, bool lockUnLock)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                commonLibBL.LockUnlockForm(menuID, machName, lockUnLock);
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
        /// int overload of GetSchemeData. The string overload below takes scheInfo instead, and C#
        /// picks between them by the argument's static type.
        /// </summary>
        public DataRow GetSchemeData(int schemeId) 
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetSchemeData(schemeId);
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
        /// String overload. A call such as GetSchemeData(null) compiles and binds here, because
        /// null cannot convert to int.
        /// </summary>
        public DataRow GetSchemeData(string scheInfo) 
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetSchemeData(scheInfo);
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
        /// Void save taking two strings and a LicenseType. All three go to
        /// CommonLibBL.SaveSchemeData, and only an exception indicates failure.
        /// </summary>
        public void SaveSchemeData(string scheInfo, string otheInfo, LicenseType licenseType)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                commonLibBL.SaveSchemeData(scheInfo, otheInfo, licenseType);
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
        /// Returns CommonLibBL.GetLetterHead's table with no input; GetLetterHead_Subbroker further
        /// down is the variant keyed by user and type.
        /// </summary>
        public DataTable GetLetterHead()
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetLetterHead(); ;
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
        /// Forwards the three strings as given to CommonLibBL.GetCustomerInfo; the bridge keeps
        /// none of them after returning.
        /// </summary>
        public string GetCustomerInfo(String encryptkeyForCustomerInfo, String serialCode, String licenceKey)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetCustomerInfo(encryptkeyForCustomerInfo, serialCode, licenceKey);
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
        /// Hands back the array reference from CommonLibBL, so its length and element order are set
        /// there.
        /// </summary>
        public string[] GetLicenceKeySerialCode()
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetLicenceKeySerialCode();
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
        /// Takes foliId before fundId. The DataTable from CommonLibBL.CalculateFIFO is returned
        /// unchanged.
        /// </summary>
        public DataTable CalculateFIFO(int foliId, int fundId, DateTime tranDate)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.CalculateFIFO(foliId, fundId, tranDate);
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
        /// Forwards userID and applID to read a single bool from
        /// CommonLibBL.GetCalculateOnFIFOBasisFlag; both are ints, so their order matters.
        /// </summary>
        public bool GetCalculateOnFIFOBasisFlag(int userID, int applID)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetCalculateOnFIFOBasisFlag(userID, applID);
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
        /// Returns CommonLibBL.GetCurrentCheckSum's string. GetCheckSumData below makes its own
        /// call on a separate CommonLibBL instance, so the two values are not read from one object.
        /// </summary>
        public string GetCurrentCheckSum()
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetCurrentCheckSum();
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
        /// Second checksum-related string, fetched by a separate CommonLibBL.GetCheckSumData call.
        /// </summary>
        public string GetCheckSumData()
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetCheckSumData();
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
        /// Forwards fundID and effectiveFrom to CommonLibBL.GetUpfrontReceivableMasterDetail; the
        /// trail variant below has the same argument shape.
        /// </summary>
        public DataTable GetUpfrontReceivableMasterDetail(int fundID, DateTime effectiveFrom)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetUpfrontReceivableMasterDetail(fundID, effectiveFrom);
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
        /// Trail counterpart of the upfront method, taking the same fundID and effectiveFrom
        /// arguments.
        /// </summary>
        public DataTable GetTrailReceivableMasterDetail(int fundID, DateTime effectiveFrom)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetTrailReceivableMasterDetail(fundID, effectiveFrom);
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
        /// Reads CommonLibBL.GetMFWELicenseRegister's table; no input is needed.
        /// </summary>
        public DataTable GetMFWELicenseRegister()
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetMFWELicenseRegister();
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
        /// Returns an int for one folioID from CommonLibBL.GetTransactionsOfFolio, passed back
        /// without interpretation.
        /// </summary>
        public int GetTransactionsOfFolio(int folioID)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetTransactionsOfFolio(folioID);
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
        /// Passes a DataRow, an MFTransaction and isThrowException through. The returned
        /// DBParameters and any exception both come straight from CommonLibBL, and the catch
        /// rethrows whatever escapes, whatever the flag was.
        /// </summary>
        public DBParameters CheckTransactionUniqueValidation(DataRow masterRow, MFTransaction mfTransactionMaster, bool isThrowException)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.CheckTransactionUniqueValidation(masterRow, mfTransactionMaster, isThrowException);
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
        /// saleChanID is an out parameter bound directly to CommonLibBL.IsFolioShared's out
        /// argument. The caller therefore receives the value CommonLibBL assigns, alongside the
        /// bool result.
        /// </summary>
        public bool IsFolioShared(int foliID, int fundID, DateTime tranDate, out int saleChanID)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                
                // The out argument is written by CommonLibBL during this call; if the call throws,
                // the catch rethrows and the caller never reaches code that reads saleChanID.
                return commonLibBL.IsFolioShared(foliID, fundID, tranDate, out saleChanID);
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
        /// Forwards foliID, fundID and tranDate to CommonLibBL.IsBackDatedTransaction and returns
        /// its bool as is.
        /// </summary>
        public bool IsBackDatedTransaction(int foliID, int fundID, DateTime tranDate)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);

                return commonLibBL.IsBackDatedTransaction(foliID, fundID, tranDate);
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
        /// Seven inputs plus out tranShareFoliID. As with IsFolioShared, CommonLibBL writes the out
        /// value, and the caller can rely on it only when the call returns normally.
        /// </summary>
        public bool IsFolioShareTransactionExist(int foliID, int fundID, DateTime tranDate, decimal amount, decimal units, int tranType, string regiTranNumb, out int tranShareFoliID)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.IsFolioShareTransactionExist(foliID, fundID, tranDate, amount, units, tranType, regiTranNumb, out tranShareFoliID);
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
        /// Hands the caller's outwardRow object to CommonLibBL.SplitOutward and returns the
        /// DataTable it builds; the row is not cloned first.
        /// </summary>
        public DataTable SplitOutward(DataRow outwardRow)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.SplitOutward(outwardRow);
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
        /// Returns a DataSet from CommonLibBL.GetTheme. Like SaveTheme below, it has no finally
        /// block, which changes neither the result nor the rethrow.
        /// </summary>
        public DataSet GetTheme()
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
            return commonLibBL.GetTheme(); 
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Passes the caller's themeTable object to CommonLibBL.SaveTheme and returns its bool.
        /// </summary>
        public bool SaveTheme(DataTable themeTable)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.SaveTheme(themeTable);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Takes folioID, fundID and transactionsUpTo. GetAverageCost below takes the same three
        /// arguments but calls a different CommonLibBL method, so the two are not two names for one
        /// call.
        /// </summary>
        public double GetAVGCost(int folioID, int fundID, DateTime transactionsUpTo)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetAVGCost(folioID, fundID, transactionsUpTo);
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
        /// Passes the DataView object itself, so any row filter or sort the caller set on
        /// dvCustomer is part of what CommonLibBL receives.
        /// </summary>
        public DataTable GetCustomerTransactionData(DataView dvCustomer)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetCustomerTransactionData(dvCustomer);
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
        /// Sends a DBParameters object and returns CommonLibBL.GetMailText's DataSet; the bridge
        /// neither reads nor adds parameters.
        /// </summary>
        public DataSet GetMailText(DBParameters parameters)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetMailText(parameters);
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
        /// Void write counterpart of GetMailText, taking the same DBParameters type.
        /// </summary>
        public void SaveMailText(DBParameters parameters)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                commonLibBL.SaveMailText(parameters);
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
        /// Forwards productId to CommonLibBL.GetProductCategory; the table comes back unchanged.
        /// </summary>
        public DataTable GetProductCategory(int productId)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetProductCategory(productId);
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
        /// Takes two DataViews, groups first and members second. Both have the same type, so
        /// swapping them compiles, and call sites must keep this order.
        /// </summary>
        public DataTable GetGroupMembersTable(DataView dvGroups, DataView dvMembers)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetGroupMembersTable(dvGroups, dvMembers);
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
        /// poliKey is a long, wider than the int keys used elsewhere. It is passed with
        /// isVMProPolicy and tillDate to CommonLibBL.GetCashOutTillDate.
        /// </summary>
        public DataTable GetCashOutTillDate(long poliKey, bool isVMProPolicy, DateTime tillDate) 
        {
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
        /// <summary>
        /// Void log write; the DBParameters object is passed as is to
        /// CommonLibBL.SaveFOIFAAppReneLog.
        /// </summary>
        public void SaveFOIFAAppReneLog(DBParameters parameters)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                commonLibBL.SaveFOIFAAppReneLog(parameters);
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
        /// Returns CommonLibBL.IsLockedDWTDataUpdateMode's bool for the given DBParameters.
        /// </summary>
        public bool IsLockedDWTDataUpdateMode(DBParameters parameters)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.IsLockedDWTDataUpdateMode(parameters);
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
        /// type is a plain int forwarded to CommonLibBL.GetWidgetList, with no range placed on it
        /// here.
        /// </summary>
        public DataTable GetWidgetList(int type)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetWidgetList(type);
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
        /// Returns a DataSet for one IFAID from CommonLibBL.GetSubscriptionDetails.
        /// </summary>
        public DataSet GetSubscriptionDetails(int IFAID)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetSubscriptionDetails(IFAID);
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
        /// Void. The caller's DataRow array object is passed itself, so an empty array or a null
        /// reaches CommonLibBL unchanged, and its handling is decided there.
        /// </summary>
        public void MarkAsNotDuplicate(DataRow[] transactions)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                commonLibBL.MarkAsNotDuplicate(transactions);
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
        /// Login-side mirror of GetIFADBName(int), calling CommonLibBL.GetLoginIFADBName with the
        /// same int argument.
        /// </summary>
        public DataTable GetLoginIFADBName(int ifaID)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetLoginIFADBName(ifaID);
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
        /// Login-side mirror of GetIFAID, taking a database-name string.
        /// </summary>
        public DataTable GetLoginIFAID(string ifaDbName)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetLoginIFAID(ifaDbName);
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
        /// String overload of GetIFADBName: it takes emaiID and returns a string, not a table.
        /// GetIFADBName(5) binds to the int form and yields a DataTable, while any string argument
        /// binds here.
        /// </summary>
        public string GetIFADBName(string emaiID) 
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetIFADBName(emaiID);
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
        /// Takes fundID, folioID, CBUnits, BalanceUnit and Transdate in that order. CBUnits and
        /// BalanceUnit are both decimal, so swapping them would compile; the decimal result is
        /// CommonLibBL's.
        /// </summary>
        public decimal GetBalanceUnits(int fundID, int folioID, decimal CBUnits, decimal BalanceUnit, DateTime Transdate)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetBalanceUnits(fundID,  folioID,  CBUnits,  BalanceUnit,  Transdate);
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
        /// Takes the same three arguments as GetNAV but returns a string from
        /// CommonLibBL.GetCWPNAV, so a caller who needs a number must convert it.
        /// </summary>
        public string GetCWPNAV(int fundID, DateTime transactionDate, double NAV) 
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetCWPNAV(fundID, transactionDate, NAV); ;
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
        /// Returns a bool for membID from CommonLibBL.IsMembBSERegistrar.
        /// </summary>
        public bool IsMembBSERegistrar(int membID) 
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.IsMembBSERegistrar(membID);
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
        /// Returns a string for IFAID. Unlike GetIFADBName(int), it calls
        /// CommonLibBL.GetIFADBNameForMobile and returns a string rather than a DataTable.
        /// </summary>
        public string GetIFADBNameForMobile(int IFAID) 
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetIFADBNameForMobile(IFAID);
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
        /// Passes GroupID and DBUsed through to CommonLibBL.GetPasswordForMobile and returns its
        /// string; nothing is stored in the bridge.
        /// </summary>
        public string GetPasswordForMobile(int GroupID, String DBUsed)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
            return commonLibBL.GetPasswordForMobile(GroupID, DBUsed); 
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
        /// Takes the same GroupID and DBUsed pair as GetPasswordForMobile and returns
        /// CommonLibBL.GetMobileInvite's table.
        /// </summary>
        public DataTable GetMobileInvite(int GroupID, String DBUsed)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetMobileInvite(GroupID, DBUsed);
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
        /// Returns a String for ID and DBUsed from CommonLibBL.GetMobilesmsLogo;
        /// GetMobilesmsLogoName below takes the same pair.
        /// </summary>
        public String GetMobilesmsLogo(int ID, String DBUsed)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetMobilesmsLogo(ID, DBUsed);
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
        /// Name counterpart of GetMobilesmsLogo, with identical arguments.
        /// </summary>
        public string GetMobilesmsLogoName(int ID, String DBUsed)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetMobilesmsLogoName(ID, DBUsed);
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
        /// Takes membID, foliID, fundID and diviDate in that order and returns CommonLibBL's
        /// decimal.
        /// </summary>
        public decimal GetBalanceUnitsBeforeDividend(int membID, int foliID, int fundID, DateTime diviDate)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetBalanceUnitsBeforeDividend(membID, foliID, fundID, diviDate);
            }
            catch (Exception ex)
            {
                // throw ex rethrows the same exception object, but its stack trace restarts at
                // this line, so frames from inside CommonLibBL are not in the trace the caller
                // sees; later methods catching Exception ex behave the same way.
                throw ex;
            }
            finally
            {
                commonLibBL = null;
            }
        }
        /// <summary>
        /// Returns the bool from CommonLibBL.UpdateTransactionData for a DBParameters object; it is
        /// separate from UpdateTransactions, which takes a DataTable.
        /// </summary>
        public bool UpdateTransactionData(DBParameters param)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.UpdateTransactionData(param);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonLibBL = null;
            }
        }
        /// <summary>
        /// Returns the DataSet that CommonLibBL.GetCommonFilterData builds from the given
        /// parameters.
        /// </summary>
        public DataSet GetCommonFilterData(DBParameters param)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetCommonFilterData(param);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonLibBL = null;
            }
        }
        /// <summary>
        /// Forwards foliID, fundID and sipEndDate to CommonLibBL.GetInwardOutwardTransForActiveSIP
        /// and returns its DataSet.
        /// </summary>
        public DataSet GetInwardOutwardTransForActiveSIP(int foliID, int fundID, DateTime sipEndDate)
        {
            CommonLibBL commonLibBL = new CommonLibBL(dataLibrary);
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetInwardOutwardTransForActiveSIP(foliID, fundID, sipEndDate);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonLibBL = null;
            }
        }
        /// <summary>
        /// Returns the bool from CommonLibBL.UpdateNewModulesReminderDate.
        /// </summary>
        public bool UpdateNewModulesReminderDate(DBParameters param)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.UpdateNewModulesReminderDate(param);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonLibBL = null;
            }
        }
        /// <summary>
        /// Returns the bool from CommonLibBL.UpdateSystematicID; the DBParameters are not examined
        /// here.
        /// </summary>
        public bool UpdateSystematicID(DBParameters param)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.UpdateSystematicID(param);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonLibBL = null;
            }
        }
        /// <summary>
        /// Passes the caller's detailRow and detailData objects and returns the int from
        /// CommonLibBL.SaveModelPortFolio. GetModelPortFolio and DeleteModelDetail below are the
        /// related read and delete calls.
        /// </summary>
        public int SaveModelPortFolio(DataRow detailRow, DataSet detailData)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.SaveModelPortFolio(detailRow, detailData);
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
        /// quotationID is typed object and forwarded without a cast. A null DataRow from
        /// CommonLibBL reaches the caller as null.
        /// </summary>
        public DataRow GetMasterRow(object quotationID)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetMasterRow(quotationID);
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
        /// Reads a table by int ModelId from CommonLibBL.GetModelPortFolio.
        /// </summary>
        public DataTable GetModelPortFolio(int ModelId)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetModelPortFolio(ModelId);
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
        /// ModelId is object here, although GetModelPortFolio takes an int, so whatever boxed value
        /// the caller passes goes through uncast.
        /// </summary>
        public bool DeleteModelDetail(object ModelId)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.DeleteModelDetail(ModelId);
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
        /// Returns the bool from CommonLibBL.UpdatePrivacyPolicyStatus.
        /// </summary>
        public bool UpdatePrivacyPolicyStatus(DBParameters param)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.UpdatePrivacyPolicyStatus(param);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonLibBL = null;
            }
        }
        /// <summary>
        /// Same DBParameters-in, DataSet-out shape as GetMailText, but routed to
        /// CommonLibBL.GetIntimationMailText.
        /// </summary>
        public DataSet GetIntimationMailText(DBParameters parameters)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetIntimationMailText(parameters);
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
        /// Passes the caller's DataTable to CommonLibBL.DeleteAUMMisMatchData and returns its bool;
        /// FreezeFolios and UpdateTransactions below take a table with the same parameter name.
        /// </summary>
        public bool DeleteAUMMisMatchData(DataTable dtTranDeta)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.DeleteAUMMisMatchData(dtTranDeta);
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
        /// The bool comes first and the user id second; both go to
        /// CommonLibBL.UpdateGoogleDriveConfigured unchanged.
        /// </summary>
        public bool UpdateGoogleDriveConfigured(bool isGDriveConfigured, Int32 UserID)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.UpdateGoogleDriveConfigured(isGDriveConfigured, UserID);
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
        /// Returns CommonLibBL.DownloadsSave's bool for the given table.
        /// </summary>
        public bool DownloadsSave(DataTable dtdownloadsQuote)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.DownloadsSave(dtdownloadsQuote);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonLibBL = null;
            }
        }

        /// <summary>
        /// Returns the bool from CommonLibBL.AllDetailWMPROMenuLogSave for the menu log table.
        /// </summary>
        public bool AllDetailWMPROMenuLogSave(DataTable dtMenuLog)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.AllDetailWMPROMenuLogSave(dtMenuLog);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonLibBL = null;
            }
        }


        /// <summary>
        /// Companion log save for dtMenuLogiLog, calling CommonLibBL.WMPROLogiLogSave.
        /// </summary>
        public bool WMPROLogiLogSave(DataTable dtMenuLogiLog)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.WMPROLogiLogSave(dtMenuLogiLog);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonLibBL = null;
            }
        }
        /// <summary>
        /// Takes docuId then GrouID. Both are ints, so their order must match; the table comes from
        /// CommonLibBL.GetDownloadsData.
        /// </summary>
        public DataTable GetDownloadsData(int docuId, int GrouID)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetDownloadsData(docuId, GrouID);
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
        /// Reads CommonLibBL.GetLoginRecords's table; no input is needed.
        /// </summary>
        public DataTable GetLoginRecords()
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetLoginRecords();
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
        /// Passes the pCategory string and the pNoofDays int to CommonLibBL.GetAppUsageCountDetail.
        /// No bound is placed on the day count here, so zero or negative values pass straight
        /// through.
        /// </summary>
        public DataTable GetAppUsageCountDetail(string pCategory, int pNoofDays)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetAppUsageCountDetail(pCategory, pNoofDays);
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
        /// Returns CommonLibBL.GetAppUsageMenuDetail's table for pGrouID.
        /// </summary>
        public DataTable GetAppUsageMenuDetail(int pGrouID)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetAppUsageMenuDetail(pGrouID);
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
        /// Returns CommonLibBL.GetAppUsageLIQuotesUserDetails's table for QuotID.
        /// </summary>
        public DataTable GetAppUsageLIQuotesUserDetails(int QuotID)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetAppUsageLIQuotesUserDetails(QuotID);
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
        /// Another DBParameters-to-DataSet mail-text call, routed to
        /// CommonLibBL.GetSerRequMailText.
        /// </summary>
        public DataSet GetSerRequMailText(DBParameters parameters)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetSerRequMailText(parameters);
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
        /// DistId is typed object and forwarded without a cast; the DataSet comes back unchanged.
        /// </summary>
        public DataSet GetAumReconciliationSummary(object DistId)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetAumReconciliationSummary(DistId);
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
        /// Returns CommonLibBL.CheckScheduledLinkStatus's bool for the parameters.
        /// </summary>
        public bool CheckScheduledLinkStatus(DBParameters param)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.CheckScheduledLinkStatus(param);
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
        /// Returns CommonLibBL.FreezeFolios's bool for the caller's table object.
        /// </summary>
        public bool FreezeFolios(DataTable dtTranDeta)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.FreezeFolios(dtTranDeta);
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
        /// Returns CommonLibBL.UpdateTransactions's bool. This table-based call is distinct from
        /// UpdateTransactionData, which takes DBParameters.
        /// </summary>
        public bool UpdateTransactions(DataTable dtTranDeta)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.UpdateTransactions(dtTranDeta);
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
        /// Returns a DataTable, not a DataSet, from CommonLibBL.GetUpdatedVersionDetails.
        /// </summary>
        public DataTable GetUpdatedVersionDetails(DBParameters parameters)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetUpdatedVersionDetails(parameters);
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
        /// Returns the bool from CommonLibBL.UpdateVersionViewStatus for IFAID.
        /// </summary>
        public bool UpdateVersionViewStatus(int IFAID)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.UpdateVersionViewStatus(IFAID);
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
        /// Void despite its Get prefix, so whatever CommonLibBL.GetDataForBookProfitStopLossWidget
        /// produces is not passed back through this method; only an exception reaches the caller.
        /// </summary>
        public void GetDataForBookProfitStopLossWidget(Int32 userID, Int32 applID)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                commonLibBL.GetDataForBookProfitStopLossWidget(userID, applID);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonLibBL = null;
            }
        }
        /// <summary>
        /// Reads CommonLibBL.GetSensexNiftyData's table; no input is needed.
        /// </summary>
        public DataTable GetSensexNiftyData()
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetSensexNiftyData();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonLibBL = null;
            }
        }
        /// <summary>
        /// Reads CommonLibBL.GetCAMPSExpiryDetail's table; no input is needed.
        /// </summary>
        public DataTable GetCAMPSExpiryDetail()
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetCAMPSExpiryDetail();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonLibBL = null;
            }
        }
        /// <summary>
        /// Reads a table with no input; it pairs with SaveBankForOtherInvestment and
        /// DeleteBankFromOtherInvestment below.
        /// </summary>
        public DataTable GetBankDetailsForOtherInvestment()
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetBankDetailsForOtherInvestment();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonLibBL = null;
            }
        }
        /// <summary>
        /// Void save of issuedByName. The delete below takes an Int32 issueByID instead of a name.
        /// </summary>
        public void SaveBankForOtherInvestment(string issuedByName)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                commonLibBL.SaveBankForOtherInvestment(issuedByName);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonLibBL = null;
            }
        }
        /// <summary>
        /// Void delete by issueByID; success is shown only by returning without an exception.
        /// </summary>
        public void DeleteBankFromOtherInvestment(Int32 issueByID)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                commonLibBL.DeleteBankFromOtherInvestment(issueByID);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonLibBL = null;
            }
        }
        /// <summary>
        /// Void save of the recommended-funds table; DeleteRecommendedFund below also takes a
        /// table.
        /// </summary>
        public void SaveRecommendedFunds(DataTable dtSaveRecommended)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                commonLibBL.SaveRecommendedFunds(dtSaveRecommended);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonLibBL = null;
            }
        }
        /// <summary>
        /// RecodFundID is typed object and passed uncast; a DataSet comes back.
        /// </summary>
        public DataSet GetRecoFund(object RecodFundID)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetRecoFund(RecodFundID);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonLibBL = null;
            }
        }
        /// <summary>
        /// Void delete driven by the caller's table, which is passed as the same object.
        /// </summary>
        public void DeleteRecommendedFund(DataTable dtDeleteRecommended)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                commonLibBL.DeleteRecommendedFund(dtDeleteRecommended);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonLibBL = null;
            }
        }
        /// <summary>
        /// Returns CommonLibBL.GetMultipleEmailIDForMail's table for UserID.
        /// </summary>
        public DataTable GetMultipleEmailIDForMail(int UserID)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetMultipleEmailIDForMail(UserID);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonLibBL = null;
            }
        }
        /// <summary>
        /// DBParameters in, DataSet out, via CommonLibBL.GetAWSData.
        /// </summary>
        public DataSet GetAWSData(DBParameters dbparameter)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetAWSData(dbparameter);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonLibBL = null;
            }
        }
        /// <summary>
        /// ceaseDate comes before sipID. DeleteSIPTransactions takes the same pair, so a caller can
        /// read and then delete with identical arguments.
        /// </summary>
        public DataSet GetSIPTransactions(DateTime ceaseDate, int sipID)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetSIPTransactions(ceaseDate, sipID);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonLibBL = null;
            }
        }
        /// <summary>
        /// Void delete for the same ceaseDate and sipID pair as GetSIPTransactions.
        /// </summary>
        public void DeleteSIPTransactions(DateTime ceaseDate, int sipID)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                commonLibBL.DeleteSIPTransactions(ceaseDate, sipID);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonLibBL = null;
            }
        }
        /// <summary>
        /// Passes the Type and SearchText strings unchanged, so an empty or null search text is for
        /// CommonLibBL to handle.
        /// </summary>
        public DataSet GetIFSCCityData(string Type, string SearchText)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetIFSCCityData(Type, SearchText);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonLibBL = null;
            }
        }
        /// <summary>
        /// Takes GrouID then MembID; the table from CommonLibBL.GetPDFPassword is returned without
        /// inspection.
        /// </summary>
        public DataTable GetPDFPassword(int GrouID, int MembID)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetPDFPassword(GrouID, MembID);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonLibBL = null;
            }
        }
        /// <summary>
        /// Returns the int from CommonLibBL.SaveScheduleReportMangData.
        /// </summary>
        public int SaveScheduleReportMangData(DBParameters param)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.SaveScheduleReportMangData(param);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonLibBL = null;
            }
        }
        /// <summary>
        /// Read counterpart of SaveScheduleReportMangData, taking the same parameter type.
        /// </summary>
        public DataSet GetScheduleReportMangData(DBParameters param)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetScheduleReportMangData(param);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonLibBL = null;
            }
        }
        /// <summary>
        /// lastDebitDate is a string, not a DateTime, and is passed without parsing, so its format
        /// is whatever the caller supplies.
        /// </summary>
        public void UpdateSIPAsCeased(int sipID, string lastDebitDate, bool isSIPCeased)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                commonLibBL.UpdateSIPAsCeased(sipID, lastDebitDate, isSIPCeased);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonLibBL = null;
            }
        }
        /// <summary>
        /// Void despite its Get prefix. TranID, sipID and Type are forwarded, and nothing is
        /// returned.
        /// </summary>
        public void GetUpdateMappSIPTrans(int TranID, int sipID, string Type)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                commonLibBL.GetUpdateMappSIPTrans(TranID, sipID, Type);
            }
            catch (Exception ex)
            {                
                throw ex;
            }
            finally
            {
                commonLibBL = null;
            }
        }
        
        /// <summary>
        /// Returns the table from CommonLibBL.GetGroupheadDetailsForApp; GetGroupHeadData below is
        /// a separate CommonLibBL method taking the same int.
        /// </summary>
        public DataTable GetGroupheadDetailsForApp(int GrouID)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetGroupheadDetailsForApp(GrouID);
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
        /// Same argument list as GetAVGCost, but it calls CommonLibBL.GetAverageCost.
        /// </summary>
        public double GetAverageCost(int folioID, int fundID, DateTime transactionsUpTo)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetAverageCost(folioID, fundID, transactionsUpTo);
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
        /// Forwards IFAID and IFAEmail to CommonLibBL.GetDBKey; the string result is not kept here.
        /// </summary>
        public string GetDBKey(Int32 IFAID, string IFAEmail)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetDBKey(IFAID, IFAEmail);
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
        /// StartDate is optional with a null default and is forwarded on every call, so omitting it
        /// makes CommonLibBL receive null. With nine required arguments, several of them ints and
        /// bools, call sites must follow this order exactly.
        /// </summary>
        public DataSet PairingSwtOutSwtIn(int Membid, DataTable dtFolio, DateTime Date, bool IsNotRedeemed, bool isGroupWise, int groupID,
            int FlagCategoryType, bool IncludeRedeemedUnits, int fundCateID, string StartDate = null)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.PairingSwtOutSwtIn(Membid, dtFolio, Date, IsNotRedeemed, isGroupWise, groupID, FlagCategoryType, IncludeRedeemedUnits, fundCateID, StartDate);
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
        /// Forwards UserID and Type to CommonLibBL.GetLetterHead_Subbroker, whereas GetLetterHead
        /// takes no arguments.
        /// </summary>
        public DataTable GetLetterHead_Subbroker(int UserID, string Type)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetLetterHead_Subbroker(UserID, Type);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonLibBL = null;
            }
        }
        /// <summary>
        /// Reads ARN correction data as a DataSet; the next four methods take the same DBParameters
        /// argument.
        /// </summary>
        public DataSet ARNCorrectionGet(DBParameters dbparam)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.ARNCorrectionGet(dbparam);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonLibBL = null;
            }
        }
        /// <summary>
        /// Returns CommonLibBL.ARNCorrectionUpdate's bool.
        /// </summary>
        public bool ARNCorrectionUpdate(DBParameters dbparam)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.ARNCorrectionUpdate(dbparam);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonLibBL = null;
            }
        }
        /// <summary>
        /// Returns CommonLibBL.ARNCorrectionDelete's bool.
        /// </summary>
        public bool ARNCorrectionDelete(DBParameters dbparam)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.ARNCorrectionDelete(dbparam);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonLibBL = null;
            }
        }
        /// <summary>
        /// Returns the DataSet from CommonLibBL.ArnCorrectiontransactiondetails. Its mixed casing
        /// differs from the other ARN methods, and callers must match it.
        /// </summary>
        public DataSet ArnCorrectiontransactiondetails(DBParameters dbparam)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.ArnCorrectiontransactiondetails(dbparam);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonLibBL = null;
            }
        }
        /// <summary>
        /// Returns CommonLibBL.ARNCorrectionUpdateTrans's bool.
        /// </summary>
        public bool ARNCorrectionUpdateTrans(DBParameters dbparam)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.ARNCorrectionUpdateTrans(dbparam);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonLibBL = null;
            }
        }
        
        /// <summary>
        /// Returns a DataSet from CommonLibBL.SMSEmailExhaustAlert; no input is needed.
        /// </summary>
        public DataSet SMSEmailExhaustAlert()
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.SMSEmailExhaustAlert();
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
        /// Returns CommonLibBL.GetImportFilePassword's table for IFAID.
        /// </summary>
        public DataTable GetImportFilePassword(Int32 IFAID)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetImportFilePassword(IFAID);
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
        /// Pincode is an int, so a leading zero cannot be carried, and the literal 0600 in C# is
        /// simply 600. Like GetTheme, this method has no finally block.
        /// </summary>
        public DataTable GetCityStateDeta(int Pincode)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetCityStateDeta(Pincode);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// DBParameters in, DataSet out, via CommonLibBL.GetEkycPassword.
        /// </summary>
        public DataSet GetEkycPassword(DBParameters parameters)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetEkycPassword(parameters);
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
        /// Returns a DataSet from the save, since that is what CommonLibBL.SaveEkycDetails returns,
        /// rather than a bool.
        /// </summary>
        public DataSet SaveEkycDetails(DBParameters parameters)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.SaveEkycDetails(parameters);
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
        /// Returns the DataSet from CommonLibBL.GetIFAIsRegistered for the parameters.
        /// </summary>
        public DataSet GetIFAIsRegistered(DBParameters parameters)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetIFAIsRegistered(parameters);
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
        /// sipID defaults to 0, so UpdateSIPMapping() sends 0 to CommonLibBL.UpdateSIPMapping,
        /// exactly as UpdateSIPMapping(0) does.
        /// </summary>
        public bool UpdateSIPMapping(int sipID = 0)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.UpdateSIPMapping(sipID);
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
        /// Returns CommonLibBL.GetHomePageAlertData's DataSet.
        /// </summary>
        public DataSet GetHomePageAlertData(DBParameters param)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetHomePageAlertData(param);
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
        /// Returns a DataTable, not a DataSet, from CommonLibBL.GetFundFactSheet.
        /// </summary>
        public DataTable GetFundFactSheet(DBParameters param)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetFundFactSheet(param);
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
        /// fundID comes before userID. Both are ints, so their order matters.
        /// </summary>
        public bool DeleteWatchListFund(int fundID, int userID)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.DeleteWatchListFund(fundID, userID);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonLibBL = null;
            }
        }

        /// <summary>
        /// Takes MenuID and returns a table; SaveReportOptions below writes a table back.
        /// </summary>
        public DataTable GetReportOptions(int MenuID)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetReportOptions(MenuID);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonLibBL = null;
            }
        }

        /// <summary>
        /// Returns CommonLibBL.SaveReportOptions's bool for the caller's table.
        /// </summary>
        public bool SaveReportOptions(DataTable dtRepoOptions)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.SaveReportOptions(dtRepoOptions);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonLibBL = null;
            }
        }
        /// <summary>
        /// Reads a DataSet for the parameters; RiskProfileDetailsUpdate below takes a DataTable
        /// instead.
        /// </summary>
        public DataSet RiskProfileDetailsGet(DBParameters param)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.RiskProfileDetailsGet(param);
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
        /// Returns the bool from CommonLibBL.RiskProfileDetailsUpdate.
        /// </summary>
        public bool RiskProfileDetailsUpdate(DataTable dtRiskProfile)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.RiskProfileDetailsUpdate(dtRiskProfile);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonLibBL = null;
            }
        }

        /// <summary>
        /// Reads a DataSet; AddonTrialModuleSave below writes a table.
        /// </summary>
        public DataSet AddonModulesGet(DBParameters param)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.AddonModulesGet(param);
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
        /// Returns CommonLibBL.AddonTrialModuleSave's bool.
        /// </summary>
        public bool AddonTrialModuleSave(DataTable dtAddon)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.AddonTrialModuleSave(dtAddon);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonLibBL = null;
            }
        }
        /// <summary>
        /// Returns a DataSet with no input; SaveHealthCheckData below is the write call.
        /// </summary>
        public DataSet GetInvestorDataforHealthCheck()
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetInvestorDataforHealthCheck();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonLibBL = null;
            }
        }

        /// <summary>
        /// Returns CommonLibBL.SaveHealthCheckData's bool.
        /// </summary>
        public bool SaveHealthCheckData(DBParameters param)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.SaveHealthCheckData(param);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonLibBL = null;
            }
        }

        /// <summary>
        /// Passes the caller's string array as the same array object; an empty array is forwarded
        /// like any other.
        /// </summary>
        public DataTable GetExchangeSchemesDetails(string[] exchScheISINs)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetExchangeSchemesDetails(exchScheISINs);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonLibBL = null;
            }
        }

        /// <summary>
        /// Passes a WidgetMaster object to CommonLibBL.SaveWidgetMaster and returns its bool.
        /// </summary>
        public bool SaveWidgetMaster(WidgetMaster WidgetMaster)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.SaveWidgetMaster(WidgetMaster);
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
        /// Returns a string, not a DateTime, so the caller must parse it if a date value is needed.
        /// </summary>
        public string GetWMPROLatestModiDate()
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetWMPROLatestModiDate();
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
        /// Passes a Layout_AppConfig_Master to CommonLibBL.SaveLayoutMaster and returns its bool.
        /// </summary>
        public bool SaveLayoutMaster(Layout_AppConfig_Master Lay_appconfig_Master)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.SaveLayoutMaster(Lay_appconfig_Master);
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
        /// Returns the banner table for ID; EditUpdateBannerDeta and DeleteBannerDetail below are
        /// the write calls.
        /// </summary>
        public DataTable GetBannerDeta(int ID)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetBannerDeta(ID);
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
        /// Returns a table for ID, separate from the DataSet that GetTheme returns.
        /// </summary>
        public DataTable GetThemeMasterData(int ID)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetThemeMasterData(ID);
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
        /// Returns the table from CommonLibBL.GetPosterDeta for PosterID.
        /// </summary>
        public DataTable GetPosterDeta(int PosterID)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetPosterDeta(PosterID);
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
        /// Returns the table for LogoID; EditUpdateLaucherData below is the write side.
        /// </summary>
        public DataTable GetLauncherData(int LogoID)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetLauncherData(LogoID);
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
        /// Ten positional arguments with adjacent strings and ints of the same type. CBy and MBy
        /// are both ints at the end, so their order must match; returns CommonLibBL's bool.
        /// </summary>
        public bool EditUpdateBannerDeta(int BannerID, string BannerName, string BannerDesc, string BannerType, int MenuID, string URL, string BanerImage, int SystemBanner, int CBy, int MBy)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.EditUpdateBannerDeta(BannerID, BannerName, BannerDesc, BannerType, MenuID, URL, BanerImage, SystemBanner, CBy, MBy);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonLibBL = null;
            }
        }

        /// <summary>
        /// Returns CommonLibBL.GetWMProMenuMast's table for ID.
        /// </summary>
        public DataTable GetWMProMenuMast(int ID)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetWMProMenuMast(ID);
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
        /// Returns CommonLibBL.GetWMPROLogo's table; no input is needed.
        /// </summary>
        public DataTable GetWMPROLogo()
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetWMPROLogo();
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
        /// Seven arguments end with CBy, MBy and MenuView, all ints, so a positional error there
        /// still compiles.
        /// </summary>
        public bool EditUpdateMenuCustomization(int MenuID, string MenuName, string MenuDesc, string MenuIcon, int CBy, int MBy, int MenuView)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.EditUpdateMenuCustomization(MenuID, MenuName, MenuDesc, MenuIcon, CBy, MBy, MenuView);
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
        /// Six arguments: PosterID, two strings, SystemPoster, CBy and MBy; the last three are ints
        /// in a row.
        /// </summary>
        public bool EditUpdatePosterMaster(int PosterID, string PosterDesc, string PosterImage, int SystemPoster, int CBy, int MBy)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.EditUpdatePosterMaster(PosterID, PosterDesc, PosterImage, SystemPoster, CBy, MBy);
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
        /// The name is spelled Laucher, matching CommonLibBL, and the four trailing int arguments
        /// must keep this order.
        /// </summary>
        public bool EditUpdateLaucherData(int LogoID, string LogoImage, string LauImage, int LogoCBy, int LogoMBy, int LauCBY, int LauMBy)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.EditUpdateLaucherData(LogoID, LogoImage, LauImage, LogoCBy, LogoMBy, LauCBY, LauMBy);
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
        /// WidgetThumb comes last, after CBy and MBy, unlike the other edit methods, where the
        /// strings come before the ints.
        /// </summary>
        public bool EditUpdateWidgetSettings(int WidgetID, string WidgetTitle, string WidgetSetting, int CBy, int MBy, string WidgetThumb)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.EditUpdateWidgetSettings(WidgetID, WidgetTitle, WidgetSetting, CBy, MBy, WidgetThumb);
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
        /// Void delete by PosterID; only an exception signals failure.
        /// </summary>
        public void DeletePosterDetail(int PosterID)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                commonLibBL.DeletePosterDetail(PosterID);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonLibBL = null;
            }
        }

        /// <summary>
        /// Void delete by BannerID; only an exception signals failure.
        /// </summary>
        public void DeleteBannerDetail(int BannerID)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                commonLibBL.DeleteBannerDetail(BannerID);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonLibBL = null;
            }
        }

        /// <summary>
        /// Returns a bool for the table. InsertHealthInsuQuote below takes the same table type but
        /// returns an int.
        /// </summary>
        public bool HealthInsuQuote(DataTable dtHealInsuQuote)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.HealthInsuQuote(dtHealInsuQuote);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonLibBL = null;
            }
        }

        /// <summary>
        /// Returns CommonLibBL.GetWidget's table for WidgetID.
        /// </summary>
        public DataTable GetWidget(int WidgetID)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetWidget(WidgetID);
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
        /// Returns CommonLibBL.GetLayout's DataSet; no input is needed.
        /// </summary>
        public DataSet GetLayout()
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetLayout();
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
        /// Void update driven by the DBParameters object, passed as is.
        /// </summary>
        public void UpdateDeviceGCMID(DBParameters param)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                commonLibBL.UpdateDeviceGCMID(param);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonLibBL = null;
            }
        }

        /// <summary>
        /// Returns CommonLibBL.GetHealQuoteMemb's DataSet for GrouID.
        /// </summary>
        public DataSet GetHealQuoteMemb(int GrouID)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetHealQuoteMemb(GrouID);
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
        /// Returns the table for GrouID, distinct from GetGroupheadDetailsForApp above.
        /// </summary>
        public DataTable GetGroupHeadData(int GrouID)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetGroupHeadData(GrouID);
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
        /// Void log write; the DBParameters object goes to CommonLibBL.SaveWhatsAppLog unchanged.
        /// </summary>
        public void SaveWhatsAppLog(DBParameters param)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                commonLibBL.SaveWhatsAppLog(param);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonLibBL = null;
            }
        }

        /// <summary>
        /// Void; TempId is forwarded to CommonLibBL.InsertLayoutTemplate and nothing is returned.
        /// </summary>
        public void InsertLayoutTemplate(int TempId)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                commonLibBL.InsertLayoutTemplate(TempId);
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
        /// Returns CommonLibBL.GetUserwiseUsageHist's table for GrouID.
        /// </summary>
        public DataTable GetUserwiseUsageHist(int GrouID)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetUserwiseUsageHist(GrouID);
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
        /// Forwards MenuId and the MenuType string; GetMostAcceFeatureDrill1 below takes the same
        /// pair.
        /// </summary>
        public DataTable GetFeatwiseUsageLog(int MenuId, string MenuType)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetFeatwiseUsageLog(MenuId, MenuType);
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
        /// Returns CommonLibBL.GetWMPROMenuList's table; no input is needed.
        /// </summary>
        public DataTable GetWMPROMenuList()
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetWMPROMenuList();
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
        /// Returns a table with no input; GetMostAcceFeatureDrill1 is the version keyed by menu.
        /// </summary>
        public DataTable GetMostAcceFeature()
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetMostAcceFeature();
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
        /// Returns a table with no input; GetAppChatInitDrill1 below is the version keyed by day
        /// count.
        /// </summary>
        public DataTable GetAppChatInitCount()
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetAppChatInitCount();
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
        /// Takes the same MenuId and MenuType pair as GetFeatwiseUsageLog but calls
        /// CommonLibBL.GetMostAcceFeatureDrill1.
        /// </summary>
        public DataTable GetMostAcceFeatureDrill1(int MenuId, string MenuType)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetMostAcceFeatureDrill1(MenuId, MenuType);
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
        /// pNoofDays is forwarded with no bound, so zero or negative values pass through to
        /// CommonLibBL.
        /// </summary>
        public DataTable GetAppChatInitDrill1(int pNoofDays)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetAppChatInitDrill1(pNoofDays);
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
        /// Returns a table with no input; GetBannerClickDrill1Count below is the version keyed by
        /// day count.
        /// </summary>
        public DataTable GetBannerClickCount()
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetBannerClickCount();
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
        /// pNoofDays is forwarded as given to CommonLibBL.GetBannerClickDrill1Count.
        /// </summary>
        public DataTable GetBannerClickDrill1Count(int pNoofDays)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetBannerClickDrill1Count(pNoofDays);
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
        /// Void update from DBParameters; GetDeviceIdOfAdvisor below is the matching read.
        /// </summary>
        public void UpdateAdvisorDeviceID(DBParameters param)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                commonLibBL.UpdateAdvisorDeviceID(param);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonLibBL = null;
            }
        }

        /// <summary>
        /// Returns an int from CommonLibBL.InsertHealthInsuQuote, whereas HealthInsuQuote above
        /// returns a bool for the same table type.
        /// </summary>
        public int InsertHealthInsuQuote(DataTable dtHealInsuQuote)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.InsertHealthInsuQuote(dtHealInsuQuote);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonLibBL = null;
            }
        }

        /// <summary>
        /// Returns CommonLibBL.GetDeviceIdOfAdvisor's table for UserID.
        /// </summary>
        public DataTable GetDeviceIdOfAdvisor(Int32 UserID)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetDeviceIdOfAdvisor(UserID);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonLibBL = null;
            }
        }
        /// <summary>
        /// Returns the string from CommonLibBL.AddSOARequest; GetSOARequestStatus and
        /// GetSOARequestLogiDeta below take the same parameter type.
        /// </summary>
        public string AddSOARequest(DBParameters param)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.AddSOARequest(param);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonLibBL = null;
            }
        }
        /// <summary>
        /// Returns a DataTable for the parameters via CommonLibBL.GetSOARequestStatus.
        /// </summary>
        public DataTable GetSOARequestStatus(DBParameters param)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetSOARequestStatus(param);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonLibBL = null;
            }
        }
        /// <summary>
        /// Returns a DataSet, rather than the table GetSOARequestStatus returns, via
        /// CommonLibBL.GetSOARequestLogiDeta.
        /// </summary>
        public DataSet GetSOARequestLogiDeta(DBParameters param)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetSOARequestLogiDeta(param);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonLibBL = null;
            }
        }

        /// <summary>
        /// Returns a table with no input; SaveCAMS360SecurityAnswers below writes a DataSet back.
        /// </summary>
        public DataTable GetCAMS360SecurityAnswers()
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetCAMS360SecurityAnswers();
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
        /// Passes the caller's DataSet object to CommonLibBL.SaveCAMS360SecurityAnswers and returns
        /// its bool.
        /// </summary>
        public bool SaveCAMS360SecurityAnswers(DataSet cams)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.SaveCAMS360SecurityAnswers(cams);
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
        /// AMCName is forwarded as given, so a null or empty name is for CommonLibBL to handle.
        /// </summary>
        public DataTable GetAMCListInfo(string AMCName)
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetAMCListInfo(AMCName);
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
        /// Returns CommonLibBL.GetWMPRODomain's DataSet; no input is needed.
        /// </summary>
        public DataSet GetWMPRODomain()
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetWMPRODomain();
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
        /// Returns CommonLibBL.GetPresetLayoutData's DataSet; no input is needed.
        /// </summary>
        public DataSet GetPresetLayoutData()
        {
            CommonLibBL commonLibBL = null;
            try
            {
                commonLibBL = new CommonLibBL(dataLibrary);
                return commonLibBL.GetPresetLayoutData();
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

        #endregion
    }
}
