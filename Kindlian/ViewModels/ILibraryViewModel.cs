/*
 * Exposes the library collections as a settable WPF CollectionViewSource, which views can bind to
 * for sorted, filtered or grouped display.
 */
using Kindlian.FormatConverters;
using Kindlian.Services;
using Kindlian.ViewModels;
using Kindlian.Data;
using Kindlian.Domain;
using Kindlian.USB;
using System.Windows.Data;
using System.Windows;
using Caliburn.Micro;
using System.Windows.Threading;
using Kindlian.Core;
using System.ComponentModel.Composition;
namespace Kindlian.ViewModels
{
    public interface ILibraryViewModel
    {
        CollectionViewSource LibraryCollections {get; set; }
    }
}
