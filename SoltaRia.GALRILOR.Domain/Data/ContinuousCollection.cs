using System.Collections.ObjectModel;

namespace SoltaRia.GALRILOR.Domain.Data
{
    /// <summary>
    /// The observable collection the entities keep their related items in.
    /// </summary>
    public class ContinuousCollection<T> : ObservableCollection<T>
    {
    }
}
