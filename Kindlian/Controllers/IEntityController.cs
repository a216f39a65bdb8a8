/*
 * Contract for controllers that hold a KindlianContext, report unsaved changes, and expose
 * initialize, save and shutdown steps.
 */
using Kindlian.Domain;

namespace Kindlian.Controllers
{
    internal interface IEntityController
    {
        KindlianContext KindlianContext { get; set; }
        bool HasChanges { get; }

        void Initialize();

        bool Save();

        void Shutdown();
    }
}
