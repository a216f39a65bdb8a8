using System;
using System.ComponentModel.Composition;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using System.Waf.Applications;
using SoltaRia.GALRILOR.Applications.Views;

namespace SoltaRia.GALRILOR.Applications.ViewModels
{
    /// <summary>
    /// The progress of a long job, shown in a window of its own while the job runs.
    /// </summary>
    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class ProgressViewModel : ViewModel<IProgressView>
    {
        private string message;
        private int value;
        private int maximum;

        [ImportingConstructor]
        public ProgressViewModel(IProgressView view) : base(view)
        {
        }

        public string Message
        {
            get { return message; }
            set { SetProperty(ref message, value); }
        }

        public int Value
        {
            get { return value; }
            set { SetProperty(ref this.value, value); }
        }

        public int Maximum
        {
            get { return maximum; }
            set { SetProperty(ref maximum, value); }
        }

        /// <summary>
        /// Runs the job on a worker thread and shows the window until it ends; a fault of the job
        /// is thrown again on the caller's thread once the window has closed.
        /// </summary>
        public void Run(object owner, Action job)
        {
            SynchronizationContext context = SynchronizationContext.Current;
            Task.Run(job).ContinueWith(task => context.Post(state =>
            {
                ViewCore.Close();
                if (task.IsFaulted)
                {
                    ExceptionDispatchInfo.Capture(task.Exception.GetBaseException()).Throw();
                }
            }, null));
            ViewCore.ShowDialog(owner);
        }
    }
}
