/*
 * Gives the OPDS client its catalog path and download folder from IOHelper, so downloads land in
 * Kindlian's book directory.
 */
using Kindlian.Helpers;

using MeltaDex.OPDS.Core;

namespace Kindlian
{
    public class OPDSSettings : IOPDSSettings
    {
        #region Constructors

        public OPDSSettings()
        {
        }

        #endregion //Constructors

        #region Properties

        public string OPDSPath => IOHelper.OPDSPath;
        public string DownloadPath => IOHelper.KindlianBookDirectory;

        #endregion //Properties
    }
}
