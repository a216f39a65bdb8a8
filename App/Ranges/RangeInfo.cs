/*
 * A mutable value holding a start and end position, an active flag and a kind. Because it is a
 * struct, each copy is independent, so setting a property on a copy leaves the original unchanged.
 */
namespace Ranges {
    internal struct RangeInfo {
        private long start;

        private long end;

        private bool isActive;

        private RangeKind kind;

        public long Start {
            get { return start; }
            set { start = value; }
        }

        public long End {
            get { return end; }
            set { end = value; }
        }

        public bool IsActive {
            get { return isActive; }
            set { isActive = value; }
        }

        public RangeKind Kind {
            get { return kind; }
            set { kind = value; }
        }
    }
}
