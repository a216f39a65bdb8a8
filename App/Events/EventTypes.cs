using System;

namespace LhuoGc8x6LQqbgDJUIY {
    internal enum KR8YiN8rVIFvibTYCMe {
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
