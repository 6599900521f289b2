/*
 * Routes add-on license reads and saves to a single AddonLicenseTypeBLMI, which is created on
 * first use and kept for the life of this bridge. Both public methods call CreateBLInstance before
 * touching the field, and that call is what guarantees the field is non-null. Framework
 * SystemExceptions are wrapped in Exceptionl, with the message appended and the original kept as
 * the inner exception. Exceptionl errors pass up as the same object.
 */
using System;
using System.Data;

using Bralerio.AppServices.Exception;
using Bralerio.AppServices.IBridge.VMGold.MF;
using Bralerio.AppServices.BusinessLogic.VMGold.MF;
using Bralerio.Shared.DataAccess;
using Bralerio.Shared.VMGold;
using Exceptionl = Bralerio.AppServices.Exception.Exception;

namespace Bralerio.AppServices.MediatorBridge.VMGold.MF
{
	public class AddonLicenseTypeBridgeMI : IAddonLicenseTypeBridgeMI
	{
		#region Data Members

		/// <summary>
		/// Null until CreateBLInstance runs. After that, every call on this bridge shares the same
		/// business-logic object and the DataLib it was built with.
		/// </summary>
		AddonLicenseTypeBLMI				addonLicenseTypeBL=null;
        DataLib                     dataLibrary = null;

		#endregion 

        #region constructors
        public AddonLicenseTypeBridgeMI(DataLib datalib)
        {
            dataLibrary = datalib;
        }
        #endregion
						
        #region Business Methods
        public DataRow GetAddonLicenseInfo(AddonLicenseType addonType)
		{
			try
			{
				CreateBLInstance();
				return addonLicenseTypeBL.GetAddonLicenseInfo(addonType);
			}
			catch(Exceptionl exp)
			{
				throw exp;
			}
			catch(System.SystemException sysExp)
			{
				throw new Exceptionl("SYSTEM EXCEPTION occured in Bralerio.AppServices.MediatorBridge.VMGold.MI.AddonLicenseTypeBridge.GetAddonLicenseInfo()" + sysExp.Message, sysExp);
			}
		}

		/// <summary>
		/// The three strings go to the business layer in the order given, with no check here. The
		/// returned flag comes back untouched.
		/// </summary>
		public bool SaveAddonLicenseInfo(string scheType, string scheDeta, string nAVUpto)
		{
			try
			{
				CreateBLInstance();
				return addonLicenseTypeBL.SaveAddonLicenseInfo(scheType, scheDeta, nAVUpto);
			}
			catch(Exceptionl exp)
			{
				throw exp;
			}
			catch(System.SystemException sysExp)
			{
				throw new Exceptionl("SYSTEM EXCEPTION occured in Bralerio.AppServices.MediatorBridge.VMGold.MI.AddonLicenseTypeBridge.SaveAddonLicenseInfo()" + sysExp.Message, sysExp);
			}
        }
    
        #endregion

        #region private Methods
        private void CreateBLInstance()
        {
            try
            {
                if (addonLicenseTypeBL == null)
                {
                    addonLicenseTypeBL = new AddonLicenseTypeBLMI(dataLibrary);
                }
            }
            catch (System.Exception exception)
            {
                // Any constructor failure, including an Exceptionl, is wrapped here. The caller's
                // Exceptionl catch then receives this wrapper, with the original as its inner
                // exception.
                throw new Exceptionl("SYSTEM exception occured in Bralerio.AppServices.MediatorBridge.VMGold.MI.CommonCalculatorBridge.CreateBLInstance() " + exception.Message, exception);
            }
        }
        #endregion
	}
}
