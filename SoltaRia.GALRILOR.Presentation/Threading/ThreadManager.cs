using System.Threading;

namespace SoltaRia.GALRILOR.Presentation.Threading
{
    /// <summary>
    /// The threads the views start for their work; they end with the program.
    /// </summary>
    public static class ThreadManager
    {
        public static Thread CreateThread(ThreadStart start)
        {
            return new Thread(start) { IsBackground = true };
        }
    }
}
