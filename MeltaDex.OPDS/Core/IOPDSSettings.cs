/*
 * Read-only contract exposing two string settings, OPDSPath and DownloadPath.
 */
namespace MeltaDex.OPDS.Core
{
    public interface IOPDSSettings
    {
        string OPDSPath { get; }
        string DownloadPath { get; }
    }
}
