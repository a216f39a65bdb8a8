using System.Collections.ObjectModel;

namespace MeltaDex.Core.Data
{
    /// <summary>
    /// The observable list the view models keep their items in.
    /// </summary>
    public class ContinuousCollection<T> : ObservableCollection<T>
    {
    }
}
