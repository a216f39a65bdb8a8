/*
 * Holds three page slots (previous, next and current) for a background worker, plus a list of
 * retired offscreens. RotateForward and RotateBackward shift the slots by one and reuse one page
 * object after moving its offscreen to the list. clear retires all three offscreens and starts
 * over with new pages. Retired offscreens are not disposed here: GetRetiredList exposes them and
 * ClearRetired only empties the list, while dispose releases only the offscreens still held in the
 * slots.
 */
using Resources; 
using com.amazon.foundation.util; 
using com.amazon.foundation.util.Internal; 
using com.amazon.kcp.reader.models.Internal; 

namespace PageCaching
{
    internal class PageWorkerState : com.amazon.kcp.reader.models.Internal.BookBackgroundWorker.State
    {
        public PageWorkerState()
        {
            nextPage = new CTPZPage();
            currentPage = new CTPZPage();
            previousPage = new CTPZPage();
            retiredOffscreens = new ArrayList();
        } 

        /// <summary>
        /// The copy shares the page objects of other rather than copying them, and it starts with
        /// an empty retired list. The pages built just before are replaced at once.
        /// </summary>
        public PageWorkerState(PageWorkerState other)
            : base(other)
        {
            nextPage = new CTPZPage();
            currentPage = new CTPZPage();
            previousPage = new CTPZPage();
            retiredOffscreens = new ArrayList();

            previousPage = other.previousPage;
            nextPage = other.nextPage;
            currentPage = other.currentPage;
        } 

        public override void clear()
        {
            base.clear();
            
            // Offscreens are retired before invalidate() and before the slots get new pages, so
            // the list keeps their references.
            if (currentPage.offscreen != null)
                retiredOffscreens.add(currentPage.offscreen);

            if (nextPage.offscreen != null)
                retiredOffscreens.add(nextPage.offscreen);
                
            if (previousPage.offscreen != null)
                retiredOffscreens.add(previousPage.offscreen);

            currentPage.invalidate();
            nextPage.invalidate();
            previousPage.invalidate();

            currentPage = new CTPZPage();
            nextPage = new CTPZPage();
            previousPage = new CTPZPage();
        } 

        public void ClearRetired()
        {
            retiredOffscreens.clear();
        } 

        public override void dispose()
        {
            if (previousPage.offscreen != null)
                previousPage.offscreen.dispose();

            if (nextPage.offscreen != null)
                nextPage.offscreen.dispose();

            if (currentPage.offscreen != null)
                currentPage.offscreen.dispose();
        } 
        
        public CTPZPage GetNextPage()
        {
            return nextPage;
        } 

        public CTPZPage GetCurrentPage()
        {
            return currentPage;
        } 

        public List GetRetiredList()
        {
            return retiredOffscreens;
        } 
        
        public CTPZPage GetPreviousPage()
        {
            return previousPage;
        } 

        /// <summary>
        /// Slots (previous, next, current) = (A, B, C) become (B, C, A), with A emptied;
        /// RotateBackward restores this arrangement.
        /// </summary>
        public void RotateForward()
        {
            if (previousPage.offscreen != null)
                retiredOffscreens.add(previousPage.offscreen);

            CTPZPage recycled = previousPage;
            
            recycled.empty();
            previousPage = nextPage;
            nextPage = currentPage;
            currentPage = recycled;
        } 

        /// <summary>
        /// Slots (A, B, C) become (C, A, B), with C emptied, which undoes RotateForward's
        /// arrangement.
        /// </summary>
        public void RotateBackward()
        {
            if (currentPage.offscreen != null)
                retiredOffscreens.add(currentPage.offscreen);

            CTPZPage recycled = currentPage;
            
            recycled.empty();
            currentPage = nextPage;
            nextPage = previousPage;
            previousPage = recycled;
        } 

        public override string ToString()
        {
            // Appends one of two resource strings per slot, in previous, next, current order,
            // depending on whether that slot holds an offscreen.
            string text = base.ToString() + ResourceStrings.GetString(4662);
            if (previousPage.offscreen != null)
                text = text + ResourceStrings.GetString(80180);
            else
                text = text + ResourceStrings.GetString(10156);
            
            
            if (nextPage.offscreen != null)
                text = text + ResourceStrings.GetString(80180);
            else
                text = text + ResourceStrings.GetString(10156);
            
            if (currentPage.offscreen != null)
                return text + ResourceStrings.GetString(80180);
            return text + ResourceStrings.GetString(10156);
        }


        private CTPZPage currentPage; 
        
        private List retiredOffscreens; 
        
        private CTPZPage nextPage; 
        
        private CTPZPage previousPage;
    }
}
