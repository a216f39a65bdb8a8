// Stand-in for Caliburn.Micro's WPF platform part: the synchronous names of the older Caliburn.Micro
// API that the program calls, over the asynchronous ones of the served Caliburn.Micro.Core.
using System.Threading;
using System.Threading.Tasks;

namespace Caliburn.Micro
{
    public static class SynchronousCalls
    {
        public static void ActivateItem<T>(this ConductorBase<T> conductor, T item) where T : class
        {
            conductor.ActivateItemAsync(item, CancellationToken.None);
        }

        public static void DeactivateItem<T>(this ConductorBase<T> conductor, T item, bool close) where T : class
        {
            conductor.DeactivateItemAsync(item, close, CancellationToken.None);
        }

        /// <summary>
        /// Hands the delivery to the handlers to marshal, which runs it, e.g. action => action()
        /// or on another thread; a marshal that does not run it delivers nothing.
        /// </summary>
        public static void Publish(this IEventAggregator eventAggregator, object message, System.Action<System.Action> marshal)
        {
            eventAggregator.PublishAsync(message, deliver =>
            {
                marshal(() => deliver());
                return Task.CompletedTask;
            }, CancellationToken.None);
        }

        public static void PublishOnUIThread(this IEventAggregator eventAggregator, object message)
        {
            eventAggregator.PublishOnUIThreadAsync(message);
        }
    }
}
