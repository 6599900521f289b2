/*
 * Passes add-on license lookups and validity checks through to AddonLicenseTypeBL, using the
 * DataLib supplied at construction. Each call builds a fresh AddonLicenseTypeBL, so no
 * business-logic state carries over between calls. The catch blocks only rethrow, so every
 * exception reaches the caller as thrown.
 */
using System.Data;

using Bralerio.Shared.DataAccess;
using Bralerio.AppServices.IBridge.VMGold.MF;
using Bralerio.AppServices.BusinessLogic.VMGold.MF;
using Bralerio.Shared.VMGold;

namespace Bralerio.AppServices.MediatorBridge.VMGold.MF
{
	public class AddonLicenseTypeBridge : IAddonLicenseTypeBridge
	{
		#region data members

		DataLib	dataLibrary = null;

		#endregion

		#region constructor

		public AddonLicenseTypeBridge(DataLib datalib)
		{
			dataLibrary = datalib;
		}

		#endregion

		#region business methods

		public DataRow GetAddonLicenseInfo(AddonLicenseType addonType)
		{
			AddonLicenseTypeBL alb = null;
			try
			{
				alb = new AddonLicenseTypeBL(dataLibrary);
				return alb.GetAddonLicenseInfo(addonType);
			}
			catch
			{
				throw;
			}
		}

		public bool IsAddonLicenseValid(AddonLicenseType addonType)
		{
			AddonLicenseTypeBL alb = null;
			try
			{
				alb = new AddonLicenseTypeBL(dataLibrary);
				return alb.IsAddonLicenseValid(addonType);
			}
			catch
			{
				throw;
			}
		}

		#endregion
	}
}
