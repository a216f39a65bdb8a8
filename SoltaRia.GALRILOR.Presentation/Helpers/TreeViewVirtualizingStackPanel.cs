using System.Windows;
using System.Windows.Controls;
namespace SoltaRia.GALRILOR.Presentation.Helpers
{
    public class TreeViewVirtualizingStackPanel : VirtualizingStackPanel 
    {

        /// <summary>
        /// Assumes every row is as tall as the first realized one and scrolls to the row above
        /// index; height 20 and index 5 give offset 81. Index 0 or below does nothing. ScrollOwner
        /// must be set.
        /// </summary>
        public void BringIntoView(int index)
        {
            // Children holds only realized containers, so the index is checked against the items:
            // the last item scrolls to the end.
            if (index >= ItemsControl.GetItemsOwner(this).Items.Count - 1) {
                SetVerticalOffset(ScrollOwner.ExtentHeight);
            } else if (index > 0) {
                SetVerticalOffset((index - 1) * Children[0].DesiredSize.Height + 1);
            }
        } 
	}

}
