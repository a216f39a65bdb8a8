/*
 * Declares a lifecycle contract around a KindlianContext: initialize, report pending changes, save
 * with a success flag, and shut down.
 */
namespace Kindlian.Lifecycle
{
    using MahApps.Metro.Controls.Dialogs;
    using SchwabenCode.QuickIO;
    using Kindlian.Domain;
    using System.Runtime;
    using Kindlian.Core;
    using Caliburn.Micro;
    using System.Windows;
    using Kindlian.GPictureSearch;
    using Kindlian.Data;

    internal interface IUnitOfWork
    {
        void Initialize();
        bool HasChanges { get; }
        KindlianContext KindlianContext { get; set; }
        bool Save();
        void Shutdown();
    }
}
