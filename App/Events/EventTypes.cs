using System;

namespace LhuoGc8x6LQqbgDJUIY {
    internal enum KR8YiN8rVIFvibTYCMe {
    }
}

namespace mywfLavIdsJUMGZU3Nt {
    internal class RtL0YBvYnZKS6KCc4tD : EventArgs {
    }
}

namespace OWpMK0vPqyrfiJ8uswT {
    internal class mPhlrHvOw3oJnI55qHx : EventArgs {
    }
}

namespace UEsiLQvna0G16bWnPAq {
    internal class Qgr9iWvjf6dwvETNkHM : EventArgs {
    }
}
