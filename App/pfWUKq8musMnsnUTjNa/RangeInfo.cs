namespace pfWUKq8musMnsnUTjNa {
    /// <summary>
    /// Mutable value type, so copies do not share changes. A default instance has Start and End 0
    /// and IsActive false.
    /// </summary>
    internal struct RangeInfo {
        private long start;

        private long end;

        private bool isActive;

        private LhuoGc8x6LQqbgDJUIY.KR8YiN8rVIFvibTYCMe kind;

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

        public LhuoGc8x6LQqbgDJUIY.KR8YiN8rVIFvibTYCMe Kind {
            get { return kind; }
            set { kind = value; }
        }
    }
}
