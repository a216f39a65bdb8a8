/*
 * Carries one progress report of a picture search: its status, the response once there is one, and
 * any exception.
 */
using System;


namespace Kindlian.GPictureSearch
{
    public class PictureSearchEventArgs : EventArgs
    {
        /// <summary>
        /// A new report starts as Connecting, with no result and no error.
        /// </summary>
        public PictureSearchEventArgs()
        {
            Status = SearchStatus.Connecting;
            Result = null;
            Ex = null;
        }

        /// <summary>
        /// Result and Ex still refer to the same objects as the source's.
        /// </summary>
        public PictureSearchEventArgs(PictureSearchEventArgs isea)
        {
            Status = isea.Status;
            Result = isea.Result;
            Ex = isea.Ex;
        }

        public PictureSearchEventArgs(SearchStatus s, GPictureResponse result, Exception ex)
        {
            Status = s;
            Result = result;
            Ex = ex;
        }

        public SearchStatus Status { get; set; }

        public Exception Ex { get; set; }

        public GPictureResponse Result { get; set; }

    }
}
