/*
 * Looks up an add-on's licence row by the name of its enum value, and decides whether the licence
 * is still valid by comparing its NAVUpto date with today. IsAddonLicenseValid builds on
 * GetAddonLicenseInfo. The protected DataLib is shared with the derived class that writes the
 * rows.
 */
using System;
using System.Data;

using Bralerio.Shared.DataAccess;
using Bralerio.Shared.VMGold;

namespace Bralerio.AppServices.BusinessLogic.VMGold.MF
{
    /// <summary>
    /// Reads the add-on licence rows of AddonLicense, one per add-on (ScheType = AddonLicenseType name).
    /// </summary>
    public class AddonLicenseTypeBL
    {
        #region data members

        protected DataLib dataLibrary = null;

        #endregion

        #region constructor

        public AddonLicenseTypeBL(DataLib dataLib)
        {
            dataLibrary = dataLib;
        }

        #endregion

        #region business methods

        public DataRow GetAddonLicenseInfo(AddonLicenseType addonType)
        {
            DBParameters parameters = new DBParameters();
            parameters.Add("ScheType", addonType.ToString());
            DataTable table = dataLibrary.ExecuteDataTable("SELECT ScheType, ScheDeta, NAVUpto FROM AddonLicense WHERE ScheType = @ScheType", parameters);
            // An empty result gives null rather than a row, and when several rows match, only the
            // first is returned.
            return table.Rows.Count > 0 ? table.Rows[0] : null;
        }

        public bool IsAddonLicenseValid(AddonLicenseType addonType)
        {
            DataRow licence = GetAddonLicenseInfo(addonType);
            // Only the date part is compared, so a licence with NAVUpto 2024-03-31 stays valid
            // through that whole day. A missing row or a null NAVUpto counts as not valid.
            return licence != null && licence["NAVUpto"] != DBNull.Value
                && Convert.ToDateTime(licence["NAVUpto"]).Date >= DateTime.Today;
        }

        #endregion
    }
}
