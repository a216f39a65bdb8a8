using Caliburn.Micro;
using Kindlian.Data;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Data;

namespace Kindlian.ViewModels
{
    /// <summary>
    /// The library's own collections (those on no device), for the view to sort and filter.
    /// </summary>
    public class LibraryViewModel : Screen, ILibraryViewModel
    {
        private readonly IKindlianRepository repository;

        public LibraryViewModel(IKindlianRepository repository)
        {
            this.repository = repository;
        }

        public CollectionViewSource LibraryCollections { get; set; }

        protected override Task OnInitializeAsync(CancellationToken cancellationToken)
        {
            LibraryCollections = new CollectionViewSource { Source = repository.Collections };
            LibraryCollections.Filter += (s, e) => e.Accepted = ((Domain.Collection)e.Item).Device == null;
            return base.OnInitializeAsync(cancellationToken);
        }
    }

    // The screens below are registered with the container; nothing shows them yet.

    public class CollectionViewModel : Screen
    {
    }

    public class DevicesViewModel : Screen
    {
    }

    public class OptionsViewModel : Screen
    {
    }

    public class FirstViewModel : Screen
    {
    }

    public class ImageSearchViewModel : Screen
    {
    }

    public class LicenseViewModel : Screen
    {
    }
}
