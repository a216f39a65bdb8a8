using System.ComponentModel;

namespace SoltaRia.Controls
{
    /// <summary>
    /// A background worker that reports progress and can be cancelled.
    /// </summary>
    public class ExtendedBackgroundWorker : BackgroundWorker
    {
        public ExtendedBackgroundWorker()
        {
            WorkerReportsProgress = true;
            WorkerSupportsCancellation = true;
        }
    }
}
