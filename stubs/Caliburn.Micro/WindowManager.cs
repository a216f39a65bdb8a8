// Stand-in for Caliburn.Micro's WPF platform part: shows view models in windows and popups.
using System.Threading;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace Caliburn.Micro
{
    public interface IWindowManager
    {
        void ShowWindow(object rootModel, object context = null);

        void ShowPopup(object rootModel, object context = null);
    }

    public class WindowManager : IWindowManager
    {
        /// <summary>
        /// Locates and binds the model's view, wraps it in a window unless it is one, and shows it
        /// modeless. The model is activated now and closed with the window.
        /// </summary>
        public virtual void ShowWindow(object rootModel, object context = null)
        {
            var view = ViewLocator.LocateForModel(rootModel, null, context);
            var window = view as Window ?? new Window { Content = view, SizeToContent = SizeToContent.WidthAndHeight };
            ViewModelBinder.Bind(rootModel, view, context);
            if (window != view)
                window.DataContext = rootModel;

            if (rootModel is IHaveDisplayName && BindingOperations.GetBinding(window, Window.TitleProperty) == null
                && window.ReadLocalValue(Window.TitleProperty) == DependencyProperty.UnsetValue)
                window.SetBinding(Window.TitleProperty, new Binding(nameof(IHaveDisplayName.DisplayName)));

            var closeConfirmed = false;
            window.Closing += async (sender, e) =>
            {
                if (closeConfirmed || !(rootModel is IGuardClose guard)) return;
                e.Cancel = true;
                if (await guard.CanCloseAsync(CancellationToken.None))
                {
                    closeConfirmed = true;
                    window.Close();
                }
            };
            window.Closed += (sender, e) => (rootModel as IDeactivate)?.DeactivateAsync(true);

            (rootModel as IActivate)?.ActivateAsync();
            window.Show();
        }

        /// <summary>
        /// Shows the model's view in a popup at the mouse; the popup itself is the view the model
        /// is attached to, and closing it deactivates the model.
        /// </summary>
        public virtual void ShowPopup(object rootModel, object context = null)
        {
            var popup = new Popup { Placement = PlacementMode.MousePoint };
            View.SetIsGenerated(popup, true);
            popup.Child = ViewLocator.LocateForModel(rootModel, popup, context);
            ViewModelBinder.Bind(rootModel, popup, context);
            popup.Closed += (sender, e) => (rootModel as IDeactivate)?.DeactivateAsync(true);

            (rootModel as IActivate)?.ActivateAsync();
            popup.IsOpen = true;
        }
    }
}
