/*
 * Shows a location tree as a MEF-exported ILocationPaneView, with a new instance for each import
 * because of the NonShared policy. Its view model is not passed in. It is read back lazily from
 * the DataContext, which the framework sets through the explicit IView.DataContext property.
 * Picking a tree node pushes the selection into that view model, and ClearSelection drops the
 * selection by generating the tree's items again.
 */
namespace SoltaRia.GALRILOR.Presentation.Views
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel.Composition;
    using System.Waf.Applications;
    using System.Windows;
    using System.Windows.Controls;
    using SoltaRia.GALRILOR.Applications;
    using SoltaRia.GALRILOR.Applications.ViewModels;
    using SoltaRia.GALRILOR.Applications.Views;
    using SoltaRia.GALRILOR.Domain;

    [Export(typeof(ILocationPaneView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class LocationPaneView : UserControl, ILocationPaneView
    {
        private readonly Lazy<LocationPaneViewModel> viewModel;

        private int refreshCount;

        /// <summary>
        ///     Initializes a new instance of the LocationPaneView class.
        /// </summary>
        public LocationPaneView()
        {
            InitializeComponent();
            // Lazy, so GetViewModel first runs on a selection change rather than in the
            // constructor, when no view model has yet been set as DataContext.
            this.viewModel = new Lazy<LocationPaneViewModel>(() => this.GetViewModel<LocationPaneViewModel>());
        }

        private void LocationPaneViewLoaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        ///     The method refresh.
        /// </summary>
        public void Refresh()
        {
        }

        /// <summary>
        ///     The method ClearSelection.
        /// </summary>
        public void ClearSelection()
        {
            // Generating the tree's items again leaves none of them selected.
            this.rootLocation.Items.Refresh();
        }

        /// <summary>
        ///     The method CheckDelItems.
        /// </summary>
        private void CheckDelItems(ObservableCollection<ILocationDirectory> childItem)
        {
        }

        /// <summary>
        ///     The method CheckItems.
        /// </summary>
        private void CheckItems(ICollection<ILocationDirectory> childItems, string path, Guid driveId, int level)
        {
        }

        /// <summary>
        ///     The method LoadDrives.
        /// </summary>
        private void LoadDrives()
        {
        }

        private void RootLocationSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Because of the as-cast, SelectedEntry becomes null when nothing is selected or the
            // new item is not a FacetEntry.
            this.viewModel.Value.SelectedEntry = e.NewValue as FacetEntry;
        }

        private void RootLocationContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
        }

        /// <summary>
        /// Maps the framework's IView.DataContext onto the ordinary WPF DataContext, so one
        /// assignment serves the XAML bindings and the GetViewModel lookup.
        /// </summary>
        object System.Waf.Applications.IView.DataContext
        {
            get { return DataContext; }
            set { DataContext = value; }
        }
    }
}
