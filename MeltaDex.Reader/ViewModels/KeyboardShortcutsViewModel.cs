/*
 * Shows keyboard shortcuts in a popup over the HTML book's view. AttachView sets up the popup
 * centred on that view, fading in and closing when focus leaves; GetView returns it, and Close
 * hides it and hands focus back to the book view, so Close needs a Popup to have been attached.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Caliburn.Micro;

namespace MeltaDex.Reader.ViewModels
{
	public class KeyboardShortcutsViewModel : Screen, IViewAware
	{
		#region Implement IViewAware
		public event EventHandler<ViewAttachedEventArgs> ViewAttached = (a, b) => { };

		private readonly HtmlBookViewModel htmlBookViewModel;

		private Popup popup;

		public void AttachView(object view, object context = null)
		{
			var popupLocal = view as Popup;
			if (popupLocal != null)
			{
				popup = popupLocal;

				popup.StaysOpen = false;
				popup.Placement = PlacementMode.Center;
				popup.PopupAnimation = PopupAnimation.Fade;
				popup.PlacementTarget = htmlBookViewModel.GetView() as UserControl;

				popup.AllowsTransparency = true;
			}
 
			// The event is raised even when the view was not a Popup, carrying the earlier popup
			// or null.
			ViewAttached(this, new ViewAttachedEventArgs() { Context = context, View = popup });
		}

		public override object GetView(object context = null)
		{
			return popup;
		}
		#endregion

		public KeyboardShortcutsViewModel(HtmlBookViewModel htmlBookViewModel)
		{
			this.htmlBookViewModel = htmlBookViewModel;
		}

		#region Commands
		public void Close()
		{
			Popup popup = GetView() as Popup;
			popup.IsOpen = false;
			htmlBookViewModel.GotViewVocus();
		}
		#endregion
	}
}
