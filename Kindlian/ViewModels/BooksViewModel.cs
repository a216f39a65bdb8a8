using Kindlian.Data;
using Kindlian.Domain;
using Kindlian.FormatConverters;
using Kindlian.USB;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Threading;
using Caliburn.Micro;
using Kindlian.Core;
using SchwabenCode.QuickIO;
using Kindlian.Lifecycle;
namespace Kindlian.ViewModels
{
    /// <summary>
    /// The books screen, registered with the container.
    /// </summary>
    public class BooksViewModel : Screen
    {
    }
}
