/*
 * Carries a search's status, parsed response and exception to PictureSearch event handlers; each
 * part can also be set after construction.
 */
using System;
using SoltaRia.GALRILOR.GPictureSearch;

namespace SoltaRia.GALRILOR.Presentation.GPictureSearch
{
    public class PictureSearchEventArgs : EventArgs
    {
        private SearchStatus s;
        private Exception ex;
        private GPictureResponse result;

        /// <summary>
        /// Leaves status at its default and result and exception null.
        /// </summary>
        public PictureSearchEventArgs()
        {
        }

        /// <summary>
        /// Copies the status, result and exception of the argument.
        /// </summary>
        public PictureSearchEventArgs(PictureSearchEventArgs  isea)
            : this(isea.s, isea.result, isea.ex)
        {
        }
        
        /// <summary>
        /// The search class passes Completed with a result and null exception, or Error with a null
        /// result and the client's exception.
        /// </summary>
        public PictureSearchEventArgs(SearchStatus s, GPictureResponse result, Exception ex)
        {
            this.s = s;
            this.result = result;
            this.ex = ex;
        }
  
        public SearchStatus Status
        {
            get { return s; }
            set { s = value; }
        }

        public Exception Ex
        {
            get { return ex; }
            set { ex = value; }
        }

    

        public GPictureResponse Result
        {
            get { return result; }
            set { result = value; }
        }
    }
}
