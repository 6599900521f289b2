/*
 * Adds or replaces the licence row of one add-on, keyed by ScheType, on top of the lookups it
 * inherits.
 */
using System;
using System.Globalization;

using Bralerio.Shared.DataAccess;

namespace Bralerio.AppServices.BusinessLogic.VMGold.MF
{
    /// <summary>
    /// AddonLicenseTypeBL with the saving of an add-on's licence row.
    /// </summary>
    public class AddonLicenseTypeBLMI : AddonLicenseTypeBL
    {
        #region constructor

        public AddonLicenseTypeBLMI(DataLib dataLib) : base(dataLib)
        {
        }

        #endregion

        #region business methods

        public bool SaveAddonLicenseInfo(string scheType, string scheDeta, string nAVUpto)
        {
            DBParameters parameters = new DBParameters();
            parameters.Add("ScheType", scheType);
            parameters.Add("ScheDeta", scheDeta);
            // The expiry text is parsed with the invariant culture, so "2024-03-31" reads the same
            // on any machine. Text that will not parse throws before the database is touched.
            parameters.Add("NAVUpto", DateTime.Parse(nAVUpto, CultureInfo.InvariantCulture));
            // On a clash with an existing ScheType the upsert updates that row's ScheDeta and
            // NAVUpto, so saving twice keeps one row. True means at least one row was written.
            return dataLibrary.ExecuteNonQuery("INSERT INTO AddonLicense (ScheType, ScheDeta, NAVUpto) VALUES (@ScheType, @ScheDeta, @NAVUpto) "
                + "ON CONFLICT (ScheType) DO UPDATE SET ScheDeta = excluded.ScheDeta, NAVUpto = excluded.NAVUpto", parameters) > 0;
        }

        #endregion
    }
}
