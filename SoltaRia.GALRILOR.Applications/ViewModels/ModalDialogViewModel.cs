using System.Waf.Applications;
using SoltaRia.GALRILOR.Applications.Views;

namespace SoltaRia.GALRILOR.Applications.ViewModels
{
    internal interface IModalDialogViewModel
    {
        void ShowDialog(object owner);
    }

    /// <summary>
    /// The view model of a modal window.
    /// </summary>
    public abstract class ModalDialogViewModel<TView> : ViewModel<TView>, IModalDialogViewModel where TView : IShowDialogView
    {
        protected ModalDialogViewModel(TView view) : base(view)
        {
        }

        public virtual void ShowDialog(object owner)
        {
            // The values set since the view got this view model reach it before it is shown.
            RaisePropertyChanged(string.Empty);
            ViewCore.ShowDialog(owner);
        }
    }
}
