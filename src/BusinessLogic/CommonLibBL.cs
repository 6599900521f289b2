using System;
using System.Data;

using Bralerio.Shared.DataAccess;

namespace Bralerio.AppServices.BusinessLogic.VMGold.MF
{
    /// <summary>
    /// The funds side's common library. Its members are split over the CommonLibBL.*.cs files by area.
    /// </summary>
    public partial class CommonLibBL
    {
        #region data members

        protected DataLib dataLibrary = null;

        #endregion

        #region constructor

        public CommonLibBL(DataLib dataLib)
        {
            dataLibrary = dataLib;
        }

        #endregion
    }
}
