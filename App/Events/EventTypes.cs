/*
 * Declares an empty enum and three event-argument classes that carry no data beyond EventArgs.
 */
using System;

namespace Ranges {
    internal enum RangeKind {
    }
}

namespace Events {
    internal class ChangedEventArgs : EventArgs {
    }
}

namespace App.Notifications {
    internal class ItemEventArgs : EventArgs {
    }
}

namespace App.Callbacks {
    internal class ResultEventArgs : EventArgs {
    }
}
